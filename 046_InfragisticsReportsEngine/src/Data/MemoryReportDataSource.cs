/*
 * Wraps any non-generic sequence of objects as a report data source with a new identifier,
 * exposing the items only through enumeration and ToString. The constructor rejects a null
 * sequence, assigns a fresh Guid and adapts the items to an IQueryable, which both enumeration and
 * ToString then read.
 */
using System.Collections;
using System.Linq;
using System;
using Infragistics.Reports.Engine.Data;
using Infragistics.Reports;

namespace Infragistics.Reports.Engine.Data
{
	/// <summary>
	/// IReportDataSource implementation that holds a list of CLR objects.
	/// </summary>
	internal class MemoryReportDataSource : IReportDataSource, IEnumerable
	{
		#region Constructors

		internal MemoryReportDataSource( System.Collections.IEnumerable dataContext )
		{
			Infragistics.Reports.DataContract.NotNull( dataContext, "dataContext" );
			this.ReportDataSourceId = System.Guid.NewGuid();
			// Cast and AsQueryable are deferred, so each enumeration reads the source sequence as
			// it is at that moment.
			this.DataItems = dataContext.Cast<object>().AsQueryable();
		}

		#endregion

		#region Base class overrides

		#region GetEnumerator

		IEnumerator
	IEnumerable.GetEnumerator()
		{
			return this.DataItems.GetEnumerator();
		}

		#endregion // GetEnumerator 

		#endregion //Base class overrides

		#region IReportDataSource Interface members

		public Guid ReportDataSourceId
		{
			get;
			private set;
		}

		#endregion // IReportDataSource Interface members

		#region Overrides

		#region ToString

		public override string ToString()
		{
			// Puts each item's text on its own line; an empty source gives an empty string.
			return string.Join( "\n", this.DataItems.Cast<object>());
		}

		#endregion ToString 

		#endregion //Overrides

		#region Properties

		#region Private Properties

		/// <summary>
		/// Set only by the constructor; it is the single store behind enumeration and ToString.
		/// </summary>
		private IQueryable DataItems
		{
			get;
			set;
		}

		#endregion //Private Properties

		#endregion //Properties
	}
}
