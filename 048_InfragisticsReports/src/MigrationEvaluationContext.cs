/*
 * Evaluation context used for migration that finds which context scopes define an unqualified
 * identifier. It first searches the named scope variables and, only if none of them match,
 * searches every data source relation and reports matches there as Fields. Adding data sources is
 * a no-op, so lookups rely only on the variables already present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Reports.Expressions;

namespace Infragistics.Reports
{
    internal class MigrationEvaluationContext : EvaluationContext
    {
        #region IEvaluationContext Members

        /// <summary>
        /// Data sources are ignored, so InternalVariables must already contain everything that
        /// GetContextScopes needs.
        /// </summary>
        public override void AddDataSource(DataSource dataSource)
        {
            // Do noting
        }

        public override IEnumerable<ContextScope> GetContextScopes(string unqualifiedIdentifier)
        {
            List<ContextScope> contextScope = new List<ContextScope>();

            foreach (Variable variable in this.InternalVariables.Values)
            {
                Variable unqualifiedIndeitifierVariable;
                // DataSources and Parent are excluded because they are not parsed as scopes. Each
                // other variable's name is parsed case-insensitively as a ContextScope, and a name
                // that is not an enum member makes Enum.Parse throw ArgumentException.
                if (variable.Name != "DataSources" &&
                    variable.Name != "Parent" &&
                    variable.Children.TryGetValue(unqualifiedIdentifier, out unqualifiedIndeitifierVariable))
                {
                    contextScope.Add((ContextScope)Enum.Parse(typeof(ContextScope), variable.Name, true));
                }
            }

            // We have to check all relations (this cannot be only by name)
            if (!contextScope.Any())
            {
                // Requires a "DataSources" entry, or the indexer throws. Fields is added once per
                // matching relation, so several relations that share the identifier give repeated
                // Fields entries.
                foreach (var dataSourceRelation in this.InternalVariables["DataSources"].Children.Values)
                {
                    Variable relationValue;
                    if (dataSourceRelation.Children.TryGetValue(unqualifiedIdentifier, out relationValue))
                    {
                        contextScope.Add(ContextScope.Fields);
                    }
                }
            }

            return contextScope;
        }
        #endregion
    }
}
