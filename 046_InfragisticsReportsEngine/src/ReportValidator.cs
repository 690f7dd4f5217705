using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Reports.Expressions;

namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// Returns a collection of errors for Report object.
    /// </summary>
    internal class ReportValidator : DefaultControlValidator
    {
        #region .ctor
        /// <summary>
        /// Initializes a new instance of <see cref="ReportValidator"/> class.
        /// </summary>
        /// <param name="report">A report.</param>
        /// <param name="host">A host.</param>
        internal ReportValidator(Report report, IControlValidatorHost host)
            : base(report, host)
        {
            this.Report = report;
            // The host must also implement IControlModelManager, or this cast throws.
            this.Context = ((IControlModelManager)host).EvaluationContext;
            // This query is lazy, so section validators are created again each time it is
            // enumerated.
            this.ContentValidators = Report.Sections.Select(host.GetValidatorFor);
        }
        #endregion .ctor

        #region Implementation of IReportItemValidatorAdv
        #region ValidateParameters
        
        /// <summary>
        /// Returns a collection of validation errors for a parameters in this instance of <see cref="Report"/>.
        /// </summary>
        /// <returns>A collection of validation errors.</returns>
        public IEnumerable<EngineError> ValidateParameters()
        {
            var result = new List<EngineError>();

            // Only parameters whose valid values point to a named data source are checked; the
            // others have nothing to validate here.
            IEnumerable<Infragistics.Reports.Parameter> validParameters = this.Report.Parameters.Where((Infragistics.Reports.Parameter parameter) => parameter.ValidValues != null && parameter.ValidValues.DataSourceReference != null && !string.IsNullOrEmpty(parameter.ValidValues.DataSourceReference.DataSourceName));
            foreach (Infragistics.Reports.Parameter parameter in validParameters)
            {
                ParameterDataSourceReference valueReference = parameter.ValidValues.DataSourceReference;

                // Validate that value and label members specified.
                if (string.IsNullOrEmpty(valueReference.ValueMember))
                    result.Add(new InvalidParameterValueMember(parameter.Name, valueReference.DataSourceName));
                if (string.IsNullOrEmpty(valueReference.LabelMember))
                    result.Add(new InvalidParameterLabelMember(parameter.Name, valueReference.DataSourceName));

                /* If the data source is a data source defined in this report, 
                * check whether that data source has some dependencies on this 
                * parameter, which would result in recursion. */
                DataSource datasource = this.Report.DataSources.FirstOrDefault(ds => ds.Name.Equals(valueReference.DataSourceName, StringComparison.OrdinalIgnoreCase));
                if (datasource == null)
                {
                    // An unknown data source is only a warning, and the recursion check is skipped
                    // because there is no definition to inspect.
                    result.Add(new DataSourceNotFoundEngineError(valueReference.DataSourceName, parameter.Name, Infragistics.Reports.ErrorSeverity.Warning));
                    continue;
                }
                // Flags a data source whose evaluation depends on this same parameter, which would
                // recurse when its valid values are loaded.
                if (Utilities.CheckIfDataSourceCausesRecursion(parameter.Name, this.Context,
                    this.Report.Parameters, this.Report.DataSources, datasource.Name))
                {
                    result.Add(new RecursiveParameterDefinitionEngineError(parameter.Name, datasource.Name));
                }
            }

            return result;
        }
        #endregion ValidateParameters

        #region Validate

        public override IEnumerable<EngineError> Validate()
        {
            // Validate common properties...
            var result = new List<EngineError>();
            // Base validation runs first, so its errors come before the section errors in the
            // result.
            result.AddRange(base.Validate());
            // Validate only the content of the report and do not check and properties.
            result.AddRange(this.ContentValidators.SelectMany(validator => validator.Validate()));

            return result;
        }

        #endregion Validate

        #endregion Implementation of IReportItemValidatorAdv

        #region Factory Methods
        [ControlValidatorFactory(typeof(Report))]
        internal static IReportItemValidator ReportValidatorFactory(ReportItem item, IControlValidatorHost host)
        {
            return new ReportValidator((Report)item, host);
        }
        #endregion Factory Methods

        #region Private Properties
        private Report Report { get; set; }
        private IEvaluationContext Context { get; set; }
        private IEnumerable<IReportItemValidator> ContentValidators { get; set; }
        #endregion Private Properties
    }
}
