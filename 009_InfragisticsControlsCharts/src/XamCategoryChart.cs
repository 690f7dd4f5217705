using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Charts
{
    #region XamCategoryChart class

    /// <summary>
    /// A category chart.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// A category chart draws a scatter plot of floating point numbers vs categories. It exposes a single value axis, a single 
    /// category axis, and a variety of series types.
    /// </para>
    /// </remarks>
    /// <example>
    /// <para class="body">
    /// This example demonstrates how to create a <b>XamCategoryChart</b> and draw it in XAML:
    /// </para>
    /// <para class="body">
    /// XAML:
    /// </para>
    /// <code language="xaml">
    /// &lt;UserControl x:Class="ChartExamples.MainPage"
    ///     xmlns="http://schemas.microsoft.com/winfx/2006/xaml/presentation"
    ///     xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml"
    ///     xmlns:Infragistics="clr-namespace:Infragistics.Controls.Charts;assembly=Infragistics.Controls.Charts.XamDataChart.SL20"
    ///     &lt;Infragistics:XamCategoryChart Name="CategoryChart"/&gt;
    /// &lt;/UserControl&gt;
    /// </code>
    /// </example>
    public partial class XamCategoryChart : Control, INotifyPropertyChanged, IWidgetExternalObject
    {
        #region Internal Properties
        /// <summary>
        /// Runs setter with _innerPropertyBeingSet holding propertyName, so code reached from the
        /// setter can tell which inner property is being set.
        /// </summary>
        internal static void SetInnerProperty<T>(
            T d,
            object newValue, 
            Action<T, object> setter,
            string propertyName) where T : XamCategoryChart
        {
            // Save the previous name and restore it in finally, so nested calls unwind properly.
            // If setter A triggers setter B, _innerPropertyBeingSet reads B during B's setter and
            // A again afterwards, even when the setter throws.
            string oldVal = d._innerPropertyBeingSet;
            d._innerPropertyBeingSet = propertyName;
            try
            {
                setter(d, newValue);
            }
            finally
            {
                d._innerPropertyBeingSet = oldVal;
            }
        }

        #endregion


        #region INotifyPropertyChanged implementation
        /// <summary>
        /// This method's signature and behavior are intended to mimic that of <see cref="M:System.Windows.DependencyObject.OnPropertyChanged(System.Windows.DependencyPropertyChangedEventArgs)"/>.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copy the delegate to a local before the null check, so a handler removed between the
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = _propertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Occurs when a property value changes on this instance.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Explicit accessors store handlers in _propertyChanged, which OnPropertyChanged reads
            // directly.
            add
            {
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
            }
        }
        #endregion

        #region SeriesAdded event
        /// <summary>
        /// Forwards Implementation's event to the overridable method, so the sender seen by
        /// handlers is this chart, not Implementation.
        /// </summary>
        private void OnSeriesAdded(object sender, CategoryChartSeriesEventArgs args)
        {
            this.OnSeriesAdded(args);
        }

		/// <summary>
        /// Raises the SeriesAdded event and calls any instance event handlers that are registered.
		/// </summary>
		/// <remarks>
        /// <para class="body">
        /// The SeriesAdded event will be raised after a series is added to the Series collection of the chart.
        /// </para>
		/// </remarks>
        /// <param name="e">A structure containing the event data. The NewItem member of the structure will contain the newly added series.</param>
		protected virtual void OnSeriesAdded(CategoryChartSeriesEventArgs e)
		{
            // Same local-copy pattern: the check and the call both use one delegate snapshot.
            CategoryChartSeriesEventHandler handler = _seriesAdded;
            if (handler != null)
            {
                handler(this, e);
            }
		}

		/// <summary>
        /// Occurs after a series is added to the Series collection of the chart.
		/// </summary>
        public event CategoryChartSeriesEventHandler SeriesAdded
		{
			add
			{
                CategoryChartSeriesEventHandler oldVal = _seriesAdded;
                _seriesAdded += value;

                // Subscribe to Implementation only on the first handler (null to non-null). The
                // chart then holds one forwarding handler however many handlers are attached, and
                // none while no one listens.
                if (_seriesAdded != null && oldVal == null)
                {
                    Implementation.SeriesAdded += OnSeriesAdded;
                }
			}
			remove
			{
                CategoryChartSeriesEventHandler oldVal = _seriesAdded;
                _seriesAdded -= value;

                // Unsubscribe only when the last handler goes (non-null to null). Unbalanced +=
                // and -= on Implementation would forward each event twice, or keep forwarding
                // after every handler is gone.
                if (_seriesAdded == null && oldVal != null)
                {
                    Implementation.SeriesAdded -= OnSeriesAdded;
                }
			}
		}
        #endregion

        #region SeriesRemoved event
        /// <summary>
        /// Forwards with this chart as the sender, as OnSeriesAdded does.
        /// </summary>
        private void OnSeriesRemoved(object sender, CategoryChartSeriesEventArgs args)
        {
            this.OnSeriesRemoved(args);
        }

        /// <summary>
        /// Raises the SeriesRemoved event and calls any instance event handlers that are registered.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The SeriesRemoved event will be raised after a series is removed from the Series collection of the chart.
        /// </para>
        /// </remarks>
        /// <param name="e">A structure containing the event data. The OldItem member of the structure will contain the series that was just removed.</param>
        protected virtual void OnSeriesRemoved(CategoryChartSeriesEventArgs e)
        {
            CategoryChartSeriesEventHandler handler = _seriesRemoved;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Occurs after a series is removed from the Series collection of the chart.
        /// </summary>
        public event CategoryChartSeriesEventHandler SeriesRemoved
        {
            add
            {
                CategoryChartSeriesEventHandler oldVal = _seriesRemoved;
                _seriesRemoved += value;

                // Same first-handler rule as SeriesAdded: Implementation.SeriesRemoved gets at
                // most one forwarding handler, attached only while this event has handlers.
                if (_seriesRemoved != null && oldVal == null)
                {
                    Implementation.SeriesRemoved += OnSeriesRemoved;
                }
            }
            remove
            {
                CategoryChartSeriesEventHandler oldVal = _seriesRemoved;
                _seriesRemoved -= value;

                // Detach from Implementation once the last handler is removed. Removing a handler
                // that was never added leaves the list unchanged, so this does not fire.
                if (_seriesRemoved == null && oldVal != null)
                {
                    Implementation.SeriesRemoved -= OnSeriesRemoved;
                }
            }
        }
        #endregion
    }
    #endregion
}
