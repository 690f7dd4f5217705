using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// Concrete implementation of valildator for
    /// <see cref="Section"/> control and its derivations.
    /// </summary>
    internal class SectionValidator : DefaultControlValidator
    {
        internal SectionValidator(SectionBase section, IControlValidatorHost host)
            : base(section, host)
        {
            // This is a deferred query. A validator is created for each child each time
            // ControlValidators is enumerated, not here.
            ControlValidators = from child in section.Children.OfType<ReportItem>()
                                select host.GetValidatorFor(child);

            // A page break is invalid when some other item starts strictly above it and ends
            // strictly below its bottom edge. An item that only touches the break's edges does not
            // count.
            InvalidPageBreaks = from pb in section.Children.OfType<PageBreak>()
                                where section.Children.OfType<ReportItem>().Any(c => c != pb && c.Top.InPixels < pb.Top.InPixels
                                    && c.Top.InPixels + c.Height.InPixels > pb.Top.InPixels + pb.Height.InPixels)
                                select pb;
        }

        /// <summary>
        /// Executes the validation over the control definition
        /// and all its components.
        /// </summary>
        /// <returns>>IEnumerable instances of <see cref="EngineError"/> (may be empty but cannot be null)  </returns>
        public override IEnumerable<EngineError> Validate()
        {
            List<EngineError> validationErrors = new List<EngineError>();


            validationErrors.AddRange(base.Validate());
            validationErrors.AddRange(ControlValidators.SelectMany(validator => validator.Validate()));

            // All invalid page breaks in the section are reported as one error.
            if (InvalidPageBreaks.Any())
            {
                // pagebreak lies inside another item of the section
                validationErrors.Add(new ReportStructureEngineError(SR.InvalidPageBreakErrorMsg, new InvalidOperationException(SR.InvalidPageBreakErrorMsg)));
            }


            return validationErrors;
        }



        #region StaticFactoryMethod

        /// <summary>
        /// The factory delegate defined within
        ///  <see cref="ControlValidatorFactoryAttribute"/> for 
        /// section control defined in <see cref="ReportControl"/>.
        /// </summary>
        /// <param name="item">The item for which validator will be created.</param>
        /// <param name="host">The validators' host.</param>
        /// <returns>layout section validator.</returns>
        [ControlValidatorFactory(typeof(Section))]
        internal static IReportItemValidator SectionValidatorFactory(ReportItem item, IControlValidatorHost host)
        {
            return new SectionValidator((Section)item, host);
        }

        /// <summary>
        /// The factory delegate defined within
        ///  <see cref="ControlValidatorFactoryAttribute"/> for 
        /// page header section control defined in <see cref="ReportControl"/>.
        /// </summary>
        /// <param name="item">The item for which validator will be created.</param>
        /// <param name="host">The validators' host.</param>
        /// <returns>layout section validator.</returns>
        [ControlValidatorFactory(typeof(PageHeaderSection))]
        internal static IReportItemValidator PageHeaderSectionValidatorFactory(ReportItem item, IControlValidatorHost host)
        {
            return new SectionValidator((PageHeaderSection)item, host);
        }

        /// <summary>
        /// The factory delegate defined within
        ///  <see cref="ControlValidatorFactoryAttribute"/> for 
        /// page footer section control defined in <see cref="ReportControl"/>.
        /// </summary>
        /// <param name="item">The item for which validator will be created.</param>
        /// <param name="host">The validators' host.</param>
        /// <returns>layout section validator.</returns>
        [ControlValidatorFactory(typeof(PageFooterSection))]
        internal static IReportItemValidator PageFooterSectionValidatorFactory(ReportItem item, IControlValidatorHost host)
        {
            return new SectionValidator((PageFooterSection)item, host);
        }


        /// <summary>
        /// The factory delegate defined within
        ///  <see cref="ControlValidatorFactoryAttribute"/> for 
        /// report header section control defined in <see cref="ReportControl"/>.
        /// </summary>
        /// <param name="item">The item for which validator will be created.</param>
        /// <param name="host">The validators' host.</param>
        /// <returns>layout section validator.</returns>
        [ControlValidatorFactory(typeof(ReportHeaderSection))]
        internal static IReportItemValidator ReportHeaderSectionValidatorFactory(ReportItem item, IControlValidatorHost host)
        {
            return new SectionValidator((ReportHeaderSection)item, host);
        }

        /// <summary>
        /// The factory delegate defined within
        ///  <see cref="ControlValidatorFactoryAttribute"/> for 
        /// report footer section control defined in <see cref="ReportControl"/>.
        /// </summary>
        /// <param name="item">The item for which validator will be created.</param>
        /// <param name="host">The validators' host.</param>
        /// <returns>layout section validator.</returns>
        [ControlValidatorFactory(typeof(ReportFooterSection))]
        internal static IReportItemValidator ReportFooterSectionValidatorFactory(ReportItem item, IControlValidatorHost host)
        {
            return new SectionValidator((ReportFooterSection)item, host);
        }
        #endregion


        private IEnumerable<IReportItemValidator> ControlValidators { get; set; }
        private IEnumerable<PageBreak> InvalidPageBreaks { get; set; }

    }
}
