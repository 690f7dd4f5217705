/*
 * Defines the expression tree nodes: an abstract node carrying source tokens, a result type and an
 * evaluated result; a family of binary-operator nodes; and a generic literal leaf.
 * BinaryExpression.Create turns operator text, matched case-insensitively, into a concrete node
 * whose constructor fixes its Operators value. Both operands must then be assigned before Accept
 * or the aggregate checks are used. Each concrete node's Accept walks its subtree for a visitor,
 * calling VisitEnter before the operands and VisitLeave after them, and reaches the visitor
 * through IVisitor<T> for its own type. Node equality and hashing compare ToString texts, ignoring
 * letter case.
 */
namespace Infragistics.Reports.Expressions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Represents a node in the AST (Abstract Syntax Tree)  build during the  parsing phase.
    /// </summary>
    internal abstract class Expression
    {
        internal IType ResultType { get; set; }
        internal Boolean HasParenthesis { get; set; }

        internal abstract bool ContainsAggregates { get; }

        /// <summary>
        /// Default is false; BinaryExpression overrides this to combine the values of its two
        /// operands.
        /// </summary>
        internal virtual bool RequiresPostProcessing
        {
            get
            {
                return false;
            }           
        }

        /// <summary>
        /// Tokens of this node's source text, in order; ToOriginalString spaces them by their line
        /// and column, so they must be sorted by position for the layout to come out right.
        /// </summary>
        internal IList<Token> TokenInfo
        {
            get;
            set;
        }

        internal object Result { get; set; }

        /// <summary>
        /// Each concrete node implements this by casting the visitor to IVisitor&lt;its own
        /// type&gt;, so a visitor must implement that interface for every node type it can meet.
        /// </summary>
        internal abstract void Accept(IExpressionVisitor visitor);

        /// <summary>
        /// Rebuilds approximate source text from TokenInfo by moving a 1-based line and column
        /// cursor and inserting newlines and spaces to reach each token's position; with no tokens
        /// it returns an empty string.
        /// </summary>
        internal virtual string ToOriginalString()
        {
            if (this.TokenInfo != null && this.TokenInfo.Count != 0)
            {
                StringBuilder sb = new StringBuilder();
                int currentLine = 1;
                int currentCol = 1;
                for (int i = 0; i < this.TokenInfo.Count; i++)
                {
                    Token t = this.TokenInfo[i];
                    if (t.line > currentLine)
                    {
                        for (int j = 0; j < t.line - currentLine; j++)
                        {
                            sb.AppendLine();
                        }
                        currentLine = t.line;
                        currentCol = 1;
                    }
                    // Pads with spaces up to the token's column; a token whose column is at or
                    // behind the cursor is appended with no gap. Tokens a(1,1), +(1,3), b(1,5)
                    // give "a + b".
                    if (t.col > currentCol)
                    {
                        sb.Append(' ', t.col - currentCol);
                        currentCol += t.col - currentCol;
                    }
                    sb.Append(t.val);
                    // Moving the cursor past the token text makes the next gap count from the
                    // token's end.
                    currentCol += t.val.Length;
                }
                return sb.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Two nodes are equal when their ToString texts match under ordinal case-insensitive
        /// comparison, so the node type counts only through its text; null or any non-Expression
        /// argument is unequal.
        /// </summary>
        public override Boolean Equals(object obj)
        {
            var expr = obj as Expression;
            if (expr == null)
                return false;

            return ToString().Equals(obj.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Hashes the invariant upper-cased text, so texts that differ only in letter case hash
        /// alike, as Equals requires.
        /// </summary>
        public override int GetHashCode()
        {
            return ToString().ToUpperInvariant().GetHashCode();
        }
    }

    /// <summary>
    /// Base for two-operand nodes: it holds both operands and the Operators value each subclass
    /// sets in its constructor, and it derives the aggregate and post-processing flags from its
    /// operands.
    /// </summary>
    internal abstract class BinaryExpression : Expression
    {
        internal Expression LeftOperand { get; set; }
        internal Operators Operator { get; set; }
        internal Expression RightOperand { get; set; }
        internal Expression Parent { get; set; }

        /// <summary>
        /// Renders as operator(left, right), recursing through the operands' ToString; for an
        /// Operators enum, adding literals 1 and 2 gives Plus(1, 2). Equals and GetHashCode compare
        /// this text.
        /// </summary>
        public override String ToString()
        {
            return String.Format("{0}({1}, {2})", this.Operator, this.LeftOperand, this.RightOperand);
        }

        /// <summary>
        /// Returns a new node with no operands set; unknown operator text throws
        /// NotSupportedException instead of returning null.
        /// </summary>
        internal static BinaryExpression Create(String @operator)
        {
            DataContract.NotNull(@operator, "@operator");
            // Upper-casing with the invariant culture lets keyword operators match in any case:
            // "mod", "Mod" and "MOD" all reach the MOD case. Symbol operators are not changed by
            // it.
            switch (@operator.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                case "=":
                    return new EqualExpression();

                case "<>":
                    return new DifferentExpression();

                case ">=":
                    return new EqualOrGreaterThanExpression();

                case "<=":
                    return new EqualOrLessThanExpression();

                case "<":
                    return new LessThanExpression();

                case ">":
                    return new GreaterThanExpression();

                case "+":
                    return new AddExpression();

                case "-":
                    return new SubstractExpression();

                case "*":
                    return new MultiplyExpression();

                case "/":
                    return new DivideExpression(false);

                // A backslash selects integer division; both slashes build DivideExpression and
                // differ only in Operator.
                case @"\":
                    return new DivideExpression(true);

                case "MOD":
                    return new ModulusExpression();

                case "AND":
                    return new AndExpression();

                // The object initializer runs after the AndExpression constructor, so it replaces
                // the And set there with AndAlso and turns on ShortCircuit; ORELSE does the same
                // for OrExpression.
                case "ANDALSO":
                    return new AndExpression() { Operator = Operators.AndAlso, ShortCircuit = true };

                case "OR":
                    return new OrExpression();

                case "ORELSE":
                    return new OrExpression() { Operator = Operators.OrElse, ShortCircuit = true };

                case "XOR":
                    return new XorExpression();

                case "LIKE":
                    return new LikeExpression();

                case "IS":
                    return new IsExpression();

                case "<<":
                    return new LeftShiftExpression();

                case ">>":
                    return new RightShiftExpression();

                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// True when either subtree holds an aggregate. The recursion ends at leaves such as
        /// literals, which report false, and both operands must be non-null.
        /// </summary>
        internal override bool ContainsAggregates
        {
            get { return this.LeftOperand.ContainsAggregates || this.RightOperand.ContainsAggregates; }
        }

        /// <summary>
        /// The flag is raised from the operands, so a single operand that needs post-processing
        /// marks the whole binary node.
        /// </summary>
        internal override bool RequiresPostProcessing
        {
            get
            {
                return this.LeftOperand.RequiresPostProcessing || this.RightOperand.RequiresPostProcessing;
            }   
        }
    }

    /// <summary>
    /// Represents an Expression that performs the '+' operation on two expressions.
    /// </summary>
    internal class AddExpression : BinaryExpression
    {

        public AddExpression()
            : base()
        {
            this.Operator = Operators.Plus;
        }

        /// <summary>
        /// Enter, then left subtree, then right subtree, then leave: a parent's VisitEnter comes
        /// before any child visit, and its VisitLeave comes only after both children are done. For
        /// a + b * c the sequence is Enter(+), visit of a, Enter(*), visits of b and c, Leave(*),
        /// Leave(+).
        /// </summary>
        internal override void Accept(IExpressionVisitor visitor)
        {
            (visitor as IVisitor<AddExpression>).VisitEnter(this);
            // Visiting left before right keeps the visit order the same as the order of the
            // operands in the source text.
            this.LeftOperand.Accept(visitor);
            this.RightOperand.Accept(visitor);
            (visitor as IVisitor<AddExpression>).VisitLeave(this);
        }
    }

    /// <summary>
    /// Represents an Expression that performs the '-' operation on two expressions.
    /// </summary>
    internal class SubstractExpression : BinaryExpression
    {

        public SubstractExpression()
            : base()
        {
            this.Operator = Operators.Minus;
        }

        /// <summary>
        /// Same enter, left, right, leave sequence as AddExpression; the order matters here because
        /// a visitor that evaluates the tree must keep minuend and subtrahend apart.
        /// </summary>
        internal override void Accept(IExpressionVisitor visitor)
        {
            (visitor as IVisitor<SubstractExpression>).VisitEnter(this);
            this.LeftOperand.Accept(visitor);
            this.RightOperand.Accept(visitor);
            (visitor as IVisitor<SubstractExpression>).VisitLeave(this);
        }
    }

    /// <summary>
    /// Represents an Expression that performs the '*' operation on two expressions.
    /// </summary>
    internal class MultiplyExpression : BinaryExpression
    {

        public MultiplyExpression()
            : base()
        {
            this.Operator = Operators.Multiplication;
        }

        internal override void Accept(IExpressionVisitor visitor)
        {
            (visitor as IVisitor<MultiplyExpression>).VisitEnter(this);
            this.LeftOperand.Accept(visitor);
            this.RightOperand.Accept(visitor);
            (visitor as IVisitor<MultiplyExpression>).VisitLeave(this);
        }
    }

    /// <summary>
    /// Represents an Expression that performs the '/' or '\' operation on two expressions.
    /// </summary>
    internal class DivideExpression : BinaryExpression
    {

        /// <summary>
        /// One class covers both division forms; Create passes true only for the backslash token,
        /// which gives IntegerDivision, and otherwise Division is set.
        /// </summary>
        public DivideExpression(bool isIntegerDivision)
            : base()
        {
            this.Operator = isIntegerDivision ? Operators.IntegerDivision : Operators.Division;
        }

        internal override void Accept(IExpressionVisitor visitor)
        {
            (visitor as IVisitor<DivideExpression>).VisitEnter(this);
            this.LeftOperand.Accept(visitor);
            this.RightOperand.Accept(visitor);
            (visitor as IVisitor<DivideExpression>).VisitLeave(this);
        }
    }

    /// <summary>
    /// Represents an Expression that performs the MOD operation on two expressions.
    /// </summary>
    internal class ModulusExpression : BinaryExpression
    {

        public ModulusExpression()
            : base()
        {
            // Create maps the MOD keyword, written in any case, to this node.
            this.Operator = Operators.Mod;
        }

        internal override void Accept(IExpressionVisitor visitor)
        {
            (visitor as IVisitor<ModulusExpression>).VisitEnter(this);
            this.LeftOperand.Accept(visitor);
            this.RightOperand.Accept(visitor);
            (visitor as IVisitor<ModulusExpression>).VisitLeave(this);
        }
    }

    /// <summary>
    /// Represents an Expression that performs the '&lt;&lt;' operation on two expressions.
    /// </summary>
    internal class LeftShiftExpression : BinaryExpression
    {

        public LeftShiftExpression()
            : base()
        {
            // Create builds this node from the "<<" token.
            this.Operator = Operators.LeftShift;
        }

        internal override void Accept(IExpressionVisitor visitor)
        {
            (visitor as IVisitor<LeftShiftExpression>).VisitEnter(this);
            this.LeftOperand.Accept(visitor);
            this.RightOperand.Accept(visitor);
            (visitor as IVisitor<LeftShiftExpression>).VisitLeave(this);
        }
    }

    /// <summary>
    /// Represents an Expression that performs the '&gt;&gt;' operation on two expressions.
    /// </summary>
    internal class RightShiftExpression : BinaryExpression
    {

        public RightShiftExpression()
            : base()
        {
            // Create builds this node from the ">>" token.
            this.Operator = Operators.RightShift;
        }

        internal override void Accept(IExpressionVisitor visitor)
        {
            (visitor as IVisitor<RightShiftExpression>).VisitEnter(this);
            this.LeftOperand.Accept(visitor);
            this.RightOperand.Accept(visitor);
            (visitor as IVisitor<RightShiftExpression>).VisitLeave(this);
        }
    }

    /// <summary>
    /// Represents an Expression that performs the LIKE operation on two expressions.
    /// </summary>
    internal class LikeExpression : BinaryExpression
    {

        public LikeExpression()
            : base()
        {
            // The node only records the operator; it has no matching logic of its own, so the
            // pattern rule lies with the visitor that evaluates it.
            this.Operator = Operators.Like;
        }

        internal override void Accept(IExpressionVisitor visitor)
        {
            (visitor as IVisitor<LikeExpression>).VisitEnter(this);
            this.LeftOperand.Accept(visitor);
            this.RightOperand.Accept(visitor);
            (visitor as IVisitor<LikeExpression>).VisitLeave(this);
        }
    }

    /// <summary>
    /// Node for the IS keyword built by Create; like the other binary nodes, it does no evaluation
    /// itself.
    /// </summary>
    internal class IsExpression : BinaryExpression
    {

        public IsExpression()
            : base()
        {
            this.Operator = Operators.Is;
        }

        internal override void Accept(IExpressionVisitor visitor)
        {
            (visitor as IVisitor<IsExpression>).VisitEnter(this);
            this.LeftOperand.Accept(visitor);
            this.RightOperand.Accept(visitor);
            (visitor as IVisitor<IsExpression>).VisitLeave(this);
        }
    }

    /// <summary>
    /// Shared base for And, Or and Xor. ShortCircuit is false after construction, and Create sets
    /// it to true only for ANDALSO and ORELSE, so Xor nodes built by Create never short-circuit.
    /// </summary>
    internal abstract class BooleanBinaryExpression : BinaryExpression
    {
        internal Boolean ShortCircuit { get; set; }
    }

    /// <summary>
    /// Represents an Expression that performs the '&' operation on two expressions.
    /// </summary>
    internal class AndExpression : BooleanBinaryExpression
    {

        public AndExpression()
            : base()
        {
            this.Operator = Operators.And;            
        }

        /// <summary>
        /// Both operands are always walked here, even when ShortCircuit is true; the flag only
        /// tells a visitor that evaluates the tree how to treat the right operand.
        /// </summary>
        internal override void Accept(IExpressionVisitor visitor)
        {
            (visitor as IVisitor<AndExpression>).VisitEnter(this);
            this.LeftOperand.Accept(visitor);
            this.RightOperand.Accept(visitor);
            (visitor as IVisitor<AndExpression>).VisitLeave(this);
        }
    }

    /// <summary>
    /// Represents an Expression that performs the '|' operation on two expressions.
    /// </summary>
    internal class OrExpression : BooleanBinaryExpression
    {

        public OrExpression()
            : base()
        {
            this.Operator = Operators.Or;
        }

        internal override void Accept(IExpressionVisitor visitor)
        {
            (visitor as IVisitor<OrExpression>).VisitEnter(this);
            this.LeftOperand.Accept(visitor);
            this.RightOperand.Accept(visitor);
            (visitor as IVisitor<OrExpression>).VisitLeave(this);
        }
    }

    /// <summary>
    /// Represents an Expression that performs the '^' operation on two expressions.
    /// </summary>
    internal class XorExpression : BooleanBinaryExpression
    {

        public XorExpression()
            : base()
        {
            this.Operator = Operators.Xor;
        }

        internal override void Accept(IExpressionVisitor visitor)
        {
            (visitor as IVisitor<XorExpression>).VisitEnter(this);
            this.LeftOperand.Accept(visitor);
            this.RightOperand.Accept(visitor);
            (visitor as IVisitor<XorExpression>).VisitLeave(this);
        }
    }

    /// <summary>
    /// Represents an Expression that performs the '=' operation on two expressions.
    /// </summary>
    internal class EqualExpression : BinaryExpression
    {

        public EqualExpression()
            : base()
        {
            this.Operator = Operators.Equal;
        }

        /// <summary>
        /// Reached only through IVisitor&lt;EqualExpression&gt;, so a visitor that lacks that
        /// interface cannot walk an "=" node.
        /// </summary>
        internal override void Accept(IExpressionVisitor visitor)
        {
            (visitor as IVisitor<EqualExpression>).VisitEnter(this);
            this.LeftOperand.Accept(visitor);
            this.RightOperand.Accept(visitor);
            (visitor as IVisitor<EqualExpression>).VisitLeave(this);
        }
    }

    /// <summary>
    /// Represents an Expression that performs the '&lt;&gt;' operation on two expressions.
    /// </summary>
    internal class DifferentExpression : BinaryExpression
    {

        public DifferentExpression()
            : base()
        {
            this.Operator = Operators.Different;
        }

        internal override void Accept(IExpressionVisitor visitor)
        {
            (visitor as IVisitor<DifferentExpression>).VisitEnter(this);
            // Dispatched through IVisitor<DifferentExpression>, which is separate from the Equal
            // interface, so a visitor must handle "<>" on its own.
            this.LeftOperand.Accept(visitor);
            this.RightOperand.Accept(visitor);
            (visitor as IVisitor<DifferentExpression>).VisitLeave(this);
        }
    }

    /// <summary>
    /// Represents an Expression that performs the '&gt;=' operation on two expressions.
    /// </summary>
    internal class EqualOrGreaterThanExpression : BinaryExpression
    {

        public EqualOrGreaterThanExpression()
            : base()
        {
            this.Operator = Operators.EqualOrGreaterThan;
        }

        internal override void Accept(IExpressionVisitor visitor)
        {
            (visitor as IVisitor<EqualOrGreaterThanExpression>).VisitEnter(this);
            this.LeftOperand.Accept(visitor);
            this.RightOperand.Accept(visitor);
            (visitor as IVisitor<EqualOrGreaterThanExpression>).VisitLeave(this);
        }
    }

    /// <summary>
    /// Represents an Expression that performs the '&lt;=' operation on two expressions.
    /// </summary>
    internal class EqualOrLessThanExpression : BinaryExpression
    {

        public EqualOrLessThanExpression()
            : base()
        {
            this.Operator = Operators.EqualOrLessThan;
        }

        internal override void Accept(IExpressionVisitor visitor)
        {
            (visitor as IVisitor<EqualOrLessThanExpression>).VisitEnter(this);
            this.LeftOperand.Accept(visitor);
            this.RightOperand.Accept(visitor);
            (visitor as IVisitor<EqualOrLessThanExpression>).VisitLeave(this);
        }
    }

    /// <summary>
    /// Represents an Expression that performs the '&gt;' operation on two expressions.
    /// </summary>
    internal class GreaterThanExpression : BinaryExpression
    {

        public GreaterThanExpression()
            : base()
        {
            this.Operator = Operators.GreaterThan;
        }

        internal override void Accept(IExpressionVisitor visitor)
        {
            (visitor as IVisitor<GreaterThanExpression>).VisitEnter(this);
            this.LeftOperand.Accept(visitor);
            this.RightOperand.Accept(visitor);
            (visitor as IVisitor<GreaterThanExpression>).VisitLeave(this);
        }
    }

    /// <summary>
    /// Represents an Expression that performs the '&lt;' operation on two expressions.
    /// </summary>
    internal class LessThanExpression : BinaryExpression
    {

        public LessThanExpression()
            : base()
        {
            this.Operator = Operators.LessThan;
        }

        internal override void Accept(IExpressionVisitor visitor)
        {
            (visitor as IVisitor<LessThanExpression>).VisitEnter(this);
            this.LeftOperand.Accept(visitor);
            this.RightOperand.Accept(visitor);
            (visitor as IVisitor<LessThanExpression>).VisitLeave(this);
        }
    }

    /// <summary>
    /// Leaf node that holds a typed constant; it has no children and never reports an aggregate.
    /// </summary>
    internal abstract class Literal<T> : Expression
    {
        internal override bool ContainsAggregates
        {
            get
            {
                return false;
            }
        }

        internal T Value { get; set; }
        internal Token Token { get; set; }

        /// <summary>
        /// IConvertible values are formatted with the invariant culture, so the text, and with it
        /// Equals and GetHashCode, does not change with the current culture: 1.5 renders as "1.5"
        /// even where the decimal separator is a comma. Other values use their own ToString, which
        /// requires Value to be non-null.
        /// </summary>
        public override String ToString()
        {
            IConvertible convertibleValue = this.Value as IConvertible;
            return convertibleValue == null ? this.Value.ToString() : convertibleValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
