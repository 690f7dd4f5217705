// Written for the rich-text document model's missing styles (RichTextStyleBase, CharacterStyle, ParagraphStyle,
// TableStyle) and the StyleListenersManager that tells listeners of a style id about changes of that style.
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.RichText
{
	/// <summary>
	/// A named style of a document, kept in the document's RichTextStyleCollection under its Id.
	/// </summary>
	public abstract class RichTextStyleBase : RichTextObjectBase
	{
		private string _id;
		private bool _isDefault;
		private RichTextStyleCollection _owner;

		protected RichTextStyleBase(string id)
		{
			_id = id;
		}

		/// <summary>
		/// Gets or sets the id of the style; it can't change while the style is in a collection.
		/// </summary>
		public string Id
		{
			get
			{
				return _id;
			}
			set
			{
				this.VerifyIsMutable();
				if (_owner != null)
					throw new InvalidOperationException("The id of a style can't change while it is in a style collection.");

				if (_id != value)
				{
					_id = value;
					this.OnPropertyChanged(StorageProps.Id, null);
				}
			}
		}

		/// <summary>
		/// Gets or sets whether this is the default style of its kind.
		/// </summary>
		public bool IsDefault
		{
			get
			{
				return _isDefault;
			}
			set
			{
				this.VerifyIsMutable();
				if (_isDefault != value)
				{
					_isDefault = value;
					RichTextStyleCollection.DirtyDefaultStyleHelper(this);
					this.OnPropertyChanged(StorageProps.IsDefault, null);
				}
			}
		}

		/// <summary>
		/// The collection the style is in, or null.
		/// </summary>
		internal RichTextStyleCollection Owner
		{
			get { return _owner; }
		}

		internal void InitializeOwner(RichTextStyleCollection owner)
		{
			_owner = owner;
		}

		/// <summary>
		/// The style with its values resolved. A style is not based on another one here, so it is its own resolved
		/// form.
		/// </summary>
		internal RichTextStyleBase Resolved
		{
			get { return this; }
		}

		internal override void OnPropertyChangedOverride(string property, object extraInfo)
		{
			if (_owner != null)
				_owner.RaiseItemNotification(_id, this, property, extraInfo);
		}

		internal static class StorageProps
		{
			internal const int Id = 0x00;
			internal const int IsDefault = 0x01;

			internal class Info<TStyle> : RichTextObjectBase.StorageProps.Info where TStyle : RichTextStyleBase, new()
			{
				internal static readonly Info<TStyle> Instance = new Info<TStyle>();

				internal override RichTextObjectBase CreateNew() { return new TStyle(); }
				internal override PropertyResolverBase CreateResolver(object target) { return new PropertyResolver<TStyle>((TStyle)target); }

				protected override void Initialize(IMap<int, StoragePropsInfo.PropInfo> map)
				{
					base.Initialize(map);

					var props = new StoragePropsInfo.PropInfo[]
					{
						CreateProp<string, TStyle>(Id, "Id", i => i.Id, (i, v) => { i.Id = v; return true; }),
						CreateProp<bool, TStyle>(IsDefault, "IsDefault", i => i.IsDefault, (i, v) => { i.IsDefault = v; return true; }),
					};
					StoragePropsInfo.FillMap(props, map);
				}
			}
		}
	}

	/// <summary>
	/// A style of runs of characters.
	/// </summary>
	public class CharacterStyle : RichTextStyleBase
	{
		public CharacterStyle() : this(null) { }

		public CharacterStyle(string id) : base(id) { }

		internal override RichTextObjectBase.StorageProps.Info PropsInfo { get { return StorageProps.Info<CharacterStyle>.Instance; } }
	}

	/// <summary>
	/// A style of paragraphs.
	/// </summary>
	public class ParagraphStyle : RichTextStyleBase
	{
		public ParagraphStyle() : this(null) { }

		public ParagraphStyle(string id) : base(id) { }

		internal override RichTextObjectBase.StorageProps.Info PropsInfo { get { return StorageProps.Info<ParagraphStyle>.Instance; } }
	}

	/// <summary>
	/// A style of tables.
	/// </summary>
	public class TableStyle : RichTextStyleBase
	{
		public TableStyle() : this(null) { }

		public TableStyle(string id) : base(id) { }

		internal override RichTextObjectBase.StorageProps.Info PropsInfo { get { return StorageProps.Info<TableStyle>.Instance; } }
	}

	/// <summary>
	/// Listeners by style id. Listeners of the empty id follow the default styles.
	/// </summary>
	internal class StyleListenersManager
	{
		private readonly Dictionary<string, List<object>> _listeners = new Dictionary<string, List<object>>();

		/// <summary>
		/// Adds a listener of the style id; with useWeakReference the listener can be collected while registered.
		/// </summary>
		internal void AddListener(string styleId, IPropertyChangeListener listener, bool useWeakReference)
		{
			string key = styleId ?? string.Empty;
			List<object> list;
			if (!_listeners.TryGetValue(key, out list))
				_listeners[key] = list = new List<object>();

			list.Add(useWeakReference ? (object)new WeakReference(listener) : listener);
		}

		internal void RemoveListener(string styleId, IPropertyChangeListener listener)
		{
			List<object> list;
			if (_listeners.TryGetValue(styleId ?? string.Empty, out list))
				list.RemoveAll(entry => GetListener(entry) == listener);
		}

		/// <summary>
		/// Tells the listeners of the style id about a change.
		/// </summary>
		internal void Notify(string styleId, object sender, string property, object extraInfo)
		{
			List<object> list;
			if (!_listeners.TryGetValue(styleId ?? string.Empty, out list))
				return;

			foreach (object entry in list.ToArray())
			{
				IPropertyChangeListener listener = GetListener(entry);
				if (listener != null)
					listener.OnPropertyValueChanged(sender, property, extraInfo);
				else
					list.Remove(entry);
			}
		}

		/// <summary>
		/// Tells the listeners of the default styles (those of the empty id) that a default style changed.
		/// </summary>
		internal void NotifyDefaultStyleManagers(object sender, string property, object extraInfo)
		{
			this.Notify(string.Empty, sender, property, extraInfo);
		}

		private static IPropertyChangeListener GetListener(object entry)
		{
			WeakReference reference = entry as WeakReference;
			return reference != null ? reference.Target as IPropertyChangeListener : entry as IPropertyChangeListener;
		}
	}
}
