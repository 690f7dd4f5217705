/*
 * Hands a clicked pie slice's state to event handlers: it copies the slice's selection and
 * explosion flags when the args are created, and writes any change a handler makes back to the
 * slice or to its owner.
 */
using System;

namespace Infragistics.Controls.Charts
{
	/// <summary>
	/// Provides infrastructure for events that based on Slice Click 
	/// </summary>
	[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
	[System.Runtime.CompilerServices.XamWidget]
	public class SliceClickEventArgs : EventArgs
	{
		#region Private/Internal Methods & Constructor

		private bool _isSelected = false;
		private bool _isExploded = false;

        internal SliceClickEventArgs(Slice slice, object originalEvent)
		{
            this.Slice = slice;
            OriginalEvent = originalEvent;
            // With a null slice the constructor stops here, so both cached flags keep their false
            // defaults.
            if (slice == null)
                return;

            _isSelected = slice.IsSelected;
            _isExploded = slice.IsExploded;
		}

		[System.Runtime.CompilerServices.DontObfuscate]
        internal Slice Slice
		{
			get;
			set;
		}


		public bool IsSelected
		{
			get
			{
				return _isSelected;
			}
			set
			{
				// The cached flag is set before the owner call, so the getter returns the
				// handler's requested value whatever SelectSlice does.
				_isSelected = value;
				this.Slice.Owner.SelectSlice(this.Slice, value);

			}
		}


		public bool IsExploded
		{
			get
			{
				return _isExploded;
			}
			set
			{
				_isExploded = value;
                this.Slice.IsExploded = value;
			}
		}


		public bool IsOthersSlice
		{
			get
			{
                return this.Slice.IsOthersSlice;
			}
		}


		public object DataContext
		{
			get
			{
                // With no slice there is no data context to return, so this gives null.
                if ( this.Slice != null )
					return this.Slice.DataContext;
				return null;
			}
		}

		[System.Runtime.CompilerServices.DontObfuscate]
		[System.Runtime.CompilerServices.XamSuppressWidgetMember]
		public object OriginalEvent { get; internal set; }

		#endregion  // Private/Internal Methods & Constructor
	}
}
