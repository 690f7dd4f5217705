/*
 * Computes vertical positions for report controls and heights for section instances while a
 * section is measured, possibly as several continuation pieces, shifting each control by how far
 * the content above it grew, shrank or was left out. The expected order is
 * NotifyNewInstanceToMeasure for a piece, AdjustControlTop for each of its controls, then
 * AdjustContainerHeight to close the piece. The current step gathers one piece's measures, the
 * previous step holds the piece before it, and the accumulated step sums completed pieces of the
 * same section. Finished (unsplit) controls are remembered so that later controls and the section
 * bottom can be placed relative to them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Infragistics.Reports.Instance;

namespace Infragistics.Reports.Engine
{
    internal class DisplacementManagerForMeasuring : IDisplacementManager
    {
        /// <summary>
        /// Tolerance that lets a control whose definition bottom sits up to 0.001 below another's
        /// top still count as above it.
        /// </summary>
        private const double Epsilon = 0.001;

        private Instance.Section _currentContainer;
        private DisplacementProgressInfo _currentStep;
        private DisplacementProgressInfo _previousStep;
        private DisplacementProgressInfo _accumulated;
        /// <summary>
        /// Maps each control instance that fit completely to its instance rect and the accumulated
        /// instance progress at the moment it finished, so its position can be projected into any
        /// later piece.
        /// </summary>
        private readonly IDictionary<Instance.ReportItem, FinishedControlInfo> _finishedItems = new Dictionary<Instance.ReportItem, FinishedControlInfo>();

        public DisplacementManagerForMeasuring()
        {
            _currentStep = new DisplacementProgressInfo { SplittedItems = new Dictionary<ReportItem, Rect>() };
            _previousStep = new DisplacementProgressInfo { SplittedItems = new Dictionary<ReportItem, Rect>() };
            _accumulated = new DisplacementProgressInfo { SplittedItems = new Dictionary<ReportItem, Rect>() };
        }

        public void NotifyNewInstanceToMeasure(Instance.Section section)
        {
            DataContract.NotNull(section, "section");
            // A piece that is not a continuation starts a new section, so history from earlier
            // sections is dropped.
            if (!section.Continuation)
            {
                _finishedItems.Clear();
                _previousStep = new DisplacementProgressInfo { SplittedItems = new Dictionary<ReportItem, Rect>() };
                _accumulated = new DisplacementProgressInfo { SplittedItems = new Dictionary<ReportItem, Rect>() };
            }

            _currentContainer = section;
            // Replaces the step prepared by AdjustContainerHeight as well, so the definition
            // progress it carried is not kept here.
            _currentStep = new DisplacementProgressInfo { SplittedItems = new Dictionary<ReportItem, Rect>() };
        }

        public void AdjustControlTop(Instance.ReportItem control)
        {
            DataContract.NotNull(control, "control");
            // NotifyControlMeasures reads the control's InstanceRect after this new top is
            // assigned.
            control.PositionYInPx = ComputeControlTop(control);
            NotifyControlMeasures(control);
        }

        public void AdjustContainerHeight()
        {
            // With no measured controls, the container height is left unchanged.
            if (_currentStep.ItemCount > 0)
            {
                if (_currentContainer.SplittedItem)
                {
                    if (CanGrow(_currentContainer))
                    {
                        _currentContainer.HeightInPx = _currentStep.LastInstanceProgressLine;
                    }
                    else
                    {
                        // A fixed-height split piece is capped by the definition height not yet
                        // consumed; for example height 300, consumed 120, lowest bottom 200 gives
                        // min(180, 200) = 180.
                        _currentStep.SafeHeight = _currentContainer.HeightInPx = Math.Min(_currentContainer.DefinitionRect.Height - _accumulated.LastDefinitionProgressLine, _currentStep.LastInstanceProgressLine);
                    }
                }
                else
                {
                    if (CanGrow(_currentContainer))
                    {
                        Instance.ReportItem bottomMostControl = GetBottomMostControl();
                        // Places the section bottom below the bottom-most finished control,
                        // keeping the definition gap under it, converted to this piece's
                        // coordinates; for example progress 0, control bottom 150, definition
                        // height 200, control definition bottom 120 gives 150 + 80 = 230.
                        _currentContainer.HeightInPx = _finishedItems[bottomMostControl].AccumulatedInstanceProgress + _finishedItems[bottomMostControl].InstanceRect.Bottom + (_currentContainer.DefinitionRect.Height - bottomMostControl.DefinitionRect.Bottom) - _accumulated.LastInstanceProgressLine;
                    }
                    else
                    {
                        _currentStep.SafeHeight = _currentContainer.HeightInPx = _currentContainer.DefinitionRect.Height - _accumulated.LastDefinitionProgressLine;
                    }
                }
            }

            // With no split controls, the whole piece can be cut at its height.
            if (_currentStep.SplittedItemCount <= 0)
            {
                _currentStep.SafeHeight = _currentContainer.HeightInPx;
            }

            _currentContainer.OverlappedHeight = _currentStep.OverlappedHeight;
            _currentContainer.SafeHeight = _currentStep.SafeHeight;

            _accumulated.Accumulate(_currentStep);

            // The closed step becomes the previous one so continuation controls of the next piece
            // can find their split rects.
            _previousStep = _currentStep;
            _currentStep = new DisplacementProgressInfo { SplittedItems = new Dictionary<ReportItem, Rect>(), LastDefinitionProgressLine = _previousStep.LastDefinitionProgressLine };
        }

        private static bool CanGrow(Instance.Section section)
        {
            // A section with no RelatedSection is treated as fixed-height.
            return section.RelatedSection != null && section.RelatedSection.CanGrow;
        }

        private double ComputeControlTop(Instance.ReportItem control)
        {
            if (control.Continuation)
            {
                // The split part must have been recorded in the previous step, otherwise the
                // lookup throws.
                Rect previousControlRect = _previousStep.SplittedItems[control.RelatedReportItem];
                // Removes the part already shown above the previous cut; for example a split rect
                // ending at 500 cut at 400 starts the continuation at 100.
                return previousControlRect.Bottom - _previousStep.SafeHeight;
            }
            else
            {
                var predecessorItem = GetPredecessor(control.RelatedReportItem);
                if (predecessorItem != null)
                {
                    // Keeps the definition gap below the predecessor's projected bottom, minus the
                    // definition height of unfinished items lying between the two.
                    return _finishedItems[predecessorItem].AccumulatedInstanceProgress + _finishedItems[predecessorItem].InstanceRect.Bottom + (control.DefinitionRect.Top - predecessorItem.DefinitionRect.Bottom) - _accumulated.LastInstanceProgressLine - HiddenHeight(predecessorItem.RelatedReportItem, control.RelatedReportItem);
                }
                else
                {
                    return control.DefinitionRect.Top - _accumulated.LastInstanceProgressLine - HiddenHeight(_accumulated.LastDefinitionProgressLine, control.RelatedReportItem);
                }
            }
        }

        /// <summary>
        /// Updates the current step's counters and progress lines from one measured control.
        /// </summary>
        private void NotifyControlMeasures(Instance.ReportItem control)
        {
            _currentStep.ItemCount += 1;
            _currentStep.LastInstanceProgressLine = Math.Max(_currentStep.LastInstanceProgressLine, control.InstanceRect.Bottom);

            if (control.Continuation)
            {
                // Overlapped height is the largest top among continuation controls in the piece.
                _currentStep.OverlappedHeight = Math.Max(_currentStep.OverlappedHeight, control.InstanceRect.Top);
                _currentStep.ContinuationItemCount += 1;
            }

            if (control.SplittedItem)
            {
                // Safe height is the smallest bottom among split controls, so the first split
                // control sets it and later ones can only lower it.
                _currentStep.SafeHeight = _currentStep.SplittedItemCount <= 0 ? control.InstanceRect.Bottom : Math.Min(_currentStep.SafeHeight, control.InstanceRect.Bottom);
                // A split control advances definition progress only to its top, since the rest of
                // it continues in the next piece.
                _currentStep.LastDefinitionProgressLine = Math.Max(_currentStep.LastDefinitionProgressLine, control.DefinitionRect.Top);
                _currentStep.SplittedItems[control.RelatedReportItem] = control.InstanceRect;
                _currentStep.SplittedItemCount += 1;
            }
            else
            {
                _currentStep.LastDefinitionProgressLine = Math.Max(_currentStep.LastDefinitionProgressLine, control.DefinitionRect.Bottom);
                _finishedItems[control] = new FinishedControlInfo { AccumulatedInstanceProgress = _accumulated.LastInstanceProgressLine, InstanceRect = control.InstanceRect };
                _currentStep.FinishedItemCount += 1;
            }
        }

        /// <summary>
        /// Finds the finished control directly above the given definition: its bottom is at or
        /// above the definition top and no other finished control lies wholly between them; among
        /// candidates it prefers the largest projected top, then the lower instance bottom, and
        /// returns null when none qualify.
        /// </summary>
        private Instance.ReportItem GetPredecessor(ReportItem controlDefinition)
        {
            return _finishedItems
                .Keys
                .Where(control => control.DefinitionRect.Bottom <= controlDefinition.DefinitionRect.Top + Epsilon && !_finishedItems.Keys.Any(between => between.DefinitionRect.Top >= control.DefinitionRect.Bottom && between.DefinitionRect.Bottom <= controlDefinition.DefinitionRect.Top + Epsilon))
                .OrderByDescending(control => _finishedItems[control].AccumulatedInstanceProgress + _finishedItems[control].InstanceRect.Bottom + (controlDefinition.DefinitionRect.Top - control.DefinitionRect.Bottom) - _accumulated.LastInstanceProgressLine)
                .ThenByDescending(item => item.InstanceRect.Bottom)
                .FirstOrDefault();
        }

        /// <summary>
        /// Picks among finished controls with nothing finished starting below them the one that
        /// gives the tallest projected section.
        /// </summary>
        private Instance.ReportItem GetBottomMostControl()
        {
            return _finishedItems
                .Keys
                .Where(item => !_finishedItems.Keys.Any(postitem => postitem.DefinitionRect.Top > item.DefinitionRect.Bottom))
                .OrderByDescending(item => _finishedItems[item].AccumulatedInstanceProgress + _finishedItems[item].InstanceRect.Bottom + (_currentContainer.DefinitionRect.Height - item.DefinitionRect.Bottom) - _accumulated.LastInstanceProgressLine)
                .FirstOrDefault();
        }

        /// <summary>
        /// Sums the definition height of items between item1 and item2 that have no finished
        /// instance, merging overlaps; for example item1 bottom 100 with items 100–130 and 120–150
        /// gives 30 + 20 = 50, and a parent that is not a SectionBase gives 0.
        /// </summary>
        private double HiddenHeight(ReportItem item1, ReportItem item2)
        {
            var parenSectionBase = item1.Parent as SectionBase;
            if (parenSectionBase != null)
            {
                var itemsAbove = parenSectionBase.Children.OfType<ReportItem>().Where(item => !_finishedItems.Keys.Any(f => f.RelatedReportItem == item) && item1.DefinitionRect.Bottom <= item.DefinitionRect.Top && item.DefinitionRect.Bottom <= item2.DefinitionRect.Top).OrderBy(item => item.DefinitionRect.Top);

                var maxBottom = item1.DefinitionRect.Bottom;
                var result = 0.0;

                foreach (var item in itemsAbove)
                {
                    result += Math.Max(0.0, item.DefinitionRect.Bottom - maxBottom);
                    maxBottom = Math.Max(maxBottom, item.DefinitionRect.Bottom);
                }

                return result;
            }

            return 0;
        }

        /// <summary>
        /// Same sum as the other overload, measured from a definition line instead of an item's
        /// bottom.
        /// </summary>
        private double HiddenHeight(double line, ReportItem item2)
        {
            var parenSectionBase = item2.Parent as SectionBase;
            if (parenSectionBase != null)
            {
                var existsLine = line;
                var itemsAbove = parenSectionBase.Children.OfType<ReportItem>().Where(item => !_finishedItems.Keys.Any(f => f.RelatedReportItem == item) && line <= item.DefinitionRect.Top && item.DefinitionRect.Bottom <= item2.DefinitionRect.Top).OrderBy(item => item.DefinitionRect.Top);

                var result = 0.0;

                foreach (var item in itemsAbove)
                {
                    result += Math.Max(0.0, item.DefinitionRect.Bottom - existsLine);
                    existsLine = Math.Max(existsLine, item.DefinitionRect.Bottom);
                }

                return result;
            }

            return 0;
        }
    }
}
