/*
 * Validates a section scope by running the base validator on the scope and then each child's
 * validator from the host, returning all errors in that order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Reports.Engine
{
    internal class DataScopeValidator : DefaultControlValidator
    {
        private IEnumerable<IReportItemValidator> ContentValidatores { get; set; }

        internal DataScopeValidator(SectionScope scope, IControlValidatorHost host)
            : base(scope, host)
        {
            // The query is deferred, so the host is asked for child validators whenever Validate
            // enumerates it, not here.
            this.ContentValidatores = from item in scope.Children select host.GetValidatorFor(item);
        }

        public override IEnumerable<EngineError> Validate()
        {
            List<EngineError> errors = new List<EngineError>();
            errors.AddRange(base.Validate());
            errors.AddRange(this.ContentValidatores.SelectMany(validator => validator.Validate()));

            return errors;
        }

        [ControlValidatorFactory(typeof(Infragistics.Reports.SectionScope))]
        internal static IReportItemValidator SectionScopeValidatorFactory(ReportItem item, IControlValidatorHost host)
        {
            return new DataScopeValidator((Infragistics.Reports.SectionScope)item, host);
        }
    }
}
