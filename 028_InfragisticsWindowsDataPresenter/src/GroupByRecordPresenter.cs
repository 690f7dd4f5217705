using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Infragistics.Windows.DataPresenter.Internal;
using Infragistics.Windows.Events;
using Infragistics.Windows.Internal;
using Infragistics.Windows.Themes;

namespace Infragistics.Windows.DataPresenter
{
	#region GroupByRecordPresenter Class

	/// <summary>
	/// Presents a <see cref="GroupByRecord"/>.
	/// </summary>
    // NOTE: All these are at least DesignTimeVisible(false) because we don't wanrt
    // users to wipe out our default style by setting the style property
    // to an instance of these element
	[DesignTimeVisible(false)]
	public partial class GroupByRecordPresenter : RecordPresenter
	{
		/// <summary>
		/// Tracks the group-by field's resolved style; replacing or clearing it on each record
		/// change stops tracking the old record's field.
		/// </summary>
		private PropertyValueTracker _styleTracker;

		private static bool s_DefaultTemplatesCached = false;
		private static ControlTemplate s_DefaultTemplate = null;
		private static ControlTemplate s_DefaultTemplateTabluar = null;
		private static ControlTemplate s_DefaultTemplateCardView = null;

		#region Constructor

		static GroupByRecordPresenter( )
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata( typeof( GroupByRecordPresenter ), new FrameworkPropertyMetadata( typeof( GroupByRecordPresenter ) ) );
		}

		#endregion // Constructor

		#region DefaultTemplate

		internal override ControlTemplate GetDefaultTemplateProperty( DependencyProperty templateProperty )
		{
			// Same once-only, double-checked load as the other presenter; a null style leaves
			// every template null for good.
			if ( !s_DefaultTemplatesCached )
			{
				lock ( typeof( GroupByRecordPresenter ) )
				{
					if ( !s_DefaultTemplatesCached )
					{
						s_DefaultTemplatesCached = true;

						Style style = DataPresenterResourceSet<DataPresenterGeneric.Locator>.GroupByRecordPresenter;
						
						if ( null != style )
						{
							s_DefaultTemplate = Utilities.GetPropertyValueFromStyle( style, Control.TemplateProperty, true ) as ControlTemplate;
							s_DefaultTemplateTabluar = Utilities.GetPropertyValueFromStyle( style, TemplateGridViewProperty, true ) as ControlTemplate;
							s_DefaultTemplateCardView = Utilities.GetPropertyValueFromStyle( style, TemplateCardViewProperty, true ) as ControlTemplate;
						}
					}
				}
			}

			if ( templateProperty == Control.TemplateProperty )
				return s_DefaultTemplate;
			if ( templateProperty == TemplateCardViewProperty )
				return s_DefaultTemplateCardView;
			if ( templateProperty == TemplateGridViewProperty )
				return s_DefaultTemplateTabluar;

			return null;
		}

		#endregion // DefaultTemplate

		#region GetRecordDescription
		internal override string GetRecordDescription( )
		{
			GroupByRecord groupByRecord = this.Record as GroupByRecord;
			if ( null == groupByRecord )
				return null;

			return groupByRecord.DescriptionWithSummaries;
		}
		#endregion // GetRecordDescription

		#region OnApplyTemplate

		/// <summary>
		/// Invoked when a control's template has been applied.
		/// </summary>
		public override void OnApplyTemplate( )
		{
			// Add this record presenter into the cache if it's a template record presenter
            // 
			if ( TemplateRecordPresenterId == this.Tag )
			{
				FieldLayout fieldLayout = this.FieldLayout;

				if ( null != fieldLayout )
					fieldLayout.TemplateDataRecordCache.OnTemplateRecordTemplateChanged( this );
			}

            base.OnApplyTemplate();
		}

		#endregion // OnApplyTemplate

		#region OnRecordChanged

		/// <summary>
		/// Called when the <see cref="RecordPresenter.Record"/> property has changed.
		/// </summary>
		/// <param name="oldRecord">An instance of a <see cref="Record"/> derived class.</param>
		/// <param name="newRecord">An instance of a <see cref="Record"/> derived class.</param>
		protected override void OnRecordChanged( Record oldRecord, Record newRecord )
		{
			base.OnRecordChanged( oldRecord, newRecord );

			// Runs for every record change, including a null or non-group-by record, so the
			// summary flag never keeps the old record's value.
			this.UpdateShouldDisplaySummaries( );

			GroupByRecord groupByRecord = newRecord as GroupByRecord;
			Field field = null != groupByRecord ? groupByRecord.GroupByField : null;
			// No group-by field means nothing to track, so the tracker is dropped.
			if ( null == field )
				this._styleTracker = null;
			else
				this._styleTracker = new PropertyValueTracker( field, "GroupByRecordPresenterStyleResolved",
					new PropertyValueTracker.PropertyValueChangedHandler( this.OnStyleSettingChanged ), true );
		}

		#endregion // OnRecordChanged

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
				case "IsExpanded":
					GroupByRecord groupByRecord = this.Record as GroupByRecord;

					// The flat list is refreshed only for a field-layout group-by record that
					// counts as one scroll position; other group-by records are skipped here.
					if ( null != groupByRecord
						&& groupByRecord.RecordType == RecordType.GroupByFieldLayout
						&& 1 == groupByRecord.ScrollCountInternal )
					{
						// When a GroupByRecord gets expanded / collapsed need to invalidate the
						// FlatRecords property of the GridViewPanel/DataPresenter.
						// 
						this.InvalidateGridViewPanelFlat( );
					}

					break;
			}
		}

		#endregion // OnRecordPropertyChanged

		#region ShouldDisplaySummaryCells

		/// <summary>
		/// Indicates whether to display summary cells or a summary panel
		/// </summary>
		[Browsable( false )]
		[Bindable( true )]
		[ReadOnly( true )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool ShouldDisplaySummaryCells
		{
			get
			{
				return (bool)this.GetValue( ShouldDisplaySummaryCellsProperty );
			}
		}

		#endregion // ShouldDisplaySummaryCells

		#region ShouldDisplaySummaryCellsProperty

		private static readonly DependencyPropertyKey ShouldDisplaySummaryCellsPropertyKey =
			DependencyProperty.RegisterReadOnly( "ShouldDisplaySummaryCells", typeof( bool ), typeof( GroupByRecordPresenter ),
			new FrameworkPropertyMetadata(KnownBoxes.FalseBox) );

		/// <summary>
		/// Identifies the <see cref="ShouldDisplaySummaryCells"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ShouldDisplaySummaryCellsProperty	= 
			ShouldDisplaySummaryCellsPropertyKey.DependencyProperty;

		#endregion // ShouldDisplaySummaryCellsProperty
		
		#region OnStyleSettingChanged

		private void OnStyleSettingChanged( )
		{
			this.InvalidateStyle( );
		}

		#endregion // OnStyleSettingChanged

		#region UpdateShouldDisplaySummaries

		internal void UpdateShouldDisplaySummaries( )
		{
			GroupByRecord record = this.Record as GroupByRecord;
			// Takes the record even when it is null, so the static method decides the result for a
			// missing record.
			bool shouldDisplayCells = GroupByRecord.ShouldDisplaySummaries( record );

			this.SetValue( ShouldDisplaySummaryCellsPropertyKey, shouldDisplayCells );
		}

		#endregion // UpdateShouldDisplaySummaries
	}

	#endregion // GroupByRecordPresenter Class
}
