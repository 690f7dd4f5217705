/*
 * Defines a field in a tree-view layout that stands in for a field of a child node's layout and
 * takes its layout state from that mapped field. Its binding type is locked to Unbound. It counts
 * as in the layout only while the mapped field does, and it is valid only while its owner is a
 * tree view and the mapped field is valid.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using Infragistics.Windows.Selection;
using Infragistics.Windows.Editors;
using Infragistics.Windows.DataPresenter.Internal;
using System.Windows.Controls;


namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// A field whose value is obtained from a field within a field layout of a child tree node.
	/// </summary>
    internal class PlaceholderField : Field
	{
		#region Member Variables

		private int _placeholderIndex;

		#endregion //Member Variables

		#region Constructor

		static PlaceholderField()
		{
			// Makes Unbound the default binding type for this class and attaches a callback that
			// rejects any other value.
			Field.BindingTypeProperty.OverrideMetadata(typeof(PlaceholderField), new FrameworkPropertyMetadata(BindingType.Unbound, OnBindingTypeChanged));
		}

		internal PlaceholderField(FieldLayout owner, Field mappedField)
		{
			// The mapped field is assigned before Initialize runs, so it is already available
			// during initialization.
			this.MappedTreeField = mappedField;

			this.Initialize(owner);
		}

		#endregion //Constructor

		#region Base class overrides

		#region IsInLayout

        internal override bool IsInLayout
		{
			get
			{
				Field mapped = this.MappedTreeField;

				// The getter ignores the base value: the field is in the layout only when the
				// mapped field is in it and not collapsed.
				return mapped != null &&
					mapped.IsInLayout == true &&
					mapped.VisibilityResolved != Visibility.Collapsed;
			}
			set
			{
				base.IsInLayout = value;
			}
		}

		#endregion //IsInLayout	
    
		#region IsPlaceholderForTreeView

		/// <summary>
		/// Returns true when this field exists as a placeholder for a field used by a child lists.
		/// </summary>
		public override bool IsPlaceholderForTreeView
		{
			get { return true; }
		}
		#endregion //IsPlaceholderForTreeView	
    
		#region IsValid

        internal override bool IsValid
		{
			get
			{
				FieldLayout fl = this.Owner;

				if ( fl == null ||
					 !fl.IsTreeView ||
					 null == this.MappedTreeField ||
					 !this.MappedTreeField.IsValid )
					return false;

				return true;
			}
		}
		#endregion //IsValid	
    
		#endregion //Base class overrides	
    
		#region Properties

		#region Public Properties

			#region PlaceholderIndex 

		/// <summary>
		/// Returns the index used within the <see cref="FieldLayout.Fields"/> collection.
		/// </summary>
		internal int PlaceholderIndex
		{
			get { return _placeholderIndex; }
		}

			#endregion //PlaceholderIndex 
    
		#endregion //Public Properties

		#endregion //Properties	

        #region Methods

        internal void SetPlaceholderIndex(int index)
        {
            // PlaceholderIndex stays 0 until this is called.
            _placeholderIndex = index;
        }
        #endregion //Methods
        #region Property overrides

        #region BindingType

        private static void OnBindingTypeChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            // Any binding type other than Unbound throws NotSupportedException.
            if ((BindingType)e.NewValue != BindingType.Unbound)
                throw new NotSupportedException(DataPresenterBase.GetString("LE_ArgumentException_40"));
        }
        #endregion //BindingType
        
        #endregion Property overrides
	}
}
