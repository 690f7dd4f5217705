/*
 * Computes where each item of a non-paged report section goes once earlier items have grown,
 * hidden themselves or been split across sections, and sets each section's final height. For each
 * section the caller calls NotifyNewInstanceToProcess, then for each item ComputeControlTop to
 * place it and NotifyControlMeasures once it is measured, and then AdjustContainerHeight to close
 * the section. Closing a section adds its step record to a running total and keeps it as the
 * previous step. Finished items stay in a shared map, and their positions are made relative to the
 * current section by subtracting the accumulated instance height.
 */
namespace Infragistics.Reports.Engine
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Linq;

    using ReportItem = Infragistics.Reports.ReportItem;
    using Section = Infragistics.Reports.Instance.Section;
    #endregion

    /// <summary>
    /// Progress of a single section step or, in the accumulated copy, the running totals; the lines
    /// are vertical offsets in the same units as the item rectangles.
    /// </summary>
    internal struct DisplacementProgressInfo
    {
        /// <summary>
        /// Maps each definition item split in this step to its instance rectangle here; the next
        /// step reads it to place that item's continuation.
        /// </summary>
        public IDictionary<Infragistics.Reports.ReportItem, Rect> SplittedItems;

        /// <summary>
        /// Accumulate sums only FinishedItemCount; the other counters describe one step.
        /// </summary>
        public int ItemCount;
        public int FinishedItemCount;
        public int BreakedItemCount;
        public int ClonedItemCount;
        public int SplittedItemCount;
        public int ContinuationItemCount;

        /// <summary>
        /// Definition line: the lowest definition bottom of finished items, or the top of split
        /// items, above which the definition is laid out. Instance line: the lowest instance bottom
        /// in the step; summed across steps it gives the instance height used before the current
        /// section.
        /// </summary>
        public double LastDefinitionProgressLine;
        public double LastInstanceProgressLine;
        /// <summary>
        /// OverlappedHeight is the lowest top among continuation items; SafeHeight is the smallest
        /// bottom among split items, or the section height when nothing split.
        /// </summary>
        public double OverlappedHeight;
        public double SafeHeight;

        /// <summary>
        /// The definition line is replaced rather than added because it is already an absolute
        /// offset in the definition, while instance lines are per section and must be summed; for
        /// example, steps ending at 200 and 150 give 350.
        /// </summary>
        public void Accumulate(DisplacementProgressInfo current)
        {
            this.LastDefinitionProgressLine = current.LastDefinitionProgressLine;
            this.LastInstanceProgressLine += current.LastInstanceProgressLine;
            this.FinishedItemCount += current.FinishedItemCount;
        }
    }

    internal class DisplacementManagerForProcessing
    {
        #region [Constants]

        /// <summary>
        /// Tolerance so that an item whose definition bottom lands slightly past the next item's
        /// top, such as 100.0004 against 100, still counts as above it.
        /// </summary>
        private const double Epsilon = 0.001;

        #endregion // [Constants]

        #region Fields
        /// <summary>
        /// Nothing here clears this map, so items finished in earlier sections stay candidates for
        /// the predecessor and bottom-most searches; each entry stores the accumulated instance
        /// height at the moment it finished, which lets its position be rebased to a later section.
        /// </summary>
        private readonly IDictionary<Instance.ReportItem, FinishedControlInfo> _finishedItems = new Dictionary<Instance.ReportItem, FinishedControlInfo>();

        private Section _currentContainer;

        /// <summary>
        /// The current step collects this section's measures, the previous step supplies split
        /// rectangles and the safe height for continuations, and the accumulated record holds
        /// totals; each gets its own dictionary so lookups never hit null.
        /// </summary>
        private DisplacementProgressInfo _currentStep;
        private DisplacementProgressInfo _previousStep;
        private DisplacementProgressInfo _accumulated;

        #endregion // Fields

        #region Constructor
        public DisplacementManagerForProcessing()
        {
            this._currentStep = new DisplacementProgressInfo
                                    {
                                        SplittedItems = new Dictionary<ReportItem, Rect>()
                                    };
            this._previousStep = new DisplacementProgressInfo
                                    {
                                        SplittedItems = new Dictionary<Infragistics.Reports.ReportItem, Rect>()
                                    };
            this._accumulated = new DisplacementProgressInfo
                                    {
                                        SplittedItems = new Dictionary<Infragistics.Reports.ReportItem, Rect>()
                                    };
        }
        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// Must come before the section's other calls, because AdjustContainerHeight writes heights
        /// to the section stored here.
        /// </summary>
        public void NotifyNewInstanceToProcess(Section section)
        {
            this._currentContainer = section;
            // Starts clean for the new section, carrying only the definition line; the previous step is kept for continuations.
            this._currentStep = new DisplacementProgressInfo
                                    {
                                        SplittedItems = new Dictionary<ReportItem, Rect>(),
                                        LastDefinitionProgressLine = this._previousStep.LastDefinitionProgressLine
                                    };
        }

        public double AccumulatedDefinitionProgress
        {
            get { return this._accumulated.LastDefinitionProgressLine; }
        }

        public double ComputeControlTop(ReportItem controlDefinition, bool continuation)
        {
            // A split item carried into this section starts where its earlier piece was cut, which
            // is the old bottom minus that step's safe height; for example, an earlier bottom of
            // 300 with a safe height of 250 gives a top of 50.
            if (continuation && this._previousStep.SplittedItems.ContainsKey(controlDefinition))
            {
                var rect = _previousStep.SplittedItems[controlDefinition];
                return rect.Bottom - this._previousStep.SafeHeight;
            }

            // When a finished item lies above, the definition gap between the two is kept below
            // that item's grown instance bottom, rebased to this section. Example: predecessor
            // finished at accumulated 0 with instance bottom 120 against definition bottom 80,
            // item defined at 100, nothing hidden: 120 + 20 = 140.
            var predecessor = this.GetPredecessor(controlDefinition);
            if (predecessor != null && this._finishedItems.ContainsKey(predecessor))
            {
                double instanceProgress = this._finishedItems[predecessor].AccumulatedInstanceProgress;
                var ri = this._finishedItems[predecessor].InstanceRect;
                return instanceProgress
                    + ri.Bottom + (controlDefinition.DefinitionRect.Top - predecessor.DefinitionRect.Bottom) - _accumulated.LastInstanceProgressLine
                    - this.HiddenHeight(predecessor.RelatedReportItem, controlDefinition);
            }
            else
            {
                // With no finished item above, the definition top moves up by the definition
                // already used and by hidden siblings between that line and the item.
                return controlDefinition.DefinitionRect.Top - _accumulated.LastDefinitionProgressLine
                    - this.HiddenHeight(_accumulated.LastDefinitionProgressLine, controlDefinition);
            }
        }

        /// <summary>
        /// Invisible items are skipped entirely, so they are neither counted nor finished, and
        /// HiddenHeight later treats them as hidden siblings.
        /// </summary>
        public void NotifyControlMeasures(Instance.ReportItem control)
        {
            if (control.Visible == false)
                return;

            this._currentStep.ItemCount++;
            this._currentStep.LastInstanceProgressLine = Math.Max(this._currentStep.LastInstanceProgressLine, control.InstanceRect.Bottom);

            if (control.Continuation)
            {
                this._currentStep.OverlappedHeight = Math.Max(this._currentStep.OverlappedHeight, control.InstanceRect.Top);
                this._currentStep.ContinuationItemCount++;
            }
            if (control.SplittedItem)
            {
                // The first split item sets SafeHeight and later ones can only lower it, so it
                // ends at the shallowest cut; a split item moves the definition line only to its
                // top because its lower part continues later.
                this._currentStep.SafeHeight = this._currentStep.SplittedItemCount > 0
                                                     ? Math.Min(this._currentStep.SafeHeight, control.InstanceRect.Bottom)
                                                     : control.InstanceRect.Bottom;

                this._currentStep.LastDefinitionProgressLine = Math.Max(this._currentStep.LastDefinitionProgressLine, control.DefinitionRect.Top);
                this._currentStep.SplittedItems[control.RelatedReportItem] = control.InstanceRect;

                this._currentStep.SplittedItemCount++;
            }
            else
            {
                this._currentStep.LastDefinitionProgressLine = Math.Max(this._currentStep.LastDefinitionProgressLine, control.DefinitionRect.Bottom);
                // Stores the accumulated height from before this step is added, since that is the
                // offset this instance rectangle is measured from.
                this._finishedItems[control] = new FinishedControlInfo
                {
                    AccumulatedInstanceProgress = this._accumulated.LastInstanceProgressLine,
                    InstanceRect = control.InstanceRect
                };
                this._currentStep.FinishedItemCount++;
            }
        }

        /// <summary>
        /// Call after every item of the section is measured; it closes the step, so later
        /// ComputeControlTop calls treat this section as the previous one.
        /// </summary>
        public void AdjustContainerHeight()
        {
            if (_currentStep.ItemCount > 0)
            {
                // A split section ends at its lowest measured item. Otherwise the height is the
                // bottom-most finished item's rebased bottom plus the definition space left below
                // it; for example, bottom 180 at accumulated 0, definition bottom 150 in a section
                // 200 high, gives 230.
                if (this._currentContainer.SplittedItem)
                {
                    this._currentContainer.HeightInPx = this._currentStep.LastInstanceProgressLine;
                }
                else
                {
                    var bottommost = this.GetBottomMostControl();
                    if (bottommost != null)
                    {
                        this._currentContainer.HeightInPx = this._finishedItems[bottommost].AccumulatedInstanceProgress
                            + this._finishedItems[bottommost].InstanceRect.Bottom
                            + (this._currentContainer.DefinitionRect.Height - bottommost.DefinitionRect.Bottom)
                            - this._accumulated.LastInstanceProgressLine;
                    }
                }
            }

            // When nothing was split, the whole section height counts as safe.
            if (this._currentStep.SplittedItemCount <= 0)
            {
                this._currentStep.SafeHeight = this._currentContainer.HeightInPx;
            }

            this._currentContainer.OverlappedHeight = this._currentStep.OverlappedHeight;
            this._currentContainer.SafeHeight = this._currentStep.SafeHeight;

            // Added before the swap so that the accumulated lines include this section when the
            // next one is placed.
            this._accumulated.Accumulate(this._currentStep);

            this._previousStep = this._currentStep;
            this._currentStep = new DisplacementProgressInfo
                                    {
                                        SplittedItems = new Dictionary<ReportItem, Rect>(),
                                        LastDefinitionProgressLine = this._previousStep.LastDefinitionProgressLine
                                    };
        }
        #endregion

        #region Private
        /// <summary>
        /// Picks finished items that end at or above the item's top with no other finished item
        /// wholly between them, ranks them by the top each would give, highest offset first with
        /// ties going to the larger instance bottom, and returns null when none qualifies.
        /// </summary>
        private Instance.ReportItem GetPredecessor(ReportItem controlDefinition)
        {
            return this._finishedItems.Keys
                .Where(control =>
                    {
                        return control.DefinitionRect.Bottom <= controlDefinition.DefinitionRect.Top + DisplacementManagerForProcessing.Epsilon && 
                        !this._finishedItems.Keys.Any(between => (between.DefinitionRect.Top >= control.DefinitionRect.Bottom && between.DefinitionRect.Bottom <= controlDefinition.DefinitionRect.Top + DisplacementManagerForProcessing.Epsilon));
                    
                    })
                .OrderByDescending(control =>
                    {
                        var instanceProgress = this._finishedItems[control].AccumulatedInstanceProgress;
                        var ri = this._finishedItems[control].InstanceRect;
                        return instanceProgress + ri.Bottom + (controlDefinition.DefinitionRect.Top - control.DefinitionRect.Bottom) - _accumulated.LastInstanceProgressLine;
                    })
                .ThenByDescending(item => item.InstanceRect.Bottom)
                .FirstOrDefault();
        }

        /// <summary>
        /// Keeps finished items with no finished item starting below their definition bottom and
        /// ranks them by the section height each would produce; a null result leaves the height
        /// unchanged.
        /// </summary>
        private Instance.ReportItem GetBottomMostControl()
        {
            return this._finishedItems.Keys
                .Where(item => !this._finishedItems.Keys.Any(postitem => postitem.DefinitionRect.Top > item.DefinitionRect.Bottom))
                .OrderByDescending(item =>
                    {
                        var instanceProgress = this._finishedItems[item].AccumulatedInstanceProgress;
                        var ri = this._finishedItems[item].InstanceRect;
                        return instanceProgress
                            + ri.Bottom + (this._currentContainer.DefinitionRect.Height - item.DefinitionRect.Bottom)
                            - _accumulated.LastInstanceProgressLine;
                    })
                .FirstOrDefault();
        }

        /// <summary>
        /// Height to remove for unfinished sibling definitions lying between item1 and item2. The
        /// running bottom counts overlapping siblings once and also removes the gap above each; for
        /// example, item1 bottom 100 with siblings 110–130 and 120–150 gives 30 + 20 = 50.
        /// </summary>
        private double HiddenHeight(Infragistics.Reports.ReportItem item1, Infragistics.Reports.ReportItem item2)
        {
            var bottom1 = item1.DefinitionRect.Bottom;
            var parentSection = item1.Parent as Infragistics.Reports.SectionBase;
            if (parentSection != null)
            {
                double hidden = 0;
                var hiddenSiblings = parentSection.Children.OfType<Infragistics.Reports.ReportItem>()
                    .Where(item => !this._finishedItems.Keys.Any(f => f.RelatedReportItem == item) && item1.DefinitionRect.Bottom <= item.DefinitionRect.Top && item.DefinitionRect.Bottom <= item2.DefinitionRect.Top)
                    .ToList();
                var orderedSiblings = hiddenSiblings.OrderBy(item => item.DefinitionRect.Top);
                foreach (var sibling in orderedSiblings)
                {
                    hidden += Math.Max(0, sibling.DefinitionRect.Bottom - bottom1);
                    bottom1 = Math.Max(bottom1, sibling.DefinitionRect.Bottom);
                }
                return hidden;
            }
            else
            {
                return 0;
            }
        }

        private double HiddenHeight(double line, Infragistics.Reports.ReportItem item2)
        {
            var tempLine = line;
            var parentSection = item2.Parent as Infragistics.Reports.SectionBase;
            if (parentSection != null)
            {
                double hidden = 0;
                var hiddenSiblings = parentSection.Children.OfType<Infragistics.Reports.ReportItem>()
                    .Where(item => !this._finishedItems.Keys.Any(f => f.RelatedReportItem == item) && line <= item.DefinitionRect.Top && item.DefinitionRect.Bottom <= item2.DefinitionRect.Top)
                    .ToList();
                var orderedSiblings = hiddenSiblings.OrderBy(item => item.DefinitionRect.Top);
                foreach (var sibling in orderedSiblings)
                {
                    hidden += sibling.DefinitionRect.Bottom - tempLine;
                    tempLine = Math.Max(tempLine, sibling.DefinitionRect.Bottom);
                }
                return hidden;
            }
            else
            {
                return 0;
            }
        }

        #endregion

        #endregion
    }
}
