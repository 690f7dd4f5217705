// Stands in for pieces of the control library that the spreadsheet plugs into and that no assembly of
// this build holds: the menus (XamContextMenu and its helper), command sources, the undo manager and
// pixel conversion. Plain: no menu opens and no command source is tracked.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Infragistics
{
	/// <summary>
	/// Converts between logical and device pixels.
	/// </summary>
	internal partial class PixelConverter
	{
		public PixelConverter()
		{
			this.LogicalToDevicePixelFactor = 1d;
		}

		/// <summary>
		/// Logical pixels per device pixel: 1 at 96 DPI, 2/3 at 144 DPI.
		/// </summary>
		public double LogicalToDevicePixelFactor { get; set; }
	}

	/// <summary>
	/// The core's helpers under the name the spreadsheet calls them by. XamSpreadsheet imports both
	/// Infragistics.Windows and Infragistics.Documents.Excel, whose Utilities classes would make the plain
	/// name ambiguous; this class in the enclosing namespace is found first and hands on to the core's.
	/// </summary>
	internal static class Utilities
	{
		public static void ValidateLicense(Type type, object instance)
		{
			Infragistics.Windows.Utilities.ValidateLicense(type, instance);
		}

		public static Matrix GetDeviceMatrix(bool toDevice, Visual visual)
		{
			return Infragistics.Windows.Utilities.GetDeviceMatrix(toDevice, visual);
		}
	}

	/// <summary>
	/// A command source: an element that invokes a command.
	/// </summary>
	internal class CommandSource
	{
		public ICommand Command { get; set; }
	}

	/// <summary>
	/// An object that command sources can target.
	/// </summary>
	internal interface ICommandTarget
	{
		object GetParameter(CommandSource source);

		bool SupportsCommand(ICommand command);
	}

	internal static class CommandSourceManager
	{
		public static void RegisterCommandTarget(ICommandTarget target)
		{
		}

		public static void NotifyCanExecuteChanged(Type commandType)
		{
			CommandManager.InvalidateRequerySuggested();
		}
	}
}

namespace Infragistics.Undo
{
	/// <summary>
	/// Keeps the undo and redo history of the edits made in a control.
	/// </summary>
	public class UndoManager
	{
	}
}

namespace Infragistics.Controls.Menus
{
	internal enum PlacementMode
	{
		RelativePoint,
		Bottom,
		Right,
		Mouse
	}

	/// <summary>
	/// A context menu of the control library.
	/// </summary>
	internal class XamContextMenu : ItemsControl
	{
		public UIElement PlacementTarget { get; set; }
	}

	/// <summary>
	/// Shows the context menus a provider makes for the areas of a control. Plain: it shows none.
	/// </summary>
	internal abstract class ContextMenuHelper<TOwner, TProvider, TArea, TContext>
		where TOwner : FrameworkElement
	{
		protected ContextMenuHelper(TOwner owner)
		{
			this.Owner = owner;
		}

		public TOwner Owner { get; private set; }

		public FrameworkElement RootElement { get; set; }

		public TProvider MenuProvider { get; set; }

		public bool ShowContextMenu(TArea menuArea, bool checkOnly, PlacementMode placement, FrameworkElement placementTarget, Rect placementRect)
		{
			return false;
		}

		public void CloseMenu()
		{
		}

		protected abstract bool CanDisplayContextMenu(TArea menuArea, TContext context);

		protected abstract void CleanOldContextMenu(XamContextMenu oldMenu);

		protected abstract Point GetPositionForKeyboardContextMenu(FrameworkElement srcElement);

		protected abstract void InitializeContextMenuBeforeShow(XamContextMenu menu, TArea menuArea, TContext context);

		protected abstract void NotifyCanExecuteChanged();

		protected abstract void RaiseContextMenuOpening(XamContextMenu menu);

		protected abstract bool ShowContextMenuForSource(DependencyObject originalSource, Func<FrameworkElement, Point> getPositionCallback, bool checkOnly);
	}
}
