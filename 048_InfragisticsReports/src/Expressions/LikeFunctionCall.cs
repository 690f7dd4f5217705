/*
 * Declares the built-in Like function, which takes two String operands and returns Boolean.
 */
using System.Collections.Generic;

namespace Infragistics.Reports.Expressions
{
    internal sealed class LikeFunctionCall : FunctionCall
    {
        public LikeFunctionCall()
        {
            this.Name = "Like";
            this.FunctionType = FunctionType.BuiltIn;
            this.ReturnType = DeferedType.GetSpecificType("System.Boolean");
            // The order is fixed, leftOperand before rightOperand, so an argument's position
            // decides which operand it binds to. Both types are DeferedType names for
            // System.String, not resolved types.
            this.Parameters = new List<Variable>
            {
                new Variable
                {
                    Name = "leftOperand",
                    VariableType = DeferedType.GetSpecificType("System.String"),
                },
                new Variable
                {
                    Name = "rightOperand",
                    VariableType = DeferedType.GetSpecificType("System.String"),
                },
            };
        }
    }
}
