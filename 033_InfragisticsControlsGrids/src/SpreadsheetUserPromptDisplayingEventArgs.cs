using System;


using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Infragistics.Controls.Grids
{
	/// <summary>Provides information about the display of a user prompt in a <see cref="XamSpreadsheet"/> control.</summary>
	public class SpreadsheetUserPromptDisplayingEventArgs : EventArgs, IWidgetExternalObject
	{
		/// <summary>
		/// Internal prompt data; every getter and setter below reads and writes it directly, so
		/// changes made by handlers reach it at once.
		/// </summary>
		internal readonly Infragistics.Controls.Grids.Core.SpreadsheetUserPromptDisplayingEventArgs _implementation;
		string _innerPropertyBeingSet;

		object IWidgetExternalObject.InternalObject
		{
			get
			{
				return this.Implementation;
			}
		}

		internal SpreadsheetUserPromptDisplayingEventArgs(Infragistics.Controls.Grids.Core.SpreadsheetUserPromptDisplayingEventArgs impl)
		{
			this._implementation = impl;
			// Back-pointer so the internal args resolve to this wrapper.
			impl.ExternalObject = this;

			// Without PropertyChanged support on the internal object, no change callbacks reach
			// this wrapper.
			if (this._implementation is INotifyPropertyChanged)
				((INotifyPropertyChanged)this._implementation).PropertyChanged += new PropertyChangedEventHandler(OnImplementation_PropertyChangedImpl);
		}

		#region CanCancel

		/// <summary>
		/// Gets whether the prompt that triggered this event can be cancelled.
		/// </summary>
		public bool CanCancel { get { return this.Implementation.CanCancel; } }

		#endregion //CanCancel	
    
		#region Cancel

		/// <summary>
		/// Gets or sets whether the user prompt being displayed should be cancelled.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> This value is only applicable if <see cref="CanCancel"/> is <b>true</b>.</p>
		/// </remarks>
		public bool Cancel { get { return this.Implementation.Cancel; } set { this.Implementation.Cancel = value; } }

		#endregion //Cancel

		#region Caption

		/// <summary>
		/// Gets or sets the caption of the user prompt being displayed.
		/// </summary>
		public string Caption { get { return this.Implementation.Caption; } set { this.Implementation.Caption = value; } }

		#endregion //Caption	
    
		#region DisplayMessage

		/// <summary>
		/// Gets or sets whether a message should be displayed in the user prompt.
		/// </summary>
		public bool DisplayMessage { get { return this.Implementation.DisplayMessage; } set { this.Implementation.DisplayMessage = value; } }

		#endregion //DisplayMessage	
    
		#region Exception

		/// <summary>
		/// Gets the exception that caused the user prompt to be displayed.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> This value may be <b>null</b> if the
		/// prompt was not created in response to an exception condition.
		/// </p>
		/// </remarks>
		public Exception Exception { get { return this.Implementation.Exception; } }

		#endregion //Exception	
    
		#region Implementation

		internal Infragistics.Controls.Grids.Core.SpreadsheetUserPromptDisplayingEventArgs Implementation{ get { return this._implementation; } }

		#endregion //Implementation	
    
		#region Message

		/// <summary>
		/// Gets or sets the message to display in the user prompt.
		/// </summary>
		public string Message { get { return this.Implementation.Message; } set { this.Implementation.Message = value; } }

		#endregion //Message	
    
		#region Trigger

		/// <summary>
		/// Gets the type of event that triggered the display of the user prompt.
		/// </summary>
		public SpreadsheetUserPromptTrigger Trigger { get { return (SpreadsheetUserPromptTrigger)this.Implementation.Trigger; } }

		#endregion //Trigger	
    
		void OnImplementation_PropertyChangedImpl(object sender, PropertyChangedEventArgs e)
		{
			// Suppresses the notification raised by this wrapper's own set of the same property.
			if (e.PropertyName == this._innerPropertyBeingSet)
				return;

			OnImplementation_PropertyChanged(e.PropertyName);
		}
		internal virtual void OnImplementation_PropertyChanged(string propertyName) { }

		internal static void SetInnerProperty<T>(
			T d,
			object newValue,
			Action<T, object> setter,
			string propertyName) where T : SpreadsheetUserPromptDisplayingEventArgs
		{
			// Saves and restores the previous name so nested sets stay suppressed; finally runs
			// even if the setter throws.
			string oldPropertyBeingSet_ = d._innerPropertyBeingSet;
			d._innerPropertyBeingSet = propertyName;
			try { setter(d, newValue); }
			finally { d._innerPropertyBeingSet = oldPropertyBeingSet_; }
		}
	}

} // end of namespace
