namespace Infragistics.Reports
{
	using System;
	using Infragistics.Models.Data;
	using Infragistics.Models.Data.Serialization;
	using System.IO;
	using Infragistics.Models.Presentation;
	using System.CodeDom.Compiler;
	
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	partial class Table : ReportItem, IHierarchy, IHierarchyResolver
	{
		public Table() : base()
		{
			OnInitialized();
		}
		
		private static void LoadTypeMembers( DataType type, DataCollection<DataMember> collection )
		{
			collection.Capacity = 12;
			collection.Add( ColumnsProperty );
			collection.Add( RowsProperty );
			collection.Add( CellsProperty );
			collection.Add( BorderThicknessProperty );
			collection.Add( BorderColorProperty );
			collection.Add( GridLinesThicknessProperty );
			collection.Add( GridLinesColorProperty );
			collection.Add( OddRowForegroundStyleProperty );
			collection.Add( OddRowBackgroundStyleProperty );
			collection.Add( EvenRowForegroundStyleProperty );
			collection.Add( EvenRowBackgroundStyleProperty );
			collection.Add( HideSummariesWhenNoDataProperty );
		}
		
		public override DataType GetDataType()
		{
			return DataTypeInstance;
		}
		
		protected override void WriteValues( IDataPropertyWriter writer )
		{
			if ( _columns != null )
				writer.WriteDataObject( ColumnsProperty, _columns );
			
			if ( _rows != null )
				writer.WriteDataObject( RowsProperty, _rows );
			
			if ( _cells != null )
				writer.WriteDataObject( CellsProperty, _cells );
			
			writer.WriteObject( BorderThicknessProperty, _borderThickness );
			writer.WriteObject( BorderColorProperty, _borderColor );
			writer.WriteObject( GridLinesThicknessProperty, _gridLinesThickness );
			writer.WriteObject( GridLinesColorProperty, _gridLinesColor );
			writer.WriteObject( OddRowForegroundStyleProperty, _oddRowForegroundStyle );
			writer.WriteObject( OddRowBackgroundStyleProperty, _oddRowBackgroundStyle );
			writer.WriteObject( EvenRowForegroundStyleProperty, _evenRowForegroundStyle );
			writer.WriteObject( EvenRowBackgroundStyleProperty, _evenRowBackgroundStyle );
			writer.WriteBool( HideSummariesWhenNoDataProperty, _hideSummariesWhenNoData );
			base.WriteValues( writer );
		}
		
		protected override object GetValue( DataProperty prop, bool createDefaultInstance )
		{
			string name = prop.Name;
			
			switch ( name.Length )
			{
				case 4:
					if ( prop == RowsProperty )
						return Rows;
					
					break;
				case 5:
					if ( prop == CellsProperty )
						return Cells;
					
					break;
				case 7:
					if ( prop == ColumnsProperty )
						return Columns;
					
					break;
				case 11:
					if ( prop == BorderColorProperty )
						return BorderColor;
					
					break;
				case 14:
					if ( prop == GridLinesColorProperty )
						return GridLinesColor;
					
					break;
				case 15:
					if ( prop == BorderThicknessProperty )
						return BorderThickness;
					
					break;
				case 18:
					if ( prop == GridLinesThicknessProperty )
						return GridLinesThickness;
					
					break;
				case 21:
					if ( prop == OddRowForegroundStyleProperty )
						return OddRowForegroundStyle;
					else if ( prop == OddRowBackgroundStyleProperty )
						return OddRowBackgroundStyle;
					
					break;
				case 22:
					if ( prop == EvenRowForegroundStyleProperty )
						return EvenRowForegroundStyle;
					else if ( prop == EvenRowBackgroundStyleProperty )
						return EvenRowBackgroundStyle;
					
					break;
				case 23:
					if ( prop == HideSummariesWhenNoDataProperty )
						return HideSummariesWhenNoData;
					
					break;
			}
			
			return base.GetValue( prop, createDefaultInstance );
		}
		
		protected override void SetValue( DataProperty prop, object value )
		{
			string name = prop.Name;
			
			switch ( name.Length )
			{
				case 4:
					if ( prop == RowsProperty )
					{
						DataObjectImpl.ThrowCannotSetCollectionProperty( "Rows" );
						break;
					}
					
					break;
				case 5:
					if ( prop == CellsProperty )
					{
						DataObjectImpl.ThrowCannotSetCollectionProperty( "Cells" );
						break;
					}
					
					break;
				case 7:
					if ( prop == ColumnsProperty )
					{
						DataObjectImpl.ThrowCannotSetCollectionProperty( "Columns" );
						break;
					}
					
					break;
				case 11:
					if ( prop == BorderColorProperty )
					{
						BorderColor = (Color) value;
						return;
					}
					
					break;
				case 14:
					if ( prop == GridLinesColorProperty )
					{
						GridLinesColor = (Color) value;
						return;
					}
					
					break;
				case 15:
					if ( prop == BorderThicknessProperty )
					{
						BorderThickness = (Thickness) value;
						return;
					}
					
					break;
				case 18:
					if ( prop == GridLinesThicknessProperty )
					{
						GridLinesThickness = (Measure) value;
						return;
					}
					
					break;
				case 21:
					if ( prop == OddRowForegroundStyleProperty )
					{
						OddRowForegroundStyle = (Color) value;
						return;
					}
					else if ( prop == OddRowBackgroundStyleProperty )
					{
						OddRowBackgroundStyle = (Color) value;
						return;
					}
					
					break;
				case 22:
					if ( prop == EvenRowForegroundStyleProperty )
					{
						EvenRowForegroundStyle = (Color) value;
						return;
					}
					else if ( prop == EvenRowBackgroundStyleProperty )
					{
						EvenRowBackgroundStyle = (Color) value;
						return;
					}
					
					break;
				case 23:
					if ( prop == HideSummariesWhenNoDataProperty )
					{
						HideSummariesWhenNoData = (bool) value;
						return;
					}
					
					break;
			}
			
			base.SetValue( prop, value );
		}
		
		public static readonly Measure DefaultCellBorderThickness = new Measure( 1, Unit.Pixels );
		public static readonly DataType DataTypeInstance = new DataType( "Infragistics.Reports", "Table", DataTypeKind.Object, typeof( Table ), typeof( ReportItem ), null, t => { return new Table(); }, LoadTypeMembers );
		public static readonly DataProperty ColumnsProperty = DataProperty.Create( DataTypeInstance, "Columns", typeof( DataCollection<TableColumn> ) );
		public static readonly DataProperty RowsProperty = DataProperty.Create( DataTypeInstance, "Rows", typeof( DataCollection<TableElement> ) );
		public static readonly DataProperty CellsProperty = DataProperty.Create( DataTypeInstance, "Cells", typeof( DataCollection<ReportItem> ) );
		public static readonly DataProperty BorderThicknessProperty = DataProperty.Create( DataTypeInstance, "BorderThickness", ThicknessDataType.Instance, new Thickness() );
		public static readonly DataProperty BorderColorProperty = DataProperty.Create( DataTypeInstance, "BorderColor", ColorDataType.Instance, new Color() );
		public static readonly DataProperty GridLinesThicknessProperty = DataProperty.Create( DataTypeInstance, "GridLinesThickness", MeasureDataType.Instance, new Measure() );
		public static readonly DataProperty GridLinesColorProperty = DataProperty.Create( DataTypeInstance, "GridLinesColor", ColorDataType.Instance, new Color() );
		public static readonly DataProperty OddRowForegroundStyleProperty = DataProperty.Create( DataTypeInstance, "OddRowForegroundStyle", ColorDataType.Instance, new Color() );
		public static readonly DataProperty OddRowBackgroundStyleProperty = DataProperty.Create( DataTypeInstance, "OddRowBackgroundStyle", ColorDataType.Instance, new Color() );
		public static readonly DataProperty EvenRowForegroundStyleProperty = DataProperty.Create( DataTypeInstance, "EvenRowForegroundStyle", ColorDataType.Instance, new Color() );
		public static readonly DataProperty EvenRowBackgroundStyleProperty = DataProperty.Create( DataTypeInstance, "EvenRowBackgroundStyle", ColorDataType.Instance, new Color() );
		public static readonly DataProperty HideSummariesWhenNoDataProperty = DataProperty.Create( DataTypeInstance, "HideSummariesWhenNoData", typeof( bool ), false );
	}
}
