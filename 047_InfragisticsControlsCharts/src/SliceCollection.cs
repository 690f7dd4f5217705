/*
 * Keeps a set of slices that are either selected or exploded, keeping each slice's flag in step
 * with membership. When attached to a chart, inserting a slice sets its IsSelected or IsExploded
 * flag, but only if the chart allows that interaction, and removing it clears the flag. Duplicates
 * are never inserted, and clearing resets the flag of every member.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
namespace Infragistics.Controls.Charts
{
    public class SliceCollection : ObservableCollection<Slice>
    {
        /// <summary>
        /// When false, items are stored without touching their flags or the chart.
        /// </summary>
        internal bool IsAttached { get; set; }

        /// <summary>
        /// Chooses which flag membership controls: IsSelected when true, IsExploded when false.
        /// </summary>
        internal bool UseForSelection { get; set; }
        [Weak]
        internal XamDoughnutChart Chart { get; set; }
        /// <summary>
        /// When attached, Chart must be set; a slice the chart does not allow to be selected or
        /// exploded is dropped without error.
        /// </summary>
        protected override void InsertItem(int index, Slice item)
        {
            if (!Contains(item))
            {
                if (IsAttached)
                {
                    if (UseForSelection)
                    {
                        if (Chart.AllowSliceSelection)
                        {                        
                            base.InsertItem(index, item);
                            item.IsSelected = true;
                        }
                    }
                    else
                    {
                        if (Chart.AllowSliceExplosion)
                        {
                            base.InsertItem(index, item);
                            item.IsExploded = true;
                        }
                    }
                }
                else
                {
                    base.InsertItem(index, item);
                }
            }
        }

        protected override void SetItem(int index, Slice item)
        {
            // An existing slice is moved instead of being stored twice: removal clears its flag,
            // and reinsertion at the index sets it again when allowed.
            if( Contains(item) )
            {
                Remove(item);
                InsertItem(index, item);
            }
            else
            {
                base.SetItem(index, item);
            }
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);

            if (IsAttached)
            {
                if (UseForSelection)
                {
                    item.IsSelected = false;
                }
                else
                {
                    item.IsExploded = false;                    
                }
            }
        }

        /// <summary>
        /// Flags are reset for every member before the base clear, even when not attached.
        /// </summary>
        protected override void ClearItems()
        {
            for (int i = 0; i < Count; i++)
            {
                if (UseForSelection)
                {
                    this[i].IsSelected = false;
                }
                else
                {
                    this[i].IsExploded = false;
                }
            }

            base.ClearItems();
        }
    }
}
