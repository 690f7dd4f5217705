// Stands in for the control library's editor edit-mode event args (editors assembly, Infragistics.Windows.Editors.Events): raised by the ValueEditor stand-in around edit mode.
using System.Windows;

namespace Infragistics.Windows.Editors.Events
{
	/// <summary>Raised before an editor enters edit mode; Cancel keeps it out.</summary>
	public class EditModeStartingEventArgs : RoutedEventArgs
	{
		public EditModeStartingEventArgs(ValueEditor editor)
		{
			this.Editor = editor;
		}

		public ValueEditor Editor { get; private set; }

		public bool Cancel { get; set; }
	}

	/// <summary>Raised after an editor entered edit mode.</summary>
	public class EditModeStartedEventArgs : RoutedEventArgs
	{
		public EditModeStartedEventArgs(ValueEditor editor)
		{
			this.Editor = editor;
		}

		public ValueEditor Editor { get; private set; }
	}

	/// <summary>Raised before an editor leaves edit mode; Cancel keeps it in.</summary>
	public class EditModeEndingEventArgs : RoutedEventArgs
	{
		public EditModeEndingEventArgs(ValueEditor editor, bool acceptChanges, bool force)
		{
			this.Editor = editor;
			this.AcceptChanges = acceptChanges;
			this.Force = force;
		}

		public ValueEditor Editor { get; private set; }

		public bool AcceptChanges { get; set; }

		public bool Force { get; private set; }

		public bool Cancel { get; set; }
	}

	/// <summary>Raised after an editor left edit mode.</summary>
	public class EditModeEndedEventArgs : RoutedEventArgs
	{
		public EditModeEndedEventArgs(ValueEditor editor, bool changesAccepted)
		{
			this.Editor = editor;
			this.ChangesAccepted = changesAccepted;
		}

		public ValueEditor Editor { get; private set; }

		public bool ChangesAccepted { get; private set; }
	}
}
