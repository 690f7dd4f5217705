/*
 * Describes a named, typed value whose Value delegate produces the object when invoked. Children
 * maps names to nested variables and stays null until it is assigned.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Reports.Expressions
{
    internal class Variable
    {
        public string Name { get; set; }

        public IType VariableType { get; set; }

        public Func<object> Value { get; set; }

        internal Dictionary<string, Variable> Children { get; set; }
    }
}
