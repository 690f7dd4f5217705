/*
 * Backs a text-entry control for one report parameter, holding the typed string and an optional
 * null flag. Each edit goes through ParameterSelectedValue, which validates by the parameter's
 * type, records or clears the error in the parent view model, raises change notification and asks
 * the parent to re-check the submit command. The parent listens for that notification to store the
 * value, and this class exposes the shared error back through IDataErrorInfo. Checking NullChecked
 * stashes the current text, and unchecking it restores and revalidates that text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using Infragistics.Reports;
using Infragistics.Reports.Engine;
using Visibility = System.Windows.Visibility;

namespace Infragistics.Controls.Reports.Primitives
{
    public sealed class ReportParameterTextBoxViewModel : ViewModelBase, IReportParameterControlViewModel, INotifyPropertyChanged, IDataErrorInfo
    {
        #region Members

        private readonly Infragistics.Reports.Engine.Parameter _parameter;
        private readonly ReportParametersViewModel _parentViewModel;
        private string _selectedValue;
        /// <summary>
        /// Holds the text that was current when the null box was checked, so it can be restored
        /// when the box is unchecked.
        /// </summary>
        private string _previousSelectedValue;
        private bool _nullChecked;
        /// <summary>
        /// Captured once from the engine parameter; for a disabled parameter, IsEnabled stays false
        /// whatever the null box says.
        /// </summary>
        private readonly bool _disabled;
        private bool _isEnabled;

        #endregion //Members

		#region Constructor

        public ReportParameterTextBoxViewModel(Infragistics.Reports.Engine.Parameter parameter, ReportParametersViewModel parentViewModel)
        {
            DataContract.NotNull(parameter, "parameter");
            DataContract.NotNull(parentViewModel, "parentViewModel");

            this._parameter = parameter;
            this._parentViewModel = parentViewModel;
            this._disabled = this._parameter.Disabled;
            this._isEnabled = !this._disabled;
            // The default is turned into a typed value from its serialized string and the type
            // name, then back into display text.
            object deserializedValue = Infragistics.Reports.Parameter.DeserializeValue(this._parameter.DefaultValue, parameter.ParameterType.Name);

            // Float defaults are written with invariant culture so the text matches what
            // ValidateData parses with invariant culture. For example, 1.5 shows as "1.5" even
            // where the current culture uses a comma.
            if (parameter.ParameterType == typeof(float) && deserializedValue is float)
            {
                this._selectedValue = ((float)deserializedValue).ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                this._selectedValue = deserializedValue.ToString();
            }

            // A parameter that is both nullable and disabled starts in the null state, which
            // stashes the default text and clears the working value. This runs before the parent
            // subscribes to PropertyChanged.
            if (parameter.Nullable && parameter.Disabled)
            {
                NullChecked = true;
            }
        }

        #endregion //Constructor        

        #region Public Properties

        public string DisplayName
        {
            get
            {
                return (!String.IsNullOrEmpty(this._parameter.DisplayName))
                           ? this._parameter.DisplayName
                           : this._parameter.Name;
            }
        }

        public string ParameterSelectedValue
        {
            get
            {
                // if we are marked as "Null" we want to return the previous selected value
                // which will be null or the default value, whichever is set
                return (!this._nullChecked) ? this._selectedValue : this._previousSelectedValue;
            }
            set
            {
                // Equal text is ignored, so no validation, notification or submit re-check
                // happens.
                if (this._selectedValue == value)
                {
                    return;
                }

                // validate the value
                // validation upon committing the value will be done in the parent view model since it has all other
                // values and knows which are selected
                this.ValidateData(value);

                // The value is stored even when validation fails; the parent sees the error entry
                // and declines to record the value among its selected values.
                this._selectedValue = value;
                this.RaiseNotifyPropertyChanged("ParameterSelectedValue");
                // Runs after validation so the submit button's enabled state reflects the error
                // just added or removed.
                this._parentViewModel.RaiseSubmitCanExecute();
            }
        }

        public bool IsEnabled
        {
            get
            {
                return this._isEnabled;
            }
            set
            {
                if (this._isEnabled != value)
                {
                    this._isEnabled = value;
                    this.RaiseNotifyPropertyChanged("IsEnabled");
                }
            }
        }

        public bool NullChecked
        {
            get
            {
                return (this._nullChecked);
            }
            set
            {
                if (this._nullChecked == value)
                {
                    return;
                }

                // The flag is set before the branches below, so the restore path validates with
                // the null box already off instead of passing early as a null value.
                this._nullChecked = value;
                if (this._nullChecked)
                {
                    // A null value is always acceptable, so any pending error for this parameter
                    // is dropped.
                    this._parentViewModel.RemoveError(this._parameter.Name);

                    this._previousSelectedValue = this._selectedValue;
                    this._selectedValue = null;

                }
                else
                {
                    this.ParameterSelectedValue = this._previousSelectedValue; //usage of ParameterSelectedValue property will automatically validate parameters.
                }

                // Editing is blocked while the null box is checked, and always for a disabled
                // parameter.
                this.IsEnabled = !this._nullChecked && !this._disabled;
                // Raised even after the restore path has raised it, so the parent re-reads the
                // value under the new NullChecked state and stores either null or the text.
                this.RaiseNotifyPropertyChanged("ParameterSelectedValue");
                this.RaiseNotifyPropertyChanged("NullChecked");
                this._parentViewModel.RaiseSubmitCanExecute();
            }
        }

        public Visibility Visible
        {
            get
            {
                // Hidden parameters are collapsed; the parent also skips creating view models for
                // them.
                if (!this._parameter.Hidden)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;  
            }
        }

        public Visibility NullVisible
        {
            get
            {
                return (this._parameter.Nullable) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Infragistics.Reports.Engine.Parameter Model
        {
            get
            {
                return this._parameter;
            }
        }

        #endregion //Public Properties

		#region Internal Properties

        public ReportParametersViewModel ParentViewModel
        {
            get
            {
                return this._parentViewModel;
            }
        } 

        #endregion //Internal Properties

        #region Public Methods

        public IEnumerable<ParameterValuePair> AvailableValues
        {
            get
            {
                // not supported, this property will never be called since the combo usage is determined directly by the view model
                throw new NotSupportedException();
            }
        }

        public bool ValidateData(string inputValue)
        {
            // Any earlier error for this parameter is cleared first, so a passing value leaves no
            // entry in the parent's error table.
            this._parentViewModel.RemoveError(this._parameter.Name);

            // leave null value as valid
            if (this._parameter.Nullable && this.NullChecked)
            {
                return true;
            }

            // At most one of the checks below can match, since each tests a different parameter
            // type; types other than these four always pass.
            Type targetType = this._parameter.ParameterType;

            string validationErrorMessage = string.Empty;

            // Blank means null or empty; text of only spaces counts as filled.
            if (targetType == typeof(string) && String.IsNullOrEmpty(inputValue) && !this._parameter.AllowBlank)
            {
                validationErrorMessage = SR.ParametersValidationBlankValue;
            }

            int intResult;
            // For an int parameter, "12a" or "3.0" fails, while " 42 " passes because integer
            // parsing allows surrounding white space.
            if (targetType == typeof(int) && !int.TryParse(inputValue, out intResult))
            {
                validationErrorMessage = SR.ParametersValidationInvalidInt;
            }

            float floatResult;
            if (targetType == typeof(float) && !float.TryParse(inputValue, NumberStyles.Float, CultureInfo.InvariantCulture, out floatResult))
            {
                validationErrorMessage = SR.ParametersValidationInvalidFloat;
            }

            DateTime dateResult;
            // Dates are read with the current culture, unlike floats, and may carry surrounding
            // white space.
            if (targetType == typeof(DateTime) && !DateTime.TryParse(inputValue, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out dateResult))
            {
                validationErrorMessage = SR.ParametersValidationInvalidDateTime;
            }

            if (!string.IsNullOrEmpty(validationErrorMessage))
            {
                // AddError looks this parameter up in the parent's view-model table, so a failing
                // value only records an error once the parent has registered this instance.
                this._parentViewModel.AddError(this._parameter.Name, validationErrorMessage);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Revalidates what the getter returns, which is the stashed text while the null box is
        /// checked; that case passes early anyway.
        /// </summary>
        public void ValidateData()
        {
            this.ValidateData(this.ParameterSelectedValue);
        }

        public string this[string columnName]
        {
            get
            {
                // The column name is ignored: every bound property reports this parameter's
                // current error from the parent, or null when it has none.
                ParameterValidationError error = this._parentViewModel.GetError(this.Model.Name);
                return (error != null) ? error.ValidationError : null;
            }
        }

        public string Error
        {
            // No object-level error is reported; all errors come through the indexer.
            get { return null; }
        } 
        #endregion
    }
}
