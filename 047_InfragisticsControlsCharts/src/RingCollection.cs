/*
 * Tears down each removed ring's arcs and control when the ring allows it, before the standard
 * collection removal runs. Rings with ClearContent false keep their RingControl intact.
 */
using System.Collections.ObjectModel;

namespace Infragistics.Controls.Charts
{
    public class RingCollection : ObservableCollection<Ring>
    {
        protected override void ClearItems()
        {
            foreach (Ring ring in this)
            {
                if (ring.ClearContent)
                {
                    // Each pooled arc goes to the pool's Destroy callback, which clears its
                    // bindings; the pool is then emptied and the ring drops its control.
                    for (int i = 0, cnt = ring.RingControl.Arcs.Count; i < cnt; i++)
                    {
                        ring.RingControl.Arcs.Destroy(ring.RingControl.Arcs[i]);
                    }
                    ring.RingControl.Arcs.Count = 0;
                    ring.RingControl = null;
                }
            }

            base.ClearItems();
        }
        protected override void RemoveItem(int index)
        {
            Ring ring = this[index];
            // Same teardown as ClearItems, applied to the single ring being removed.
            if (ring.ClearContent)
            {
                for (int i = 0, cnt = ring.RingControl.Arcs.Count; i < cnt; i++)
                {
                    ring.RingControl.Arcs.Destroy(ring.RingControl.Arcs[i]);
                }
                ring.RingControl.Arcs.Count = 0;
                ring.RingControl = null;
            }

            base.RemoveItem(index);
        }
    }
}
