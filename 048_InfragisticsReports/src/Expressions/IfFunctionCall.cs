/*
 * Declares the built-in If function, which takes a Boolean condition and two Object-typed branch
 * values and returns Object.
 */
using System.Collections.Generic;

namespace Infragistics.Reports.Expressions
{
    internal sealed class IfFunctionCall : FunctionCall
    {
        public IfFunctionCall()
        {
            this.Name = "If";
            this.FunctionType = FunctionType.BuiltIn;
            this.ReturnType = DeferedType.GetSpecificType("System.Object");
            // The list order is the argument order: condition first, then the value for true, then
            // the value for false. Each type is a DeferedType name, not a resolved type.
            this.Parameters = new List<Variable>
            {
                new Variable
                {
                    Name = "condition",
                    VariableType = DeferedType.GetSpecificType("System.Boolean"),
                },
                new Variable
                {
                    Name = "valueIfTrue",
                    VariableType = DeferedType.GetSpecificType("System.Object"),
                },
                new Variable
                {
                    Name = "valueIfFalse",
                    VariableType = DeferedType.GetSpecificType("System.Object"),
                },
            };
        }
    }
}
