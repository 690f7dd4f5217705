using System;
using System.Linq;
using Infragistics.Controls.Reports.Primitives;
using Xunit;
using EngineParameter = Infragistics.Reports.Engine.Parameter;

namespace ReportParameters.Tests
{
    public class ParameterValidationTests
    {
        private static ReportParameterTextBoxViewModel Load(ReportParametersViewModel panel, EngineParameter parameter)
        {
            panel.LoadReportParameters(new[] { parameter });
            return (ReportParameterTextBoxViewModel)panel.ParameterControlViewModels.Single();
        }

        // The panel's job: a typed value is validated, an invalid one blocks Submit and is not
        // taken as the selected value; a valid one clears the error and is taken.
        [Fact]
        public void InvalidIntBlocksSubmitUntilCorrected()
        {
            var panel = new ReportParametersViewModel();
            var box = Load(panel, new EngineParameter { Name = "Count", ParameterType = typeof(int), DefaultValue = "1" });

            box.ParameterSelectedValue = "x1";

            Assert.False(panel.SubmitCommand.CanExecute(null));
            Assert.NotNull(box["ParameterSelectedValue"]);
            Assert.Equal("1", panel.SelectedParameterValues["Count"]);

            box.ParameterSelectedValue = "42";

            Assert.True(panel.SubmitCommand.CanExecute(null));
            Assert.Null(box["ParameterSelectedValue"]);
            Assert.Equal("42", panel.SelectedParameterValues["Count"]);
        }

        [Theory]
        [InlineData(typeof(float), "1,5")]
        [InlineData(typeof(DateTime), "not a date")]
        [InlineData(typeof(string), "")]
        public void ValueThatDoesNotFitTheTypeIsAnError(Type type, string value)
        {
            var panel = new ReportParametersViewModel();
            var box = Load(panel, new EngineParameter { Name = "P", ParameterType = type, DefaultValue = type == typeof(DateTime) ? "2020-01-31" : "1" });

            Assert.False(box.ValidateData(value));
            Assert.False(panel.SubmitCommand.CanExecute(null));
        }

        // A float is read with the invariant culture, whatever the current culture.
        [Fact]
        public void FloatIsParsedInvariant()
        {
            var panel = new ReportParametersViewModel();
            var box = Load(panel, new EngineParameter { Name = "Rate", ParameterType = typeof(float), DefaultValue = "1" });

            Assert.True(box.ValidateData("1.5"));
        }

        // A blank string is accepted when the parameter allows blanks.
        [Fact]
        public void BlankStringAllowedWhenParameterAllowsBlank()
        {
            var panel = new ReportParametersViewModel();
            var box = Load(panel, new EngineParameter { Name = "Name", ParameterType = typeof(string), DefaultValue = "a", AllowBlank = true });

            Assert.True(box.ValidateData(string.Empty));
        }
    }
}
