using System;
using System.ComponentModel;
using System.Globalization;


namespace Infragistics.Reports
{
    /// <summary>
    /// Defines the thickness of rectangle represented by top, left, bottom and right rectangle parameters.
    /// </summary>
    [TypeConverter(typeof(ThicknessConverter))]
    internal struct Thickness
    {
        #region Member Variables
        private readonly Measure _left;
        private readonly Measure _top;
        private readonly Measure _right;
        private readonly Measure _bottom;
        private readonly bool _isUniformWidth;

        #endregion //Member Variables

        #region Constructors
        /// <summary>
        /// Creates a new instance of an uniform Thickness, with the given <PARAM name="uniformWidth"/> applied to all sides.
        /// </summary>
        /// <param name="uniformWidth">The uniform width to assign to this Thickness.</param>
        public Thickness(Measure uniformWidth)
        {
            this._top		= uniformWidth;
            this._left		= uniformWidth;
            this._right		= uniformWidth;
            this._bottom	= uniformWidth;
            this._isUniformWidth = true;
        }

        /// <summary>
        /// Creates a new instance of Thickness with the given values.
        /// </summary>
        /// <param name="left">The left amount.</param>
        /// <param name="top">The top amount.</param>
        /// <param name="right">The right amount.</param>
        /// <param name="bottom">The bottom amount.</param>
        public Thickness(Measure left, Measure top, Measure right, Measure bottom)
        {
            this._left		= left;
            this._top		= top;
            this._right		= right;
            this._bottom	= bottom;
            this._isUniformWidth = false;
        }

        /// <summary>
        /// Accepts one measure for all sides or four space-separated measures in left, top, right,
        /// bottom order; a double space yields an empty part and so a part count that fails.
        /// </summary>
        public Thickness(string value)
		{
			DataContract.NotNull(value, "value");

			string[] parts = value.Split(' ');

			if (parts.Length == 1)
			{
				string part = parts[0];

				this._left		= new Measure(part);
				this._top		= new Measure(part);
				this._right		= new Measure(part);
				this._bottom	= new Measure(part);
				this._isUniformWidth = true;
			}
			else if (parts.Length == 4)
			{
				this._left		= new Measure(parts[0]);
				this._top		= new Measure(parts[1]);
				this._right		= new Measure(parts[2]);
				this._bottom	= new Measure(parts[3]);
				this._isUniformWidth = false;
			}
			else
			{
				// Two or three parts are rejected rather than expanded to four sides.
				throw new ArgumentException(SR.InvalidThicknessErrorMsg(value));
			}
		}
        #endregion //Constructors

		#region Operator Overrides
		/// <summary>
		/// Compares only the four sides, so a uniform and a four-value thickness with equal sides
		/// are equal.
		/// </summary>
		public static bool operator !=(Thickness first, Thickness second)
		{
			return (first.Left   != second.Left   ||
					first.Top    != second.Top    ||
					first.Right  != second.Right  ||
					first.Bottom != second.Bottom);
		}

		public static bool operator ==(Thickness first, Thickness second)
		{
			return (first.Left == second.Left &&
					first.Top == second.Top &&
					first.Right == second.Right &&
					first.Bottom == second.Bottom);
		}
		#endregion //Operator Overrides

		#region Base class overrides
        /// <summary>
        /// See <see cref="Object.Equals(object)"/>
        /// </summary>
		public override bool Equals(Object obj)
		{
			if (object.ReferenceEquals(null, obj))
				return false;

			// Only an exact Thickness is equal; other types, even convertible ones, are not.
			if (obj.GetType() != typeof(Thickness))
				return false;

			return this == (Thickness)obj;
		}

        /// <summary>
        /// See <see cref="Object.ToString"/>
        /// </summary>
        public override string ToString()
        {
            // A uniform thickness prints one measure and otherwise four; values keep at most two
            // decimals, so 1.005 and 1.01 both print as 1.01.
            if (this._isUniformWidth)
                return String.Format(CultureInfo.InvariantCulture, "{0:0.##}{1}", this.Left.Value, this.Left.Unit.GetStringValue());
            else
                return String.Format(CultureInfo.InvariantCulture, "{0:0.##}{1} {2:0.##}{3} {4:0.##}{5} {6:0.##}{7}", 
                    this.Left.Value,    this.Left.Unit.GetStringValue(),
                    this.Top.Value,     this.Top.Unit.GetStringValue(),
                    this.Right.Value,   this.Right.Unit.GetStringValue(),
                    this.Bottom.Value,  this.Bottom.Unit.GetStringValue());
        }

        /// <summary>
        /// See <see cref="Object.GetHashCode"/>
        /// </summary>
        public override int GetHashCode()
        {
            // Built from the rounded text, so a uniform 2px and a four-side 2px thickness are
            // equal but hash differently.
            return this.ToString().GetHashCode();
        }
        #endregion //Base class overrides

		#region Properties

		public Measure Left 
		{ 
			get { return this._left; } 
		}
	    
		public Measure Top 
		{ 
			get { return this._top; } 
		}
	    
		public Measure Right 
		{ 
			get { return this._right; } 
		}
	    
		public Measure Bottom 
		{ 
			get { return this._bottom; } 
		}

		/// <summary>
		/// Returns true if all four sides are the same.
		/// </summary>
		public bool IsUniformWidth
		{ 
			get { return this._isUniformWidth; } 
		}

		#endregion // Properties
	}
}
