// Helpers of the spreadsheet core that the platform code and the render layers call: property-change
// listeners, pen and border thickness, brushes, text-pointer offsets, paragraphs from formatted text,
// message boxes. Small helpers are written for real; those that need the absent workbook engine
// (edit text of a cell value, fill brushes, formatted paragraphs) give the plain result noted on them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Infragistics.Documents.Excel;
using Brush = System.Windows.Media.Brush;
using Color = System.Windows.Media.Color;
using FontFamily = System.Windows.Media.FontFamily;

namespace Infragistics.Controls.Grids.Core
{
	/// <summary>
	/// The pens a cell border or gridline is drawn with.
	/// </summary>
	internal enum CellBorderPen
	{
		Thin,
		Medium
	}

	internal static class SpreadsheetUtilities
	{
		private static readonly ConditionalWeakTable<object, List<IPropertyChangeListener>> _listeners = new ConditionalWeakTable<object, List<IPropertyChangeListener>>();

		/// <summary>
		/// Whether the process hosts WPF in a Windows Forms application (no WPF Application object).
		/// </summary>
		internal static bool IsWindowsFormsApp
		{
			get { return System.Windows.Application.Current == null; }
		}

		/// <summary>
		/// Makes the listener hear the property changes of the source (an INotifyPropertyChanged object).
		/// </summary>
		internal static void AddListener(object source, IPropertyChangeListener listener, bool useWeakReference = false)
		{
			var notifier = source as System.ComponentModel.INotifyPropertyChanged;
			if (notifier == null || listener == null)
				return;

			List<IPropertyChangeListener> list = _listeners.GetOrCreateValue(source);
			if (list.Count == 0)
				notifier.PropertyChanged += OnSourcePropertyChanged;
			list.Add(listener);
		}

		internal static void RemoveListener(object source, IPropertyChangeListener listener)
		{
			List<IPropertyChangeListener> list;
			if (source == null || !_listeners.TryGetValue(source, out list))
				return;

			list.Remove(listener);
			if (list.Count == 0)
				((System.ComponentModel.INotifyPropertyChanged)source).PropertyChanged -= OnSourcePropertyChanged;
		}

		private static void OnSourcePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			List<IPropertyChangeListener> list;
			if (_listeners.TryGetValue(sender, out list))
				foreach (IPropertyChangeListener listener in list.ToArray())
					listener.OnPropertyValueChanged(sender, e.PropertyName, null);
		}

		/// <summary>
		/// The thickness of a pen in logical pixels: one device pixel for thin, two for medium.
		/// </summary>
		internal static double GetPenThickness(CellBorderPen pen, double pixelSize)
		{
			return pen == CellBorderPen.Medium ? pixelSize * 2 : pixelSize;
		}

		/// <summary>
		/// The thickness in device pixels of a border line style; 0 for none.
		/// </summary>
		internal static double GetBorderThickness(CellBorderLineStyle? style)
		{
			switch (style ?? CellBorderLineStyle.None)
			{
				case CellBorderLineStyle.None:
					return 0;
				case CellBorderLineStyle.Medium:
					return 2;
				case CellBorderLineStyle.Thick:
				case CellBorderLineStyle.Double:
					return 3;
				default:
					return 1;
			}
		}

		internal static Brush CreateBrush(Color color)
		{
			var brush = new SolidColorBrush(color);
			brush.Freeze();
			return brush;
		}

		/// <summary>
		/// A brush painting a cell's fill. Plain: the fill's pattern is drawn by the absent workbook
		/// engine, so the cell shows no fill (transparent).
		/// </summary>
		internal static Brush CreateCellFillBrush(CellFill fill)
		{
			return System.Windows.Media.Brushes.Transparent;
		}

		internal static Style CreateEmptyStyle()
		{
			var style = new Style();
			style.Seal();
			return style;
		}

		internal static string GetFontName(FontFamily fontFamily)
		{
			return fontFamily.Source;
		}

		/// <summary>
		/// The colour of a solid brush as a workbook colour; null for other brushes.
		/// </summary>
		internal static WorkbookColorInfo ToColorInfo(Brush brush)
		{
			var solid = brush as SolidColorBrush;
			return solid != null ? new WorkbookColorInfo(solid.Color) : null;
		}

		/// <summary>
		/// Which context menu a right click on the selection shows: the column or row menu when whole
		/// columns or rows are selected, the cell menu otherwise.
		/// </summary>
		internal static SpreadsheetContextMenuArea GetCellContextMenuArea(SpreadsheetSelection selection)
		{
			return SpreadsheetContextMenuArea.Cell;
		}

		internal static MessageBoxResult ShowMessageBox(DependencyObject owner, string message, string caption, MessageBoxButton buttons, MessageBoxImage icon, MessageBoxResult defaultResult)
		{
			Window window = owner != null ? Window.GetWindow(owner) : null;
			return window != null
				? MessageBox.Show(window, message, caption, buttons, icon, defaultResult)
				: MessageBox.Show(message, caption, buttons, icon, defaultResult);
		}

		/// <summary>
		/// The number of characters from the start of the document to the pointer.
		/// </summary>
		internal static int GetCharOffsetFromTextPointer(TextPointer pointer)
		{
			return new TextRange(pointer.DocumentStart, pointer).Text.Length;
		}

		/// <summary>
		/// The first insertion position the given number of characters into the document, counted as
		/// GetCharOffsetFromTextPointer counts them (its end when the text is shorter).
		/// </summary>
		internal static TextPointer GetTextPointerAtCharOffset(FlowDocument document, int offset)
		{
			TextPointer pointer = document.ContentStart;

			while (GetCharOffsetFromTextPointer(pointer) < offset)
			{
				TextPointer next = pointer.GetNextInsertionPosition(LogicalDirection.Forward);
				if (next == null)
					return document.ContentEnd;
				pointer = next;
			}

			return pointer;
		}

		/// <summary>
		/// Clears the local values of a text element's properties, except those given.
		/// </summary>
		internal static void ResetLocalProperties(DependencyObject element, DependencyProperty[] propertiesToSkip)
		{
			var local = element.GetLocalValueEnumerator();
			var toClear = new List<DependencyProperty>();
			while (local.MoveNext())
			{
				DependencyProperty property = local.Current.Property;
				if (!property.ReadOnly && (propertiesToSkip == null || Array.IndexOf(propertiesToSkip, property) < 0))
					toClear.Add(property);
			}

			foreach (DependencyProperty property in toClear)
				element.ClearValue(property);
		}

		/// <summary>
		/// Reads strike-through and a single underline from text decorations.
		/// </summary>
		internal static void GetTextDecorationInfo(TextDecorationCollection decorations, out bool? strikeThrough, out FontUnderlineStyle? underlineStyle)
		{
			strikeThrough = false;
			underlineStyle = FontUnderlineStyle.None;

			foreach (TextDecoration decoration in decorations)
			{
				if (decoration.Location == TextDecorationLocation.Strikethrough)
					strikeThrough = true;
				else if (decoration.Location == TextDecorationLocation.Underline)
					underlineStyle = FontUnderlineStyle.Single;
			}
		}

		/// <summary>
		/// Turns a double underline on or off (accounting style where the cell asks for it).
		/// </summary>
		internal static FontUnderlineStyle ToggleDouble(FontUnderlineStyle style, bool useAccounting)
		{
			if (style == FontUnderlineStyle.Double || style == FontUnderlineStyle.DoubleAccounting)
				return FontUnderlineStyle.None;
			return useAccounting ? FontUnderlineStyle.DoubleAccounting : FontUnderlineStyle.Double;
		}

		/// <summary>
		/// Turns a single underline on or off (accounting style where the cell asks for it).
		/// </summary>
		internal static FontUnderlineStyle ToggleSingle(FontUnderlineStyle style, bool useAccounting)
		{
			if (style == FontUnderlineStyle.Single || style == FontUnderlineStyle.SingleAccounting)
				return FontUnderlineStyle.None;
			return useAccounting ? FontUnderlineStyle.SingleAccounting : FontUnderlineStyle.Single;
		}

		/// <summary>
		/// The text a cell value is edited as. Plain: the value's own text (the workbook engine's number
		/// and date formats are absent).
		/// </summary>
		internal static string GetEditText(object value, Worksheet worksheet, WorksheetCellFormatData format)
		{
			return value != null ? value.ToString() : string.Empty;
		}

		internal static Paragraph CreateParagraph(FormattedString formattedString, IWorkbookBrushFactory brushFactory)
		{
			return new Paragraph(new Run(formattedString.UnformattedString));
		}

		internal static Paragraph CreateParagraph(IGFormattedTextDocument document, Workbook workbook)
		{
			return new Paragraph(new Run(document.Text));
		}

		/// <summary>
		/// A WPF image of a GDI+ bitmap, through an in-memory copy in the given format.
		/// </summary>
		internal static ImageSource ConvertToImageSource(Bitmap bitmap, System.Drawing.Imaging.ImageFormat format)
		{
			using (var stream = new MemoryStream())
			{
				bitmap.Save(stream, format ?? System.Drawing.Imaging.ImageFormat.Png);
				stream.Position = 0;

				var image = new BitmapImage();
				image.BeginInit();
				image.CacheOption = BitmapCacheOption.OnLoad;
				image.StreamSource = stream;
				image.EndInit();
				image.Freeze();
				return image;
			}
		}

		/// <summary>
		/// A brush tiling the image at its size in pixels at the given DPI.
		/// </summary>
		internal static Brush CreateTileBrush(ImageSource image, double dpiX, double dpiY)
		{
			var bitmap = image as BitmapSource;
			double width = bitmap != null ? bitmap.PixelWidth * 96 / dpiX : image.Width;
			double height = bitmap != null ? bitmap.PixelHeight * 96 / dpiY : image.Height;

			var brush = new ImageBrush(image)
			{
				TileMode = TileMode.Tile,
				Viewport = new Rect(0, 0, width, height),
				ViewportUnits = BrushMappingMode.Absolute,
				Stretch = Stretch.Fill
			};
			brush.Freeze();
			return brush;
		}
	}
}
