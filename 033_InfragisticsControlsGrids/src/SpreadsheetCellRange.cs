namespace Infragistics.Controls.Grids {
	using System;
	using System.Windows;
	using System.Runtime.CompilerServices;
	using Infragistics;
	using Infragistics.Documents.Excel;

	#region SpreadsheetCellRange
	/// <summary>
	/// Represents the a group of cells in a spreadsheet.
	/// </summary>
	public struct SpreadsheetCellRange : IWidgetExternalObject, System.IEquatable<SpreadsheetCellRange>
	{
		#region Members
		/// <summary>
		/// The only state; a default instance wraps a default core range, whose meaning is decided
		/// by the core type.
		/// </summary>
		private Core.SpreadsheetCellRange _implementation;
		#endregion // Members

		#region IWidgetExternalObject Members

		/// <summary>
		/// Gives shared code the core range without a public member.
		/// </summary>
		object IWidgetExternalObject.InternalObject { get { return _implementation; } }

		#endregion

		#region Construction/Destruction
		/// <summary>
		/// Initializes a new instance of the <see cref="SpreadsheetCellRange"/> structure.
		/// </summary>
		/// <param name="firstRow">The index of the first row of cells in the range.</param>
		/// <param name="firstColumn">The index of the first column of cells in the range.</param>
		public SpreadsheetCellRange( int firstRow, int firstColumn )
			: this( new Core.SpreadsheetCellRange( firstRow, firstColumn ) )
		{
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="SpreadsheetCellRange"/> structure.
		/// </summary>
		/// <param name="firstRow">The index of the first row of cells in the range.</param>
		/// <param name="firstColumn">The index of the first column of cells in the range.</param>
		/// <param name="lastRow">The index of the last row of cells in the range.</param>
		/// <param name="lastColumn">The index of the last column of cells in the range.</param>
		public SpreadsheetCellRange( int firstRow, int firstColumn, int lastRow, int lastColumn ) 
			: this( new Core.SpreadsheetCellRange( firstRow, firstColumn, lastRow, lastColumn ) )
		{ 
		}

		/// <summary>
		/// Used to rewrap results from the core type, such as Intersect, Union and Empty.
		/// </summary>
		internal SpreadsheetCellRange( Core.SpreadsheetCellRange impl )
		{
			_implementation = impl;
		}
		#endregion // Construction/Destruction

		#region Static Members

		#region Operator Overloads

		/// <summary>
		/// Indicates whether a <see cref="SpreadsheetCellRange"/> structure is equal to another <see cref="SpreadsheetCellRange"/> structure.
		/// </summary>
		/// <param name="d1">First <see cref="SpreadsheetCellRange"/> value to compare.</param>
		/// <param name="d2">Second <see cref="SpreadsheetCellRange"/> value to compare.</param>
		public static bool operator ==( SpreadsheetCellRange d1, SpreadsheetCellRange d2 )
		{
			// Equality is whatever the core range operator defines; this wrapper adds no rule of
			// its own.
			return d1._implementation == d2._implementation;
		}

		/// <summary>
		/// Indicates whether a <see cref="SpreadsheetCellRange"/> structure is not equal to another <see cref="SpreadsheetCellRange"/> structure.
		/// </summary>
		/// <param name="d1">First <see cref="SpreadsheetCellRange"/> value to compare.</param>
		/// <param name="d2">Second <see cref="SpreadsheetCellRange"/> value to compare.</param>
		public static bool operator !=( SpreadsheetCellRange d1, SpreadsheetCellRange d2 )
		{
			return d1._implementation != d2._implementation;
		}

		#endregion // Operator Overloads

		#region Properties
		/// <summary>
		/// Gets a structure representing an empty cell range.
		/// </summary>
		public static SpreadsheetCellRange Empty { get { return new SpreadsheetCellRange( Core.SpreadsheetCellRange.Empty ); } }

		#endregion // Properties

		#endregion // Static Members

		#region Public Members
		/// <summary>
		/// Gets the zero-based index of the first column of the range.
		/// </summary>
		public int FirstColumn
		{
			get
			{
				return _implementation.FirstColumn;
			}
		}
		/// <summary>
		/// Gets the zero-based index of the first row of the range.
		/// </summary>
		public int FirstRow
		{
			get
			{
				return _implementation.FirstRow;
			}
		}

		internal Core.SpreadsheetCellRange Implementation
		{
			get
			{
				return _implementation;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the current instance represents an empty range.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				return _implementation.IsEmpty;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the current instance represents a single cell.
		/// </summary>
		public bool IsSingleCell
		{
			get
			{
				return _implementation.IsSingleCell;
			}
		}

		/// <summary>
		/// Gets the zero-based index of the last column of the range.
		/// </summary>
		public int LastColumn
		{
			get
			{
				return _implementation.LastColumn;
			}
		}

		/// <summary>
		/// Gets the zero-based index of the last row of the range.
		/// </summary>
		public int LastRow
		{
			get
			{
				return _implementation.LastRow;
			}
		}

		#endregion // Public Members

		#region Methods

		#region Contains
		/// <summary>
		/// Determines whether the current structure contains the specified cell. Returns true if it does; otherwise false.
		/// </summary>
		/// <param name="cell">A <see cref="SpreadsheetCell"/>.</param>
		/// <returns>True if the current range contains the specified cell; otherwise false.</returns>
		public bool Contains( SpreadsheetCell cell )
		{
			// Takes the core cell through its internal accessor, since only the core types know
			// how to compare.
			return _implementation.Contains( cell.Implementation );
		}
		/// <summary>
		/// Determines whether the current structure contains the specified range. Returns true if it does; otherwise false.
		/// </summary>
		/// <param name="range">A <see cref="SpreadsheetCellRange"/>.</param>
		/// <returns>True if the current range contains the specified range; otherwise false.</returns>
		public bool Contains( SpreadsheetCellRange range )
		{
			// Passes the other range's core value; whether an empty range counts as contained is
			// left to the core type.
			return _implementation.Contains( range._implementation );
		}
		/// <summary>
		/// Determines whether the range contains the cell with the specified row and column.
		/// </summary>
		/// <param name="row">The zero-based index of the row.</param>
		/// <param name="column">The zero-based index of the column.</param>
		/// <returns>True if the range contains the specified cell; otherwise false.</returns>
		public bool Contains( int row, int column )
		{
			return _implementation.Contains( row, column );
		}

		#endregion // Contains

		#region Equals

		/// <summary>
		/// Tests value equality between the current instance of the <see cref="SpreadsheetCellRange"/> structure and a specified <see cref="SpreadsheetCellRange"/> structure.
		/// </summary>
		/// <param name="other">The <see cref="SpreadsheetCellRange"/> structure to compare with the current instance.</param>
		/// <returns>True if the ranges are equal; otherwise false.</returns>
		public bool Equals( SpreadsheetCellRange other )
		{
			// Must agree with GetHashCode, which reads the same core value.
			return _implementation.Equals( other._implementation );
		}
		
		/// <summary>
		/// Tests value equality between the current instance of the <see cref="SpreadsheetCellRange"/> structure and a specified <see cref="Object"/>.
		/// </summary>
		/// <param name="other">The <see cref="Object"/> to compare with the current instance.</param>
		/// <returns>True if the objects are equal; otherwise false.</returns>
		public override bool Equals( object other )
		{
			// Anything that is not a boxed range, including null, returns false.
			if ( other is SpreadsheetCellRange )
				return ( (SpreadsheetCellRange)other )._implementation.Equals( _implementation );
			return false;
		}

		#endregion // Equals

		#region GetHashCode
		/// <summary>
		/// Returns the hash code for the current instance of the <see cref="SpreadsheetCellRange"/> structure.
		/// </summary>
		/// <returns>A hash code for the current instance of the <see cref="SpreadsheetCellRange"/> structure.</returns>
		public override int GetHashCode()
		{
			return _implementation.GetHashCode();
		}
		#endregion // GetHashCode

		#region Intersect
		/// <summary>
		/// Determines the cell range that is the intersection of the current instance and another <see cref="SpreadsheetCellRange"/> structure.
		/// </summary>
		/// <param name="range"><see cref="SpreadsheetCellRange"/> to intersect with the current instance.</param>
		/// <returns>A <see cref="SpreadsheetCellRange"/> structure that represents the intersection of the current instance and the other range.</returns>
		public SpreadsheetCellRange Intersect( SpreadsheetCellRange range )
		{
			// A fresh wrapper holds the core result; when the ranges do not overlap the result is
			// whatever the core type returns, such as its empty range.
			return new SpreadsheetCellRange( _implementation.Intersect( range._implementation ) );
		}
		#endregion // Intersect

		#region IntersectsWith
		/// <summary>
		/// Returns a value indicating whether another <see cref="SpreadsheetCellRange"/> structure intersects with the current instance.
		/// </summary>
		/// <param name="range"><see cref="SpreadsheetCellRange"/> to check for intersection.</param>
		/// <returns>True if the <paramref name="range"/> coordinates intersect with the current cell range coordinates; otherwise false.</returns>
		public bool IntersectsWith( SpreadsheetCellRange range )
		{
			// Only tests overlap and builds no range, so it is cheaper than checking Intersect for
			// emptiness.
			return _implementation.IntersectsWith( range._implementation );
		} 
		#endregion // IntersectsWith

		#region ToString
		/// <summary>
		/// Returns the string representation of the <see cref="SpreadsheetCellRange"/> structure.
		/// </summary>
		public override string ToString()
		{
			return _implementation.ToString();
		} 
		#endregion // ToString

		#region ToString( CellReferenceMode )
		/// <summary>
		/// Returns the string representation of the current instance using the specified <see cref="CellReferenceMode"/>.
		/// </summary>
		/// <param name="mode"><see cref="CellReferenceMode"/> to use for this range.</param>
		public string ToString( CellReferenceMode mode )
		{
			// The reference style, for example A1 or R1C1, is chosen by the mode argument and
			// applied by the core type.
			return _implementation.ToString( mode );
		}
		#endregion // ToString( CellReferenceMode )

		#region Union
		/// <summary>
		/// Gets a structure that represents the minimum cell range that contains both the current cell range and the specified cell range.
		/// </summary>
		/// <param name="range">An <see cref="SpreadsheetCellRange"/> to union the current range with.</param>
		public SpreadsheetCellRange Union( SpreadsheetCellRange range )
		{
			// Gives the bounding range, which can take in cells that lie in neither input.
			return new SpreadsheetCellRange( _implementation.Union( range._implementation ) );
		}
		#endregion // Union

		#endregion // Methods
	}
	#endregion // SpreadsheetCellRange
}
