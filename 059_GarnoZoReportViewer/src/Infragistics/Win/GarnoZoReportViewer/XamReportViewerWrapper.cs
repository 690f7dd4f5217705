using System;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Controls.Reports;

namespace Infragistics.Win.GarnoZoReportViewer
{
	/// <summary>
	/// The WPF element hosted in the WinForms control: it holds the viewer and the resource
	/// dictionary merged into it.
	/// </summary>
	internal class XamReportViewerWrapper : Grid
	{
		private ResourceDictionary _merged;
		private Uri _mergedDictionaries;

		public XamReportViewerWrapper()
		{
			this.Viewer = new XamReportViewer();
			this.Children.Add(this.Viewer);
		}

		/// <summary>
		/// Gets the hosted viewer.
		/// </summary>
		public XamReportViewer Viewer { get; private set; }

		/// <summary>
		/// Gets or sets the Uri of a resource dictionary merged into the wrapper's resources; null
		/// removes the one merged before.
		/// </summary>
		public Uri MergedDictionaries
		{
			get
			{
				return this._mergedDictionaries;
			}

			set
			{
				if (this._merged != null)
				{
					this.Resources.MergedDictionaries.Remove(this._merged);
					this._merged = null;
				}

				this._mergedDictionaries = value;

				if (value != null)
				{
					this._merged = new ResourceDictionary { Source = value };
					this.Resources.MergedDictionaries.Add(this._merged);
				}
			}
		}
	}
}
