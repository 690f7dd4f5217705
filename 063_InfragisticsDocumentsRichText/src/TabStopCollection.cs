/*
 * Keeps tab stops in a list that ProcessAdd holds in position order with one stop per position, so
 * adding at an occupied position replaces the old stop. Every mutation first calls VerifyIsMutable
 * and then reports an UndoCollectionChangeInfo under the CollectionChange property. When undo sets
 * that property back, ProcessCollectionChangeUndo applies the inverse operation, which reports a
 * change of its own. Lookups by position scan the list linearly.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.RichText
{
    public class TabStopCollection : RichTextObjectBase, ICollection<TabStop>, IListInternal
    {
        /// <summary>
        /// Sorted when filled through ProcessAdd. CopyFrom and SetTabStops take the source order as
        /// given.
        /// </summary>
        private List<TabStop> _tabs;

        public TabStopCollection()
        {
            this._tabs = new List<TabStop>();
        }

        /// <summary>
        /// Copies without reporting a change. The source must be a TabStopCollection; otherwise the
        /// as-cast gives null and reading other._tabs throws.
        /// </summary>
        internal override void CopyFrom(RichTextObjectBase source)
        {
            TabStopCollection other = source as TabStopCollection;
            this._tabs.Clear();
            this._tabs.AddRange(other._tabs.ToArray());
        }

        internal override RichTextObjectBase.StorageProps.Info PropsInfo
        {
            get { return StorageProps.Info.Instance; }
        }

        internal static class StorageProps
        {
            internal const int CollectionChange = 0x00;

            internal class Info : RichTextObjectBase.StorageProps.Info
            {
                internal static readonly Info Instance = new Info();

                internal override RichTextObjectBase CreateNew() { return new TabStopCollection(); }
                internal override PropertyResolverBase CreateResolver(object target) { return null; }

                protected override void Initialize(IMap<int, StoragePropsInfo.PropInfo> map)
                {
                    base.Initialize(map);

                    // The getter always yields an empty change, so the property holds no readable
                    // value. Setting it is how a recorded change returns to
                    // ProcessCollectionChangeUndo.
                    var props = new StoragePropsInfo.PropInfo[]
                    {
                        CreateProp<UndoCollectionChangeInfo<TabStop>,TabStopCollection>(CollectionChange, "CollectionChange",
                            i => default(UndoCollectionChangeInfo<TabStop>), (i, v) => { i.ProcessCollectionChangeUndo(v); return true; }),
                    };
                    StoragePropsInfo.FillMap(props, map);
                }

                internal override bool AreObjectsEqualOverride(RichTextObjectBase x, RichTextObjectBase y)
                {
                    return Utilities.AreCollectionEqual(((TabStopCollection)x)._tabs, ((TabStopCollection)y)._tabs, (a, b) => a == b);
                }

                internal override int GetObjectHashCodeOverride(RichTextObjectBase o)
                {
                    return Utilities.GetCollectionHashCode(((TabStopCollection)o)._tabs, i => i.GetHashCode());
                }
            }
         }

        public int Count
        {
            get { return this._tabs.Count; }
        }

        public bool IsReadOnly
        {
            get { return this.IsSealed; }
        }

        public TabStop this[int index]
        {
            get { return this._tabs[index]; }
        }

        /// <summary>
        /// A stop already at position is overwritten, alignment and leader included.
        /// </summary>
        public void AddTab(Extent position, TabStopAlignment alignment = TabStopAlignment.Start, TabStopLeader leader = TabStopLeader.None)
        {
            this.ProcessAdd(new TabStop(position, alignment, leader));
        }

        /// <summary>
        /// An empty list reports nothing. Otherwise the old stops are captured before clearing, so
        /// undoing the Reset can restore them.
        /// </summary>
        public void Clear()
        {
            this.VerifyIsMutable();
            if (this._tabs.Count > 0)
            {
                TabStop[] oldTabStops = this._tabs.ToArray();
                this._tabs.Clear();
                this.OnReset(oldTabStops);
            }
        }

        public bool Contains(TabStop item)
        {
            return this._tabs.Contains(item);
        }

        /// <summary>
        /// Matches on position only, unlike Contains(TabStop), which needs the whole value equal.
        /// </summary>
        public bool Contains(Extent position)
        {
            return this.IndexOfTabPosition(position) >= 0;
        }

        public void CopyTo(TabStop[] array, int arrayIndex)
        {
            this._tabs.CopyTo(array, arrayIndex);
        }

        public int IndexOfTabPosition(Extent position)
        {
            List<TabStop> list = this._tabs;
            for (int i = 0, count = list.Count; i < count; ++i)
            {
                if (list[i].Position == position) return i;
            }

            return -1;
        }

        /// <summary>
        /// Finds the stored value by position, then removes it through the ICollection path so a
        /// Remove change with its index is reported.
        /// </summary>
        public bool RemoveTab(Extent position)
        {
            TabStop? existing;
            if (!this.TryGetTab(position, out existing))
                return false;

            return ((ICollection<TabStop>)this).Remove((TabStop)existing);
        }

        public bool TryGetTab(Extent position, out TabStop? tabstop)
        {
            int index = this.IndexOfTabPosition(position);
            if (index >= 0)
            {
                tabstop = this._tabs[index];
                return true;
            }

            tabstop = null;
            return false;
        }

        private void OnReset(TabStop[] oldTabStops)
        {
            this.OnPropertyChanged(StorageProps.CollectionChange, new UndoCollectionChangeInfo<TabStop>(UndoCollectionChangeAction.Reset, oldTabStops));
        }

        /// <summary>
        /// The reported change holds what undo needs. For Replace it is the stop that was
        /// overwritten; for Insert it is the new stop, whose position undo removes.
        /// </summary>
        private void ProcessAdd(TabStop stop)
        {
            this.VerifyIsMutable();

            TabStop? existing;
            UndoCollectionChangeAction action;
            int index;
            if (this.TryGetTab(stop.Position, out existing))
            {
                // if the new stop is the same as the one that already exists, 
                // then we don't need to do anything
                if (stop == existing)
                {
                    return;
                }
            }

            // existing is null only when no stop sits at this position. A match that differs from
            // stop comes here and is replaced in place.
            if (existing != null)
            {
                // indicates a tab exists at this position
                action = UndoCollectionChangeAction.Replace;

                // replace the existing tab with the new one
                index = this._tabs.IndexOf((TabStop)existing);
                this._tabs[index] = stop;
            }
            else
            {
                // else we want to insert the new stop in the proper position
                action = UndoCollectionChangeAction.Insert;

                // more complicated insert where we need to figure out where to insert the new tab
                // (based on its position value)
                index = 0;
                // Inserts before the first stop with a greater position. With stops at 10, 20 and
                // 30 and a new one at 25, index becomes 1, then 2, and the loop breaks at 30, so
                // the stop goes in at 2. If no position is greater, index ends at Count and the
                // stop is appended. An equal position cannot occur here, since that case took the
                // replace branch.
                for (int i = 0, _tabCount = this._tabs.Count; i < _tabCount; i++)
                {
                    TabStop current = this._tabs[i];
                    if (current.Position > stop.Position)
                    {
                        // insert before the current...
                        break;
                    }
                    index = i + 1;
                }

                // insert the new tab stop
                this._tabs.Insert(index, stop); 
            }

            this.OnPropertyChanged(StorageProps.CollectionChange, new UndoCollectionChangeInfo<TabStop>(action, index, existing != null ? (TabStop)existing : stop));
        }

        private void ProcessCollectionChangeUndo(UndoCollectionChangeInfo<TabStop> collectionChange)
        {
            this.VerifyIsMutable();
            // Reset puts OldValues back and reports the current stops as a new Reset, so the undo
            // can itself be undone. Insert removes whatever stop sits at the inserted position.
            // Replace and Remove re-add the old stop, which overwrites the replacement or
            // reinserts it in position order.
            switch (collectionChange.Action)
            {
                case UndoCollectionChangeAction.Reset:
                    TabStop[] oldTabStops = this._tabs.ToArray();
                    this.SetTabStops(collectionChange.OldValues);
                    this.OnReset(oldTabStops);
                    break;
                case UndoCollectionChangeAction.Insert:
                    // insert means the item wasn't there...remove
                    this.RemoveTab(collectionChange.OldValue.Position);
                    break;
                case UndoCollectionChangeAction.Replace:
                case UndoCollectionChangeAction.Remove:
                    TabStop oldValue = collectionChange.OldValue;
                    this.AddTab(oldValue.Position, oldValue.Alignment, oldValue.Leader);
                    break;
            }
        }

        private void SetTabStops(TabStop[] newStops)
        {
            this._tabs.Clear();
            this._tabs.AddRange(newStops);
        }


        #region IEnumerable<TabStop> Members

        public IEnumerator<TabStop> GetEnumerator()
        {
            return (this._tabs as IEnumerable<TabStop>).GetEnumerator();
        }

        #endregion


        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return (this._tabs as IEnumerable).GetEnumerator();
        }

        #endregion


        #region ICollection<TabStop> Members

        void ICollection<TabStop>.Add(TabStop item)
        {
            this.ProcessAdd(item);
        }

        /// <summary>
        /// Removes by full value, so a stop at the same position with a different alignment is not
        /// found, and false is returned with no change reported.
        /// </summary>
        bool ICollection<TabStop>.Remove(TabStop item)
        {
            this.VerifyIsMutable();

            int existingIndex = this._tabs.IndexOf(item);

            // if the tab is not in this collection, just return.
            if (existingIndex < 0)
            {
                return false;
            }

            this._tabs.RemoveAt(existingIndex);

            this.OnPropertyChanged(StorageProps.CollectionChange, new UndoCollectionChangeInfo<TabStop>(UndoCollectionChangeAction.Remove, existingIndex, item));

            return true;

        }

        #endregion

        #region IListInternal

        object IListInternal.this[int index]
        {
            get { return this._tabs[index]; }
            set
            {
                if (!(value is TabStop))
                    throw new InvalidOperationException("value is not a tab stop");

                TabStop tab = (TabStop)value;
                this.AddTab(tab.Position, tab.Alignment, TabStopLeader.None);
            }
        }

        /// <summary>
        /// Any non-TabStop item, null included, gives -1.
        /// </summary>
        int IListInternal.IndexOf(object item)
        {
            if (item is TabStop)
                return this._tabs.IndexOf((TabStop)item);
            return -1;
        }

        #endregion

    }
}
