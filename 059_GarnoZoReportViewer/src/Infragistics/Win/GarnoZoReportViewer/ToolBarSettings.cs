using System.ComponentModel;
using System.Windows;
using Infragistics.Controls.Reports;

namespace Infragistics.Win.GarnoZoReportViewer
{
	/// <summary>
	/// The viewer's toolbar visibility settings, for the property grid.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class ToolBarSettings
	{
		private readonly XamReportViewer _viewer;

		internal ToolBarSettings(XamReportViewer viewer)
		{
			this._viewer = viewer;
		}

		/// <summary>
		/// The viewer's settings object, read each time so a replaced one is followed.
		/// </summary>
		private Infragistics.Controls.Reports.ToolBarSettings Settings
		{
			get { return this._viewer.ToolBarSettings; }
		}

		/// <summary>
		/// Gets or sets whether the whole toolbar is visible.
		/// </summary>
		public bool ToolBarVisible
		{
			get { return this.Settings.ToolBarVisibility == Visibility.Visible; }
			set { this.Settings.ToolBarVisibility = value ? Visibility.Visible : Visibility.Collapsed; }
		}

		/// <summary>
		/// Gets or sets whether the pager is visible.
		/// </summary>
		public bool PagerVisible
		{
			get { return this.Settings.PagerVisibility == Visibility.Visible; }
			set { this.Settings.PagerVisibility = value ? Visibility.Visible : Visibility.Collapsed; }
		}

		/// <summary>
		/// Gets or sets whether the refresh button is visible.
		/// </summary>
		public bool RefreshVisible
		{
			get { return this.Settings.RefreshVisibility == Visibility.Visible; }
			set { this.Settings.RefreshVisibility = value ? Visibility.Visible : Visibility.Collapsed; }
		}

		/// <summary>
		/// Gets or sets whether the export button is visible.
		/// </summary>
		public bool ExportVisible
		{
			get { return this.Settings.ExportVisibility == Visibility.Visible; }
			set { this.Settings.ExportVisibility = value ? Visibility.Visible : Visibility.Collapsed; }
		}

		/// <summary>
		/// Gets or sets whether the jump-to-page box is visible.
		/// </summary>
		public bool JumpToPageVisible
		{
			get { return this.Settings.JumpToPageVisibility == Visibility.Visible; }
			set { this.Settings.JumpToPageVisibility = value ? Visibility.Visible : Visibility.Collapsed; }
		}

		/// <summary>
		/// Gets or sets whether the zoom scale is visible.
		/// </summary>
		public bool ZoomScaleVisible
		{
			get { return this.Settings.ZoomScaleVisibility == Visibility.Visible; }
			set { this.Settings.ZoomScaleVisibility = value ? Visibility.Visible : Visibility.Collapsed; }
		}

		/// <summary>
		/// Gets or sets whether the fit-to-page button is visible.
		/// </summary>
		public bool FitToPageVisible
		{
			get { return this.Settings.FitToPageVisibility == Visibility.Visible; }
			set { this.Settings.FitToPageVisibility = value ? Visibility.Visible : Visibility.Collapsed; }
		}

		/// <summary>
		/// Gets or sets whether the fit-to-width button is visible.
		/// </summary>
		public bool FitToWidthVisible
		{
			get { return this.Settings.FitToWidthVisibility == Visibility.Visible; }
			set { this.Settings.FitToWidthVisibility = value ? Visibility.Visible : Visibility.Collapsed; }
		}

		/// <summary>
		/// Gets or sets whether the print button is visible.
		/// </summary>
		public bool PrintVisible
		{
			get { return this.Settings.PrintVisibility == Visibility.Visible; }
			set { this.Settings.PrintVisibility = value ? Visibility.Visible : Visibility.Collapsed; }
		}

		/// <summary>
		/// Gets or sets whether the page settings button is visible.
		/// </summary>
		public bool PageSettingsVisible
		{
			get { return this.Settings.PageSettingsVisibility == Visibility.Visible; }
			set { this.Settings.PageSettingsVisibility = value ? Visibility.Visible : Visibility.Collapsed; }
		}
	}
}
