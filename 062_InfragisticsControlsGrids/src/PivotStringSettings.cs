using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using Infragistics;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// An object that represents all of the strings that appear in the <see cref="XamPivotGrid"/>.
    /// </summary>
    public class PivotStringSettings : DependencyObjectNotifier
    {
        /// <summary>
        /// Gets the localized string stored under the specified resource name.
        /// </summary>
        /// <param name="resourceName">The name of the resource.</param>
        public static string GetString(string resourceName)
        {
            // Both this lookup and the per-property defaults resolve a string by resource name, so
            // any name passed here must exist in the resource set or the lookup result is whatever
            // SR returns for a missing key.
            return SR.GetString(resourceName);
        }

        // PivotStringSettings DPs

        #region ColumnsAreaBackgroundText

        /// <summary>
        /// Identifies the ColumnsAreaBackgroundText dependency property.
        /// </summary>
        public static readonly DependencyProperty ColumnsAreaBackgroundTextProperty = DependencyProperty.Register("ColumnsAreaBackgroundText", typeof(string), typeof(PivotStringSettings), new PropertyMetadata(ColumnsAreaBackgroundTextDefault, OnColumnsAreaBackgroundTextChanged));

        /// <summary>
        /// Raises PropertyChanged with the CLR property name so bindings through
        /// INotifyPropertyChanged refresh alongside the dependency property system; the name must
        /// match the property below exactly.
        /// </summary>
        private static void OnColumnsAreaBackgroundTextChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            // The cast guards against the callback firing for a different owner type; in that case
            // the change is silently ignored.
            PivotStringSettings psoD = target as PivotStringSettings;
            if (psoD != null)
            {
                psoD.OnPropertyChanged("ColumnsAreaBackgroundText");
            }
        }

        /// <summary>
        /// Evaluated once, when the static DependencyProperty field is registered, so the default
        /// reflects the resources current at type initialisation; a later culture change does not
        /// update it.
        /// </summary>
        private static string ColumnsAreaBackgroundTextDefault { get { return Infragistics.Resources.GetString("ColumnsAreaBackgroundText"); } }

        /// <summary>
        /// Gets/sets the text that is initially rendered in the Columns area of a newly-initialized grid.
        /// </summary>
        [Category("PivotGrid Strings")]
        public string ColumnsAreaBackgroundText
        {
            get
            {
                return (string)this.GetValue(ColumnsAreaBackgroundTextProperty);
            }
            set
            {
                this.SetValue(ColumnsAreaBackgroundTextProperty, value);
            }
        }

        #endregion // ColumnsAreaBackgroundText

        #region CubesDropDownInitialText

        /// <summary>
        /// Identifies the CubesDropDownInitialText dependency property.
        /// </summary>
        public static readonly DependencyProperty CubesDropDownInitialTextProperty = DependencyProperty.Register("CubesDropDownInitialText", typeof(string), typeof(PivotStringSettings), new PropertyMetadata(CubesDropDownInitialTextDefault, CubesDropDownInitialTextChanged));

        /// <summary>
        /// Same pattern as the other string properties: forwards the dependency property change to
        /// PropertyChanged under the public property name.
        /// </summary>
        private static void CubesDropDownInitialTextChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            PivotStringSettings psoD = target as PivotStringSettings;
            if (psoD != null)
            {
                psoD.OnPropertyChanged("CubesDropDownInitialText");
            }
        }

        /// <summary>
        /// Read once during registration; per-instance values set later override this default but
        /// do not change it.
        /// </summary>
        private static string CubesDropDownInitialTextDefault { get { return Infragistics.Resources.GetString("CubesDropDownInitialText"); } }

        /// <summary>
        /// Gets/sets the text that is initially rendered in the dropdown editor in the user interface when the user brings up a list of cubes to choose from.
        /// </summary>
        [Category("PivotGrid Strings")]
        public string CubesDropDownInitialText
        {
            get
            {
                return (string)this.GetValue(CubesDropDownInitialTextProperty);
            }
            set
            {
                this.SetValue(CubesDropDownInitialTextProperty, value);
            }
        }

        #endregion // CubesDropDownInitialText

        #region DeferredUpdateLayoutCheckBoxLabel

        /// <summary>
        /// Identifies the DeferredUpdateLayoutCheckBoxLabel dependency property.
        /// </summary>
        public static readonly DependencyProperty DeferredUpdateLayoutCheckBoxLabelProperty = DependencyProperty.Register("DeferredUpdateLayoutCheckBoxLabel", typeof(string), typeof(PivotStringSettings), new PropertyMetadata(DeferredUpdateLayoutCheckBoxLabelDefault, DeferredUpdateLayoutCheckBoxLabelChanged));

        /// <summary>
        /// Forwards the change so bound labels on the deferred update checkbox refresh.
        /// </summary>
        private static void DeferredUpdateLayoutCheckBoxLabelChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            PivotStringSettings psoD = target as PivotStringSettings;
            if (psoD != null)
            {
                psoD.OnPropertyChanged("DeferredUpdateLayoutCheckBoxLabel");
            }
        }

        /// <summary>
        /// Resource key and property name are kept identical so the default lookup and the change
        /// notification stay in step.
        /// </summary>
        private static string DeferredUpdateLayoutCheckBoxLabelDefault { get { return Infragistics.Resources.GetString("DeferredUpdateLayoutCheckBoxLabel"); } }

        /// <summary>
        /// Gets/sets the text that is initially rendered in the Deferred Update checkbox in the user interface.
        /// </summary>
        [Category("PivotGrid Strings")]
        public string DeferredUpdateLayoutCheckBoxLabel
        {
            get
            {
                return (string)this.GetValue(DeferredUpdateLayoutCheckBoxLabelProperty);
            }
            set
            {
                this.SetValue(DeferredUpdateLayoutCheckBoxLabelProperty, value);
            }
        }

        #endregion // DeferredUpdateLayoutCheckBoxLabel

        #region DimensionsAreaBackgroundText

        /// <summary>
        /// Identifies the DimensionsAreaBackgroundText dependency property.
        /// </summary>
        public static readonly DependencyProperty DimensionsAreaBackgroundTextProperty = DependencyProperty.Register("DimensionsAreaBackgroundText", typeof(string), typeof(PivotStringSettings), new PropertyMetadata(DimensionsAreaBackgroundTextDefault, DimensionsAreaBackgroundTextChanged));

        /// <summary>
        /// Forwards the change under the exact public property name; a renamed property must rename
        /// this string too.
        /// </summary>
        private static void DimensionsAreaBackgroundTextChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            PivotStringSettings psoD = target as PivotStringSettings;
            if (psoD != null)
            {
                psoD.OnPropertyChanged("DimensionsAreaBackgroundText");
            }
        }

        /// <summary>
        /// Fixed at type initialisation like every default in this class.
        /// </summary>
        private static string DimensionsAreaBackgroundTextDefault { get { return Infragistics.Resources.GetString("DimensionsAreaBackgroundText"); } }

        /// <summary>
        /// Gets/sets the text that is initially rendered in the Dimensions area of a newly-initialized grid.
        /// </summary>
        [Category("PivotGrid Strings")]
        public string DimensionsAreaBackgroundText
        {
            get
            {
                return (string)this.GetValue(DimensionsAreaBackgroundTextProperty);
            }
            set
            {
                this.SetValue(DimensionsAreaBackgroundTextProperty, value);
            }
        }

        #endregion // DimensionsAreaBackgroundText

        #region EmptyColumnsAreaText

        /// <summary>
        /// Identifies the EmptyColumnsAreaText dependency property.
        /// </summary>
        public static readonly DependencyProperty EmptyColumnsAreaTextProperty = DependencyProperty.Register("EmptyColumnsAreaText", typeof(string), typeof(PivotStringSettings), new PropertyMetadata(EmptyColumnsAreaTextDefault, EmptyColumnsAreaTextChanged));

        /// <summary>
        /// Forwards the change so the empty Columns area caption rebinds.
        /// </summary>
        private static void EmptyColumnsAreaTextChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            PivotStringSettings psoD = target as PivotStringSettings;
            if (psoD != null)
            {
                psoD.OnPropertyChanged("EmptyColumnsAreaText");
            }
        }

        /// <summary>
        /// Default comes from the same resource key as the property name.
        /// </summary>
        private static string EmptyColumnsAreaTextDefault { get { return Infragistics.Resources.GetString("EmptyColumnsAreaText"); } }

        /// <summary>
        /// Gets/sets the text that is initially rendered in the Columns area before any items are added to it.
        /// </summary>
        [Category("PivotGrid Strings")]
        public string EmptyColumnsAreaText
        {
            get
            {
                return (string)this.GetValue(EmptyColumnsAreaTextProperty);
            }
            set
            {
                this.SetValue(EmptyColumnsAreaTextProperty, value);
            }
        }

        #endregion // EmptyColumnsAreaText

        #region EmptyFiltersAreaText

        /// <summary>
        /// Identifies the EmptyFiltersAreaText dependency property.
        /// </summary>
        public static readonly DependencyProperty EmptyFiltersAreaTextProperty = DependencyProperty.Register("EmptyFiltersAreaText", typeof(string), typeof(PivotStringSettings), new PropertyMetadata(EmptyFiltersAreaTextDefault, EmptyFiltersAreaTextChanged));

        /// <summary>
        /// Forwards the change so the empty Filters area caption rebinds.
        /// </summary>
        private static void EmptyFiltersAreaTextChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            PivotStringSettings psoD = target as PivotStringSettings;
            if (psoD != null)
            {
                psoD.OnPropertyChanged("EmptyFiltersAreaText");
            }
        }

        private static string EmptyFiltersAreaTextDefault { get { return Infragistics.Resources.GetString("EmptyFiltersAreaText"); } }

        /// <summary>
        /// Gets/sets the text that is initially rendered in the Filters area before any items are added to it.
        /// </summary>
        [Category("PivotGrid Strings")]
        public string EmptyFiltersAreaText
        {
            get
            {
                return (string)this.GetValue(EmptyFiltersAreaTextProperty);
            }
            set
            {
                this.SetValue(EmptyFiltersAreaTextProperty, value);
            }
        }

        #endregion // EmptyFiltersAreaText

        #region EmptyMeasuresAreaText

        /// <summary>
        /// Identifies the EmptyMeasuresAreaText dependency property.
        /// </summary>
        public static readonly DependencyProperty EmptyMeasuresAreaTextProperty = DependencyProperty.Register("EmptyMeasuresAreaText", typeof(string), typeof(PivotStringSettings), new PropertyMetadata(EmptyMeasuresAreaTextDefault, EmptyMeasuresAreaTextChanged));

        /// <summary>
        /// Forwards the change so the empty Measures area caption rebinds.
        /// </summary>
        private static void EmptyMeasuresAreaTextChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            PivotStringSettings psoD = target as PivotStringSettings;
            if (psoD != null)
            {
                psoD.OnPropertyChanged("EmptyMeasuresAreaText");
            }
        }

        private static string EmptyMeasuresAreaTextDefault { get { return Infragistics.Resources.GetString("EmptyMeasuresAreaText"); } }

        /// <summary>
        /// Gets/sets the text that is initially rendered in the Measures area before any items are added to it.
        /// </summary>
        [Category("PivotGrid Strings")]
        public string EmptyMeasuresAreaText
        {
            get
            {
                return (string)this.GetValue(EmptyMeasuresAreaTextProperty);
            }
            set
            {
                this.SetValue(EmptyMeasuresAreaTextProperty, value);
            }
        }

        #endregion // EmptyMeasuresAreaText

        #region EmptyRowsAreaText

        /// <summary>
        /// Identifies the EmptyRowsAreaText dependency property.
        /// </summary>
        public static readonly DependencyProperty EmptyRowsAreaTextProperty = DependencyProperty.Register("EmptyRowsAreaText", typeof(string), typeof(PivotStringSettings), new PropertyMetadata(EmptyRowsAreaTextDefault, EmptyRowsAreaTextChanged));

        /// <summary>
        /// Forwards the change so the empty Rows area caption rebinds.
        /// </summary>
        private static void EmptyRowsAreaTextChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            PivotStringSettings psoD = target as PivotStringSettings;
            if (psoD != null)
            {
                psoD.OnPropertyChanged("EmptyRowsAreaText");
            }
        }

        private static string EmptyRowsAreaTextDefault { get { return Infragistics.Resources.GetString("EmptyRowsAreaText"); } }

        /// <summary>
        /// Gets/sets the text that is initially rendered in the Rows area before any items are added to it.
        /// </summary>
        [Category("PivotGrid Strings")]
        public string EmptyRowsAreaText
        {
            get
            {
                return (string)this.GetValue(EmptyRowsAreaTextProperty);
            }
            set
            {
                this.SetValue(EmptyRowsAreaTextProperty, value);
            }
        }

        #endregion // EmptyRowsAreaText

        #region FiltersAreaBackgroundText

        /// <summary>
        /// Identifies the FiltersAreaBackgroundText dependency property.
        /// </summary>
        public static readonly DependencyProperty FiltersAreaBackgroundTextProperty = DependencyProperty.Register("FiltersAreaBackgroundText", typeof(string), typeof(PivotStringSettings), new PropertyMetadata(FiltersAreaBackgroundTextDefault, FiltersAreaBackgroundTextChanged));

        /// <summary>
        /// Forwards the change so the Filters area background caption rebinds.
        /// </summary>
        private static void FiltersAreaBackgroundTextChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            PivotStringSettings psoD = target as PivotStringSettings;
            if (psoD != null)
            {
                psoD.OnPropertyChanged("FiltersAreaBackgroundText");
            }
        }

        private static string FiltersAreaBackgroundTextDefault { get { return Infragistics.Resources.GetString("FiltersAreaBackgroundText"); } }

        /// <summary>
        /// Gets/sets the text that is initially rendered in the Filters area of a newly-initialized grid.
        /// </summary>
        [Category("PivotGrid Strings")]
        public string FiltersAreaBackgroundText
        {
            get
            {
                return (string)this.GetValue(FiltersAreaBackgroundTextProperty);
            }
            set
            {
                this.SetValue(FiltersAreaBackgroundTextProperty, value);
            }
        }

        #endregion // FiltersAreaBackgroundText

        #region MeasuresAreaBackgroundText

        /// <summary>
        /// Identifies the MeasuresAreaBackgroundText dependency property.
        /// </summary>
        public static readonly DependencyProperty MeasuresAreaBackgroundTextProperty = DependencyProperty.Register("MeasuresAreaBackgroundText", typeof(string), typeof(PivotStringSettings), new PropertyMetadata(MeasuresAreaBackgroundTextDefault, MeasuresAreaBackgroundTextChanged));

        /// <summary>
        /// Forwards the change so the Measures area background caption rebinds.
        /// </summary>
        private static void MeasuresAreaBackgroundTextChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            PivotStringSettings psoD = target as PivotStringSettings;
            if (psoD != null)
            {
                psoD.OnPropertyChanged("MeasuresAreaBackgroundText");
            }
        }

        private static string MeasuresAreaBackgroundTextDefault { get { return Infragistics.Resources.GetString("MeasuresAreaBackgroundText"); } }

        /// <summary>
        /// Gets/sets the text that is initially rendered in the Measures area of a newly-initialized grid.
        /// </summary>
        [Category("PivotGrid Strings")]
        public string MeasuresAreaBackgroundText
        {
            get
            {
                return (string)this.GetValue(MeasuresAreaBackgroundTextProperty);
            }
            set
            {
                this.SetValue(MeasuresAreaBackgroundTextProperty, value);
            }
        }

        #endregion // MeasuresAreaBackgroundText

        #region PanelCollectionsAreaLabel

        /// <summary>
        /// Identifies the PanelCollectionsAreaLabel dependency property.
        /// </summary>
        public static readonly DependencyProperty PanelCollectionsAreaLabelProperty = DependencyProperty.Register("PanelCollectionsAreaLabel", typeof(string), typeof(PivotStringSettings), new PropertyMetadata(PanelCollectionsAreaLabelDefault, PanelCollectionsAreaLabelChanged));

        /// <summary>
        /// Forwards the change so the dimensions selector label rebinds.
        /// </summary>
        private static void PanelCollectionsAreaLabelChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            PivotStringSettings psoD = target as PivotStringSettings;
            if (psoD != null)
            {
                psoD.OnPropertyChanged("PanelCollectionsAreaLabel");
            }
        }

        private static string PanelCollectionsAreaLabelDefault { get { return Infragistics.Resources.GetString("PanelCollectionsAreaLabel"); } }

        /// <summary>
        /// Gets/sets the text that is initially rendered in the dimensions selector in the user interface.
        /// </summary>
        [Category("PivotGrid Strings")]
        public string PanelCollectionsAreaLabel
        {
            get
            {
                return (string)this.GetValue(PanelCollectionsAreaLabelProperty);
            }
            set
            {
                this.SetValue(PanelCollectionsAreaLabelProperty, value);
            }
        }

        #endregion // PanelCollectionsAreaLabel

        #region RowsAreaBackgroundText

        /// <summary>
        /// Identifies the RowsAreaBackgroundText dependency property.
        /// </summary>
        public static readonly DependencyProperty RowsAreaBackgroundTextProperty = DependencyProperty.Register("RowsAreaBackgroundText", typeof(string), typeof(PivotStringSettings), new PropertyMetadata(RowsAreaBackgroundTextDefault, RowsAreaBackgroundTextChanged));

        /// <summary>
        /// Forwards the change so the Rows area background caption rebinds.
        /// </summary>
        private static void RowsAreaBackgroundTextChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            PivotStringSettings psoD = target as PivotStringSettings;
            if (psoD != null)
            {
                psoD.OnPropertyChanged("RowsAreaBackgroundText");
            }
        }

        private static string RowsAreaBackgroundTextDefault { get { return Infragistics.Resources.GetString("RowsAreaBackgroundText"); } }

        /// <summary>
        /// Gets/sets the text that is initially rendered in the Rows area of a newly-initialized grid.
        /// </summary>
        [Category("PivotGrid Strings")]
        public string RowsAreaBackgroundText
        {
            get
            {
                return (string)this.GetValue(RowsAreaBackgroundTextProperty);
            }
            set
            {
                this.SetValue(RowsAreaBackgroundTextProperty, value);
            }
        }

        #endregion // RowsAreaBackgroundText

        #region UpdateLayoutButtonText

        /// <summary>
        /// Identifies the UpdateLayoutButtonText dependency property.
        /// </summary>
        public static readonly DependencyProperty UpdateLayoutButtonTextProperty = DependencyProperty.Register("UpdateLayoutButtonText", typeof(string), typeof(PivotStringSettings), new PropertyMetadata(UpdateLayoutButtonTextDefault, UpdateLayoutButtonTextChanged));

        /// <summary>
        /// Forwards the change so the Update Layout button caption rebinds.
        /// </summary>
        private static void UpdateLayoutButtonTextChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            PivotStringSettings psoD = target as PivotStringSettings;
            if (psoD != null)
            {
                psoD.OnPropertyChanged("UpdateLayoutButtonText");
            }
        }

        private static string UpdateLayoutButtonTextDefault { get { return Infragistics.Resources.GetString("UpdateLayoutButtonText"); } }

        /// <summary>
        /// Gets/sets the text that is initially rendered in the Update Layout button in the user interface.
        /// </summary>
        [Category("PivotGrid Strings")]
        public string UpdateLayoutButtonText
        {
            get
            {
                return (string)this.GetValue(UpdateLayoutButtonTextProperty);
            }
            set
            {
                this.SetValue(UpdateLayoutButtonTextProperty, value);
            }
        }

        #endregion // UpdateLayoutButtonText

        #region DatabasesDropDownInitialText

        /// <summary>
        /// Identifies the DatabasesDropDownInitialText dependency property.
        /// </summary>
        public static readonly DependencyProperty DatabasesDropDownInitialTextProperty = DependencyProperty.Register("DatabasesDropDownInitialText", typeof(string), typeof(PivotStringSettings), new PropertyMetadata(DatabasesDropDownInitialTextDefault, DatabasesDropDownInitialTextChanged));

        /// <summary>
        /// Forwards the change so the Databases dropdown caption rebinds.
        /// </summary>
        private static void DatabasesDropDownInitialTextChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            PivotStringSettings psoD = target as PivotStringSettings;
            if (psoD != null)
            {
                psoD.OnPropertyChanged("DatabasesDropDownInitialText");
            }
        }

        private static string DatabasesDropDownInitialTextDefault { get { return Infragistics.Resources.GetString("DatabasesDropDownInitialText"); } }

        /// <summary>
        /// Gets/sets the text that is initially rendered in the Databases dropdown in the user interface.
        /// </summary>
        [Category("PivotGrid Strings")]
        public string DatabasesDropDownInitialText
        {
            get
            {
                return (string)this.GetValue(DatabasesDropDownInitialTextProperty);
            }
            set
            {
                this.SetValue(DatabasesDropDownInitialTextProperty, value);
            }
        }

        #endregion // DatabasesDropDownInitialText

        #region MeasureGroupsDropDownInitialText

        /// <summary>
        /// Identifies the MeasureGroupsDropDownInitialText dependency property.
        /// </summary>
        public static readonly DependencyProperty MeasureGroupsDropDownInitialTextProperty = DependencyProperty.Register("MeasureGroupsDropDownInitialText", typeof(string), typeof(PivotStringSettings), new PropertyMetadata(MeasureGroupsDropDownInitialTextDefault, MeasureGroupsDropDownInitialTextChanged));

        /// <summary>
        /// Forwards the change so the Measure Groups dropdown caption rebinds.
        /// </summary>
        private static void MeasureGroupsDropDownInitialTextChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            PivotStringSettings psoD = target as PivotStringSettings;
            if (psoD != null)
            {
                psoD.OnPropertyChanged("MeasureGroupsDropDownInitialText");
            }
        }

        private static string MeasureGroupsDropDownInitialTextDefault { get { return Infragistics.Resources.GetString("MeasureGroupsDropDownInitialText"); } }

        /// <summary>
        /// Gets/sets the text that is initially rendered in the Measure Groups dropdown in the user interface.
        /// </summary>
        [Category("PivotGrid Strings")]
        public string MeasureGroupsDropDownInitialText
        {
            get
            {
                return (string)this.GetValue(MeasureGroupsDropDownInitialTextProperty);
            }
            set
            {
                this.SetValue(MeasureGroupsDropDownInitialTextProperty, value);
            }
        }

        #endregion // MeasureGroupsDropDownInitialText
    }
}
