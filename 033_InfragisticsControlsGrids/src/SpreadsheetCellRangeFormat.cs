namespace Infragistics.Controls.Grids {
	using System;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using System.Windows;
	using System.Windows.Automation.Peers;
	using System.Windows.Controls;
	using System.Windows.Media.Animation;
	using Excel = Infragistics.Documents.Excel;
	using System.Diagnostics.CodeAnalysis;

	#region SpreadsheetCellRangeFormat
	/// <summary>
	/// Represents the format of a group of cells in a spreadsheet.
	/// </summary>
	public class SpreadsheetCellRangeFormat : Infragistics.PropertyChangeNotifierExtended, IWidgetExternalObject
	{
		#region Members
		/// <summary>
		/// Holds the core format that every property reads and writes; the wrapper keeps no values
		/// of its own.
		/// </summary>
		internal readonly Core.SpreadsheetCellRangeFormat _implementation;

		/// <summary>
		/// Names the property this wrapper is pushing into the core object now, so the echo from
		/// the core is not raised again.
		/// </summary>
		private string _innerPropertyBeingSet;
		#endregion // Members

		#region IWidgetExternalObject Members

		object IWidgetExternalObject.InternalObject { get { return this.Implementation; } }

		#endregion

		#region Internal Constructor

		[SuppressMessage( "Microsoft.Performance", "CA1807:AvoidUnnecessaryStringCreation", MessageId = "Infragistics.Controls.Grids.SpreadsheetCellRangeFormat" )]
		internal SpreadsheetCellRangeFormat( Core.SpreadsheetCellRangeFormat impl )
		{
			_implementation = impl;

			// Links the core object back to this wrapper so the core side can hand the same
			// wrapper out again.
			impl.ExternalObject = this;

			// The subscription happens only when the core object raises change notices; otherwise
			// wrapper properties never raise PropertyChanged.
			var inpc = _implementation as INotifyPropertyChanged;
			if ( inpc != null )
				inpc.PropertyChanged += this.OnImplementation_PropertyChangedImpl;
		}

		#endregion // Internal Constructor

		#region Public members

		#region Alignment

		/// <summary>
		/// Gets/sets the <see cref="HorizontalCellAlignment"/> to use when displaying the content of a range of cells.
		/// </summary>
		public Excel.HorizontalCellAlignment Alignment
		{
			get
			{
				return this.Implementation.Alignment;
			}
			set
			{
				this.Implementation.Alignment = value;
			}
		}
		#endregion // Alignment

		#region Fill

		/// <summary>
		/// Gets/sets the <see cref="WorkbookCellFill"/> to use when displaying the content of a range of cells.
		/// </summary>
		public Excel.CellFill Fill
		{
			get
			{
				return this.Implementation.Fill;
			}
			set
			{
				this.Implementation.Fill = value;
			}
		}
		#endregion // Fill

		#region Font

		/// <summary>
		/// Gets the information about the font to use when displaying the content of a range of cells.
		/// </summary>
		public Excel.IWorkbookFont Font
		{
			get
			{
				return this.Implementation.Font;
			}
		}
		#endregion // Font

		#region FormatString

		/// <summary>
		/// Gets/sets the string pattern that determines how numbers are displayed for a range of cells.
		/// </summary>
		public string FormatString
		{
			get
			{
				return this.Implementation.FormatString;
			}
			set
			{
				this.Implementation.FormatString = value;
			}
		}
		#endregion // FormatString

		internal Core.SpreadsheetCellRangeFormat Implementation
		{
			get
			{
				return _implementation;
			}
		}

		#region Indent

		/// <summary>
		/// Gets/sets the number of indentation points.
		/// </summary>
		public int Indent
		{
			get
			{
				return this.Implementation.Indent;
			}
			set
			{
				this.Implementation.Indent = value;
			}
		}
		#endregion // Indent

		#region Locked

		/// <summary>
		/// Gets/sets the value indicated whether the cell is locked for editing when the worksheet is protected. The default value is true.
		/// </summary>
		public Excel.ExcelDefaultableBoolean Locked
		{
			get
			{
				return this.Implementation.Locked;
			}
			set
			{
				this.Implementation.Locked = value;
			}
		}
		#endregion // Locked

		#region Rotation

		/// <summary>
		/// Gets/sets the number of degrees to rotate the contents of the cells in the range.
		/// </summary>
		public int Rotation
		{
			get
			{
				return this.Implementation.Rotation;
			}
			set
			{
				this.Implementation.Rotation = value;
			}
		}
		#endregion // Rotation

		#region ShrinkToFit

		/// <summary>
		/// Gets/sets a value indicating whether the contents of the cells in the range should be shrunk to fit the available display space.
		/// </summary>
		public Excel.ExcelDefaultableBoolean ShrinkToFit
		{
			get
			{
				return this.Implementation.ShrinkToFit;
			}
			set
			{
				this.Implementation.ShrinkToFit = value;
			}
		}
		#endregion // ShrinkToFit

		#region Style

		/// <summary>
		/// Gets/sets the style for a range of cells.
		/// </summary>
		public Excel.WorkbookStyle Style
		{
			get
			{
				return this.Implementation.Style;
			}
			set
			{
				this.Implementation.Style = value;
			}
		}
		#endregion // Style

		#region VerticalAlignment

		/// <summary>
		/// Gets/sets the <see cref="VerticalCellAlignment"/> to use when displaying the content of a range of cells.
		/// </summary>
		public Excel.VerticalCellAlignment VerticalAlignment
		{
			get
			{
				return this.Implementation.VerticalAlignment;
			}
			set
			{
				this.Implementation.VerticalAlignment = value;
			}
		}
		#endregion // VerticalAlignment

		#region WrapText

		/// <summary>
		/// Gets/sets a value indicating whether the text should be wrapped in cells in the range.
		/// </summary>
		public Excel.ExcelDefaultableBoolean WrapText
		{
			get
			{
				return this.Implementation.WrapText;
			}
			set
			{
				this.Implementation.WrapText = value;
			}
		}
		#endregion // WrapText

		#endregion // Public members

		#region Private members

		#region OnImplementation_PropertyChangedImpl
		/// <summary>
		/// Drops the notice for a property that SetInnerProperty is setting, so one change does not
		/// raise twice.
		/// </summary>
		private void OnImplementation_PropertyChangedImpl(object sender, PropertyChangedEventArgs e)
		{
			if ( e.PropertyName == _innerPropertyBeingSet )
				return;

			this.OnImplementation_PropertyChanged( e.PropertyName );
		}
		#endregion // OnImplementation_PropertyChangedImpl

		#region OnImplementation_PropertyChanged
		/// <summary>
		/// Virtual so derived formats can add handling; the base passes the name on to
		/// PropertyChanged.
		/// </summary>
		internal virtual void OnImplementation_PropertyChanged( string propertyName )
		{
			this.OnImplementation_PropertyChangedInternal( propertyName );

		}
		#endregion // OnImplementation_PropertyChanged

		#endregion // Private members

		#region Methods

		#region OnImplementation_PropertyChangedInternal
		private void OnImplementation_PropertyChangedInternal(string propertyName)
		{
			base.OnPropertyChanged(propertyName);					   
		} 
		#endregion // OnImplementation_PropertyChangedInternal

		#region SetBorders
		/// <summary>
		/// Sets the borders of a range to a style.
		/// </summary>
		/// <param name="borders"><see cref="SpreadsheetCellRangeBorders"/> to specify the borders that will be formatted.</param>
		/// <param name="borderColor"><see cref="WorkbookColorInfo"/>Color</param> to fill the specified borders with.
		/// <param name="borderStyle"><see cref="CellBorderLineStyle"/> to apply to the borders.</param>
		public void SetBorders( SpreadsheetCellRangeBorders borders, Excel.WorkbookColorInfo borderColor, Excel.CellBorderLineStyle borderStyle )
		{
			// The public and core border enumerations are cast by value, so their members must
			// keep the same numbers.
			this.Implementation.SetBorders( (Core.SpreadsheetCellRangeBorders)borders, borderColor, borderStyle );
		}
		#endregion // SetBorders

		#region SetInnerProperty
		/// <summary>
		/// Marks propertyName as being set while the setter runs, so the echoed notice from the
		/// core is ignored.
		/// </summary>
		internal static void SetInnerProperty<T>( T d, object newValue, Action<T, object> setter, string propertyName )
			where T : SpreadsheetCellRangeFormat
		{
			var oldValue = d._innerPropertyBeingSet;
			d._innerPropertyBeingSet = propertyName;

			try
			{
				setter( d, newValue );
			}
			finally
			{
				// Puts back the earlier name even if the setter throws, which keeps nested calls
				// correct.
				d._innerPropertyBeingSet = oldValue;
			}
		}
		#endregion // SetInnerProperty

		#endregion // Methods



	}
	#endregion // SpreadsheetCellRangeFormat
}
