/*
 * Holds styles keyed by style Id and, for each of the character, paragraph and table kinds, caches
 * which style is marked default. Adding or removing a default style, or calling
 * DirtyDefaultStyleHelper, invalidates the matching DefaultStyleTracker. That tracker rebuilds its
 * cache lazily on the next GetDefaultStyle call and tells the root node's default-style managers
 * that the default changed. Item notifications go first to this collection's listeners and then to
 * the root node's listeners. Static helpers let node code look up a style by Id, with a type check
 * and an optional fallback to the default, and register listeners for a style Id.
 */
using System;
using System.Linq;

namespace Infragistics.Documents.RichText
{
    public class RichTextStyleCollection : RichTextObjectKeyedCollectionBase<RichTextStyleBase>
    {
        /// <summary>
        /// Each tracker is created in the constructor and reached through DefaultStyleTracker's
        /// static getters, which pick one of these three fields by the exact TStyle type.
        /// </summary>
        private readonly DefaultStyleTracker<CharacterStyle> _runDefaultStyle;
        private readonly DefaultStyleTracker<ParagraphStyle> _paragraphDefaultStyle;
        private readonly DefaultStyleTracker<TableStyle> _tableDefaultStyle;
        internal readonly StyleListenersManager _styleListeners = new StyleListenersManager();

        public RichTextStyleCollection()
        {
            _runDefaultStyle = new DefaultStyleTracker<CharacterStyle>(this);
            _paragraphDefaultStyle = new DefaultStyleTracker<ParagraphStyle>(this);
            _tableDefaultStyle = new DefaultStyleTracker<TableStyle>(this);
        }

        internal override RichTextObjectBase.StorageProps.Info PropsInfo { get { return StorageProps.Info.Instance; } }
        internal override ChangeManagerBase GetChangeManager(RichTextDocument doc) { return doc.StylesChangeManager; }
        internal override string GetItemId(RichTextStyleBase item) { return item.Id; }
        internal override void InitializeItemOwner(RichTextStyleBase item, RichTextObjectKeyedCollectionBase<RichTextStyleBase> owner){ item.InitializeOwner((RichTextStyleCollection)owner); }

        /// <summary>
        /// Dispatches on the runtime kind to that kind's tracker. A style of none of the three
        /// kinds is ignored.
        /// </summary>
        internal static void DirtyDefaultStyleHelper(RichTextStyleBase style)
        {
            if (style is ParagraphStyle) { DefaultStyleTracker<ParagraphStyle>.DirtyIsDefault(style as ParagraphStyle); return; }
            if (style is CharacterStyle) { DefaultStyleTracker<CharacterStyle>.DirtyIsDefault(style as CharacterStyle); return; }
            if (style is TableStyle) { DefaultStyleTracker<TableStyle>.DirtyIsDefault(style as TableStyle); return; }
        }

        internal override void NotifyChangeManager_AddRemove(RichTextStyleBase item, bool add)
        {
            // A default style entering or leaving the collection changes what FindDefaultStyle
            // would return, so the cache is invalidated before the change is recorded. Non-default
            // items leave it alone.
            if (item.IsDefault) DirtyDefaultStyleHelper(item);
            if (add) KeyedCollectionChangeManager<RichTextStyleCollection, RichTextStyleBase>.OnItemAdded(this, item);
            else KeyedCollectionChangeManager<RichTextStyleCollection, RichTextStyleBase>.OnItemRemoved(this, item);
        }
        internal override void RaiseItemNotification(string itemId, object sender, string property, object extraInfo)
        {
            if (_styleListeners != null) 
                _styleListeners.Notify(itemId, sender, property, extraInfo);
            // Owner is the document root node, whose listeners get the same notification after the
            // collection's own listeners.
            if (Owner != null) 
                Owner._styleListeners.Notify(itemId, sender, property, extraInfo);
        }
        internal override void ReinitializeItemRootNode(RichTextStyleBase item) { }

        public new RichTextStyleBase this[string id]
        {
            get { return base[id]; }
            // Assigning replaces whatever style holds that Id. If "Title" holds style A, assigning
            // B removes A and then adds B. Assigning A again returns early, so no remove or add is
            // recorded. The key must equal value.Id because items are keyed by GetItemId.
            set
            {
                CoreUtilities.ValidateNotNull(value, "value");
                if (id != value.Id) throw new ArgumentException("Id must match the id of the style being set.", "Id");
                var prev = this[id];
                if (prev != null)
                {
                    if (prev == value) return;
                    Remove(prev);
                }
                Add(value);
            }
        }

        public new void Add(RichTextStyleBase style){ base.Add(style); }

        /// <summary>
        /// A null collection makes this a no-op, as in RemoveStyleListenerHelper.
        /// </summary>
        internal static void AddStyleListenerHelper(RichTextStyleCollection collection, string styleId, IPropertyChangeListener listener, bool useWeakReference = false)
        {
            if (collection != null) collection._styleListeners.AddListener(styleId, listener, useWeakReference);
        }
        /// <summary>
        /// Returns null when styleId is empty and returnDefaultIfIdNull is false, or when the node
        /// has no style collection. A non-empty Id must name a TStyle; a style of another kind
        /// triggers OnError, and s stays null. An empty Id with the flag set returns the cached
        /// default for TStyle.
        /// </summary>
        internal static TStyle GetStyleHelper<TStyle>(NodeBase n, string styleId, bool returnDefaultIfIdNull = false) where TStyle : RichTextStyleBase
        {
            TStyle s = default(TStyle);
            bool isIdEmpty = string.IsNullOrEmpty(styleId);
            if (!isIdEmpty || returnDefaultIfIdNull)
            {
                var styles = Utilities.GetStyleCollection(n);
                if(styles!=null)
                {
                    if (!isIdEmpty)
                    {
                        var sb = styles[styleId];
                        s = sb as TStyle;
                        if (sb != null && s == null) Utilities.OnError("{0} style expected to be of type {1}. It's of {2} type.", styleId, typeof(TStyle).Name, sb.GetType().Name);
                    }
                    else if (returnDefaultIfIdNull) s = DefaultStyleTracker<TStyle>._defaultStyleGetter(styles);
                }
            }
            return s;
        }
        /// <summary>
        /// A missing style yields null rather than a resolved default.
        /// </summary>
        internal static TStyle GetStyleResolvedHelper<TStyle>(NodeBase n, string styleId, bool returnDefaultIfIdNull = false) where TStyle : RichTextStyleBase
        {
            var s = GetStyleHelper<TStyle>(n, styleId, returnDefaultIfIdNull);
            if (s == null) return default(TStyle);
            return (TStyle)s.Resolved;
        }
        internal static void RemoveStyleListenerHelper(RichTextStyleCollection collection, string styleId, IPropertyChangeListener listener)
        {
            if (collection != null) collection._styleListeners.RemoveListener(styleId, listener);
        }

        /// <summary>
        /// Caches the first TStyle in the owner whose IsDefault is true; when several qualify,
        /// enumeration order decides. The tracker starts dirty, so the first GetDefaultStyle scans.
        /// </summary>
        internal class DefaultStyleTracker<TStyle> where TStyle : RichTextStyleBase
        {
            private readonly RichTextStyleCollection _owner;
            private bool _isDefaultStyleDirty = true;
            internal TStyle _defaultStyle;
            internal static readonly Func<RichTextStyleCollection, TStyle> _defaultStyleGetter;
            internal static readonly Func<RichTextStyleCollection, DefaultStyleTracker<TStyle>> _defaultStyleTrackerGetter;

            /// <summary>
            /// Runs once per closed TStyle and matches on exact type. Any other TStyle, including
            /// RichTextStyleBase, gets a getter returning null and leaves
            /// _defaultStyleTrackerGetter null.
            /// </summary>
            static DefaultStyleTracker()
            {
                if (typeof(CharacterStyle) == typeof(TStyle))
                {
                    _defaultStyleGetter = (styles) => (object)styles._runDefaultStyle.GetDefaultStyle() as TStyle;
                    _defaultStyleTrackerGetter = (styles) => (object)styles._runDefaultStyle as DefaultStyleTracker<TStyle>;
                    return;
                }
                if (typeof(ParagraphStyle) == typeof(TStyle))
                {
                    _defaultStyleGetter = styles => (object)styles._paragraphDefaultStyle.GetDefaultStyle() as TStyle;
                    _defaultStyleTrackerGetter = styles => (object)styles._paragraphDefaultStyle as DefaultStyleTracker<TStyle>;
                    return;
                }
                if (typeof(TableStyle) == typeof(TStyle))
                {
                    _defaultStyleGetter = styles => (object)styles._tableDefaultStyle.GetDefaultStyle() as TStyle;
                    _defaultStyleTrackerGetter = styles => (object)styles._tableDefaultStyle as DefaultStyleTracker<TStyle>;
                    return;
                }
                _defaultStyleGetter = styles => default(TStyle);
            }

            internal DefaultStyleTracker(RichTextStyleCollection owner)
            {
                this._owner = owner;
            }
            internal TStyle GetDefaultStyle()
            {
                // A null result (no default style) is cached too, so later calls skip the scan
                // until DirtyIsDefault runs.
                if (_isDefaultStyleDirty)
                {
                    _defaultStyle = FindDefaultStyle();
                    _isDefaultStyleDirty = false;
                }
                return _defaultStyle;
            }
            private TStyle FindDefaultStyle()
            {
                return _owner.OfType<TStyle>().FirstOrDefault(i => i.IsDefault);
            }
            /// <summary>
            /// Only the clean-to-dirty transition clears the cache and notifies, so several changes
            /// before the next GetDefaultStyle raise a single "DefaultStyle" notification. A style
            /// with no owner, or a collection with no root, skips this step or the notification.
            /// </summary>
            internal static void DirtyIsDefault(RichTextStyleBase changedStyle)
            {
                RichTextStyleCollection styles = changedStyle.Owner;
                if (styles != null)
                {
                    DefaultStyleTracker<TStyle> dstracker = _defaultStyleTrackerGetter(styles);
                    if (dstracker != null && !dstracker._isDefaultStyleDirty)
                    {
                        dstracker._isDefaultStyleDirty = true;
                        dstracker._defaultStyle = default(TStyle);
                        DocumentRootNode root = styles.Owner;
                        if (root != null) 
                            root._styleListeners.NotifyDefaultStyleManagers(styles, "DefaultStyle", null);
                    }
                }
            }
        }

        /// <summary>
        /// The collection stores no properties of its own, so its map gets only the base entries
        /// and no resolver is created.
        /// </summary>
        internal static class StorageProps
        {
            internal class Info : RichTextObjectBase.StorageProps.Info
            {
                internal static readonly Info Instance = new Info();

                internal override RichTextObjectBase CreateNew() { return new RichTextStyleCollection(); }
                internal override PropertyResolverBase CreateResolver(object target) { return null; }

                protected override void Initialize(IMap<int, StoragePropsInfo.PropInfo> map)
                {
                    base.Initialize(map);

                    var props = new StoragePropsInfo.PropInfo[0];

                    StoragePropsInfo.FillMap(props, map);
                }
            }
        }
    }
}
