/*
 * Validates a chart axis: a category X axis with no label text yields a label-member-path error,
 * and the base validator's errors for the chart follow it.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Reports.Engine
{
    internal class ChartValidatorForAxes : DefaultControlValidator
    {
        private Chart Chart { get; set; }

        private Axis Axis { get; set; }

        internal ChartValidatorForAxes(Chart chart, Axis axis, IControlValidatorHost host)
            : base(chart, host)
        {
            Chart = chart;
            Axis = axis;
        }

        public override IEnumerable<EngineError> Validate()
        {
            List<EngineError> errors = new List<EngineError>();

            // Only category X axes need a label, and a null label and an empty label both count as
            // missing.
            if (Axis is CategoryXAxis && String.IsNullOrEmpty(Axis.Label))
            {
                errors.Add(new ChartInvalidLabelMemberPathEngineError(Chart, ErrorSeverity.Error));
            }

            errors.AddRange(base.Validate());

            return errors;
        }
    }
}
