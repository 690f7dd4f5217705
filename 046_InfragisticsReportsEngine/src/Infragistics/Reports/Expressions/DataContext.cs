/*
 * Represents one level of a nested enumeration over report data and resolves field names against
 * that level's current item. GetValue reads a member from the item and can fall back along the
 * chain of parent contexts. When nothing matches, it returns an InvalidProperty marker. A
 * per-context dictionary caches values by expression object, and Path lists item indexes from the
 * root down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Infragistics.Reports;
using Infragistics.Reports.Engine;

namespace Infragistics.Reports.Expressions
{
    internal class DataContext : IDataContext
	{
		#region Private members

		/// <summary>
		/// Keyed by expression object; AddCachedValue overwrites an existing key instead of
		/// throwing.
		/// </summary>
		private readonly Dictionary<object, object> valuesCache = new Dictionary<object, object>();
		#endregion //Private members

		#region Public properties

		#region DataPlan

		public IDataProcessingScheme DataPlan { get; set; }

		#endregion //DataPlan

		#region Collection
		public IEnumerable Collection { get; set; }
		#endregion //Collection

		#region CurrentItemIndex
		public int CurrentItemIndex { get; set; }
		#endregion //CurrentItemIndex

		#region CurrentItem
		public object CurrentItem { get; set; }
		#endregion //CurrentItem

		#region EnumerationStarted
		public bool EnumerationStarted { get; set; }
		#endregion //EnumerationStarted

		#region EnumerationFinished
		public bool EnumerationFinished { get; set; }
		#endregion //EnumerationFinished

		#region Parent
		public IDataContext Parent { get; set; }
		#endregion //Parent

		#endregion //Public properties

		#region Methods
		/// <summary>
		/// onParent skips this level and asks the parent, passing onParent=false, so only one level
		/// is skipped. scaleUp lets a miss keep climbing through further ancestors.
		/// </summary>
		public object GetValue(string fieldName, bool onParent, bool scaleUp)
		{
			Infragistics.Reports.DataContract.NotNull(fieldName, "fieldName");

			if (!onParent)
			{
				//get the current item of the enumeration
				var currentItem = EnumerationStarted && !EnumerationFinished ? this.CurrentItem : this.Collection.Cast<object>().FirstOrDefault();

				// For a grouping, fields are read from the group's first element.
				if (currentItem.IsGrouping())
					currentItem = (currentItem as IEnumerable).Cast<object>().FirstOrDefault();

				if (currentItem == null && !fieldName.Equals("Parent", StringComparison.OrdinalIgnoreCase)) //if no current item do not do anything
					return null;

				//get the property
				var property = currentItem.GetMembers(fieldName);

				//if exists return the value of the property
				if (property.Any())
					return property[0].GetValue(currentItem);
				//if pseudo property named parent - return the parent
				else if (fieldName.Equals("Parent", StringComparison.OrdinalIgnoreCase))
					return this.Parent;
			}

			// Example: with onParent=false and scaleUp=false, a miss returns InvalidProperty
			// without asking Parent.
			if (this.Parent != null)
			{
				//pass to parent only if onParent or scaleUp is true
				if (onParent || scaleUp)
					return Parent.GetValue(fieldName, false, scaleUp);
			}

			return new InvalidProperty { FieldName = fieldName };
		}

		public void AddCachedValue(object expression, object value)
		{
			valuesCache[expression] = value;
		}

		public bool TryGetCachedValue(object expression, out object value)
		{
			return valuesCache.TryGetValue(expression, out value);

		}

		#endregion //Methods
		#region Path property
		/// <summary>
		/// Each call builds a new list: the root creates it and each child appends its own index,
		/// so a grandchild at index 2 under items 0 and 5 gives [0, 5, 2].
		/// </summary>
		public List<int> Path
		{
			get
			{
				if (this.Parent == null)
					return new List<int>() { this.CurrentItemIndex };

				var path = this.Parent.Path;
				path.Add(this.CurrentItemIndex);
				return path;

			}
		}
		#endregion //Path property

		public override string ToString()
		{
			return string.Empty;
		}
	}
}
