/*
 * Drives the report parameter panel. It orders the engine parameters so parents come before the
 * parameters listing them as children, and builds one control view model per visible parameter.
 * Chosen values and validation errors are kept in dictionaries keyed by parameter name. Child view
 * models report errors through AddError and RemoveError and report values through PropertyChanged,
 * and the submit command is enabled only while no errors are recorded. Changing a parameter that
 * has children clears their stored values and raises ParametersNeedToReload. Reset clears all
 * state and re-seeds bound values; a parameter whose value is already stored gets no control.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Infragistics.Reports;
using Infragistics.Reports.Client;
using Infragistics.Reports.Engine;

namespace Infragistics.Controls.Reports.Primitives
{
    /// <summary>
	/// Defines the view model for the report parameter panel composite control.
	/// </summary>
    public sealed class ReportParametersViewModel : ViewModelBase
    {
        #region Events        

        /// <summary>
        /// Raised at the end of every LoadReportParameters call, with whether the pane has
        /// parameters to show.
        /// </summary>
        internal event EventHandler<ParametersEventArgs> ParametersProcessingFinished;
        /// <summary>
        /// Raised after a parent parameter's value changes and its children's stored values have
        /// been cleared.
        /// </summary>
        internal event EventHandler<EventArgs> ParametersNeedToReload;
        /// <summary>
        /// Raised by Submit with the current validation errors.
        /// </summary>
        internal event EventHandler<ParametersValidationEventArgs> SubmitClicked;

        #endregion //Events

        #region Members

        /// <summary>
        /// Kept in parent-before-child order; a replaced view model is inserted at its
        /// predecessor's index.
        /// </summary>
        private readonly ObservableCollection<IReportParameterControlViewModel> _parameterControlViewModels;
        private IEnumerable<Infragistics.Reports.Engine.Parameter> _parameters;

        private DelegateCommand _submitCommand;

        /// <summary>
        /// Case-insensitive by name, unlike the two tables below, which use the default
        /// case-sensitive comparer. An entry here means the parameter needs no new control, and a
        /// null value means the user chose null.
        /// </summary>
        private readonly IDictionary<string, string> _selectedParameterValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        private readonly IDictionary<string, IReportParameterControlViewModel> _controlViewModelsDictionary = new Dictionary<string, IReportParameterControlViewModel>();
        /// <summary>
        /// While this holds any entry, the submit command is disabled. There is one error per
        /// parameter name, and a later error replaces an earlier one.
        /// </summary>
        private readonly IDictionary<string, ParameterValidationError> _validationErrors = new Dictionary<string, ParameterValidationError>();

        #endregion //Members

        #region Constructor

        internal ReportParametersViewModel()
        {
            this._parameterControlViewModels = new ObservableCollection<IReportParameterControlViewModel>();
        }

        #endregion //Constructor        

        #region Public Properties

        /// <summary>
        /// Collection of report parameter control view models.
        /// </summary>
        public ObservableCollection<IReportParameterControlViewModel> ParameterControlViewModels
        {
            get
            {
                return this._parameterControlViewModels;
            }
        }

        /// <summary>
        /// Collection of report parameter engine models.
        /// </summary>
        public IEnumerable<Infragistics.Reports.Engine.Parameter> Parameters
        {
            get
            {
                return this._parameters;
            }
            set
            {
                // Assigning rebuilds control view models from the new list but keeps stored
                // values, so parameters that already have a stored value get no new control.
                this._parameters = value;
                this.LoadReportParameterControlViewModels();
                this.RaiseNotifyPropertyChanged("Parameters");
            }
        }

        /// <summary>
        /// Command executed via button click to request parameter validation.
        /// </summary>
        public DelegateCommand SubmitCommand
        {
            get
            {
                if (this._submitCommand != null)
                {
                    return this._submitCommand;
                }

                // Created once on first access; RaiseSubmitCanExecute makes its CanExecute be
                // queried again.
                this._submitCommand = new DelegateCommand(this.Submit, this.SubmitCanExecute);
                return this._submitCommand;
            }
        }

        /// <summary>
        /// Method works as a command handle delegate for submit button click.
        /// </summary>
        /// <param name="parameter"> Submit button does not require a parameter.</param>
        public void Submit(object parameter)
        {
            if (this.SubmitClicked != null)
            {
                // Hands out a live view of the error dictionary's values rather than a snapshot.
                this.SubmitClicked(this, new ParametersValidationEventArgs(this._validationErrors.Values));
            }
        }

        /// <summary>
        /// A dictionary with the selected parameters as keys and the values for the parameters - as string values
        /// </summary>
        public IDictionary<string, string> SelectedParameterValues
        {
            get
            {
                // return a copy of our selected parameters
                return this._selectedParameterValues.ToDictionary(keyValuePair => keyValuePair.Key,
                                                                  keyValuePair => keyValuePair.Value,
                                                                  StringComparer.OrdinalIgnoreCase);
            }
        }

        /// <summary>
		/// Gets or sets processing mode option.
        /// </summary>
        public ReportProcessingMode ProcessingMode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets report datasource.
        /// </summary>
        public ReportSource ReportSource
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the remote server online service address.
        /// </summary>
        public Uri ServerUri
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets report file name.
        /// </summary>
		public string Source
		{
            get;
            set;
		}

        /// <summary>
        /// Values supplied from outside. Reset copies them into the selected values, and
        /// LoadReportParameters uses them to decide whether the pane is needed.
        /// </summary>
        internal IDictionary<string, string> BindedParameterValues
        {
            get;
            set;
        }
        #endregion //Public Properties

        #region Internal Methods

        internal void LoadReportParameters(IEnumerable<Infragistics.Reports.Engine.Parameter> parameters)
        {
            // Materialized once so the sort below can enumerate it repeatedly.
            var parentParamaters = parameters.ToList();
            // Starts from parameters with no children, ordered by display label; the sort then
            // walks upward from each one to its parents.
            IList<Infragistics.Reports.Engine.Parameter> sortedParameters =
                parentParamaters.Where(x => x.ChildParameters == null || (x.ChildParameters.Count == 0))
                                .OrderBy(x => x, new ParameterComparer()).ToList();
            List<Infragistics.Reports.Engine.Parameter> allSortedParameters =
                new List<Infragistics.Reports.Engine.Parameter>();
            foreach (Infragistics.Reports.Engine.Parameter sortedParameter in sortedParameters)
            {
                // Example: A has child B, and B has child C. Only C has no children, so the walk
                // from C first visits B, which first visits A; A is added, then B, then C, giving
                // [A, B, C]. The Visited flag keeps a parent shared by several children from being
                // added twice.
                TopologicalParametersSort(sortedParameter, allSortedParameters, parentParamaters);
            }
            {
                bool showParamPane = true;

                // A deferred query over the sorted list, evaluated again on each Any call.
                IEnumerable<Infragistics.Reports.Engine.Parameter> visibleParameters = allSortedParameters.Where(x => x.Hidden == false);

                // When bound values exist, the pane is needed only if some visible parameter has
                // no bound value.
                if (BindedParameterValues != null && BindedParameterValues.Count > 0)
                {
                    showParamPane = ShowParametersPane(allSortedParameters);
                }

                // ForceHideParametersPane overrides the result above.
                showParamPane &= !this.ForceHideParametersPane;

                if (visibleParameters.Any())
                {
                    if (showParamPane)
                    {
                        // Assigned to the field directly, so no Parameters change notification is
                        // raised here.
                        this._parameters = allSortedParameters;
                        this.LoadReportParameterControlViewModels();
                    }
                }

                if (this.ParametersProcessingFinished != null)
                {
                    // Raised even when nothing is shown. The flag is true only when a visible
                    // parameter exists and the pane was not suppressed.
                    this.ParametersProcessingFinished(this, new ParametersEventArgs(visibleParameters.Any() && showParamPane));
                }
            }
        }

        internal void Reset()
        {
            // Stored values decide which parameters get controls. Clearing them and re-adding the
            // bound values means only unbound parameters get controls on the next load.
            this._selectedParameterValues.Clear();
            if (BindedParameterValues != null && BindedParameterValues.Count() > 0)
            {
                foreach (var bindId in BindedParameterValues)
                {
                    this._selectedParameterValues.Add(bindId.Key,bindId.Value);
                }
            }
            this._validationErrors.Clear();
            this._parameterControlViewModels.Clear();
            this._controlViewModelsDictionary.Clear();
        }

        internal void AddError(string parameterName, string errorMessage)
        {
            // Throws if no control view model is registered under this name; the display name
            // comes from that view model.
            var controlViewModel = this._controlViewModelsDictionary[parameterName];
            var validationError = new ParameterValidationError(parameterName, controlViewModel.DisplayName, errorMessage);
            // Replaces any earlier error for the same parameter.
            this._validationErrors[parameterName] = validationError;
        }

        internal void RemoveError(string parameterName)
        {
            // Does nothing when the parameter has no error.
            this._validationErrors.Remove(parameterName);
        }

        internal ParameterValidationError GetError(string parameterName)
        {
            ParameterValidationError validationError;
            return (this._validationErrors.TryGetValue(parameterName, out validationError)) ? validationError : null;
        }

        /// <summary>
        /// When true, LoadReportParameters reports the pane as not shown and builds no control view
        /// models.
        /// </summary>
        internal bool ForceHideParametersPane
        {
            get;
            set;
        }

        internal void RaiseSubmitCanExecute()
        {
            // Makes bound controls query SubmitCanExecute again after errors change.
            this.SubmitCommand.RaiseCanExecuteChanged();
        }
        #endregion

        #region Private Methods
        private static void TopologicalParametersSort(Infragistics.Reports.Engine.Parameter parameter, IList<Infragistics.Reports.Engine.Parameter> targetList, IEnumerable<Infragistics.Reports.Engine.Parameter> allParameters)
        {
            // The parameter is marked before recursing, so one reached again through another path
            // returns at once. The flag lives on the parameter objects themselves.
            if (!parameter.Visited)
            {
                parameter.Visited = true;
                foreach (var incoming in GetIncomingParamters(parameter, allParameters))
                {
                    TopologicalParametersSort(incoming, targetList, allParameters);
                }
                // Added only after all of its parents, which gives parent-before-child order.
                targetList.Add(parameter);
            }
        }
        private static IEnumerable<Infragistics.Reports.Engine.Parameter> GetIncomingParamters(Infragistics.Reports.Engine.Parameter theParameter, IEnumerable<Infragistics.Reports.Engine.Parameter> allParameters)
        {
            List<Infragistics.Reports.Engine.Parameter> incomingParamters = new List<Infragistics.Reports.Engine.Parameter>();
            foreach (Infragistics.Reports.Engine.Parameter parameter in allParameters)
            {
                // A parameter counts as incoming when it lists theParameter as a child. Names are
                // compared case-insensitively, so each parent appears once.
                if (!incomingParamters.Any(incoming => incoming.Name.Equals(parameter.Name, StringComparison.OrdinalIgnoreCase)) && parameter.ContainsChildParameter(theParameter))
                {
                    incomingParamters.Add(parameter);
                }
            }
            return incomingParamters;
        }
        private bool ShowParametersPane(IEnumerable<Infragistics.Reports.Engine.Parameter> engineParameters)
        {
                ICollection<string> keys = this.BindedParameterValues.Keys;
                bool showParameterPane = false;
                foreach (var engineParameter in engineParameters)
                {
                    // Bound keys are matched case-insensitively; hidden parameters never make the
                    // pane needed.
                    if (!keys.Any(x => x.Equals(engineParameter.Name, StringComparison.OrdinalIgnoreCase)) && engineParameter.Hidden == false)
                    {
                        showParameterPane = true;
                        break;
                    }
                }
                return showParameterPane;
        }

        private bool SubmitCanExecute(object parameter)
        {
            // Submit stays disabled while any parameter has an error.
            return this._validationErrors.Count == 0;
        }

        private void LoadReportParameterControlViewModels()
        {
            foreach (Infragistics.Reports.Engine.Parameter parentParameter in this._parameters)
            {
                // This covers bound values and values kept from an earlier load, so those
                // parameters keep their value without a new control.
                if (this._selectedParameterValues.ContainsKey(parentParameter.Name))
                {
                    // already have this selected value for this parameter, no need to create control view model
                    continue;
                }

                if (parentParameter.Hidden)
                {
                    continue;
                }

                // removing existing parameter control view model in case of parameter reload and usage of the same parameter name
                // but of different type
                int removeIndex = -1;
                IReportParameterControlViewModel currentChildControlViewModel;
                // When a view model already exists under this name, its position is recorded
                // before it is replaced.
                if (this._controlViewModelsDictionary.TryGetValue(parentParameter.Name, out currentChildControlViewModel))
                {
                    removeIndex = this._parameterControlViewModels.IndexOf(currentChildControlViewModel);
                    this._parameterControlViewModels.Remove(currentChildControlViewModel);
                    this._controlViewModelsDictionary.Remove(parentParameter.Name);
                }

                IReportParameterControlViewModel controlViewModel;
                // Disabled parameters always get a text box, even when they offer available
                // values. Otherwise a list of values takes precedence over a bool type.
                if (parentParameter.Disabled)
                {
                    controlViewModel = new ReportParameterTextBoxViewModel(parentParameter, this);
                }
                else if (parentParameter.AvailableValues != null)
                {
                    controlViewModel = new ReportParameterComboBoxViewModel(parentParameter, this);
                }
				else if (parentParameter.ParameterType == typeof(bool))
				{
					controlViewModel = new ReportParameterCheckBoxViewModel(parentParameter, this);
				}
                else
                {
                    controlViewModel = new ReportParameterTextBoxViewModel(parentParameter, this);
                }

                // Subscribed after construction, so notifications raised inside a constructor
                // don't reach the handler.
                controlViewModel.PropertyChanged += this.ControlViewModelPropertyChanged;

                // inserting new control at the same index of old one so we will have correct child controls
                // hieararchy if control composition depth level changed
                if (removeIndex > -1)
                {
                    this._parameterControlViewModels.Insert(removeIndex, controlViewModel);
                }
                else
                {
                    this._parameterControlViewModels.Add(controlViewModel);
                }


                // in case if we don't have default value for string parameter, then empty string
                // will be sent to service as default value
                if (!string.IsNullOrEmpty(parentParameter.DefaultValue) ||
                    parentParameter.ParameterType == typeof(string))
                {
                    // A non-empty default becomes the stored value, and a string parameter is
                    // stored even with a null or empty default. Other types without a default get
                    // no entry and stay unselected until edited.
                    this._selectedParameterValues[parentParameter.Name] = parentParameter.DefaultValue;
                }

                // Must be registered before ValidateData, because AddError looks the view model up
                // here. Add throws on a duplicate name, which the removal above prevents.
                this._controlViewModelsDictionary.Add(parentParameter.Name, controlViewModel);

                // Initial validation fills the error table, so a required but empty value disables
                // submit right away.
                controlViewModel.ValidateData();
            }
        }

        private void ControlViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Senders of other types, and other property names, are ignored.
            IReportParameterControlViewModel controlViewModel = sender as IReportParameterControlViewModel;

            if (controlViewModel != null && e.PropertyName.Equals("ParameterSelectedValue"))
            {
                // check if selected parameter value is the value selected by the user or
                // via the "null" check box
                if (controlViewModel.NullChecked)
                {
                    // The null choice is stored as a null value under the key, not as a missing
                    // key, so the parameter still counts as having a value.
                    this._selectedParameterValues[controlViewModel.Model.Name] = null;
                }
                else
                {
                    // don't store info about invalid parameter values
                    if (this._validationErrors.ContainsKey(controlViewModel.Model.Name))
                    {
                        // Returning here also skips clearing the children, so an invalid edit
                        // keeps their stored values.
                        return;
                    }
                    this._selectedParameterValues[controlViewModel.Model.Name] = controlViewModel.ParameterSelectedValue;
                }


                // If the Parameter we are chosing has child parameters, we need to
                // clear any already selected child parameter values, because
                // they can be not valid anymore
                Infragistics.Reports.Engine.Parameter controlViewModelModel = controlViewModel.Model;
                if (controlViewModelModel.ChildParameters != null && controlViewModelModel.ChildParameters.Any())
                {
                    // Example: if A has child B and B has child C, changing A removes the stored
                    // values for B and C, so the reload builds controls for them again.
                    ClearChildParametersSelectedValues(controlViewModelModel);
                    if (ParametersNeedToReload != null)
                    {
                        ParametersNeedToReload(this, new EventArgs());
                    }
                }
            }
        }

        private void ClearChildParametersSelectedValues(Infragistics.Reports.Engine.Parameter parameter)
        {
            // Stops the recursion at parameters with no child collection.
            if (parameter.ChildParameters == null)
            {
                return;
            }
            foreach (var childParameter in parameter.ChildParameters)
            {
                // Removing a key that isn't present does nothing.
                this._selectedParameterValues.Remove(childParameter.Name);

                // If the child Parameter we are removing from the dictionary has child parameters, we need to
                // remove them as well because
                // they can be not valid anymore
                ClearChildParametersSelectedValues(childParameter);
            }
        }
        #endregion
    }
}
