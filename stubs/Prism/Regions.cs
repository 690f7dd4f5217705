// Stand-in for Prism 4's regions (Microsoft.Practices.Prism.Regions): named regions on controls,
// adapters that show a region's views in its control, region behaviours, and navigation to views
// exported by contract name.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

[assembly: System.Windows.Markup.XmlnsDefinition("http://www.codeplex.com/prism", "Microsoft.Practices.Prism.Regions")]

namespace Microsoft.Practices.Prism.Regions
{
    public interface IRegion
    {
        string Name { get; set; }
        ObservableCollection<object> Views { get; }
        ObservableCollection<object> ActiveViews { get; }
        IDictionary<string, IRegionBehavior> Behaviors { get; }
        void Add(object view);
        void Activate(object view);
    }

    public class Region : IRegion
    {
        private readonly ObservableCollection<object> _views = new ObservableCollection<object>();
        private readonly ObservableCollection<object> _activeViews = new ObservableCollection<object>();
        private readonly Dictionary<string, IRegionBehavior> _behaviors = new Dictionary<string, IRegionBehavior>();

        public string Name { get; set; }
        public ObservableCollection<object> Views { get { return _views; } }
        public ObservableCollection<object> ActiveViews { get { return _activeViews; } }
        public IDictionary<string, IRegionBehavior> Behaviors { get { return _behaviors; } }

        public void Add(object view)
        {
            if (!_views.Contains(view))
                _views.Add(view);
        }

        /// <summary>One view is active at a time.</summary>
        public void Activate(object view)
        {
            if (_activeViews.Contains(view))
                return;
            _activeViews.Clear();
            _activeViews.Add(view);
        }
    }

    public interface IRegionBehavior
    {
        IRegion Region { get; set; }
        void Attach();
    }

    public abstract class RegionBehavior : IRegionBehavior
    {
        public IRegion Region { get; set; }

        public void Attach()
        {
            OnAttach();
        }

        protected abstract void OnAttach();
    }

    public interface IRegionBehaviorFactory : IEnumerable<string>
    {
        void AddIfMissing(string behaviorKey, Type behaviorType);
        IRegionBehavior CreateFromKey(string key);
    }

    /// <summary>Behaviour types by key; each created behaviour gets its MEF imports from the container.</summary>
    public class RegionBehaviorFactory : IRegionBehaviorFactory
    {
        private readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();
        private readonly Func<Type, object> _create;

        public RegionBehaviorFactory(Func<Type, object> create)
        {
            _create = create;
        }

        public void AddIfMissing(string behaviorKey, Type behaviorType)
        {
            if (!_types.ContainsKey(behaviorKey))
                _types.Add(behaviorKey, behaviorType);
        }

        public IRegionBehavior CreateFromKey(string key)
        {
            return (IRegionBehavior)_create(_types[key]);
        }

        public IEnumerator<string> GetEnumerator() { return _types.Keys.GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public interface IRegionAdapter
    {
        IRegion Initialize(object regionTarget, string regionName);
    }

    public abstract class RegionAdapterBase<T> : IRegionAdapter where T : class
    {
        protected RegionAdapterBase(IRegionBehaviorFactory regionBehaviorFactory)
        {
            RegionBehaviorFactory = regionBehaviorFactory;
        }

        public IRegionBehaviorFactory RegionBehaviorFactory { get; private set; }

        public IRegion Initialize(object regionTarget, string regionName)
        {
            IRegion region = CreateRegion();
            region.Name = regionName;
            Adapt(region, (T)regionTarget);
            if (RegionBehaviorFactory != null)
            {
                foreach (string key in RegionBehaviorFactory)
                {
                    IRegionBehavior behavior = RegionBehaviorFactory.CreateFromKey(key);
                    behavior.Region = region;
                    region.Behaviors.Add(key, behavior);
                    behavior.Attach();
                }
            }
            return region;
        }

        protected abstract void Adapt(IRegion region, T regionTarget);

        protected abstract IRegion CreateRegion();
    }

    /// <summary>Shows the region's active view as the content of a ContentControl.</summary>
    public class ContentControlRegionAdapter : RegionAdapterBase<ContentControl>
    {
        public ContentControlRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory)
            : base(regionBehaviorFactory)
        {
        }

        protected override void Adapt(IRegion region, ContentControl regionTarget)
        {
            region.ActiveViews.CollectionChanged += (s, e) => regionTarget.Content = region.ActiveViews.FirstOrDefault();
            region.Views.CollectionChanged += (s, e) =>
            {
                if (region.ActiveViews.Count == 0 && region.Views.Count > 0)
                    region.Activate(region.Views[0]);
            };
        }

        protected override IRegion CreateRegion()
        {
            return new Region();
        }
    }

    public class RegionAdapterMappings
    {
        private readonly Dictionary<Type, IRegionAdapter> _mappings = new Dictionary<Type, IRegionAdapter>();

        public void RegisterMapping(Type controlType, IRegionAdapter adapter)
        {
            _mappings.Add(controlType, adapter);
        }

        /// <summary>The adapter of the type or of its nearest base type.</summary>
        public IRegionAdapter GetMapping(Type controlType)
        {
            for (Type t = controlType; t != null; t = t.BaseType)
            {
                IRegionAdapter adapter;
                if (_mappings.TryGetValue(t, out adapter))
                    return adapter;
            }
            throw new KeyNotFoundException("No region adapter is registered for " + controlType);
        }
    }

    public class NavigationContext
    {
        public NavigationContext(Uri uri)
        {
            Uri = uri;
            string s = uri.OriginalString;
            int i = s.IndexOf('?');
            Parameters = new UriQuery(i < 0 ? null : s.Substring(i));
        }

        public Uri Uri { get; private set; }

        public UriQuery Parameters { get; private set; }
    }

    public interface INavigationAware
    {
        void OnNavigatedTo(NavigationContext navigationContext);
    }

    public class NavigationResult
    {
        public NavigationResult(NavigationContext context, bool? result)
        {
            Context = context;
            Result = result;
        }

        public NavigationResult(NavigationContext context, Exception error)
        {
            Context = context;
            Error = error;
            Result = false;
        }

        public NavigationContext Context { get; private set; }
        public Exception Error { get; private set; }
        public bool? Result { get; private set; }
    }

    public interface IRegionManager
    {
        void RequestNavigate(string regionName, Uri source, Action<NavigationResult> navigationCallback);
    }

    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionNameChanged));

        public static readonly DependencyProperty RegionManagerProperty = DependencyProperty.RegisterAttached(
            "RegionManager", typeof(IRegionManager), typeof(RegionManager), new PropertyMetadata(null));

        private static readonly List<WeakReference> PendingTargets = new List<WeakReference>();
        private static RegionManager _lastSet;

        private readonly Dictionary<string, IRegion> _regions = new Dictionary<string, IRegion>();
        private readonly Func<string, object> _resolveView;

        /// <param name="adapterMappings">The adapters that turn a control into a region.</param>
        /// <param name="resolveView">Gives the view exported under a contract name.</param>
        public RegionManager(RegionAdapterMappings adapterMappings, Func<string, object> resolveView)
        {
            AdapterMappings = adapterMappings;
            _resolveView = resolveView;
        }

        public RegionAdapterMappings AdapterMappings { get; set; }

        public static string GetRegionName(DependencyObject element) { return (string)element.GetValue(RegionNameProperty); }
        public static void SetRegionName(DependencyObject element, string value) { element.SetValue(RegionNameProperty, value); }

        public static IRegionManager GetRegionManager(DependencyObject element) { return (IRegionManager)element.GetValue(RegionManagerProperty); }

        public static void SetRegionManager(DependencyObject element, IRegionManager value)
        {
            element.SetValue(RegionManagerProperty, value);
            _lastSet = value as RegionManager;
        }

        private static void OnRegionNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PendingTargets.Add(new WeakReference(d));
        }

        /// <summary>Makes a region of every control that was given a region name, in the region manager last set on a shell.</summary>
        public static void UpdateRegions()
        {
            if (_lastSet == null)
                return;
            foreach (WeakReference reference in PendingTargets.ToArray())
            {
                DependencyObject target = reference.Target as DependencyObject;
                PendingTargets.Remove(reference);
                if (target == null)
                    continue;
                string name = GetRegionName(target);
                if (string.IsNullOrEmpty(name) || _lastSet._regions.ContainsKey(name))
                    continue;
                IRegion region = _lastSet.AdapterMappings.GetMapping(target.GetType()).Initialize(target, name);
                _lastSet._regions.Add(name, region);
            }
        }

        /// <summary>
        /// Shows the view that is exported under the URI's path in the named region, activates it and
        /// hands it the URI's query; the callback gets the outcome.
        /// </summary>
        public void RequestNavigate(string regionName, Uri source, Action<NavigationResult> navigationCallback)
        {
            NavigationContext context = new NavigationContext(source);
            try
            {
                IRegion region;
                if (!_regions.TryGetValue(regionName, out region))
                    throw new ArgumentException("The region manager does not contain the region " + regionName);
                string path = source.OriginalString;
                int query = path.IndexOf('?');
                object view = _resolveView(query < 0 ? path : path.Substring(0, query));
                region.Add(view);
                region.Activate(view);
                INavigationAware aware = view as INavigationAware;
                if (aware == null && view is FrameworkElement)
                    aware = ((FrameworkElement)view).DataContext as INavigationAware;
                if (aware != null)
                    aware.OnNavigatedTo(context);
                navigationCallback(new NavigationResult(context, true));
            }
            catch (Exception ex)
            {
                navigationCallback(new NavigationResult(context, ex));
            }
        }
    }
}
