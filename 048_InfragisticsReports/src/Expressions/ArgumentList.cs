/*
 * Holds the ordered arguments of a call as an expression node. Arguments are appended with Add,
 * rendered comma-separated by ToString, and visited in order between this node's own VisitEnter
 * and VisitLeave. The aggregate and post-processing flags are true when any argument reports them,
 * so both are false for an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Infragistics.Reports.Expressions
{
    internal class ArgumentList : Expression
    {
        public override string ToString()
        {
            var sb = new StringBuilder();
            // Set after the first argument is written, so ", " goes before every argument but the
            // first: arguments x and y give "Id<x>, Id<y>", and an empty list gives an empty
            // string.
            bool first = false;
            foreach (var argument in Arguments)
            {
                if (first)
                {
                    sb.Append(", ");
                }

                sb.Append(argument);
                first = true;
            }

            return sb.ToString();
        }

        internal override bool ContainsAggregates
        {
            get
            {
                return Arguments.Any(argument => argument.ContainsAggregates);
            }
        }

        internal override void Accept(IExpressionVisitor visitor)
        {
            ((IVisitor<ArgumentList>)visitor).VisitEnter(this);
            foreach (var argument in Arguments)
            {
                argument.Accept(visitor);
            }

            ((IVisitor<ArgumentList>)visitor).VisitLeave(this);
        }

        internal ArgumentList()
        {
            this.Arguments = new List<Expression>();
        }

        internal IList<Expression> Arguments { get; set; }

        internal void Add(Expression argument)
        {
            this.Arguments.Add(argument);
        }

        internal override bool RequiresPostProcessing
        {
            get
            {
                return Arguments.Any(argument => argument.RequiresPostProcessing);
            }
        }
    }
}
