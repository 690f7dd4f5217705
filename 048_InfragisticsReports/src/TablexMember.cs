/*
 * Holds the table's stored state and the properties over it. Collection properties have no setter
 * and create their collection on first read, announcing it through DataObjectImpl. Scalar setters
 * ignore an equal value and pass any real change to DataObjectImpl.SetValue along with the backing
 * field by reference. Border thickness and the four row styles also pass change callbacks, which
 * resize columns and rows or refresh cell colors.
 */
namespace Infragistics.Reports
{
	using Infragistics.Models.Data;
	using Infragistics.Models.Presentation;
	using System.CodeDom.Compiler;
	
	partial class Table
	{
		private DataCollection<TableColumn> _columns;
		private DataCollection<TableElement> _rows;
		private DataCollection<ReportItem> _cells;
		private Thickness _borderThickness;
		private Color _borderColor;
		private Measure _gridLinesThickness;
		private Color _gridLinesColor;
		private Color _oddRowForegroundStyle;
		private Color _oddRowBackgroundStyle;
		private Color _evenRowForegroundStyle;
		private Color _evenRowBackgroundStyle;
		private bool _hideSummariesWhenNoData;
		
		public DataCollection<TableColumn> Columns
		{
			get
			{
				// Created on first read and bound to this table and ColumnsProperty. The generic
				// SetValue throws for this property instead of assigning it.
				if ( _columns == null )
				{
					_columns = new DataCollection<TableColumn>( this, ColumnsProperty );
					DataObjectImpl.NotifyCollectionCreated( this, ColumnsProperty, _columns );
				}
				
				return _columns;
			}
		}
		
		public DataCollection<TableElement> Rows
		{
			get
			{
				// OnInitialized reads Rows during construction, so this collection exists, with
				// its change handler attached, once the constructor has run.
				if ( _rows == null )
				{
					_rows = new DataCollection<TableElement>( this, RowsProperty );
					DataObjectImpl.NotifyCollectionCreated( this, RowsProperty, _rows );
				}
				
				return _rows;
			}
		}
		
		public DataCollection<ReportItem> Cells
		{
			get
			{
				// Also first read in OnInitialized, where the handler that refreshes cell colors
				// is attached.
				if ( _cells == null )
				{
					_cells = new DataCollection<ReportItem>( this, CellsProperty );
					DataObjectImpl.NotifyCollectionCreated( this, CellsProperty, _cells );
				}
				
				return _cells;
			}
		}
		
		[ModelPropertyValidator( typeof( NotNegativeThicknessValidator ) )]
		public Thickness BorderThickness
		{
			get
			{
				return _borderThickness;
			}
			
			set
			{
				// Because of the equality check, OnBorderThicknessPropertyChanged only receives
				// real changes, so assigning the same thickness leaves column and row sizes alone.
				if ( _borderThickness != value )
				{
					DataObjectImpl.SetValue<Thickness>( this, BorderThicknessProperty, value, OnBorderThicknessPropertyChanged, ref _borderThickness );
				}
			}
		}
		
		[ModelPropertyValidator( typeof( ColorValidator ) )]
		public Color BorderColor
		{
			get
			{
				return _borderColor;
			}
			
			set
			{
				if ( _borderColor != value )
				{
					// Passed with no callback, so a border color change triggers no resize or cell
					// refresh.
					DataObjectImpl.SetValue<Color>( this, BorderColorProperty, value, null, ref _borderColor );
				}
			}
		}
		
		[ModelPropertyValidator( typeof( NotNegativeMeasureValidator ) )]
		public Measure GridLinesThickness
		{
			get
			{
				return _gridLinesThickness;
			}
			
			set
			{
				if ( _gridLinesThickness != value )
				{
					DataObjectImpl.SetValue<Measure>( this, GridLinesThicknessProperty, value, null, ref _gridLinesThickness );
				}
			}
		}
		
		[ModelPropertyValidator( typeof( ColorValidator ) )]
		public Color GridLinesColor
		{
			get
			{
				return _gridLinesColor;
			}
			
			set
			{
				if ( _gridLinesColor != value )
				{
					DataObjectImpl.SetValue<Color>( this, GridLinesColorProperty, value, null, ref _gridLinesColor );
				}
			}
		}
		
		/// <summary>
		/// Each of the four row style setters passes a handler that makes every cell recompute its
		/// foreground or background dependency.
		/// </summary>
		public Color OddRowForegroundStyle
		{
			get
			{
				return _oddRowForegroundStyle;
			}
			
			set
			{
				if ( _oddRowForegroundStyle != value )
				{
					DataObjectImpl.SetValue<Color>( this, OddRowForegroundStyleProperty, value, OnOddRowForegroundStylePropertyChanged, ref _oddRowForegroundStyle );
				}
			}
		}
		
		public Color OddRowBackgroundStyle
		{
			get
			{
				return _oddRowBackgroundStyle;
			}
			
			set
			{
				if ( _oddRowBackgroundStyle != value )
				{
					DataObjectImpl.SetValue<Color>( this, OddRowBackgroundStyleProperty, value, OnOddRowBackgroundStylePropertyChanged, ref _oddRowBackgroundStyle );
				}
			}
		}
		
		public Color EvenRowForegroundStyle
		{
			get
			{
				return _evenRowForegroundStyle;
			}
			
			set
			{
				if ( _evenRowForegroundStyle != value )
				{
					DataObjectImpl.SetValue<Color>( this, EvenRowForegroundStyleProperty, value, OnEvenRowForegroundStylePropertyChanged, ref _evenRowForegroundStyle );
				}
			}
		}
		
		public Color EvenRowBackgroundStyle
		{
			get
			{
				return _evenRowBackgroundStyle;
			}
			
			set
			{
				if ( _evenRowBackgroundStyle != value )
				{
					DataObjectImpl.SetValue<Color>( this, EvenRowBackgroundStyleProperty, value, OnEvenRowBackgroundStylePropertyChanged, ref _evenRowBackgroundStyle );
				}
			}
		}
		
		public bool HideSummariesWhenNoData
		{
			get
			{
				return _hideSummariesWhenNoData;
			}
			
			set
			{
				if ( _hideSummariesWhenNoData != value )
				{
					// Stored with no change callback.
					DataObjectImpl.SetValue<bool>( this, HideSummariesWhenNoDataProperty, value, null, ref _hideSummariesWhenNoData );
				}
			}
		}
	}
}
