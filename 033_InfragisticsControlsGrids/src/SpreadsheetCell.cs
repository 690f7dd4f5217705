namespace Infragistics.Controls.Grids {
	using System.Runtime.CompilerServices;
	using System.Windows;
	using System.Windows.Automation.Peers;
	using System.Windows.Controls;
	using System.Windows.Media.Animation;

	#region SpreadsheetCell
	/// <summary>
	/// Represents the a cell in a spreadsheet.
	/// </summary>
	public struct SpreadsheetCell : IWidgetExternalObject, System.IEquatable<SpreadsheetCell>
	{
		#region Members
		/// <summary>
		/// The only state; every member forwards to it, so equality, hashing and text all follow
		/// the core cell.
		/// </summary>
		private Core.SpreadsheetCell _implementation;
		#endregion // Members

		#region IWidgetExternalObject Members

		/// <summary>
		/// Lets shared code reach the core cell without exposing it publicly.
		/// </summary>
		object IWidgetExternalObject.InternalObject { get { return _implementation; } }

		#endregion

		#region Construction/Destruction
		/// <summary>
		/// Initializes a new instance of the <see cref="SpreadsheetCell"/> structure.
		/// </summary>
		/// <param name="row">The row of the cell.</param>
		/// <param name="column">The column of the cell.</param>
		public SpreadsheetCell( int row, int column ) 
			: this( new Core.SpreadsheetCell( row, column ) )
		{ 
		}

		/// <summary>
		/// Wraps an existing core cell as is; used when the control hands out cells it already
		/// holds.
		/// </summary>
		internal SpreadsheetCell( Core.SpreadsheetCell impl )
		{
			_implementation = impl;
		}
		#endregion // Construction/Destruction

		#region Static Members

		#region Operator Overloads

		/// <summary>
		/// Indicates whether a <see cref="SpreadsheetCell"/> structure is equal to another <see cref="SpreadsheetCell"/> structure.
		/// </summary>
		/// <param name="d1">First <see cref="SpreadsheetCell"/> value to compare.</param>
		/// <param name="d2">Second <see cref="SpreadsheetCell"/> value to compare.</param>
		public static bool operator ==( SpreadsheetCell d1, SpreadsheetCell d2 )
		{
			// Defers to the core type's operator, so == and Equals agree only as far as the core
			// type keeps them in step.
			return d1._implementation == d2._implementation;
		}

		/// <summary>
		/// Indicates whether a <see cref="SpreadsheetCell"/> structure is not equal to another <see cref="SpreadsheetCell"/> structure.
		/// </summary>
		/// <param name="d1">First <see cref="SpreadsheetCell"/> value to compare.</param>
		/// <param name="d2">Second <see cref="SpreadsheetCell"/> value to compare.</param>
		public static bool operator !=( SpreadsheetCell d1, SpreadsheetCell d2 )
		{
			return d1._implementation != d2._implementation;
		}

		#endregion // Operator Overloads

		#endregion // Static Members

		#region Public Members

		/// <summary>
		/// Gets the zero-based index of the column of the cell.
		/// </summary>
		public int Column
		{
			get
			{
				return _implementation.Column;
			}
		}

		internal Core.SpreadsheetCell Implementation
		{
			get
			{
				return _implementation;
			}
		}

		/// <summary>
		/// Gets the zero-based index of the row of the cell.
		/// </summary>
		public int Row
		{
			get
			{
				return _implementation.Row;
			}
		}

		#endregion // Public Members

		#region Methods

		#region Equals

		/// <summary>
		/// Tests value equality between the current instance of the <see cref="SpreadsheetCell"/> structure and a specified <see cref="SpreadsheetCell"/> structure.
		/// </summary>
		/// <param name="other">The <see cref="SpreadsheetCell"/> structure to compare with the current instance.</param>
		/// <returns>True if the ranges are equal; otherwise false.</returns>
		public bool Equals( SpreadsheetCell other )
		{
			// Value equality is taken wholly from the core cell, with no row or column comparison
			// here.
			return _implementation.Equals( other._implementation );
		}

		/// <summary>
		/// Tests value equality between the current instance of the <see cref="SpreadsheetCell"/> structure and a specified <see cref="Object"/>.
		/// </summary>
		/// <param name="other">The <see cref="Object"/> to compare with the current instance.</param>
		/// <returns>True if the objects are equal; otherwise false.</returns>
		public override bool Equals( object other )
		{
			// A boxed cell of another type, or null, fails the type test and yields false.
			if ( other is SpreadsheetCell )
				return ( (SpreadsheetCell)other )._implementation.Equals( _implementation );
			return false;
		}

		#endregion // Equals

		#region GetHashCode
		/// <summary>
		/// Returns the hash code for the current instance of the <see cref="SpreadsheetCell"/> structure.
		/// </summary>
		/// <returns>A hash code for the current instance of the <see cref="SpreadsheetCell"/> structure.</returns>
		public override int GetHashCode()
		{
			// Must stay consistent with Equals; both defer to the same core value, so equal cells
			// hash alike.
			return _implementation.GetHashCode();
		} 
		#endregion // GetHashCode

		#region ToString
		/// <summary>
		/// Returns the string representation of the <see cref="SpreadsheetCell"/> structure.
		/// </summary>
		public override string ToString()
		{
			return _implementation.ToString();
		} 
		#endregion // ToString

		#endregion // Methods
	}
	#endregion // SpreadsheetCell
}
