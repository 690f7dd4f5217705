// Stands in for the control library's ExpansionIndicator (core assembly): the expand/collapse arrow whose peer is 049's ExpansionIndicatorAutomationPeer (Infragistics.Controls.Primitives), and the same control under the name the DataPresenter uses (Infragistics.Windows.Controls).
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Infragistics.AutomationPeers;

namespace Infragistics.Controls.Primitives
{
	/// <summary>
	/// A two-state expand/collapse indicator; a click flips <see cref="IsExpanded"/>.
	/// </summary>
	public class ExpansionIndicator : Control
	{
		static ExpansionIndicator()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ExpansionIndicator), new FrameworkPropertyMetadata(typeof(ExpansionIndicator)));
			TemplateProperty.OverrideMetadata(typeof(ExpansionIndicator), new FrameworkPropertyMetadata(CreateDefaultTemplate()));
		}

		/// <summary>
		/// A "+" (collapsed) or "-" (expanded) glyph on a hit-testable background.
		/// </summary>
		private static ControlTemplate CreateDefaultTemplate()
		{
			FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
			border.SetValue(Border.BackgroundProperty, Brushes.Transparent);
			border.SetValue(Border.PaddingProperty, new Thickness(2, 0, 2, 0));

			FrameworkElementFactory glyph = new FrameworkElementFactory(typeof(TextBlock));
			Binding binding = new Binding("IsExpanded");
			binding.RelativeSource = RelativeSource.TemplatedParent;
			binding.Converter = new GlyphConverter();
			glyph.SetBinding(TextBlock.TextProperty, binding);
			border.AppendChild(glyph);

			ControlTemplate template = new ControlTemplate(typeof(ExpansionIndicator));
			template.VisualTree = border;
			template.Seal();
			return template;
		}

		private class GlyphConverter : IValueConverter
		{
			public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
			{
				return true.Equals(value) ? "\u2212" : "+";
			}

			public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
			{
				return DependencyProperty.UnsetValue;
			}
		}

		public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register("IsExpanded",
			typeof(bool), typeof(ExpansionIndicator), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		public bool IsExpanded
		{
			get { return (bool)this.GetValue(IsExpandedProperty); }
			set { this.SetValue(IsExpandedProperty, value); }
		}

		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonUp(e);

			if (!e.Handled && this.IsEnabled)
			{
				this.IsExpanded = !this.IsExpanded;
				e.Handled = true;
			}
		}

		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new ExpansionIndicatorAutomationPeer(this);
		}
	}
}

namespace Infragistics.Windows.Controls
{
	/// <summary>
	/// The expansion indicator of the DataPresenter's records and groups.
	/// </summary>
	public class ExpansionIndicator : Infragistics.Controls.Primitives.ExpansionIndicator
	{
		static ExpansionIndicator()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ExpansionIndicator), new FrameworkPropertyMetadata(typeof(ExpansionIndicator)));
		}
	}
}
