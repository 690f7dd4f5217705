using System;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents the OLAP schema related custom control.
    /// </summary>
	public class XamPivotDataSelector : Control, IPivotViewModel
    {
		#region Fields
		private bool _layoutUpdated = false;
		#endregion


        /// <summary>
        /// Initializes a new instance of the <see cref="XamPivotDataSelector"/> class.
        /// </summary>
        public XamPivotDataSelector()
        {
			this.DefaultStyleKey = typeof(XamPivotDataSelector);

			Infragistics.Windows.Utilities.ValidateLicense(typeof(XamPivotDataSelector), this);

			// The handler detaches itself after the first call, so the schema loads at most once
			// from layout.
			this.LayoutUpdated += new EventHandler(XamPivotDataSelector_LayoutUpdated);
        }

		#region DataSourceProperty

		/// <summary>
		/// Identifies the <see cref="DataSource"/> dependency property.
		/// </summary>
		/// <seealso cref="DataSource"/>
		public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource",
			typeof(Infragistics.Olap.IOlapViewModel), typeof(XamPivotDataSelector), new PropertyMetadata(DataSourceChanged));

		/// <summary>
		/// Gets or sets the sources for PivotDataSelector.
		/// </summary>
		public Infragistics.Olap.IOlapViewModel DataSource
		{
			get
			{
				return (Infragistics.Olap.IOlapViewModel)this.GetValue(DataSourceProperty);
			}
			set
			{
				this.SetValue(DataSourceProperty, value);
			}
		}

        private static void DataSourceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            XamPivotDataSelector xamPivotDataSelector = obj as XamPivotDataSelector;
            Infragistics.Olap.IOlapViewModel olapViewModel = e.NewValue as Infragistics.Olap.IOlapViewModel;

            if (xamPivotDataSelector != null && olapViewModel != null)
            {
                // Before the first layout the load is deferred; the LayoutUpdated handler loads
                // for whatever DataSource is set then.
                if (xamPivotDataSelector._layoutUpdated)
                {
                    olapViewModel.LoadSchemaAsync();
                }
            }
        }
		#endregion

		private void XamPivotDataSelector_LayoutUpdated(object sender, EventArgs e)
		{
			// LoadSchemaAsync is resource intensive.  Don't call it until first LayoutUpdated.  
			//  That way, the 'Preparing olap data' message will display in the dimension list
			this.LayoutUpdated -= new EventHandler(this.XamPivotDataSelector_LayoutUpdated);
			// Set before loading so later DataSource changes load immediately.
			this._layoutUpdated = true;
			if (this.DataSource != null)
			{
				this.DataSource.LoadSchemaAsync();
			}
		}
    }
}
