// The control library's link between a public wrapper object and the internal object it forwards to,
// written from its use in the spreadsheet's wrappers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace System.Runtime.CompilerServices
{
	/// <summary>
	/// A public object that forwards to an internal one.
	/// </summary>
	internal interface IWidgetExternalObject
	{
		object InternalObject { get; }
	}

	/// <summary>
	/// An internal object that knows the public object wrapping it.
	/// </summary>
	internal interface IWidgetInternalObject
	{
		object ExternalObject { get; set; }
	}

	internal static class WidgetUtilities
	{
		/// <summary>
		/// The public object of an internal one; null for null.
		/// </summary>
		public static object ToExternalObject(this object internalObject)
		{
			var widget = internalObject as IWidgetInternalObject;
			return widget != null ? widget.ExternalObject : null;
		}

		public static IEnumerable<TTarget> Convert<TSource, TTarget>(IEnumerable<TSource> items, Func<TSource, TTarget> convert)
		{
			return items.Select(convert).ToList();
		}
	}
}
