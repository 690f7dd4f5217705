/*
 * Splits one report section, whose content may arrive in several parts, into page-sized pieces.
 * The constructor feeds the section to AppendPart, which creates a child paginator for each item,
 * shifts it into the section's running coordinates, and tracks children still waiting for
 * continuation parts by data id. Split is called per page and does one of three things: it returns
 * the whole section when it fits untouched; it sets a SplitState such as Nop or KeepTogetherNoFit
 * and returns nothing; or it runs ProcessPaginators to fill a buffered copy of the section, which
 * BuildResult then emits. PreviousProgress and SafeHeight carry the emitted and known heights
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using Infragistics.Reports;

namespace Infragistics.Reports.Engine
{
	using Infragistics.Reports.Instance;
	using ReportItem = Infragistics.Reports.Instance.ReportItem;
	internal sealed class SectionPaginator : ComposedPaginatorBase
	{
		#region Constructor

		internal SectionPaginator(Section section, IControlPaginatorHost host)
		{
			// Item and Section are the same object; later parts are merged into this first
			// Section, whose SplittedItem flag AppendPart overwrites.
			this.Item = this.Section = section;
			this.Host = host;
			this.AppendPart(section, !section.SplittedItem);
			// Returning the section whole in Split is allowed only when all parts have arrived and
			// every child is a DefaultControlPaginator; BuildResult clears this after the first
			// emitted piece.
			this.Shortcutable = this.BuildState == PaginatorBuildState.Completed && this.Paginators.All<IReportItemPaginator>(p => p is DefaultControlPaginator);
			this.FirstSplit = true;
		}

		#endregion Constructor

		#region Paginator override

		#region Properties

		#region Height

		public override double Height
		{
			// What remains to emit: for example, SafeHeight 300 with 120 already emitted gives
			// 180.
			get { return this.SafeHeight - this.PreviousProgress; }
		}

		#endregion Height

		#region BreakBefore

		public override bool BreakBefore
		{
			get { return this.Section != null && this.Section.RelatedSection != null && this.Section.RelatedSection.InsertPageBreakBefore; }
		}

		#endregion BreakBefore

		#region BreakAfter

		public override bool BreakAfter
		{
			get { return this.Section != null && this.Section.RelatedSection != null && this.Section.RelatedSection.InsertPageBreakAfter; }
		}

		#endregion BreakAfter

		#endregion Properties

		#region Methods

		public override bool AppendPart(ReportItem part, bool lastPart)
		{
			// Set first, then overwritten below for Section parts, so this flag only stands for
			// parts of other types.
			if (lastPart)
				this.BuildState = PaginatorBuildState.Completed;

			var section = part as Section;
			if (section != null)
			{
				this.BuildState = section.SplittedItem ? PaginatorBuildState.Building : PaginatorBuildState.Completed;
				this.Section.SplittedItem = section.SplittedItem;

				List<double> splittedPaginatorsMaxBottoms = new List<double>();
				var splittedMaxHeight = 0d;
				// Items are visited top to bottom; at equal Y, keep-together items come first,
				// then taller ones.
				foreach (var reportItem in section.Items.OrderBy(c => c.PositionYInPx).ThenByDescending(c => c.RelatedReportItem.KeepTogether).
					ThenByDescending(c => c.HeightInPx))
				{
					var id = Infragistics.Models.Data.DataId.GetUuid(reportItem.RelatedReportItem);

					// A continuation whose earlier part is still tracked goes to the same child
					// paginator instead of a new one.
					if (reportItem.Continuation && this.splittedPaginators.ContainsKey(id))
					{
						double currentReportItemPaginatedHeight = this.splittedPaginators[id].Height;
						this.splittedPaginators[id].AppendPart(reportItem, !reportItem.SplittedItem);
						if (this.splittedPaginators[id].Item.SplittedItem)
							splittedPaginatorsMaxBottoms.Add(this.splittedPaginators[id].Item.PositionYInPx + this.splittedPaginators[id].Height);
						else
						{
							// Example: the child had 40 px left, the new part is 50 px, and
							// afterwards 70 px remain, so 20 px overlapped; later items are
							// displaced 20 px less and SafeHeight grows 20 px less.
							splittedMaxHeight = Math.Max(splittedMaxHeight, currentReportItemPaginatedHeight + reportItem.HeightInPx -
								this.splittedPaginators[id].Height);
							
							this.splittedPaginators.Remove(id);
						}

					}
					else
					{
						var paginator = this.Host.GetPaginatorFor(reportItem);
						// New children are placed after everything known so far: with SafeHeight
						// 300 and PreviousProgress 120, an item at Y 10 lands at 190, measured
						// from the top of the unemitted part.
						paginator.DisplaceBy(this.SafeHeight - this.PreviousProgress - splittedMaxHeight);
						this.Paginators.Add(paginator);

						if (paginator.Item.SplittedItem)
						{
							this.splittedPaginators[id] = paginator;
							splittedPaginatorsMaxBottoms.Add(paginator.Item.PositionYInPx + paginator.Height);
						}
					}
				}

				// While any child still waits for parts, the known height stops at the smallest
				// bottom among those children; otherwise it grows by the new part's height. A
				// section that cannot grow is capped using its designed pixel height.
				if (splittedPaginatorsMaxBottoms.Any())
					this.SafeHeight = this.Section.RelatedSection.CanGrow ? this.PreviousProgress + splittedPaginatorsMaxBottoms.Min() :
						Math.Min(this.PreviousProgress + splittedPaginatorsMaxBottoms.Min(), this.Section.RelatedSection.Height.InPixels - this.PreviousProgress);
				else
					this.SafeHeight = this.Section.RelatedSection.CanGrow ? this.SafeHeight + Math.Max(0, section.SafeHeight - splittedMaxHeight) :
						Math.Min(this.SafeHeight + Math.Max(0, section.SafeHeight - splittedMaxHeight), this.Section.RelatedSection.Height.InPixels - this.PreviousProgress);
			}

			return true;
		}

		public override IEnumerable<ReportItem> Split(double currentAvailableHeight, double maximumAvailableHeight, out double totalHeight)
		{
			totalHeight = 0;
			// Fast path: a complete section that fits the space left is emitted as is, with no
			// buffered copy.
			if (this.Shortcutable && this.SafeHeight <= currentAvailableHeight)
			{
				totalHeight = this.SafeHeight;
				this.SplitState = PaginatorSplitState.FinishedBuffering;
				
				return new List<ReportItem> { this.Section };
			}

			if (!this.Section.RelatedSection.CanGrow && this.BuildState == PaginatorBuildState.Building)
			{
				// The section cannot grow while it is still being built, so this paginator is left out of the temporary page
				this.SplitState = PaginatorSplitState.Nop;
				return Enumerable.Empty<ReportItem>();
			}
			// Keep-together applies only before the first piece is emitted. A section still being
			// built and below a full page waits; a complete one that fits an empty page but not
			// the space left asks for a new page. Taller sections fall through and are split.
			if (this.Section.RelatedSection.KeepTogether && this.FirstSplit)
			{
				if (this.BuildState == PaginatorBuildState.Building && this.SafeHeight < maximumAvailableHeight)
				{
					this.SplitState = PaginatorSplitState.Nop;
					return Enumerable.Empty<ReportItem>();
				}
				else if (this.SafeHeight > currentAvailableHeight && this.SafeHeight <= maximumAvailableHeight)
				{
					this.SplitState = PaginatorSplitState.KeepTogetherNoFit;
					return Enumerable.Empty<ReportItem>();
				}
			}

			// Less than one pixel of known, unemitted content counts as nothing to emit yet.
			if (this.BuildState == PaginatorBuildState.Building && this.SafeHeight - this.PreviousProgress < 1)
			{
				this.SplitState = PaginatorSplitState.Nop;
				return Enumerable.Empty<ReportItem>();
			}

			this.SplitState = PaginatorSplitState.ItemBuffered;
			this.ProcessPaginators(ref currentAvailableHeight, maximumAvailableHeight);

			if (this.SplitState == PaginatorSplitState.Nop || this.SplitState == PaginatorSplitState.KeepTogetherNoFit)
				return Enumerable.Empty<ReportItem>();

			return this.BuildResult(out totalHeight);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "Section {0} '{1}'", ControlFlow.GetPath(this.Item), Item.RelatedReportItem.Name);
		}

		#region Static methods

		/// <summary>
		/// The attribute marks this as the factory for Section items.
		/// </summary>
		[ControlPaginatorFactory(typeof(Section))]
		public static IReportItemPaginator SectionPaginatorFactory(ReportItem item, IControlPaginatorHost host)
		{
			return new SectionPaginator((Section)item, host);
		}

		#endregion Static methods

		#endregion Methods

		#endregion Paginator override

		#region Private methods

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
			Justification = "Temporal")]
		protected override void ProcessPaginators(ref double currentAvailableHeight, double maximumAvailableHeight)
		{
			// Created lazily and cleared in BuildResult, so one copy collects the items of each
			// emitted piece.
			this.BufferedSection = this.BufferedSection ?? (Section)this.Section.CreateNewEmptyReportItemBasedOn();
			// For example, 250 px left on the page with 180 px remaining gives a 180 px piece.
			this.BufferHeight = Math.Min(currentAvailableHeight, this.SafeHeight - this.PreviousProgress);

			var bottom = this.PreviousProgress + this.BufferHeight;

			var bottoms = new List<double>();

			double tempOffset = 0;

			var bottomHeightReservation = new Dictionary<double, double>();
			var maximumHeightReservation = 0d;

			// Only children starting inside the piece are split; the list is copied because
			// page-break children are removed during the loop.
			foreach (var paginator in (from paginator in this.Paginators where paginator.Item.PositionYInPx < this.BufferHeight select paginator).ToArray())
			{
				var composedPaginator = paginator is ComposedPaginatorBase;
				if (paginator is PageBreakPaginator)
				{
					this.Paginators.Remove(paginator);
					// A break further down cuts the piece at the break's Y; a break at the top is
					// dropped without changing the piece.
					if (paginator.Item.PositionYInPx > 0)
					{
						this.BufferedSection.HeightInPx = this.BufferHeight = paginator.Item.PositionYInPx;

						bottom = this.PreviousProgress + this.BufferHeight;
						break;
					}

					continue;
				}

				var charge = paginator.Item.PositionYInPx;
				var height = composedPaginator ? paginator.Height : 0;

				double heightReservation;
				// For a fixed-size section, the child's maximum is also limited to the designed
				// height left below the child's top.
				this.BufferedSection.Items.AddRange(paginator.Split(currentAvailableHeight, this.Section.RelatedSection.CanGrow ? maximumAvailableHeight :
					Math.Min(maximumAvailableHeight, this.Section.RelatedSection.Height.InPixels - this.PreviousProgress - paginator.Item.PositionYInPx), out heightReservation));

				// One child waiting for more parts makes the whole section wait.
				if (paginator.SplitState == PaginatorSplitState.Nop)
				{
					this.SplitState = PaginatorSplitState.Nop;
					break;
				}

				if (paginator.SplitState == PaginatorSplitState.KeepTogetherNoFit)
				{
					// A keep-together child that moves on pushes later children down by the rest
					// of the piece; a 180 px piece and a child at 150 give 30.
					tempOffset = this.BufferHeight - paginator.Item.PositionYInPx;
					break;
				}

				// A composed child with content left records its leftover against its former
				// bottom edge, so children below that edge are pushed down;
				// maximumHeightReservation keeps the largest gap.
				if (composedPaginator && paginator.SplitState != PaginatorSplitState.FinishedBuffering)
				{
					var maximumBottom = paginator.Height;
					bottomHeightReservation[charge + height] = maximumBottom + heightReservation - height;
					maximumHeightReservation = Math.Max(maximumHeightReservation, this.BufferHeight - (charge + heightReservation));
				}
			}

			this.CleanFinishedPaginators();

			if (this.SplitState == PaginatorSplitState.ItemBuffered)
			{
				if (this.BuildState == PaginatorBuildState.Building && currentAvailableHeight > 0 && !this.Paginators.Any())
				{
					this.SplitState = PaginatorSplitState.Nop;
					return;
				}
				// Reaching, within one pixel, the known height of a complete section or the
				// designed height of a fixed one ends the section.
				if (this.BuildState == PaginatorBuildState.Completed && bottom > this.SafeHeight - 1 ||
					!this.Section.RelatedSection.CanGrow && bottom > this.Section.RelatedSection.Height.InPixels - 1)
				{
					this.SplitState = PaginatorSplitState.FinishedBuffering;
					return;
				}

				foreach (var paginator in this.Paginators)
				{
					var top = paginator.Item.PositionYInPx;
					var bottomReservations = bottomHeightReservation.Where(g => g.Key < top).ToArray();
					var spaceReservation = bottomReservations.Any() ? bottomReservations.Max(g => g.Value) : 0;
					// Children move up by the emitted piece, then down by the keep-together
					// offset, the largest leftover recorded above their top, and the largest gap.
					paginator.DisplaceBy(-this.BufferHeight);
					paginator.DisplaceBy(tempOffset + spaceReservation + maximumHeightReservation);

					if (paginator.BuildState == PaginatorBuildState.Building)
						bottoms.Add(bottom + paginator.Item.PositionYInPx + paginator.Height);
				}

				// Only a growing section adjusts its known height for these offsets.
				if (this.Section.RelatedSection.CanGrow)
				{
					if (bottoms.Any())
						this.SafeHeight = bottoms.Min();
					else
						this.SafeHeight = this.SafeHeight + (tempOffset + (bottomHeightReservation.Any(g => g.Key < this.Height + 1) ?
							bottomHeightReservation.Where(g => g.Key < this.Height + 1).Max(g => g.Value) : 0) + maximumHeightReservation);
				}
			}
		}

		protected override List<ReportItem> BuildResult(out double totalHeight)
		{
			// Progress advances before the buffer resets, so Height and later splits measure from
			// the new top.
			this.PreviousProgress += this.BufferHeight;
			var result = this.BufferedSection;
			result.SafeHeight = result.HeightInPx = totalHeight = this.BufferHeight;

			this.BufferedSection = null;
			this.BufferHeight = 0;

			this.Shortcutable = false;
			this.FirstSplit = false;

			return new List<ReportItem> { result };
		}

		#endregion Private methods

		#region Properties

		#region Private

		private Section Section { get; set; }
		private Section BufferedSection { get; set; }
		/// <summary>
		/// Pixels already emitted in earlier pieces, counted from the section's top.
		/// </summary>
		private double PreviousProgress { get; set; }
		private double SafeHeight { get; set; }

		private bool Shortcutable { get; set; }
		private bool FirstSplit { get; set; }

		/// <summary>
		/// Children whose item is still split, keyed by the data uuid of the related report item,
		/// so continuation parts reach the same paginator.
		/// </summary>
		private readonly IDictionary<Guid, IReportItemPaginator> splittedPaginators = new Dictionary<Guid, IReportItemPaginator>();

		#endregion Private

		#endregion Properties
	}
}
