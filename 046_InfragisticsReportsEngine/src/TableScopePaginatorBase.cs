/*
 * Holds the logic shared by table scope and step paginators, which form a tree by path. Each part
 * is first offered to the newest child still being built. It is then checked against the
 * subclass's close and open rules, and otherwise kept as a header, a footer or a row paginator
 * from the host. When output is built, copies of the headers and footers wrap each page's rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Reports.Instance;


namespace Infragistics.Reports.Engine
{
	using ReportItem = Infragistics.Reports.Instance.ReportItem;
	internal abstract class TableScopePaginatorBase : ComposedPaginatorBase
	{
		#region Constructors

		protected TableScopePaginatorBase()
		{
		}

		#endregion

		#region Properties

		public override double Height
		{
			get
			{
				return base.Height + Headers.Sum(h => h.HeightInPx) + Footers.Sum(f => f.HeightInPx);
			}
		}

		#endregion

		#region Public methods

		public override bool AppendPart(ReportItem part, bool lastPart)
		{
			var record = (TableRecord)part;

            DataContract.NotNull(part, "part");

            if (lastPart)
                BuildState = PaginatorBuildState.Complete;

            // A child still being built takes precedence, so nested levels receive their parts
            // before this level tests for closing.
            if (LastPaginator != null && LastPaginator.BuildState == PaginatorBuildState.InProgress &&
                LastPaginator.AppendPart(part, lastPart))
            {
                return true;
            }

            // Closing leaves the part untaken, and the false result reports this to the caller.
            if (MustClose(part))
            {
                Close();
                return false;
            }
            if (MustOpen(part))
            {
                Open(part, lastPart);
                return true;
            }
            if (part.IsHeader)
            {
                Headers.Add(record);
                HeadersHeight += part.HeightInPx;
                return true;
            }
			if (part.IsFooter)
			{
				Footers.Add(record);
			    FootersHeight += part.HeightInPx;
				return true;
			}

			Paginators.Add(Host.GetPaginatorFor(part));
			return true;
		}

		#endregion

		#region Protected methods

		protected override List<ReportItem> BuildResult(out double totalHeight)
		{
			var buffer = Buffer;
			buffer.InsertRange(0, Headers.Select(header => Host.Clone(header)));
			buffer.AddRange(Footers.Select(footer => Host.Clone(footer)));
			totalHeight = BufferHeight + HeadersHeight + FootersHeight;
			// Buffer and its height are reset each time a page's output is handed out.
			Buffer = null;
			BufferHeight = 0;
			return buffer;
		}

		protected abstract bool MustOpen(ReportItem part);

		protected abstract bool MustClose(ReportItem part);

		protected abstract void Open(ReportItem part, bool lastPart);

		protected abstract void Close();

		/// <summary>
		/// A path shorter than this level means the part has left the scope. Otherwise the code
		/// climbs from the row's parent one level per extra path element to reach the model item at
		/// this level. The first part seen fixes Scope, and later parts are compared against it.
		/// Example: a Path of length 2 and a part path of length 4 climb two more parents.
		/// </summary>
		protected bool ScopeChanged(ReportItem part)
		{
			var otherPath = part.Path;
			if (otherPath.Length < Path.Length)
			{
				return true;
			}

			var otherScope = ((TableRecord)part).RelatedTableRow.Parent;

			for (var i = 0; i < otherPath.Length - Path.Length; i++)
			{
				otherScope = otherScope.Parent;
			}
			if (Scope == null)
			{
				Scope = otherScope;
			}
			return otherScope != Scope;
		}

		protected ModelItem Scope { get; set; }

		protected readonly List<TableRecord> Headers = new List<TableRecord>();

		protected readonly List<TableRecord> Footers = new List<TableRecord>();

		#endregion
	}
}
