using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Infragistics.Reports;
using Infragistics.Reports.Engine;
using Visibility = System.Windows.Visibility;

namespace Infragistics.Controls.Reports.Primitives
{
    /// <summary>
    /// View model of a combo box for a report parameter that has a list of available values.
    /// </summary>
    public sealed class ReportParameterComboBoxViewModel : ViewModelBase, IReportParameterControlViewModel, INotifyPropertyChanged, IDataErrorInfo
    {
        #region Members

        private readonly Infragistics.Reports.Engine.Parameter _parameter;
        private readonly ReportParametersViewModel _parentViewModel;
        private ParameterValuePair _selectedItem;
        private ParameterValuePair _previousSelectedItem;
        private bool _nullChecked;
        private bool _isEnabled;

        #endregion //Members

        #region Constructor

        public ReportParameterComboBoxViewModel(Infragistics.Reports.Engine.Parameter parameter, ReportParametersViewModel parentViewModel)
        {
            DataContract.NotNull(parameter, "parameter");
            DataContract.NotNull(parentViewModel, "parentViewModel");

            this._parameter = parameter;
            this._parentViewModel = parentViewModel;
            this._isEnabled = !this._parameter.Disabled;

            // The default value selects the available value that carries it; otherwise nothing is selected.
            this._selectedItem = this.AvailableValues.FirstOrDefault(x => ValueOf(x) == this._parameter.DefaultValue);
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
        /// Gets or sets the selected available value.
        /// </summary>
        public ParameterValuePair SelectedItem
        {
            get
            {
                return this._selectedItem;
            }

            set
            {
                if (ReferenceEquals(this._selectedItem, value))
                {
                    return;
                }

                this.ValidateData(ValueOf(value));
                this._selectedItem = value;
                this.RaiseNotifyPropertyChanged("SelectedItem");
                this.RaiseNotifyPropertyChanged("ParameterSelectedValue");
                this._parentViewModel.RaiseSubmitCanExecute();
            }
        }

        public string ParameterSelectedValue
        {
            get
            {
                return this._nullChecked ? null : ValueOf(this._selectedItem);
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
                if (this._nullChecked)
                {
                    this._parentViewModel.RemoveError(this._parameter.Name);
                    this._previousSelectedItem = this._selectedItem;
                }
                else
                {
                    this._selectedItem = this._previousSelectedItem;
                    this.ValidateData();
                }

                this.IsEnabled = !this._nullChecked && !this._parameter.Disabled;
                this.RaiseNotifyPropertyChanged("SelectedItem");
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
                return (IEnumerable<ParameterValuePair>)this._parameter.AvailableValues ?? Enumerable.Empty<ParameterValuePair>();
            }
        }

        #endregion //Public Properties

        #region Public Methods

        /// <summary>
        /// A missing selection is an error unless the parameter allows blank values or null is checked.
        /// </summary>
        public bool ValidateData(string inputValue)
        {
            this._parentViewModel.RemoveError(this._parameter.Name);

            if (this._parameter.Nullable && this.NullChecked)
            {
                return true;
            }

            if (inputValue == null && !this._parameter.AllowBlank)
            {
                this._parentViewModel.AddError(this._parameter.Name, SR.ParametersValidationBlankValue);
                return false;
            }

            return true;
        }

        public void ValidateData()
        {
            this.ValidateData(this.ParameterSelectedValue);
        }

        public string this[string columnName]
        {
            get
            {
                ParameterValidationError error = this._parentViewModel.GetError(this.Model.Name);
                return (error != null) ? error.ValidationError : null;
            }
        }

        public string Error
        {
            get { return null; }
        }

        #endregion

        private static string ValueOf(ParameterValuePair pair)
        {
            return (pair == null || pair.Value == null) ? null : pair.Value.ToString();
        }
    }
}
