/*
 * Declares the built-in IsNull function. It takes one argument of declared type System.Object and
 * returns System.Boolean, and both types are held as DeferedType names rather than resolved types.
 */
using System.Collections.Generic;

namespace Infragistics.Reports.Expressions
{
    internal sealed class IsNullFunctionCall : FunctionCall
    {
        internal IsNullFunctionCall()
        {
            this.Name = "IsNull";
            this.FunctionType = FunctionType.BuiltIn;
            this.ReturnType = DeferedType.GetSpecificType("System.Boolean");
            this.Parameters = new List<Variable>
            {
                new Variable
                {
                    Name = "argument",
                    VariableType = DeferedType.GetSpecificType("System.Object"),
                },
            };
        }
    }
}
