/*
 * ExpandableFieldRecordPresenter displays an ExpandableFieldRecord. It reads three default control
 * templates from a shared resource style once and caches them for all instances. When a container
 * is prepared, it binds its expansion-indicator visibility to the record and sets a read-only
 * header visibility from the record's IsHeaderVisible. It recomputes that header visibility
 * whenever its own IsExpanded property changes. When the record reports an IsExpanded change while
 * it has no visible children, it invalidates the grid view panel's flat record list.
 */
using System.Windows;

using Infragistics.Windows;
using Infragistics.Windows.Internal;
using Infragistics.Windows.Themes;

using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Controls.Primitives;



using System.ComponentModel;

namespace Infragistics.Windows.DataPresenter
{
	#region ExpandableFieldRecordPresenter

	/// <summary>
	/// Presents an <see cref="ExpandableFieldRecord"/>.
	/// </summary>
    // NOTE: All these are at least DesignTimeVisible(false) because we don't wanrt
    // users to wipe out our default style by setting the style property
    // to an instance of these element
	[DesignTimeVisible(false)]
	public partial class ExpandableFieldRecordPresenter : RecordPresenter
	{
		/// <summary>
		/// Shared by every instance and set once per process; the three templates below stay null
		/// if the resource style lookup returns null.
		/// </summary>
		private static bool s_DefaultTemplatesCached = false;
		private static ControlTemplate s_DefaultTemplate = null;
		private static ControlTemplate s_DefaultTemplateTabluar = null;
		private static ControlTemplate s_DefaultTemplateCardView = null;

		#region Constructor

		/// <summary>
		/// Points the default style key at this type so the themed style for
		/// ExpandableFieldRecordPresenter is picked up, and makes instances align top-left unless
		/// told otherwise.
		/// </summary>
		static ExpandableFieldRecordPresenter( )
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata( typeof( ExpandableFieldRecordPresenter ), new FrameworkPropertyMetadata( typeof( ExpandableFieldRecordPresenter ) ) );
			FrameworkElement.HorizontalAlignmentProperty.OverrideMetadata( typeof( ExpandableFieldRecordPresenter ), new FrameworkPropertyMetadata( HorizontalAlignment.Left ) );
			FrameworkElement.VerticalAlignmentProperty.OverrideMetadata( typeof( ExpandableFieldRecordPresenter ), new FrameworkPropertyMetadata( VerticalAlignment.Top ) );
		}

		#endregion // Constructor

		#region DefaultTemplate

		/// <summary>
		/// Double-checked locking on the type object: the outer check skips the lock once the cache
		/// is filled, and the inner check keeps two threads from both reading the style.
		/// </summary>
		internal override ControlTemplate GetDefaultTemplateProperty( DependencyProperty templateProperty )
		{
			if ( !s_DefaultTemplatesCached )
			{
				lock ( typeof( ExpandableFieldRecordPresenter ) )
				{
					if ( !s_DefaultTemplatesCached )
					{
						// The flag is set before the style is read, so a null style is not looked
						// up again on later calls.
						s_DefaultTemplatesCached = true;

						Style style = DataPresenterResourceSet<DataPresenterGeneric.Locator>.ExpandableFieldRecordPresenter;
						
						if ( null != style )
						{
							s_DefaultTemplate = Utilities.GetPropertyValueFromStyle( style, Control.TemplateProperty, true ) as ControlTemplate;
							s_DefaultTemplateTabluar = Utilities.GetPropertyValueFromStyle( style, TemplateGridViewProperty, true ) as ControlTemplate;
							s_DefaultTemplateCardView = Utilities.GetPropertyValueFromStyle( style, TemplateCardViewProperty, true ) as ControlTemplate;
						}
					}
				}
			}

			// Maps the requested template property to its cached template; any property other than
			// these three yields null.
			if ( templateProperty == Control.TemplateProperty )
				return s_DefaultTemplate;
			if ( templateProperty == TemplateCardViewProperty )
				return s_DefaultTemplateCardView;
			if ( templateProperty == TemplateGridViewProperty )
				return s_DefaultTemplateTabluar;

			return null;
		}

		#endregion // DefaultTemplate

        #region HeaderVisibilityProperty
        /// <summary>
        /// The key is private, so only SetHeaderVisibility can write the value; the default is
        /// Visible until a record is prepared.
        /// </summary>
        private static readonly DependencyPropertyKey HeaderVisibilityPropertyKey =
            DependencyProperty.RegisterReadOnly("HeaderVisibility", typeof(Visibility), typeof(ExpandableFieldRecordPresenter),
            new FrameworkPropertyMetadata(KnownBoxes.VisibilityVisibleBox));

        /// <summary>
        /// Identifies the dependency property for <see cref="HeaderVisibility"/>
        /// </summary>
        /// <seealso cref="HeaderVisibility"/>
        public static readonly DependencyProperty HeaderVisibilityProperty =
            HeaderVisibilityPropertyKey.DependencyProperty;
        #endregion // HeaderVisibilityProperty

        #region OnPropertyChanged
        /// <summary>
        /// Called when a dependency property has been changed
        /// </summary>
		/// <param name="e">An instance of the <see cref="DependencyPropertyChangedEventArgs"/> class.</param>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // While bindings are being cleared, the header visibility is not recomputed.
            if (this.IsClearingBindings)
                return;

            // An IsExpanded change on the presenter re-reads IsHeaderVisible from the record.
            if (e.Property == IsExpandedProperty)
                this.SetHeaderVisibility();
        }
        #endregion //OnPropertyChanged

		#region OnRecordPropertyChanged

		/// <summary>
		/// Called when a property in the source <see cref="Record"/> changes.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnRecordPropertyChanged( PropertyChangedEventArgs e )
		{
			base.OnRecordPropertyChanged( e );

			switch ( e.PropertyName )
			{
				// When an ExpandableFieldRecord is expanded or collapsed but doesn't have any visible
				// children, then we need to reset the GridViewPanel.FlatRecords.
				// 
				case "IsExpanded":
					{
						ExpandableFieldRecord expandableFieldRecord = this.Record as ExpandableFieldRecord;
						// Records that are not ExpandableFieldRecord, or that have visible
						// children, leave the flat record list alone.
						if ( null != expandableFieldRecord && ! expandableFieldRecord.HasVisibleChildren )
							this.InvalidateGridViewPanelFlat( );
					}
					break;
			}
		}

		#endregion //OnRecordPropertyChanged

        #region PrepareContainerForItem
        internal override void PrepareContainerForItem(object item, bool isUsedForHeaderOnly)
        {
            base.PrepareContainerForItem(item, isUsedForHeaderOnly);

            // For a null item the base preparation still runs, but no binding or header value is
            // set.
            if (null == item)
                return;

            ExpandableFieldRecord record = this.Record as ExpandableFieldRecord;

            if (null != record)
            {
                // One-way binding with the record as explicit source, so the record's
                // ExpansionIndicatorVisibility drives the indicator on this presenter.
                Binding b = new Binding();
                b.Path = new PropertyPath( "ExpansionIndicatorVisibility" );
                b.Mode = BindingMode.OneWay;
                b.Source = record;
                this.SetBinding(ExpansionIndicatorVisibilityProperty, b);

                // Sets the first header value after the record is attached; later updates come
                // through OnPropertyChanged.
                this.SetHeaderVisibility();
            }
        }
        #endregion //PrepareContainerForItem

        #region HeaderVisibility

        /// <summary>
        /// Returns whether the header should be visible.
        /// </summary>
        [ReadOnly(true)]
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Visibility HeaderVisibility
        {
            get
            {
                return (Visibility)this.GetValue(HeaderVisibilityProperty);
            }
        }
        #endregion //HeaderVisibility

        #region SetHeaderVisibility
        private void SetHeaderVisibility()
        {
            ExpandableFieldRecord record = this.Record as ExpandableFieldRecord;

            // If Record is not an ExpandableFieldRecord, HeaderVisibility keeps its previous
            // value, which is Visible by default.
            if (null != record)
            {
                // determine whether the header should be visible
                bool isHeaderVisible = record.IsHeaderVisible;

                // Uses shared boxed Visibility values, so no new box is allocated on each set.
                this.SetValue(HeaderVisibilityPropertyKey, isHeaderVisible ?
                    KnownBoxes.VisibilityVisibleBox : KnownBoxes.VisibilityCollapsedBox);
            }
        }
        #endregion //SetHeaderVisibility
	}

	#endregion // ExpandableFieldRecordPresenter
}
