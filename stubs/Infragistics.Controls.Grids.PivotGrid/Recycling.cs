// Stands in for the control library's element recycling (RecyclingContainer, IRecyclableElement,
// RecyclingManager), which no folder of the first commit holds: a panel's data objects borrow
// controls from a per-panel pool instead of creating one each time.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics
{
    /// <summary>
    /// A control that can be lent to different data objects in turn.
    /// </summary>
    public interface IRecyclableElement
    {
        bool DelayRecycling { get; set; }
        Panel OwnerPanel { get; set; }
    }

    internal interface ISupportRecycling
    {
        Type ElementType { get; }
        FrameworkElement AttachedElement { get; set; }
        FrameworkElement CreateElement();
        void ElementAttached(FrameworkElement element);
        void ElementReleased(FrameworkElement element);
    }

    /// <summary>
    /// A data object that borrows a control of type T while it is shown.
    /// </summary>
    public abstract class RecyclingContainer<T> : DependencyObjectNotifier, ISupportRecycling where T : FrameworkElement
    {
        protected virtual Type RecyclingElementType
        {
            get { return typeof(T); }
        }

        protected abstract T CreateInstanceOfRecyclingElement();

        protected virtual void OnElementAttached(T element)
        {
        }

        protected virtual void OnElementReleased(T element)
        {
        }

        Type ISupportRecycling.ElementType
        {
            get { return this.RecyclingElementType; }
        }

        FrameworkElement ISupportRecycling.AttachedElement { get; set; }

        FrameworkElement ISupportRecycling.CreateElement()
        {
            return this.CreateInstanceOfRecyclingElement();
        }

        void ISupportRecycling.ElementAttached(FrameworkElement element)
        {
            this.OnElementAttached((T)element);
        }

        void ISupportRecycling.ElementReleased(FrameworkElement element)
        {
            this.OnElementReleased((T)element);
        }
    }

    /// <summary>
    /// Lends controls to containers. Released controls stay children of their panel and are reused
    /// for the next container of the same element type.
    /// </summary>
    public class RecyclingManager
    {
        private static readonly RecyclingManager _manager = new RecyclingManager();
        private readonly Dictionary<Panel, List<FrameworkElement>> _available = new Dictionary<Panel, List<FrameworkElement>>();
        private readonly Dictionary<Panel, List<FrameworkElement>> _recentlyAvailable = new Dictionary<Panel, List<FrameworkElement>>();

        public static RecyclingManager Manager
        {
            get { return _manager; }
        }

        public void AttachElement(object container, Panel panel)
        {
            var recycling = container as ISupportRecycling;
            if (recycling == null || panel == null)
            {
                return;
            }
            FrameworkElement element = null;
            List<FrameworkElement> available;
            if (_available.TryGetValue(panel, out available))
            {
                element = available.Find(e => e.GetType() == recycling.ElementType);
                if (element != null)
                {
                    available.Remove(element);
                    GetList(_recentlyAvailable, panel).Remove(element);
                }
            }
            if (element == null)
            {
                element = recycling.CreateElement();
                if (element == null)
                {
                    return;
                }
                panel.Children.Add(element);
            }
            var recyclable = element as IRecyclableElement;
            if (recyclable != null)
            {
                recyclable.OwnerPanel = panel;
            }
            recycling.AttachedElement = element;
            recycling.ElementAttached(element);
        }

        public bool ReleaseElement(object container, Panel panel)
        {
            var recycling = container as ISupportRecycling;
            if (recycling == null || recycling.AttachedElement == null)
            {
                return true;
            }
            FrameworkElement element = recycling.AttachedElement;
            var recyclable = element as IRecyclableElement;
            if (recyclable != null && recyclable.DelayRecycling)
            {
                return false;
            }
            recycling.AttachedElement = null;
            recycling.ElementReleased(element);
            GetList(_available, panel).Add(element);
            GetList(_recentlyAvailable, panel).Add(element);
            return true;
        }

        public List<FrameworkElement> GetRecentlyAvailableElements(Panel panel, bool clear)
        {
            List<FrameworkElement> recent = new List<FrameworkElement>(GetList(_recentlyAvailable, panel));
            if (clear)
            {
                GetList(_recentlyAvailable, panel).Clear();
            }
            return recent;
        }

        private static List<FrameworkElement> GetList(Dictionary<Panel, List<FrameworkElement>> lists, Panel panel)
        {
            List<FrameworkElement> list;
            if (!lists.TryGetValue(panel, out list))
            {
                list = new List<FrameworkElement>();
                lists.Add(panel, list);
            }
            return list;
        }
    }
}
