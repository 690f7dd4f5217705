// Stands in for pieces of the control library that the spreadsheet plugs into and that no assembly of
// this build holds: the menus (XamContextMenu and its helper), command sources, themes, the undo
// manager and pixel conversion. Plain: no menu opens, no command source is tracked, no theme is loaded.
// The licence provider is kept in force: with no licence key it refuses every control it is asked for.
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

	internal static class Utilities
	{
		/// <summary>
		/// Asks the licence provider of the control's type for a licence; throws a LicenseException when
		/// there is none.
		/// </summary>
		public static void ValidateLicense(Type type, object instance)
		{
			LicenseManager.Validate(type, instance);
		}

		/// <summary>
		/// The matrix from logical to device pixels of the element's presentation source (identity when it
		/// has none).
		/// </summary>
		public static Matrix GetDeviceMatrix(bool toDevice, Visual visual)
		{
			PresentationSource source = PresentationSource.FromVisual(visual);
			if (source == null || source.CompositionTarget == null)
				return Matrix.Identity;

			return toDevice ? source.CompositionTarget.TransformToDevice : source.CompositionTarget.TransformFromDevice;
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

namespace Infragistics.Themes
{
	internal static class ThemeManager
	{
		public static void RegisterControl(Type controlType)
		{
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

namespace Infragistics.Windows.Licensing
{
	/// <summary>
	/// Names the product a control's licence is for.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	internal sealed class UltraLicenseAttribute : Attribute
	{
		public UltraLicenseAttribute(string productName)
		{
			this.ProductName = productName;
		}

		public string ProductName { get; private set; }
	}

	/// <summary>
	/// Stands in for the control library's licence provider. No licence key exists in this build, so it
	/// grants no licence: LicenseManager.Validate throws for every control that asks.
	/// </summary>
	internal class UltraLicenseProvider : LicenseProvider
	{
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			if (allowExceptions)
				throw new LicenseException(type, instance);

			return null;
		}
	}
}

namespace Infragistics.Controls.Menus
{
	public enum PlacementMode
	{
		RelativePoint,
		Bottom,
		Right,
		Mouse
	}

	/// <summary>
	/// A context menu of the control library.
	/// </summary>
	public class XamContextMenu : ItemsControl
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

		protected abstract bool CanDisplayContextMenu(TArea menuArea, TContext context);

		protected abstract void CleanOldContextMenu(XamContextMenu oldMenu);

		protected abstract Point GetPositionForKeyboardContextMenu(FrameworkElement srcElement);

		protected abstract void InitializeContextMenuBeforeShow(XamContextMenu menu, TArea menuArea, TContext context);

		protected abstract void NotifyCanExecuteChanged();

		protected abstract void RaiseContextMenuOpening(XamContextMenu menu);

		protected abstract bool ShowContextMenuForSource(DependencyObject originalSource, Func<FrameworkElement, Point> getPositionCallback, bool checkOnly);
	}
}
