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
    /// <summary>
    /// View model of a check box for a boolean report parameter.
    /// </summary>
    public sealed class ReportParameterCheckBoxViewModel : ViewModelBase, IReportParameterControlViewModel, INotifyPropertyChanged
    {
        #region Members

        private readonly Infragistics.Reports.Engine.Parameter _parameter;
        private readonly ReportParametersViewModel _parentViewModel;
        private bool _isChecked;
        private bool _nullChecked;
        private bool _isEnabled;

        #endregion //Members

        #region Constructor

        public ReportParameterCheckBoxViewModel(Infragistics.Reports.Engine.Parameter parameter, ReportParametersViewModel parentViewModel)
        {
            DataContract.NotNull(parameter, "parameter");
            DataContract.NotNull(parentViewModel, "parentViewModel");

            this._parameter = parameter;
            this._parentViewModel = parentViewModel;
            this._isEnabled = !this._parameter.Disabled;

            // The default is deserialized the same way as in the text box view model.
            object deserializedValue = Infragistics.Reports.Parameter.DeserializeValue(this._parameter.DefaultValue, parameter.ParameterType.Name);
            this._isChecked = deserializedValue is bool && (bool)deserializedValue;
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

        /// <summary>
        /// Gets or sets whether the box is checked.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return this._isChecked;
            }

            set
            {
                if (this._isChecked == value)
                {
                    return;
                }

                this._isChecked = value;
                this.RaiseNotifyPropertyChanged("IsChecked");
                this.RaiseNotifyPropertyChanged("ParameterSelectedValue");
                this._parentViewModel.RaiseSubmitCanExecute();
            }
        }

        public string ParameterSelectedValue
        {
            get
            {
                return this._nullChecked ? null : this._isChecked.ToString(CultureInfo.InvariantCulture);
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
                return this._nullChecked;
            }

            set
            {
                if (this._nullChecked == value)
                {
                    return;
                }

                this._nullChecked = value;
                this.IsEnabled = !this._nullChecked && !this._parameter.Disabled;
                this.RaiseNotifyPropertyChanged("ParameterSelectedValue");
                this.RaiseNotifyPropertyChanged("NullChecked");
                this._parentViewModel.RaiseSubmitCanExecute();
            }
        }

        public Visibility Visible
        {
            get
            {
                return this._parameter.Hidden ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public Visibility NullVisible
        {
            get
            {
                return this._parameter.Nullable ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Infragistics.Reports.Engine.Parameter Model
        {
            get
            {
                return this._parameter;
            }
        }

        public ReportParametersViewModel ParentViewModel
        {
            get
            {
                return this._parentViewModel;
            }
        }

        public IEnumerable<ParameterValuePair> AvailableValues
        {
            get
            {
                // A check box offers no list of values.
                throw new NotSupportedException();
            }
        }

        #endregion //Public Properties

        #region Public Methods

        /// <summary>
        /// A check box always holds a valid boolean, so only a stale error is cleared.
        /// </summary>
        public bool ValidateData(string inputValue)
        {
            this._parentViewModel.RemoveError(this._parameter.Name);
            return true;
        }

        public void ValidateData()
        {
            this.ValidateData(this.ParameterSelectedValue);
        }

        #endregion
    }
}
