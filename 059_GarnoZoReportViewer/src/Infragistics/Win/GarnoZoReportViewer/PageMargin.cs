using System.ComponentModel;
using System.Windows;

namespace Infragistics.Win.GarnoZoReportViewer
{
	/// <summary>
	/// The margin around the report page in the viewer.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class PageMargin
	{
		private Thickness _thickness;

		/// <summary>
		/// Gets or sets the left margin.
		/// </summary>
		public double Left
		{
			get { return this._thickness.Left; }
			set { this._thickness.Left = value; }
		}

		/// <summary>
		/// Gets or sets the top margin.
		/// </summary>
		public double Top
		{
			get { return this._thickness.Top; }
			set { this._thickness.Top = value; }
		}

		/// <summary>
		/// Gets or sets the right margin.
		/// </summary>
		public double Right
		{
			get { return this._thickness.Right; }
			set { this._thickness.Right = value; }
		}

		/// <summary>
		/// Gets or sets the bottom margin.
		/// </summary>
		public double Bottom
		{
			get { return this._thickness.Bottom; }
			set { this._thickness.Bottom = value; }
		}

		/// <summary>
		/// Gets or sets the margin as the WPF thickness the viewer takes.
		/// </summary>
		internal Thickness InternalThickness
		{
			get { return this._thickness; }
			set { this._thickness = value; }
		}
	}
}
