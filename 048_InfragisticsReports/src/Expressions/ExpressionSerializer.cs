/*
 * Turns an expression tree back into formula text with a post-order walk: each VisitLeave runs
 * after a node's children have been written and pushed their text onto _serializedOperands, pops
 * that text, combines it with the node's operator or keyword, and pushes the result. When the
 * whole tree has been visited, one string stays on the stack for the root, and Result reads it.
 * Every composite handler depends on its children having pushed exactly one string each. An extra
 * push or pop leaves the stack out of step, and a pop on an empty stack throws
 * InvalidOperationException. An instance holds its stack between walks, so each tree needs a fresh
 * serializer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Reports.Expressions
{
    /// <summary>
    /// Responsible for serializing a tree of <see cref="Expression"/>s.
    /// </summary>
    internal class ExpressionSerializer : ExpressionVisitorBase
    {
        /// <summary>
        /// Flag indicating whether to include the '=' when serializing.
        /// </summary>
        private bool _useEqualsSign = true;

        /// <summary>
        /// Stack for temporary serialized expression pieces.
        /// </summary>
        private Stack<string> _serializedOperands = new Stack<string>();

        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public ExpressionSerializer()
        {
        }

        /// <summary>
        /// Constructor that allows to specify whether to include the '=' when serializing.
        /// </summary>
        /// <param name="useEqualsSign">True to include the '=', false otherwise.</param>
        public ExpressionSerializer(bool useEqualsSign)
        {
            // When false, Result returns the bare formula, for example "a + b" instead of "=a +
            // b"; the parameterless constructor keeps the default of true.
            this._useEqualsSign = useEqualsSign;
        }

        /// <summary>
        /// Serialization result.
        /// </summary>
        public string Result
        {
            get
            {
                // Stack enumeration starts at the top, so FirstOrDefault returns the root's text
                // after a complete walk. If nothing was visited it is null, and the concatenation
                // gives "=" or an empty string.
                return
                    (this._useEqualsSign ? "=" : string.Empty) +
                    this._serializedOperands.FirstOrDefault();
            }
        }

        /// <summary>
        /// Visits an <see cref="AddExpression"/>
        /// </summary>
        public override void VisitLeave(AddExpression expression)
        {
            DataContract.NotNull(expression, "expression");
            // The left operand was pushed first, so the right operand's text is on top and must be
            // popped first. For a + b the stack holds ["a", "b"], the pops give right = "b" and
            // left = "a", and "a + b" is pushed. Every binary handler below follows this pop
            // order.
            string right = this._serializedOperands.Pop();
            string left = this._serializedOperands.Pop();
            this._serializedOperands.Push(Parenthesize(expression.HasParenthesis, left + " + " + right));
        }

        /// <summary>
        /// Visits a <see cref="AndExpression"/>
        /// </summary>
        public override void VisitLeave(AndExpression expression)
        {
            DataContract.NotNull(expression, "expression");
            string right = this._serializedOperands.Pop();
            string left = this._serializedOperands.Pop();
            // ShortCircuit selects the keyword, so the written form keeps the distinction: AndAlso
            // for short-circuit evaluation and And for the non-short-circuit form.
            if (expression.ShortCircuit)
            {
                this._serializedOperands.Push(Parenthesize(expression.HasParenthesis, left + " AndAlso " + right));
            }
            else
            {
                this._serializedOperands.Push(Parenthesize(expression.HasParenthesis, left + " And " + right));
            }
        }

        /// <summary>
        /// Collapses all argument strings into a single stack entry, so FunctionCallExpression only
        /// has to pop once for its arguments. No parentheses are added here.
        /// </summary>
        public override void VisitLeave(ArgumentList expression)
        {
            DataContract.NotNull(expression, "expression");
            var operands = new List<string>();
            // Inserting each popped string at index 0 restores left-to-right order. Arguments x,
            // y, z leave z on top; the pops build [z], then [y, z], then [x, y, z].
            for (int i = 0; i < expression.Arguments.Count(); i++)
            {
                operands.Insert(0, this._serializedOperands.Pop());
            }
            // With zero arguments an empty string is pushed. A call whose Arguments object exists
            // but is empty therefore still has one entry to pop.
            this._serializedOperands.Push(string.Join(
                ", ",
                operands)
            );
        }

        /// <summary>
        /// Each literal handler is a leaf, so nothing is popped; it pushes its own text through
        /// AppendToken.
        /// </summary>
        public override void VisitLeave(BooleanLiteral expression)
        {
            AppendToken(expression);
        }

        public override void VisitLeave(CharacterLiteral expression)
        {
            AppendToken(expression);
        }

        /// <summary>
        /// A context node is written as the name of its scope enum value and acts as a leaf in the
        /// stack.
        /// </summary>
        public override void VisitLeave(ContextExpression expression)
        {
            DataContract.NotNull(expression, "expression");
            this._serializedOperands.Push(Parenthesize(expression.HasParenthesis, 
                        expression.Scope.ToString()));
        }

        public override void VisitLeave(DifferentExpression expression)
        {
            DataContract.NotNull(expression, "expression");
            string right = this._serializedOperands.Pop();
            string left = this._serializedOperands.Pop();
            this._serializedOperands.Push(Parenthesize(expression.HasParenthesis, left + " <> " + right));
        }

        public override void VisitLeave(DivideExpression expression)
        {
            DataContract.NotNull(expression, "expression");
            string right = this._serializedOperands.Pop();
            string left = this._serializedOperands.Pop();
            this._serializedOperands.Push(Parenthesize(expression.HasParenthesis, left + " / " + right));
        }

        public override void VisitLeave(DoubleLiteral expression)
        {
            AppendToken(expression);
        }

        public override void VisitLeave(EqualExpression expression)
        {
            DataContract.NotNull(expression, "expression");
            string right = this._serializedOperands.Pop();
            string left = this._serializedOperands.Pop();
            this._serializedOperands.Push(Parenthesize(expression.HasParenthesis, left + " = " + right));
        }

        public override void VisitLeave(EqualOrGreaterThanExpression expression)
        {
            DataContract.NotNull(expression, "expression");
            string right = this._serializedOperands.Pop();
            string left = this._serializedOperands.Pop();
            this._serializedOperands.Push(Parenthesize(expression.HasParenthesis, left + " >= " + right));
        }

        public override void VisitLeave(EqualOrLessThanExpression expression)
        {
            DataContract.NotNull(expression, "expression");
            string right = this._serializedOperands.Pop();
            string left = this._serializedOperands.Pop();
            this._serializedOperands.Push(Parenthesize(expression.HasParenthesis, left + " <= " + right));
        }

        /// <summary>
        /// Assumes the primary expression, when present, was pushed before the argument list, so
        /// the arguments entry is popped first. For obj.Sum(1, 2) the stack holds ["obj", "1, 2"]
        /// and "obj.Sum(1, 2)" is pushed.
        /// </summary>
        public override void VisitLeave(FunctionCallExpression expression)
        {
            DataContract.NotNull(expression, "expression");
            string arguments;
            // A null argument list has pushed nothing, so popping here would take the primary
            // expression's or an unrelated entry; the empty string gives "Name()".
            if (expression.Arguments == null)
            {
                arguments = string.Empty;
            }
            else
            {
                arguments = this._serializedOperands.Pop();
            }
            string primaryExpression = string.Empty;
            if (expression.PrimaryExpression != null)
            {
                // The dot is added only when a primary expression exists; otherwise the call is
                // written as a bare function name.
                primaryExpression = this._serializedOperands.Pop() + ".";
            }
            var funcName = expression.FunctionName.Value;
            this._serializedOperands.Push(Parenthesize(expression.HasParenthesis, (primaryExpression + funcName + "(" + arguments + ")")));
        }

        public override void VisitLeave(GreaterThanExpression expression)
        {
            DataContract.NotNull(expression, "expression");
            string right = this._serializedOperands.Pop();
            string left = this._serializedOperands.Pop();
            this._serializedOperands.Push(Parenthesize(expression.HasParenthesis, left + " > " + right));
        }

        public override void VisitLeave(IdentifierLiteral expression)
        {
            AppendToken(expression);
        }

        public override void VisitLeave(IntegerLiteral expression)
        {
            AppendToken(expression);
        }

        public override void VisitLeave(IsExpression expression)
        {
            DataContract.NotNull(expression, "expression");
            string right = this._serializedOperands.Pop();
            string left = this._serializedOperands.Pop();
            this._serializedOperands.Push(Parenthesize(expression.HasParenthesis, left + " Is " + right));
        }

        public override void VisitLeave(LeftShiftExpression expression)
        {
            DataContract.NotNull(expression, "expression");
            string right = this._serializedOperands.Pop();
            string left = this._serializedOperands.Pop();
            this._serializedOperands.Push(Parenthesize(expression.HasParenthesis, left + " << " + right));
        }

        public override void VisitLeave(LessThanExpression expression)
        {
            DataContract.NotNull(expression, "expression");
            string right = this._serializedOperands.Pop();
            string left = this._serializedOperands.Pop();
            this._serializedOperands.Push(Parenthesize(expression.HasParenthesis, left + " < " + right));
        }

        public override void VisitLeave(LikeExpression expression)
        {
            DataContract.NotNull(expression, "expression");
            string right = this._serializedOperands.Pop();
            string left = this._serializedOperands.Pop();
            this._serializedOperands.Push(Parenthesize(expression.HasParenthesis, left + " Like " + right));
        }

        /// <summary>
        /// A member chain pushes one string per member plus one for its inner expression, if
        /// present. For inner Fields and members A, B the stack ends with ["Fields", "A", "B"], and
        /// "Fields.A.B" is pushed.
        /// </summary>
        public override void VisitLeave(MemberAccessExpression expression)
        {
            DataContract.NotNull(expression, "expression");
            var operands = new List<string>();
            for (int i = 0; i < expression.Members.Count(); i++)
            {
                operands.Insert(0, this._serializedOperands.Pop());
            }
            // The inner expression was pushed before any member, so it is popped last and inserted
            // in front of the chain.
            if (expression.InnerExpression != null)
            {
                operands.Insert(0, this._serializedOperands.Pop());
            }
            this._serializedOperands.Push(Parenthesize(expression.HasParenthesis, string.Join(
                ".",
                operands
            )));
        }

        /// <summary>
        /// Modulus, Is, Like, Xor and the logical operators are written with VB-style keywords,
        /// while arithmetic, comparison and shift operators use symbols such as &lt;&gt; and
        /// &lt;&lt;.
        /// </summary>
        public override void VisitLeave(ModulusExpression expression)
        {
            DataContract.NotNull(expression, "expression");
            string right = this._serializedOperands.Pop();
            string left = this._serializedOperands.Pop();
            this._serializedOperands.Push(Parenthesize(expression.HasParenthesis, left + " Mod " + right));
        }

        public override void VisitLeave(MultiplyExpression expression)
        {
            DataContract.NotNull(expression, "expression");
            string right = this._serializedOperands.Pop();
            string left = this._serializedOperands.Pop();
            this._serializedOperands.Push(Parenthesize(expression.HasParenthesis, left + " * " + right));
        }

        /// <summary>
        /// Unary: only one operand is popped, so the entry below it stays for the parent node.
        /// </summary>
        public override void VisitLeave(NegationExpression expression)
        {
            DataContract.NotNull(expression, "expression");
            string right = this._serializedOperands.Pop();
            this._serializedOperands.Push(Parenthesize(expression.HasParenthesis, "-" + right));
        }

        public override void VisitLeave(NotExpression expression)
        {
            DataContract.NotNull(expression, "expression");
            string right = this._serializedOperands.Pop();
            this._serializedOperands.Push(Parenthesize(expression.HasParenthesis, "Not " + right));
        }

        /// <summary>
        /// Same keyword choice as AndExpression: OrElse when ShortCircuit is set, Or otherwise.
        /// </summary>
        public override void VisitLeave(OrExpression expression)
        {
            DataContract.NotNull(expression, "expression");
            string right = this._serializedOperands.Pop();
            string left = this._serializedOperands.Pop();
            if (expression.ShortCircuit)
            {
                this._serializedOperands.Push(Parenthesize(expression.HasParenthesis, left + " OrElse " + right));
            }
            else
            {
                this._serializedOperands.Push(Parenthesize(expression.HasParenthesis, left + " Or " + right));
            }
        }

        public override void VisitLeave(RightShiftExpression expression)
        {
            DataContract.NotNull(expression, "expression");
            string right = this._serializedOperands.Pop();
            string left = this._serializedOperands.Pop();
            this._serializedOperands.Push(Parenthesize(expression.HasParenthesis, left + " >> " + right));
        }

        public override void VisitLeave(StringLiteral expression)
        {
            AppendToken(expression);
        }

        public override void VisitLeave(SubstractExpression expression)
        {
            DataContract.NotNull(expression, "expression");
            string right = this._serializedOperands.Pop();
            string left = this._serializedOperands.Pop();
            this._serializedOperands.Push(Parenthesize(expression.HasParenthesis, left + " - " + right));
        }

        public override void VisitLeave(XorExpression expression)
        {
            DataContract.NotNull(expression, "expression");
            string right = this._serializedOperands.Pop();
            string left = this._serializedOperands.Pop();
            this._serializedOperands.Push(Parenthesize(expression.HasParenthesis, left + " Xor " + right));
        }

        /// <summary>
        /// Adds parentheses only where the node itself was marked as parenthesized; precedence is
        /// never computed here. For example, (true, "a + b") gives "(a + b)".
        /// </summary>
        private static string Parenthesize(bool useParenthesis, string s)
        {
            return (useParenthesis ? "(" : string.Empty) +
                    s +
                    (useParenthesis ? ")" : string.Empty);
        }

        /// <summary>
        /// Appends the token to the serialized expression.
        /// </summary>
        /// <param name="expression">Literal used to serialize.</param>
        private void AppendToken<T>(Literal<T> expression)
        {
            // Uses the token text as it was scanned, so the literal keeps the spelling it was
            // written with.
            if (expression.Token != null &&
                !string.IsNullOrEmpty(expression.Token.val))
            {
                this._serializedOperands.Push(
                    Parenthesize(expression.HasParenthesis, expression.Token.val));
            }
            else
            {
                // Without a token, or with empty token text, the parsed value's ToString() is
                // written instead.
                this._serializedOperands.Push(
                    Parenthesize(expression.HasParenthesis, expression.Value.ToString()));
            }
        }
    }
}
