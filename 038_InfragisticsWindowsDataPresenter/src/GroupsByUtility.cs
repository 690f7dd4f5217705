/*
 * Supplies group names to a collection view from a field of each item, and decides when two group
 * names match. FieldPropertyGroupDescription reads the field through a property descriptor that it
 * finds lazily from the record manager's first unsorted record. The field's group-by evaluator may
 * then replace the raw value, and the result is wrapped in a GroupCommonValueWrapper when the
 * template group record carries a dynamic description. GroupCommonValueWrapper keeps one wrapper
 * per description on each thread, so items that map to the same description share one instance,
 * which displays the description's text and sorts by its stored value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using Infragistics.Shared;

namespace Infragistics.Windows.DataPresenter
{
	#region FieldPropertyGroupDescription class

	internal class FieldPropertyGroupDescription : PropertyGroupDescription
	{
		#region Member Variables

		private RecordManager _rm;
		private FieldLayout _fl;
		private FieldSortDescription _fsd;

		private System.ComponentModel.PropertyDescriptor _propertyDescriptor;
		private IGroupByEvaluator _evaluator;

		private StringComparison? _stringComparison;
         
		#endregion // Member Variables

		#region Constructor

		public FieldPropertyGroupDescription( RecordManager rm, FieldLayout fl, FieldSortDescription fsd )
			: base( fsd.FieldName )
		{
			_rm = rm;
			_fl = fl;
			_fsd = fsd;
		}

		#endregion // Constructor

		#region Base class overrides

		#region GroupNameFromItem

		public override object GroupNameFromItem( object item, int level, CultureInfo culture )
		{
			// The descriptor is resolved once, and only from the first unsorted record when that
			// record belongs to this field layout. Until resolution succeeds, every item gets a
			// null group name.
			if ( null == _propertyDescriptor && _rm.Unsorted.Count > 0 )
			{
				DataRecord refRecord = _rm.Unsorted[0];

				// Make sure the record that we check belongs to the same field layout.
				// 
				if ( null != refRecord && refRecord.FieldLayout == _fl )
				{
					Field field = _fsd.Field;
					if ( null != field )
					{
						FieldLayout.FieldDescriptor fieldDescriptor = refRecord.PropertyDescriptorProvider.GetFieldDescriptor( _fsd.Field );
						if ( null != fieldDescriptor )
						{
							_propertyDescriptor = fieldDescriptor.PropertyDescriptor;
							_evaluator = field.GroupByEvaluatorResolved;
						}
					}
				}
			}

			if ( null != _propertyDescriptor )
			{
				object value = _propertyDescriptor.GetValue( item );

				if ( null != _evaluator )
				{
					DataRecord templateRecord;
					GroupByRecord templateGroupByRecord = _rm.GetExternalGroupingTemplateRecords(
						_fsd.Field, item, value, out templateRecord );

					// Without a template record, the raw property value is the group name.
					if ( null != templateRecord )
					{
						// The evaluator's result becomes the group name. When a dynamic
						// description exists and the result is comparable, the result is replaced
						// by the shared wrapper for that description.
						value = _evaluator.GetGroupByValue( templateGroupByRecord, templateRecord );

						// Support the ability for the view/group-by evaluators to be able to supply a dynamic
						// group-by description.
						// 
						if ( null != templateGroupByRecord.DynamicDesriptionString
							&& value is IComparable )
							value = GroupCommonValueWrapper.GetWrapper( templateGroupByRecord.DynamicDesriptionString, value as IComparable );
					}
				}

				return value;
			}

			return null;
		}
		#endregion // GroupNameFromItem

		#region NamesMatch

		public override bool NamesMatch( object groupName, object itemName )
		{
			// If either side is a string, both sides are compared as strings and a non-string side
			// becomes null, so "5" does not match the number 5.
			if ( groupName is string || itemName is string )
			{
				// The comparison is fixed on first use from the field's resolved sort type.
				// Case-insensitive gives CurrentCultureIgnoreCase, so "abc" matches "ABC", and any
				// other type gives CurrentCulture. With no field, that call uses ordinal
				// comparison and nothing is cached.
				if ( !_stringComparison.HasValue && null != _fsd.Field )
					_stringComparison = FieldSortComparisonType.CaseInsensitive == _fsd.Field.SortComparisonTypeResolved
						? StringComparison.CurrentCultureIgnoreCase
						: StringComparison.CurrentCulture;

				return string.Equals( groupName as string, itemName as string,
					_stringComparison.HasValue ? _stringComparison.Value : StringComparison.Ordinal );
			}

			return object.Equals( groupName, itemName );
		}

		#endregion // NamesMatch

		#endregion // Base class overrides
	}

	#endregion // FieldPropertyGroupDescription class

	#region GroupCommonValueWrapper class

	internal class GroupCommonValueWrapper : IComparable
	{
		/// <summary>
		/// A ThreadStatic field starts null on each thread, which is why GetWrapper creates the map
		/// lazily.
		/// </summary>
		[ThreadStatic]
		private static Dictionary<DynamicResourceString, GroupCommonValueWrapper> _WrapperMap;

		internal readonly DynamicResourceString _resourceString;
		internal readonly IComparable _compareValue;

		#region Constructor

		private GroupCommonValueWrapper( DynamicResourceString resourceString, IComparable compareValue )
		{
			_resourceString = resourceString;
			_compareValue = compareValue;
		}

		#endregion // Constructor

		#region GetWrapper

		public static GroupCommonValueWrapper GetWrapper( DynamicResourceString resourceString, IComparable compareValue )
		{
			CoreUtilities.ValidateNotNull( resourceString, "resourceString" );
			CoreUtilities.ValidateNotNull( compareValue, "compareValue" );
			
			if ( null == _WrapperMap )
				_WrapperMap = new Dictionary<DynamicResourceString, GroupCommonValueWrapper>( );

			GroupCommonValueWrapper wrapper;
			// The first compareValue seen for a description is kept. Later calls with the same
			// description return that wrapper and ignore their own compareValue.
			if ( !_WrapperMap.TryGetValue( resourceString, out wrapper ) )
			{
				wrapper = new GroupCommonValueWrapper( resourceString, compareValue );
				_WrapperMap[resourceString] = wrapper;
			}

			return wrapper;
		} 

		#endregion // GetWrapper

		#region ValueUnwrapped

		public object ValueUnwrapped
		{
			get
			{
				return _resourceString.Value;
			}
		}

		#endregion // ValueUnwrapped

		#region ToString

		/// <summary>
		/// Shows the description's current text, or an empty string when that text is null.
		/// </summary>
		public override string ToString( )
		{
			object value = this.ValueUnwrapped;
			return null != value ? value.ToString( ) : string.Empty;
		}

		#endregion // ToString

		#region IComparable

		/// <summary>
		/// Any object that is not a wrapper compares as smaller than this wrapper, and two
		/// different wrappers are ordered by their stored compare values.
		/// </summary>
		int IComparable.CompareTo( object obj )
		{
			GroupCommonValueWrapper cvw = obj as GroupCommonValueWrapper;

			if ( null == cvw )
				return 1;

			if ( (object)cvw == (object)this )
				return 0;

			return _compareValue.CompareTo( cvw._compareValue );
		}

		#endregion // IComparable
	}

	#endregion // GroupCommonValueWrapper class
}
