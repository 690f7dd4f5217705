using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Controls.Events;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Reporting;
using Infragistics.Windows.Scrolling;
using Infragistics.Windows.Selection;
using Infragistics.Windows.Commands;
using Infragistics.Controls;

namespace Infragistics.Windows.DataPresenter
{
	#region DataPresenterBase Class

	/// <summary>
	/// The base class for <see cref="XamDataGrid"/>.
	/// </summary>
	public abstract partial class DataPresenterBase : IGControlBase,
		IResizeHost,
		ISelectionHost,
		ICommandHost,
		IDeferredScrollHost,
		IViewPanelInfo,
		IAutoResizeHost,
		IWeakEventListener,
		ISupportScrollHelper,
		IEmbeddedVisualPaginatorFactory
	{
		#region Private methods

		/// <summary>
		/// Sets the routed event and source before the virtual hook so overrides and handlers see a
		/// fully populated args object.
		/// </summary>
		internal void RaiseCustomFilterSelectionControlOpening(CustomFilterSelectionControlOpeningEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.CustomFilterSelectionControlOpeningEvent;
			args.Source = this;
			this.OnCustomFilterSelectionControlOpening(args);
		}
		#endregion // Private methods

		#region events...

		/// <summary>
		/// Occurs when a selection control for a custom filter operator is about to be opened.
		/// </summary>
		/// <seealso cref="CustomFilterSelectionControlOpeningEventArgs"/>
		public event EventHandler<CustomFilterSelectionControlOpeningEventArgs> CustomFilterSelectionControlOpening
		{
			add { this.AddHandler(DataPresenterBase.CustomFilterSelectionControlOpeningEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.CustomFilterSelectionControlOpeningEvent, value); }
		}

		/// <summary>
		/// Called when data errors occur.
		/// </summary>
		/// <param name="args">Provides the information identifying what type of error occurred and which 
		/// <see cref="Field"/> is involved. It also 
		/// provides information about the exception that was thrown if an exception was the source of 
		/// the error condition.
		/// </param>
		protected virtual void OnDataError(DataErrorEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

		/// <summary>
		/// Shows the message box unless a handler cancels.
		/// </summary>
		internal void RaiseDataError(DataRecord record, Field field, Exception exception, DataErrorOperation operation, string message)
		{
			this.RaiseDataError(record, field, exception, operation, message, false);
		}

		internal void RaiseDataError(DataRecord record, Field field, Exception exception, DataErrorOperation operation, string message, bool defaultCancelValue)
		{
			DataErrorInfo info = new DataErrorInfo(record, field, exception, operation, message);
			this.RaiseDataError(info, defaultCancelValue);
		}

		/// <summary>
		/// Shows the message box unless a handler cancels.
		/// </summary>
		internal void RaiseDataError(DataErrorInfo info)
		{
			this.RaiseDataError(info, false);
		}

		/// <summary>
		/// All RaiseDataError overloads funnel here; the shorter ones default defaultCancelValue to
		/// false, which shows the message box.
		/// </summary>
		internal void RaiseDataError(DataErrorInfo info, bool defaultCancelValue)
		{
			DataErrorEventArgs args = new DataErrorEventArgs(info);
			// Cancel is preset before handlers run, so callers passing true get no message box
			// unless a handler clears Cancel.
			args.Cancel = defaultCancelValue;
			args.RoutedEvent = DataPresenterBase.DataErrorEvent;
			args.Source = this;

			this.OnDataError(args);

			// A handler (or the defaultCancelValue passed in) that sets Cancel suppresses the
			// message box; the event itself has still been raised.
			if (args.Cancel)
				return;

			this.DisplayDataError(args.Message, GetString("DataErrorMessageTitle"), MessageBoxButton.OK, MessageBoxImage.Asterisk, true);
		}

		private void DisplayDataError(string message, string title, MessageBoxButton buttons, MessageBoxImage image, bool processAsyncOnException)
		{
			// Any exception from showing the message box is caught here so a data error report
			// never throws into the code that raised it.
			try
			{
				Utilities.ShowMessageBox(this, message, title, buttons, image);
			}
			catch (Exception)
			{
				// On failure, one retry is queued at render priority with processAsyncOnException
				// set to false, so a second failure is swallowed rather than queued again. No
				// retry is queued once the dispatcher is shutting down.
				if (processAsyncOnException && false == this.Dispatcher.HasShutdownStarted)
					this.Dispatcher.BeginInvoke(DispatcherPriority.Render, 
						new DataErrorMessageDelegate(this.DisplayDataError), message, title, buttons, image, false);
			}
		}

		/// <summary>
		/// Occurs when data errors occur.
		/// </summary>
		public event EventHandler<DataErrorEventArgs> DataError
		{
			add { this.AddHandler(DataPresenterBase.DataErrorEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.DataErrorEvent, value); }
		}

		/// <summary>
		/// Called when a data value has changed.
		/// </summary>
		/// <seealso cref="DataValueChangedEventArgs"/>
		protected virtual void OnDataValueChanged(DataValueChangedEventArgs args)
		{
			this.RaiseEventHelper(args);

			// Direct subscribers are invoked after the routed event, and only when at least one is
			// attached.
			if (null != this._dataValueChanged)
				this._dataValueChanged(this, args);
		}

		internal void RaiseDataValueChanged(DataValueChangedEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.DataValueChangedEvent;
			args.Source = this;
			this.OnDataValueChanged(args);
		}

		/// <summary>
		/// Occurs when a data value has changed.
		/// </summary>
		/// <seealso cref="DataValueChangedEventArgs"/>
		public event EventHandler<DataValueChangedEventArgs> DataValueChanged
		{
			add { this.AddHandler(DataPresenterBase.DataValueChangedEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.DataValueChangedEvent, value); }
		}

		/// <summary>
		/// Occurs when a data value has changed.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This event differs from the <see cref="DataValueChanged"/> event
		/// in that it is not raised as a routed event; handlers are invoked directly by this control.
		/// </para>
		/// </remarks>
		/// <seealso cref="DataValueChanged"/>
		/// <seealso cref="DataValueChangedEventArgs"/>
		public event EventHandler<DataValueChangedEventArgs> DataValueChangedDirect
		{
			// Direct handlers are stored in a plain delegate field rather than the routed event
			// store, so they run even when the routed event is suppressed.
			add { this._dataValueChanged += value; }
			remove { this._dataValueChanged -= value; }
		}

		/// <summary>
		/// Called when a record or cell exits edit mode.
		/// </summary>
		/// <param name="args">Provides information about the edit mode that has ended.</param>
		protected virtual void OnEditModeEnded(EditModeEndedEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

		internal void RaiseEditModeEnded(EditModeEndedEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.EditModeEndedEvent;
			args.Source = this;

			this.OnEditModeEnded(args);
		}

		/// <summary>
		/// Occurs when a record or cell exits edit mode.
		/// </summary>
		public event EventHandler<EditModeEndedEventArgs> EditModeEnded
		{
			add { this.AddHandler(DataPresenterBase.EditModeEndedEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.EditModeEndedEvent, value); }
		}

		/// <summary>
		/// Called before a record or cell exits edit mode.
		/// </summary>
		/// <param name="args">Provides information about the edit mode that is ending.</param>
		protected virtual void OnEditModeEnding(EditModeEndingEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

		internal void RaiseEditModeEnding(EditModeEndingEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.EditModeEndingEvent;
			args.Source = this;

			this.OnEditModeEnding(args);
		}

		/// <summary>
		/// Occurs before a record or cell exits edit mode.
		/// </summary>
		public event EventHandler<EditModeEndingEventArgs> EditModeEnding
		{
			add { this.AddHandler(DataPresenterBase.EditModeEndingEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.EditModeEndingEvent, value); }
		}

		/// <summary>
		/// Called when a record or cell has entered edit mode.
		/// </summary>
		/// <param name="args">Provides information about the edit mode that has started.</param>
		protected virtual void OnEditModeStarted(EditModeStartedEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

		internal void RaiseEditModeStarted(EditModeStartedEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.EditModeStartedEvent;
			args.Source = this;

			this.OnEditModeStarted(args);
		}

		/// <summary>
		/// Occurs when a record or cell has entered edit mode.
		/// </summary>
		public event EventHandler<EditModeStartedEventArgs> EditModeStarted
		{
			add { this.AddHandler(DataPresenterBase.EditModeStartedEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.EditModeStartedEvent, value); }
		}

		/// <summary>
		/// Called before a record or cell enters edit mode.
		/// </summary>
		/// <param name="args">Provides information about the edit mode that is starting.</param>
		/// <remarks>
		/// <para class="body">The event is only raised if the operation is allowed.</para>
		/// </remarks>
		protected virtual void OnEditModeStarting(EditModeStartingEventArgs args)
		{
			// When the operation is not allowed, the routed event is not raised at all, so
			// handlers never see a disallowed edit start.
			if ( false == this.VerifyOperationIsAllowed(args) )
				return;

			this.RaiseEventHelper(args);
		}

		internal void RaiseEditModeStarting(EditModeStartingEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.EditModeStartingEvent;
			args.Source = this;

			this.OnEditModeStarting(args);
		}

		/// <summary>
		/// Occurs before a record or cell enters edit mode.
		/// </summary>
		public event EventHandler<EditModeStartingEventArgs> EditModeStarting
		{
			add { this.AddHandler(DataPresenterBase.EditModeStartingEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.EditModeStartingEvent, value); }
		}

		/// <summary>
		/// Called when a value in edit mode has encountered a validation error.
		/// </summary>
		/// <param name="args">Provides information about the validation error.</param>
		protected virtual void OnEditModeValidationError(EditModeValidationErrorEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

		internal void RaiseEditModeValidationError(EditModeValidationErrorEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.EditModeValidationErrorEvent;
			args.Source = this;

			this.OnEditModeValidationError(args);
		}

		/// <summary>
		/// Occurs when a value in edit mode has encountered a validation error.
		/// </summary>
		public event EventHandler<EditModeValidationErrorEventArgs> EditModeValidationError
		{
			add { this.AddHandler(DataPresenterBase.EditModeValidationErrorEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.EditModeValidationErrorEvent, value); }
		}

		#region ExecutingCommand

		/// <summary>
		/// Called before a command is executed.
		/// </summary>
		/// <remarks>
		/// <para class="body">Setting the <b>Cancel</b> property of the <b>EventArgs</b>
		/// prevents the command from being executed.
		/// </para>
		/// </remarks>
		protected virtual void OnExecutingCommand(ExecutingCommandEventArgs args)
		{
			// Routed handlers run before direct handlers, so a direct handler sees any Cancel
			// already set by a routed one.
			this.RaiseEventHelper(args);

			if (null != this._executingCommand)
				this._executingCommand(this, args);
		}

		internal bool RaiseExecutingCommand(ExecutingCommandEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.ExecutingCommandEvent;
			args.Source = this;

			this.OnExecutingCommand(args);

			// True means the command may proceed; it is false when any routed or direct handler
			// set Cancel.
			return false == args.Cancel;
		}

		/// <summary>
		/// Occurs when a command is about to be executed.
		/// </summary>
		/// <remarks>
		/// <para class="body">Setting the <b>Cancel</b> property of the <b>EventArgs</b>
		/// prevents the command from being executed.
		/// </para>
		/// </remarks>
		public event EventHandler<ExecutingCommandEventArgs> ExecutingCommand
		{
			add { this.AddHandler(DataPresenterBase.ExecutingCommandEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.ExecutingCommandEvent, value); }
		}

		/// <summary>
		/// Occurs when a command is about to be executed.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This event differs from the <see cref="ExecutingCommand"/> in that it is not raised as 
		/// a routed event; handlers are invoked directly by this control.
		/// </para>
		/// </remarks>
		/// <seealso cref="ExecutingCommand"/>
		public event EventHandler<ExecutingCommandEventArgs> ExecutingCommandDirect
		{
			add { this._executingCommand += value; }
			remove { this._executingCommand -= value; }
		}
		#endregion //ExecutingCommand

		#region ExecutedCommand

		/// <summary>
		/// Called after a command is executed.
		/// </summary>
		protected virtual void OnExecutedCommand(ExecutedCommandEventArgs args)
		{
			// Routed handlers run first, then direct ones.
			this.RaiseEventHelper(args);

			if (null != this._executedCommand)
				this._executedCommand(this, args);
		}

		internal void RaiseExecutedCommand(ExecutedCommandEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.ExecutedCommandEvent;
			args.Source = this;

			this.OnExecutedCommand(args);
		}

		/// <summary>
		/// Occurs after a command has been executed.
		/// </summary>
		/// <seealso cref="ExecutingCommand"/>
		public event EventHandler<ExecutedCommandEventArgs> ExecutedCommand
		{
			add { this.AddHandler(DataPresenterBase.ExecutedCommandEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.ExecutedCommandEvent, value); }
		}

		/// <summary>
		/// Occurs after a command is executed.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This event differs from the <see cref="ExecutedCommand"/> in that it is not raised as 
		/// a routed event; handlers are invoked directly by this control.
		/// </para>
		/// </remarks>
		/// <seealso cref="ExecutedCommand"/>
		public event EventHandler<ExecutedCommandEventArgs> ExecutedCommandDirect
		{
			add { this._executedCommand += value; }
			remove { this._executedCommand -= value; }
		}
		#endregion //ExecutedCommand

		/// <summary>
		/// Called when the <see cref="FieldChooser"/> is about to be displayed.
		/// </summary>
		/// <seealso cref="FieldChooser"/>
		protected virtual void OnFieldChooserOpening(FieldChooserOpeningEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

		internal void RaiseFieldChooserOpening(FieldChooserOpeningEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.FieldChooserOpeningEvent;
			args.Source = this;

			this.OnFieldChooserOpening(args);
		}


		/// <summary>
		/// Occurs when the <see cref="FieldChooser"/> is about to be displayed.
		/// </summary>
		/// <seealso cref="FieldChooser"/>
		public event EventHandler<FieldChooserOpeningEventArgs> FieldChooserOpening
		{
			add { this.AddHandler(DataPresenterBase.FieldChooserOpeningEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.FieldChooserOpeningEvent, value); }
		}

		/// <summary>
		/// Called when the <see cref="FieldLayout"/> is being initialized.
		/// </summary>
		protected virtual void OnFieldLayoutInitializing(FieldLayoutInitializingEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

		/// <summary>
		/// Builds the args here so callers only need the layout; Initializing is raised before
		/// Initialized for the same layout.
		/// </summary>
		internal void RaiseFieldLayoutInitializingEvent(FieldLayout layout)
		{
			FieldLayoutInitializingEventArgs args = new FieldLayoutInitializingEventArgs(layout);

			args.RoutedEvent = DataPresenterBase.FieldLayoutInitializingEvent;
			args.Source = this;

			this.OnFieldLayoutInitializing(args);
		}

		/// <summary>
		/// Occurs when the <see cref="FieldLayout"/> is being initialized.
		/// </summary>
		public event EventHandler<FieldLayoutInitializingEventArgs> FieldLayoutInitializing
		{
			add { this.AddHandler(FieldLayoutInitializingEvent, value); }
			remove { this.RemoveHandler(FieldLayoutInitializingEvent, value); }
		}

		/// <summary>
		/// Raised after initialization; pairs with RaiseFieldLayoutInitializingEvent.
		/// </summary>
		internal void RaiseFieldLayoutInitializedEvent(FieldLayout layout)
		{
			FieldLayoutInitializedEventArgs args = new FieldLayoutInitializedEventArgs(layout);

			args.RoutedEvent = DataPresenterBase.FieldLayoutInitializedEvent;
			args.Source = this;

			this.OnFieldLayoutInitialized(args);
		}


		/// <summary>
		/// Called after the <see cref="FieldLayout"/> has been initialized.
		/// </summary>
		protected virtual void OnFieldLayoutInitialized(FieldLayoutInitializedEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

		/// <summary>
		/// Occurs after the <see cref="FieldLayout"/> has been initialized.
		/// </summary>
		public event EventHandler<FieldLayoutInitializedEventArgs> FieldLayoutInitialized
		{
			add { this.AddHandler(DataPresenterBase.FieldLayoutInitializedEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.FieldLayoutInitializedEvent, value); }
		}

		/// <summary>
		/// Called after a field has been moved.
		/// </summary>
		/// <param name="args">Provides information about the field being moved and its new position.</param>
		protected virtual void OnFieldPositionChanged(FieldPositionChangedEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

		internal void RaiseFieldPositionChanged(FieldPositionChangedEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.FieldPositionChangedEvent;
			args.Source = this;

			this.OnFieldPositionChanged(args);
		}

		/// <summary>
		/// Occurs after a field has been moved.
		/// </summary>
		public event EventHandler<FieldPositionChangedEventArgs> FieldPositionChanged
		{
			add { this.AddHandler(DataPresenterBase.FieldPositionChangedEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.FieldPositionChangedEvent, value); }
		}

		/// <summary>
		/// Called when a field is about to be moved.
		/// </summary>
		/// <param name="args">Provides information about the field being moved, its current position
		/// and its new position.</param>
		protected virtual void OnFieldPositionChanging(FieldPositionChangingEventArgs args)
		{
			// Disallowed field moves return before any handler is notified.
			if ( false == this.VerifyOperationIsAllowed(args) )
				return;

			this.RaiseEventHelper(args);
		}

		internal void RaiseFieldPositionChanging(FieldPositionChangingEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.FieldPositionChangingEvent;
			args.Source = this;

			this.OnFieldPositionChanging(args);
		}

		/// <summary>
		/// Occurs when a field is about to be moved.
		/// </summary>
		public event EventHandler<FieldPositionChangingEventArgs> FieldPositionChanging
		{
			add { this.AddHandler(DataPresenterBase.FieldPositionChangingEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.FieldPositionChangingEvent, value); }
		}

		/// <summary>
		/// Called when the records are about to be grouped.
		/// </summary>
		/// <param name="args">Provides information about the group operation that is about to be performed</param>
		protected virtual void OnGrouping(GroupingEventArgs args)
		{
			// Disallowed grouping returns before any handler is notified.
			if ( false == this.VerifyOperationIsAllowed(args) )
				return;

			this.RaiseEventHelper(args);
		}

		internal void RaiseGrouping(GroupingEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.GroupingEvent;
			args.Source = this;

			this.OnGrouping(args);
		}

		/// <summary>
		/// Occurs when the records are about to be grouped.
		/// </summary>
		public event EventHandler<GroupingEventArgs> Grouping
		{
			add { this.AddHandler(DataPresenterBase.GroupingEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.GroupingEvent, value); }
		}

		/// <summary>
		/// Called after the records have been grouped.
		/// </summary>
		/// <param name="args">Provides information about the group operation that has occurred.</param>
		protected virtual void OnGrouped(GroupedEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

		internal void RaiseGrouped(GroupedEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.GroupedEvent;
			args.Source = this;

			this.OnGrouped(args);
		}

		/// <summary>
		/// Occurs after the records have been grouped.
		/// </summary>
		public event EventHandler<GroupedEventArgs> Grouped
		{
			add { this.AddHandler(DataPresenterBase.GroupedEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.GroupedEvent, value); }
		}

		/// <summary>
		/// Called when a <see cref="CellValuePresenter"/> is initialized.
		/// </summary>
		/// <param name="args">Provides access to the <see cref="CellValuePresenter"/> that is being initialized.</param>
		protected virtual void OnInitializeCellValuePresenter(InitializeCellValuePresenterEventArgs args)
		{
			// Routed handlers run first, then direct subscribers, for each presenter initialized.
			this.RaiseEventHelper(args);

			if (null != this._initializeCellValuePresenter)
				this._initializeCellValuePresenter(this, args);
		}

		internal void RaiseInitializeCellValuePresenter(InitializeCellValuePresenterEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.InitializeCellValuePresenterEvent;
			args.Source = this;

			this.OnInitializeCellValuePresenter(args);
		}

		/// <summary>
		/// Occurs when a <see cref="CellValuePresenter"/> is initialized.
		/// </summary>
		public event EventHandler<InitializeCellValuePresenterEventArgs> InitializeCellValuePresenter
		{
			add { this.AddHandler(DataPresenterBase.InitializeCellValuePresenterEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.InitializeCellValuePresenterEvent, value); }
		}

		/// <summary>
		/// Occurs when a <see cref="CellValuePresenter"/> is initialized.
		/// </summary>
		/// <remarks>
		/// <para class="body">This event differs from the <see cref="InitializeCellValuePresenter"/> event
		/// in that it is not raised as a routed event; handlers are invoked directly by this control.
		/// </para>
		/// </remarks>
		public event EventHandler<InitializeCellValuePresenterEventArgs> InitializeCellValuePresenterDirect
		{
			add { this._initializeCellValuePresenter += value; }
			remove { this._initializeCellValuePresenter -= value; }
		}

		/// <summary>
		/// Called when a <see cref="Record"/> is initialized.
		/// </summary>
		/// <param name="args">Provides access to the Record that is about to be initialized.</param>
		protected internal virtual void OnInitializeRecord(InitializeRecordEventArgs args)
		{
			// Routed handlers run before direct subscribers.
			this.RaiseEventHelper(args);
			
			if (null != this._initializeRecord)
				this._initializeRecord(this, args);
		}

		/// <summary>
		/// Occurs when a record is initialized.
		/// </summary>
		public event EventHandler<InitializeRecordEventArgs> InitializeRecord
		{
			add { this.AddHandler(DataPresenterBase.InitializeRecordEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.InitializeRecordEvent, value); }
		}

		/// <summary>
		/// Occurs when a record is initialized.
		/// </summary>
		/// <remarks>
		/// <para class="body">This event differs from the <see cref="InitializeRecord"/> event
		/// in that it is not raised as a routed event; handlers are invoked directly by this control.
		/// </para>
		/// </remarks>
		public event EventHandler<InitializeRecordEventArgs> InitializeRecordDirect
		{
			add { this._initializeRecord += value; }
			remove { this._initializeRecord -= value; }
		}

		internal virtual void RaiseInitializeRecord(Record record, bool reInitialize, bool sortvalueChanged)
		{
			// The suppression check is cached after the first call, so a later change to the
			// event's suppression state is not picked up here.
			if (this._cachedInitializeRecordEventSuppressed == null)
				this._cachedInitializeRecordEventSuppressed = this.IsEventSuppressed(DataPresenterBase.InitializeRecordEvent);

			// Raising is skipped only when the routed event is suppressed, the instance is not a
			// derived type, and no direct handler is attached; a subclass override of
			// OnInitializeRecord or a DataValueChanged-style direct subscriber still needs the
			// args built.
			if ((bool)this._cachedInitializeRecordEventSuppressed
				&& false == this._isDerived
				&& null == this._initializeRecord)
			{
				return;
			}

			// Header records never raise InitializeRecord.
			if (record is HeaderRecord)
				return;

			// When the record is already suspended, the event is not raised again; this stops a
			// handler that re-initializes the same record from recursing.
			bool suspended = this.SuspendInitializeRecordFor(record);
			if (suspended)
				return;

			try
			{
				InitializeRecordEventArgs eventParams =	new InitializeRecordEventArgs(record, reInitialize, sortvalueChanged);
				eventParams.RoutedEvent = DataPresenterBase.InitializeRecordEvent;
				eventParams.Source = this;

				this.OnInitializeRecord(eventParams);
			}
			finally
			{
				// Resume runs in finally so the record is never left suspended if a handler
				// throws.
				this.ResumeInitializeRecordFor(record);
			}
		}

		/// <summary>
		/// Called when a template add record is initialized.
		/// </summary>
		/// <param name="args">Provides access to the <see cref="DataRecord"/> that is about to be initialized.</param>
		protected internal virtual void OnInitializeTemplateAddRecord(InitializeTemplateAddRecordEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

		/// <summary>
		/// Occurs when a template add record is initialized.
		/// </summary>
		public event EventHandler<InitializeTemplateAddRecordEventArgs> InitializeTemplateAddRecord
		{
			add { this.AddHandler(DataPresenterBase.InitializeTemplateAddRecordEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.InitializeTemplateAddRecordEvent, value); }
		}

		/// <summary>
		/// The args are built here from the record; only routed handlers are notified, as there is
		/// no direct variant.
		/// </summary>
		internal void RaiseInitializeTemplateAddRecord(DataRecord record)
		{
			InitializeTemplateAddRecordEventArgs eventParams = new InitializeTemplateAddRecordEventArgs(record);

			eventParams.RoutedEvent = DataPresenterBase.InitializeTemplateAddRecordEvent;
			eventParams.Source = this;

			this.OnInitializeTemplateAddRecord(eventParams);
		}

		/// <summary>
		/// Called when a record has been activated.
		/// </summary>
		/// <param name="args">Provides access to the record that was activated.</param>
		/// <remarks>
		/// <para class="note"><b>Note:</b> This event cannot be cancelled.</para>
		/// </remarks>
		protected virtual void OnRecordActivated(RecordActivatedEventArgs args)
		{
			// Routed handlers run before direct subscribers; the activation cannot be cancelled.
			this.RaiseEventHelper(args);

			if (null != this._recordActivated)
				this._recordActivated(this, args);
		}

		internal void RaiseRecordActivated(RecordActivatedEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.RecordActivatedEvent;
			args.Source = this;

			this.OnRecordActivated(args);
		}

		/// <summary>
		/// Occurs when a record has been activated.
		/// </summary>
		public event EventHandler<RecordActivatedEventArgs> RecordActivated
		{
			add { this.AddHandler(DataPresenterBase.RecordActivatedEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.RecordActivatedEvent, value); }
		}

		/// <summary>
		/// Occurs when a record has been activated.
		/// </summary>
		/// <remarks>
		/// <para class="body">This event differs from the <see cref="RecordActivated"/> event
		/// in that it is not raised as a routed event; handlers are invoked directly by this control.
		/// </para>
		/// </remarks>
		public event EventHandler<RecordActivatedEventArgs> RecordActivatedDirect
		{
			add { this._recordActivated += value; }
			remove { this._recordActivated -= value; }
		}
		#endregion events...
	}

	#endregion // DataPresenterBase Class
}
