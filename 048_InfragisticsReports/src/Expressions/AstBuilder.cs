/*
 * Builds expression tree nodes for the parser. Static factories turn tokens into literal nodes by
 * stripping their delimiters and parsing the text with the invariant culture. Instance methods
 * share one operand stack: the negation, not and binary builders pop from it and push their result
 * back. The member access builders flatten nested member access chains into one member list, and
 * for unqualified names they ask the evaluation context which scope applies, reporting problems to
 * the error manager. Callers must push operands left to right before BuildBinaryExpression,
 * because it pops the right operand first.
 */
using Infragistics.Reports.Expressions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
namespace Infragistics.Reports.Expressions
{
    internal class AstBuilder
    {
        #region Constants
        private const string AtSymbol = "@";
        #endregion


        #region Fields
        /// <summary>
        /// Operand stack used by Push, Pop and the negation, not and binary builders; Push skips
        /// nulls, so it only holds real nodes.
        /// </summary>
        private readonly Stack<Expression> _operands;
        #endregion

        #region Constructors
        public AstBuilder()
        {
            _operands = new Stack<Expression>();
        }

        
        #endregion

        #region  Methods
        internal static BooleanLiteral BuildBooleanLiteral(Token token, bool value)
        {
            System.Diagnostics.Debug.Assert(token != null, "Token cannot be null.");
            return new BooleanLiteral
            {
                Value = value,
                Token = token
            };
        }

        internal static IntegerLiteral BuildIntegerLiteral(Token token)
        {
            System.Diagnostics.Debug.Assert(token != null, "Token cannot be null.");
            // NumberStyles.Integer with the invariant culture reads "42" as 42 whatever the thread
            // culture; text beyond the Int64 range makes Parse throw OverflowException instead of
            // clamping.
            return new IntegerLiteral
            {
                Value = Int64.Parse(token.val, System.Globalization.NumberStyles.Integer, CultureInfo.InvariantCulture),
                Token = token
            };
        }

        internal static DoubleLiteral BuildDoubleLiteral(Token token)
        {
            System.Diagnostics.Debug.Assert(token != null, "Token cannot be null.");
            // NumberStyles.Float accepts a sign, a decimal point and an exponent such as "1.5e3"
            // but no thousands separators; the invariant culture always reads '.' as the decimal
            // point.
            return new DoubleLiteral
            {
                Value = Double.Parse(token.val, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture),
                Token = token
            };
        }

        internal static StringLiteral BuildStringLiteral(Token token)
        {
            System.Diagnostics.Debug.Assert(token != null, "Token cannot be null.");
            // A leading at sign marks a verbatim literal, whose content goes through a different
            // unescaping routine below.
            bool verbatimString = token.val.StartsWith(AtSymbol, StringComparison.OrdinalIgnoreCase);
            // Removes the delimiters: the token "abc" with quotes (length 5) yields 3 characters
            // from index 1, and @"abc" (length 6) skips two leading characters and one trailing
            // one, also yielding abc; the token must be at least that long.
            string literal = token.val.Substring(verbatimString ? 2 : 1, token.val.Length - (verbatimString ? 3 : 2));
            return new StringLiteral
            {
                Value = verbatimString ? StringHelper.ParseVerbatimStringLiteral(literal) : StringHelper.ParseLiteral(literal),
                Token = token
            };
        }

        internal static CharacterLiteral BuildCharacterLiteral(Token token)
        {
            System.Diagnostics.Debug.Assert(token != null, "Token cannot be null.");

            // Drops the surrounding quote characters, so the token 'x' hands x to
            // StringHelper.ToChar.
            return new CharacterLiteral
            {
                Value = StringHelper.ToChar(token.val.Substring(1, token.val.Length - 2)),
                Token = token
            };
        }

        internal static Expression BuildIdentifierLiteral(Token token)
        {
            System.Diagnostics.Debug.Assert(token != null, "Token cannot be null.");

            return new IdentifierLiteral
            {
                Value = token.val,
                Token = token
            };
        }

        internal static Expression BuildOrExpression(Expression unaryExpression, Expression orExpression)
        {
            System.Diagnostics.Debug.Assert(unaryExpression != null);

            // Returns the or-part when one was built and otherwise the single operand itself, so a
            // lone operand gets no wrapper node.
            return orExpression ?? unaryExpression;
        }

        internal static MemberAccessExpression BuildMemberAccessExpression(Expression member)
        {
            MemberAccessExpression result = new MemberAccessExpression();
            // An existing member access is flattened rather than nested: its inner expression
            // becomes the first member, followed by its members in order, and the new node's
            // InnerExpression is left unset.
            MemberAccessExpression memberAccess = member as MemberAccessExpression;
            if (memberAccess != null)
            {
                result.AddMember(memberAccess.InnerExpression);
                foreach (Expression expression in memberAccess.Members)
                    result.AddMember(expression);
                return result;
            }
            result.AddMember(member);
            return result;
        }

        internal static void SetInnerExpressionToMemberAccess(MemberAccessExpression expression, Expression innerExpression)
        {
            // A member access given as the inner expression is inserted at the front of Members,
            // and InnerExpression keeps its old value; any other node becomes InnerExpression.
            MemberAccessExpression member = innerExpression as MemberAccessExpression;
            if (member != null)
                expression.Members.Insert( 0, innerExpression );
            else
                expression.InnerExpression = innerExpression;
            
        }

        internal static MemberAccessExpression BuildGlobalMemberAccessExpression(Expression member, IEvaluationContext evaluationContext, ErrorManager errorManager)
        {
            MemberAccessExpression result = BuildMemberAccessExpression(member);
            // The cast requires the first member to be an IdentifierLiteral; any other node type
            // throws InvalidCastException.
            var value = ((IdentifierLiteral)result.Members[0]).Value;
            ContextScope[] scope = evaluationContext.GetContextScopes( value ).ToArray();
            // Exactly Fields and Parent together resolve quietly to Fields; any other set of
            // several scopes uses the first one that is neither Fields nor Parent and also reports
            // the name as ambiguous.
            if( scope.Length > 1 )
            {
                if (scope.Length == 2 && scope.Contains(ContextScope.Fields) && scope.Contains(ContextScope.Parent))
                {
                    result.InnerExpression = new ContextExpression(ContextScope.Fields) { Inferred = true };
                }
                else
                {
                    result.InnerExpression = new ContextExpression(scope.Except(new[] { ContextScope.Fields, ContextScope.Parent }).First()) { Inferred = true };
                    errorManager.SemErr(SR.AmbiguousScopeErrorMsg(member)); 
                }
            }
            else if( scope.Length < 1 )
            {
                // No scope knows the name: an error is reported and InnerExpression is left unset
                // on the returned node.
                errorManager.SemErr(SR.UnableToFindScopeErrorMsg( member )); 
            }
            else
            {
                // A single matching scope becomes the inner context expression, flagged as
                // inferred because the text did not name it.
                result.InnerExpression = new ContextExpression(scope[0]) { Inferred = true };
            }
            return result;
        }

        internal static Expression BuildFunctionCall( IdentifierLiteral functionName, ArgumentList arguments )
        {
            return new FunctionCallExpression { FunctionName = functionName, Arguments = arguments };
        }

        internal static bool IsContextExpression(Expression expression)
        {
            return ContextExpression.IsContextExpression(expression);
        }

        internal static Expression BuildContextExpression(Expression expression)
        {
            // The cast requires an IdentifierLiteral; its text is used as the context name.
            return new ContextExpression(((IdentifierLiteral)expression).Value);
        }

        internal static Expression BuildUnaryExpression(Expression value, Expression call )
        {
            // The cast requires a function call node; value becomes its primary expression, and
            // the same call object is returned.
            FunctionCallExpression functionCall = (FunctionCallExpression)call;
            functionCall.PrimaryExpression = value;
            return call;
        }

        /// <summary>
        /// Pop removes the stack top, which is expected to be innerExpression pushed earlier, so
        /// the stack keeps one entry for the wrapped operand.
        /// </summary>
        internal Expression BuildNegationExpression(Expression innerExpression)
        {
            NegationExpression expression = new NegationExpression { InternalExpression = innerExpression };
            Pop();
            Push(expression);
            return expression;
        }

        internal Expression BuildNotExpression(Expression innerExpression)
        {
            NotExpression expression = new NotExpression { InternalExpression = innerExpression };
            Pop();
            Push(expression);
            return expression;
        }

        internal Expression BuildBinaryExpression(string @operator)
        {
            // The right operand is popped first because it was pushed last: for a - b pushed as a
            // then b, right is b and left is a.
            Expression rightOperand = Pop();
            Expression leftOperand = Pop();

            // Right is null only when the stack was empty; then left is null as well, and nothing
            // is pushed.
            if (rightOperand == null)
                return leftOperand;

            // BinaryExpression.Create picks the node type from the operator text, and the result
            // is pushed so it can be an operand of the next operator.
            BinaryExpression binaryExpression = BinaryExpression.Create(@operator);
            binaryExpression.LeftOperand = leftOperand;
            binaryExpression.RightOperand = rightOperand;
            Push(binaryExpression);
            return binaryExpression;
        }

        internal void Push(Expression expression)
        {
            if (expression != null)
                _operands.Push(expression);
        }

        internal Expression Pop()
        {
            // An empty stack yields null instead of throwing InvalidOperationException.
            if (_operands.Count > 0)
                return _operands.Pop();
            return null;
        }


        #endregion  // Methods
    }
}
