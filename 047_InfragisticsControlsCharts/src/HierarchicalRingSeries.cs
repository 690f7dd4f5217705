/*
 * Builds one ring per level of a nested data source and keeps those rings drawn as the series'
 * properties change. AnalyzeRings walks ItemsSource breadth-first through TraverseTree, reading
 * each item's children by reflection on ChildrenMemberPath, and DoSomething places each ArcItem
 * into the ring for its depth. Each ArcItem's angles come from its parent's slice, so a child arc
 * covers the same sweep as the parent slice it expands. The Rings property keeps the last built
 * collection, and PropertyUpdatedOverride, PrepareBrushes and RenderSeries all work on it.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using Infragistics.BrushCollectionExtensions;
using System.Collections.Generic;
using Infragistics.Controls.Charts.Util;

namespace Infragistics.Controls.Charts
{
    public class HierarchicalRingSeries : RingSeriesBase
    {
        /// <summary>
        /// Any change to the path is raised through RaisePropertyChanged, so the series'
        /// property-updated handling sees it.
        /// </summary>
        public static readonly DependencyProperty ChildrenMemberPathProperty =
                    DependencyProperty.Register(ChildrenMemberPathPropertyName, typeof(string), typeof(HierarchicalRingSeries), new PropertyMetadata((o, e) => (o as HierarchicalRingSeries).RaisePropertyChanged(ChildrenMemberPathPropertyName, e.OldValue, e.NewValue)));
        internal const string ChildrenMemberPathPropertyName = "ChildrenMemberPath";

        public HierarchicalRingSeries()
        {
            DefaultStyleKey = typeof(HierarchicalRingSeries);
        }

        /// <summary>
        /// Holds the result of the last non-empty AnalyzeRings call, in depth order with the
        /// outermost level last.
        /// </summary>
        public RingCollection Rings { get; internal set; }

        public string ChildrenMemberPath
        {
            get
            {
                return (string)GetValue(ChildrenMemberPathProperty);
            }
            set
            {
                SetValue(ChildrenMemberPathProperty, value);
            }
        }

        protected internal override RingCollection AnalyzeRings()
        {
            // With no source an empty collection is returned and Rings keeps its previous value.
            if (ItemsSource == null)
            {
                return new RingCollection();
            }

			Rings = TraverseTree(ItemsSource);
			return Rings;
        }

        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
        {
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

            // Both the source and the start angle change every slice angle, so the whole ring
            // collection is rebuilt by the chart.
            if (propertyName == ItemsSourcePropertyName || propertyName == StartAnglePropertyName)
            {
				PrepareData();
            }

            if (propertyName == BrushesPropertyName)
            {
               PrepareBrushes();
            }

			// After any property change each ring is given its arc items again and redrawn;
			// nothing happens until the series view has its root canvas.
			if (Rings != null && View.IsReady())
			{
				bool reposition = false;
				foreach (Ring ring in Rings)
				{
					ring.PrepareArcs();
					if (ring.RenderArcs())
					{
						reposition = true;
					}
				}

				// If any ring reported resized arcs, every ring's series view is told the size
				// changed.
				if (reposition)
				{
					foreach (Ring ring in Rings)
					{
						ring.RingSeries.View.OnSizeChanged();
					}	
				}
			}
        }

        /// <summary>
        /// Returns null when no path is set, when the item's type has no public property of that
        /// name, or when the value is not enumerable; such items get no child arc.
        /// </summary>
        private IEnumerable ReflectItemSource(object obj_)
        {   
            if (ChildrenMemberPath == null)
            {
                return null;
            }
            var property = obj_.GetType().GetProperty(ChildrenMemberPath);
            if (property != null)
            {
                var value = property.GetValue(obj_, null);
                return value as IEnumerable;
            }
            return null;
        }

        private RingCollection TraverseTree(IEnumerable root)
        {
            // The two queues move in step: each dequeued ArcItem is paired with the parent it was
            // found under.
            Queue<ArcItem> arcItemsParent = new Queue<ArcItem>();
            Queue<ArcItem> arcItemsQueue = new Queue<ArcItem>();

            var root_arcs = new ArcItem
            {
                LevelDepth = 0,
                ItemSource = root,
                ValueMemberPath = ValueMemberPath
            };

            root_arcs.PrepareSliceItems(StartAngle);

            // The root is paired with this depth -1 placeholder parent, so the first DoSomething
            // call sees a depth change and opens the first ring.
            var tmp = new ArcItem { LevelDepth = -1, ItemSource = null };

            arcItemsQueue.Enqueue(root_arcs);
            arcItemsParent.Enqueue(tmp);

            RingCollection rings = new RingCollection();

            Ring currentRing = null;
            int levelDepth = -1;

            while (arcItemsQueue.Count > 0)
            {
                ArcItem found = arcItemsQueue.Dequeue();
                ArcItem parent = arcItemsParent.Dequeue();

                if (found != null)
                {
                    // i counts every item, including those without children, so a child arc's
                    // Index is its item's position in the parent's source and lines up with the
                    // parent's slices.
                    int i = 0;
                    foreach (var item in found.ItemSource)
                    {
                        var itemSource = ReflectItemSource(item);
                        // Items whose child collection is missing or empty add no arc, so a ring
                        // only holds arcs that have data.
                        if (itemSource != null && !IsEmpty(itemSource))
                        {
                            var arcItem = new ArcItem
                            {
                                LevelDepth = found.LevelDepth + 1,
                                ItemSource = itemSource,
                                Index = i,
                                Parent = found,
                                ValueMemberPath = ValueMemberPath
                            };

                            arcItem.PrepareSliceItems(StartAngle);

                            arcItemsQueue.Enqueue(arcItem);
                            arcItemsParent.Enqueue(found);
                        }
                        i++;
                    }

                    // Breadth-first order dequeues all arcs of one depth together, so a new ring
                    // is needed only when the depth changes. Example: root with children under
                    // items 0 and 2 gives ring 1 holding the root and ring 2 holding both child
                    // arcs, with Index 0 and 2.
                    var currInnerRing = DoSomething(found, parent, levelDepth, currentRing);

                    if (currInnerRing != currentRing)
                    {
                        rings.Add(currInnerRing);
                        currentRing = currInnerRing;
                    }

                    levelDepth = found.LevelDepth;
                }
            }

            return rings;
        }

        /// <summary>
        /// Sets the arc's angles and brushes, then returns either a new ring, when the arc's depth
        /// differs from the previous arc's, or the current ring with the arc appended. Example: a
        /// parent whose slice 2 spans 90 to 150 gives the child with Index 2 the same 90 to 150
        /// sweep.
        /// </summary>
        private Ring DoSomething(ArcItem current, ArcItem parent, int prevLevelDepth, Ring currentRing)
        {
            current.StartAngle = (parent == null || parent.SliceItems.Count == 0) ? StartAngle : parent.SliceItems[current.Index].StartAngle;
            current.EndAngle = (parent == null || parent.SliceItems.Count == 0) ? 360.0 : parent.SliceItems[current.Index].EndAngle;

            // The parent was handled earlier in breadth-first order, so its Brushes are already
            // set when the child reads them.
            SetBrush(current);

            if (current.LevelDepth != prevLevelDepth)
            {
                var ring = new Ring
                {
                    RingSeries = this,
                };

                ring.ArcItems.Add(current);
                current.Ring = ring;

                return ring;
            }
            else
            {
                current.Ring = currentRing;
                currentRing.ArcItems.Add(current);

                return currentRing;
            }
        }

        /// <summary>
        /// Stops at the first item, so a long child collection is not walked just to test for
        /// content.
        /// </summary>
        private bool IsEmpty(IEnumerable en)
        {
            foreach (var item in en)
                return false;

            return true;
        }

        /// <summary>
        /// Only the chart can rebuild the ring collection; without a chart the change waits.
        /// </summary>
        protected internal override void PrepareData()
        {
            if (Chart != null)
            {
                Chart.PrepareRingCollection();
                Chart.RenderChart();
            }
        }

        /// <summary>
        /// Reapplies the brush rule to every arc so a new Brushes collection reaches the already
        /// built rings.
        /// </summary>
        protected internal override void PrepareBrushes()
        {
            if (Rings != null)
            {
                foreach (Ring ring in Rings)
                {
                    foreach (ArcItem arc in ring.ArcItems)
                    {
                        SetBrush(arc);
                    }
                }            
            }
        }

        protected internal override void RenderSeries()
        {
            // The series is sized and placed by the last ring, which is the deepest level
            // TraverseTree produced.
            if (Rings != null && Rings.Count > 0)
            {
                var last_ring = Rings[Rings.Count - 1];
                Width = last_ring.ControlSize.Width;
                Height = last_ring.ControlSize.Height;

                View.PositionSeries(last_ring.Center.X, last_ring.Center.Y);
            }
        }

        /// <summary>
        /// Root arcs use the series brushes. Each depth-1 arc gets a single brush chosen from its
        /// parent's brushes by its Index modulo their count, e.g. Index 5 with 3 brushes takes
        /// brush 2. Deeper arcs share their parent's collection, so a whole branch keeps one
        /// colour.
        /// </summary>
        private void SetBrush(ArcItem arcItem)
        {
			if (arcItem.Parent == null)
			{
				arcItem.Brushes = Brushes;
			}
			else if (arcItem.Parent.LevelDepth == 0)
			{
				arcItem.Brushes = new BrushCollection();
				if (arcItem.Parent.Brushes != null)
				{
					arcItem.Brushes.Add(arcItem.Parent.Brushes[arcItem.Index % arcItem.Parent.Brushes.Count]);
				}
                
            }
            else
            {
                arcItem.Brushes = arcItem.Parent.Brushes;
            }
        }
    }
}
