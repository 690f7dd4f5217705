using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Infragistics.Reports.Engine;
using Infragistics.Controls.Reports;

namespace Infragistics.Controls.Reports.Primitives
{
    /// <summary>
    /// View model for the input of a single report parameter, based on its Model and owned by
    /// ParentViewModel. It implements INotifyPropertyChanged so that bound controls refresh when
    /// values change. ValidateData(string) checks a candidate value that is passed in, and
    /// ValidateData() checks the value currently held by the bound control. NullChecked is the only
    /// member that can be set. NullVisible controls whether the null option is shown, and
    /// AvailableValues holds the values the user can pick from.
    /// </summary>
    public interface IReportParameterControlViewModel : INotifyPropertyChanged 
    {
        /// <summary>
        /// Gets the display name of the parameter(label).
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Gets the selected value of the parameter.
        /// </summary>
        string ParameterSelectedValue { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is enabled.
        /// </summary>
        bool IsEnabled { get; }

        /// <summary>
        /// Gets or sets a value indicating whether null is checked.
        /// </summary>
        /// <value>
        /// <c>true</c> if [null checked]; otherwise, <c>false</c>.
        /// </value>
        bool NullChecked { get; set; }

        /// <summary>
        /// Gets the visible.
        /// </summary>
        Visibility Visible { get; }

        /// <summary>
        /// Gets the null visible.
        /// </summary>
        Visibility NullVisible { get; }

        /// <summary>
        /// Gets the model.
        /// </summary>
        Parameter Model { get; }

        /// <summary>
        /// Gets the parent view model.
        /// </summary>
        ReportParametersViewModel ParentViewModel { get; }

        /// <summary>
        /// Gets the list of all avaliable values.
        /// </summary>
        IEnumerable<ParameterValuePair> AvailableValues { get; }

        /// <summary>
        /// Determines whether the specified input value is valid.
        /// </summary>
        /// <param name="inputValue">The input value.</param>
        bool ValidateData(string inputValue);

        /// <summary>
        /// Validates the data from the binded control value.
        /// </summary>
        void ValidateData();
    }
}
