namespace Infragistics.Reports.Instance
{
	/// <summary>
	/// Allows to determine the relation between different report items.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	class ControlFlow : Infragistics.Models.Data.DataObject
	{
		/// <summary>
		/// Creates a new instance of ControlFlow type.
		/// </summary>
		public ControlFlow ()
		{
			
		}
		
		/// <summary>
		/// Returns the value of the Path property on the specified object.
		/// </summary>
		public static string GetPath (Infragistics.Models.Data.DataObject obj)
		{
			return (string) PathExtensionProperty.GetValue(obj);
		}
		
		/// <summary>
		/// Sets the value of the Path property on the specified object.
		/// </summary>
		public static void SetPath (Infragistics.Models.Data.DataObject obj, string value)
		{
			PathExtensionProperty.SetValue(obj, value);
		}
		
		/// <summary>
		/// Returns the value of the Header property on the specified object.
		/// </summary>
		public static bool GetHeader (Infragistics.Models.Data.DataObject obj)
		{
			return (bool) HeaderExtensionProperty.GetValue(obj);
		}
		
		/// <summary>
		/// Sets the value of the Header property on the specified object.
		/// </summary>
		public static void SetHeader (Infragistics.Models.Data.DataObject obj, bool value)
		{
			HeaderExtensionProperty.SetValue(obj, value);
		}
		
		/// <summary>
		/// Returns the value of the Footer property on the specified object.
		/// </summary>
		public static bool GetFooter (Infragistics.Models.Data.DataObject obj)
		{
			return (bool) FooterExtensionProperty.GetValue(obj);
		}
		
		/// <summary>
		/// Sets the value of the Footer property on the specified object.
		/// </summary>
		public static void SetFooter (Infragistics.Models.Data.DataObject obj, bool value)
		{
			FooterExtensionProperty.SetValue(obj, value);
		}
		
		/// <summary>
		/// Used to initialize the members of the DataType instance of ControlFlow.
		/// </summary>
		private static void LoadTypeMembers (Infragistics.Models.Data.DataType type, Infragistics.Models.Data.DataCollection<Infragistics.Models.Data.DataMember> collection)
		{
			collection.Capacity = 3;
			collection.Add(PathExtensionProperty);
			collection.Add(HeaderExtensionProperty);
			collection.Add(FooterExtensionProperty);
		}
		
		/// <summary>
		/// Gets the DataType instance corresponding to this class.
		/// </summary>
		public override Infragistics.Models.Data.DataType GetDataType ()
		{
			return DataTypeInstance;
		}
		
		/// <summary>
		/// Represents the data type instance corresponding to ControlFlow.
		/// </summary>
		public readonly static Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports.Instance", "ControlFlow", Infragistics.Models.Data.DataTypeKind.Class, typeof(ControlFlow), typeof(Infragistics.Models.Data.DataObject), null, (Infragistics.Models.Data.DataType t) => {
			return new ControlFlow();
		}, LoadTypeMembers, null);
		
		/// <summary>
		/// Represents the 'Path' property defined by ControlFlow.
		/// </summary>
		public readonly static Infragistics.Models.Data.DataProperty PathExtensionProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "Path", typeof(string), string.Empty, Infragistics.Models.Data.DataPropertyFlags.Extension);
		
		/// <summary>
		/// Represents the 'Header' property defined by ControlFlow.
		/// </summary>
		public readonly static Infragistics.Models.Data.DataProperty HeaderExtensionProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "Header", typeof(bool), false, Infragistics.Models.Data.DataPropertyFlags.Extension);
		
		/// <summary>
		/// Represents the 'Footer' property defined by ControlFlow.
		/// </summary>
		public readonly static Infragistics.Models.Data.DataProperty FooterExtensionProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "Footer", typeof(bool), false, Infragistics.Models.Data.DataPropertyFlags.Extension);
	}
	
	/// <summary>
	/// Represents a report item.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	abstract class ReportItem : Infragistics.Models.Data.DataObject, IRenderableElement, IPostProcessableElement, IBindable, Infragistics.Reports.Engine.IDisplaceable
	{
		private ReportItem _parent;
		
		private bool _belongsToPageHeader;
		
		private bool _belongsToPageFooter;
		
		private bool _requiresPostProcessing;
		
		private bool _isSearchable;
		
		private bool _splittedItem;
		
		private bool _continuation;
		
		private double _positionXInPx;
		
		private double _positionYInPx;
		
		private double _widthInPx;
		
		private double _heightInPx;
		
		private bool _visible;
		
		private int _zIndex;
		
		/// <summary>
		/// Gets the ReportItem definition instance.
		/// </summary>
		public abstract Infragistics.Reports.ReportItem RelatedReportItem {
			get;
		}
		
		/// <summary>
		/// Creates a new empty ReportItem instance (for instance, so that child elements can be bound to the data of the parent element).
		/// </summary>
		public abstract ReportItem CreateNewEmptyReportItemBasedOn ();
		
		/// <summary>
		/// Processes the report item. This is called by the engine after a page has been created. The element is used as a visitor.
		/// </summary>
		public abstract void Process (IPostProcessor visitor);
		
		/// <summary>
		/// Gets the X position of the element relative to its parent.
		/// </summary>
		public double Left {
			get {
				return PositionXInPx;
			}
		}
		
		/// <summary>
		/// Gets the Y position of the element relative to its parent.
		/// </summary>
		public double Top {
			get {
				return PositionYInPx;
			}
		}
		
		/// <summary>
		/// Gets the vertical length of the element's rectangle.
		/// </summary>
		public double Height {
			get {
				return HeightInPx;
			}
		}
		
		/// <summary>
		/// Gets the horizontal length of the element's rectangle.
		/// </summary>
		public double Width {
			get {
				return WidthInPx;
			}
		}
		
		/// <summary>
		/// Gets the background style of the element.
		/// </summary>
		public virtual Color Background {
			get {
				return new Color("Transparent");
			}
		}
		
		/// <summary>
		/// Gets or sets the horizontal position of the element. Positions are relative to the parent element except for the case of floating images.
		/// </summary>
		public double PositionXInPt {
			get {
				return Measure.ConvertTo(PositionXInPx, Unit.Pixels, Unit.Points);
			}
			set {
				PositionXInPx = Measure.ConvertTo(value, Unit.Points, Unit.Pixels);
			}
		}
		
		/// <summary>
		/// Gets or sets the vertical position of the element.
		/// </summary>
		public double PositionYInPt {
			get {
				return Measure.ConvertTo(PositionYInPx, Unit.Pixels, Unit.Points);
			}
			set {
				PositionYInPx = Measure.ConvertTo(value, Unit.Points, Unit.Pixels);
			}
		}
		
		/// <summary>
		/// Gets the width of the element.
		/// </summary>
		public double WidthInPt {
			get {
				return Measure.ConvertTo(WidthInPx, Unit.Pixels, Unit.Points);
			}
			set {
				WidthInPx = Measure.ConvertTo(value, Unit.Points, Unit.Pixels);
			}
		}
		
		/// <summary>
		/// Gets the height element.
		/// </summary>
		public double HeightInPt {
			get {
				return Measure.ConvertTo(HeightInPx, Unit.Pixels, Unit.Points);
			}
			set {
				HeightInPx = Measure.ConvertTo(value, Unit.Points, Unit.Pixels);
			}
		}
		
		/// <summary>
		/// Gets information about how to bind this element to a data source.
		/// </summary>
		public Infragistics.Models.Data.DataCollection<Binding> Bindings {
			get {
				if (this.RelatedReportItem == null) {
					return new Infragistics.Models.Data.DataCollection<Binding>(0);
				}
				return RelatedReportItem.Bindings;
			}
		}
		
		/// <summary>
		/// Gets the path to this element (a collection of indexes in the data source).
		/// </summary>
		public int[] Path {
			get {
				if (!string.IsNullOrEmpty(ControlFlow.GetPath(this))) {
					return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(ControlFlow.GetPath(this).Split(new char[] {'.'}), int.Parse));
				}
				return new int[0];
			}
		}
		
		/// <summary>
		/// Gets the depth of this element in the collection of elements generated from the underlying data source.
		/// </summary>
		public int Depth {
			get {
				return Path.Length;
			}
		}
		
		/// <summary>
		/// Gets the value of the last index in the path.
		/// </summary>
		public int Step {
			get {
				return System.Linq.Enumerable.LastOrDefault(Path);
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether the element represents a header section.
		/// </summary>
		public bool IsHeader {
			get {
				return this.RelatedReportItem is PageHeaderSection || ControlFlow.GetHeader(this);
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether the element represents a header footer.
		/// </summary>
		public bool IsFooter {
			get {
				return this.RelatedReportItem is PageFooterSection || ControlFlow.GetFooter(this);
			}
		}
		
		/// <summary>
		/// Gets the element bounding rect relative to the definition.
		/// </summary>
		public virtual System.Windows.Rect DefinitionRect {
			get {
				return this.RelatedReportItem.DefinitionRect;
			}
		}
		
		/// <summary>
		/// Gets the element bounding rect with the instance coordinates and dimensions.
		/// </summary>
		public virtual System.Windows.Rect InstanceRect {
			get {
				return new System.Windows.Rect(PositionXInPx, PositionYInPx, System.Math.Max(0, WidthInPx), System.Math.Max(0, HeightInPx));
			}
		}
		
		/// <summary>
		/// Gets the minimum height of the element.
		/// </summary>
		public virtual double MinHeight {
			get {
				return 0;
			}
		}
		
		/// <summary>
		/// Creates a new instance of ReportItem type.
		/// </summary>
		public ReportItem ()
		{
			
		}
		
		/// <summary>
		/// Returns the value of the RequiresDeserialization property on the specified object.
		/// </summary>
		public static bool GetRequiresDeserialization (Infragistics.Models.Data.DataObject obj)
		{
			return (bool) RequiresDeserializationExtensionProperty.GetValue(obj);
		}
		
		/// <summary>
		/// Sets the value of the RequiresDeserialization property on the specified object.
		/// </summary>
		public static void SetRequiresDeserialization (Infragistics.Models.Data.DataObject obj, bool value)
		{
			RequiresDeserializationExtensionProperty.SetValue(obj, value);
		}
		
		/// <summary>
		/// Returns the value of the DataStoreLoaderTypeString property on the specified object.
		/// </summary>
		public static string GetDataStoreLoaderTypeString (Infragistics.Models.Data.DataObject obj)
		{
			return (string) DataStoreLoaderTypeStringExtensionProperty.GetValue(obj);
		}
		
		/// <summary>
		/// Sets the value of the DataStoreLoaderTypeString property on the specified object.
		/// </summary>
		public static void SetDataStoreLoaderTypeString (Infragistics.Models.Data.DataObject obj, string value)
		{
			DataStoreLoaderTypeStringExtensionProperty.SetValue(obj, value);
		}
		
		/// <summary>
		/// Returns the value of the DataRequirementsProperties property on the specified object.
		/// </summary>
		public static string GetDataRequirementsProperties (Infragistics.Models.Data.DataObject obj)
		{
			return (string) DataRequirementsPropertiesExtensionProperty.GetValue(obj);
		}
		
		/// <summary>
		/// Sets the value of the DataRequirementsProperties property on the specified object.
		/// </summary>
		public static void SetDataRequirementsProperties (Infragistics.Models.Data.DataObject obj, string value)
		{
			DataRequirementsPropertiesExtensionProperty.SetValue(obj, value);
		}
		
		/// <summary>
		/// Used to initialize the members of the DataType instance of ReportItem.
		/// </summary>
		private static void LoadTypeMembers (Infragistics.Models.Data.DataType type, Infragistics.Models.Data.DataCollection<Infragistics.Models.Data.DataMember> collection)
		{
			collection.Capacity = 16;
			collection.Add(ParentProperty);
			collection.Add(BelongsToPageHeaderProperty);
			collection.Add(BelongsToPageFooterProperty);
			collection.Add(RequiresPostProcessingProperty);
			collection.Add(IsSearchableProperty);
			collection.Add(SplittedItemProperty);
			collection.Add(ContinuationProperty);
			collection.Add(PositionXInPxProperty);
			collection.Add(PositionYInPxProperty);
			collection.Add(WidthInPxProperty);
			collection.Add(HeightInPxProperty);
			collection.Add(VisibleProperty);
			collection.Add(ZIndexProperty);
			collection.Add(RequiresDeserializationExtensionProperty);
			collection.Add(DataStoreLoaderTypeStringExtensionProperty);
			collection.Add(DataRequirementsPropertiesExtensionProperty);
		}
		
		/// <summary>
		/// Gets the DataType instance corresponding to this class.
		/// </summary>
		public override Infragistics.Models.Data.DataType GetDataType ()
		{
			return DataTypeInstance;
		}
		
		/// <summary>
		/// Writes all writable property values for this instance.
		/// </summary>
		protected override void WriteValues (Infragistics.Models.Data.Serialization.IDataPropertyWriter writer)
		{
			writer.WriteDataObject(ParentProperty, _parent);
			writer.WriteBool(BelongsToPageHeaderProperty, _belongsToPageHeader);
			writer.WriteBool(BelongsToPageFooterProperty, _belongsToPageFooter);
			writer.WriteBool(RequiresPostProcessingProperty, _requiresPostProcessing);
			writer.WriteBool(IsSearchableProperty, _isSearchable);
			writer.WriteBool(SplittedItemProperty, _splittedItem);
			writer.WriteBool(ContinuationProperty, _continuation);
			writer.WriteDouble(PositionXInPxProperty, _positionXInPx);
			writer.WriteDouble(PositionYInPxProperty, _positionYInPx);
			writer.WriteDouble(WidthInPxProperty, _widthInPx);
			writer.WriteDouble(HeightInPxProperty, _heightInPx);
			writer.WriteBool(VisibleProperty, _visible);
			writer.WriteInt(ZIndexProperty, _zIndex);
			base.WriteValues(writer);
		}
		
		/// <summary>
		/// Gets the value of the specified property.
		/// </summary>
		protected override object GetValue (Infragistics.Models.Data.DataProperty prop, bool createDefaultInstance)
		{
			switch (prop.Name.Length) {
				case  6: 
					if (prop == ParentProperty) {
						return Parent;
					}
					if (prop == ZIndexProperty) {
						return ZIndex;
					}
					break;
				case  7: 
					if (prop == VisibleProperty) {
						return Visible;
					}
					break;
				case  9: 
					if (prop == WidthInPxProperty) {
						return WidthInPx;
					}
					break;
				case  10: 
					if (prop == HeightInPxProperty) {
						return HeightInPx;
					}
					break;
				case  12: 
					if (prop == IsSearchableProperty) {
						return IsSearchable;
					}
					if (prop == SplittedItemProperty) {
						return SplittedItem;
					}
					if (prop == ContinuationProperty) {
						return Continuation;
					}
					break;
				case  13: 
					if (prop == PositionXInPxProperty) {
						return PositionXInPx;
					}
					if (prop == PositionYInPxProperty) {
						return PositionYInPx;
					}
					break;
				case  19: 
					if (prop == BelongsToPageHeaderProperty) {
						return BelongsToPageHeader;
					}
					if (prop == BelongsToPageFooterProperty) {
						return BelongsToPageFooter;
					}
					break;
				case  22: 
					if (prop == RequiresPostProcessingProperty) {
						return RequiresPostProcessing;
					}
					break;
			}
			return base.GetValue(prop, createDefaultInstance);
		}
		
		/// <summary>
		/// Sets the value of the specified property.
		/// </summary>
		protected override void SetValue (Infragistics.Models.Data.DataProperty prop, object value)
		{
			switch (prop.Name.Length) {
				case  6: 
					if (prop == ParentProperty) {
						Infragistics.Models.Data.DataObjectImpl.ThrowCannotSetParentProperty("Parent");
					}
					if (prop == ZIndexProperty) {
						ZIndex = (System.Int32)value;
						return;
					}
					break;
				case  7: 
					if (prop == VisibleProperty) {
						Visible = (System.Boolean)value;
						return;
					}
					break;
				case  9: 
					if (prop == WidthInPxProperty) {
						WidthInPx = (System.Double)value;
						return;
					}
					break;
				case  10: 
					if (prop == HeightInPxProperty) {
						HeightInPx = (System.Double)value;
						return;
					}
					break;
				case  12: 
					if (prop == IsSearchableProperty) {
						IsSearchable = (System.Boolean)value;
						return;
					}
					if (prop == SplittedItemProperty) {
						SplittedItem = (System.Boolean)value;
						return;
					}
					if (prop == ContinuationProperty) {
						Continuation = (System.Boolean)value;
						return;
					}
					break;
				case  13: 
					if (prop == PositionXInPxProperty) {
						PositionXInPx = (System.Double)value;
						return;
					}
					if (prop == PositionYInPxProperty) {
						PositionYInPx = (System.Double)value;
						return;
					}
					break;
				case  19: 
					if (prop == BelongsToPageHeaderProperty) {
						BelongsToPageHeader = (System.Boolean)value;
						return;
					}
					if (prop == BelongsToPageFooterProperty) {
						BelongsToPageFooter = (System.Boolean)value;
						return;
					}
					break;
				case  22: 
					if (prop == RequiresPostProcessingProperty) {
						RequiresPostProcessing = (System.Boolean)value;
						return;
					}
					break;
			}
			base.SetValue(prop, value);
		}
		
		/// <summary>
		/// Sets the parent object.
		/// </summary>
		protected override void SetParent (Infragistics.Models.Data.DataObject parent, Infragistics.Models.Data.DataProperty property)
		{
			ReportItem p = parent as ReportItem;
			if (p != null) {
				if (_parent == null) {
					var v = _parent;
					if (v != p) {
						Infragistics.Models.Data.DataObjectImpl.SetValue(this, ParentProperty, p, null, ref _parent);
					}
				}
				else {
					Infragistics.Models.Data.DataObjectImpl.ThrowObjectAlreadyHasAParent("Parent");
				}
			}
			base.SetParent(parent, property);
		}
		
		/// <summary>
		/// Clears the parent object.
		/// </summary>
		protected override void UnsetParent (Infragistics.Models.Data.DataObject parent)
		{
			if (parent == _parent) {
				var v = _parent;
				if (v != null) {
					Infragistics.Models.Data.DataObjectImpl.SetValue(this, ParentProperty, (ReportItem)null, null, ref _parent);
				}
			}
			base.UnsetParent(parent);
		}
		
		/// <summary>
		/// Gets the ReportItem instance that this item was generated from.
		/// </summary>
		public ReportItem Parent {
			get {
				return _parent;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether the element belongs to a header section. This value is usually used for post-processing.
		/// </summary>
		public bool BelongsToPageHeader {
			get {
				return _belongsToPageHeader;
			}
			set {
				if (_belongsToPageHeader != value) {
					Infragistics.Models.Data.DataObjectImpl.SetValue(this, BelongsToPageHeaderProperty, value, null, ref _belongsToPageHeader);
				}
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether the element belongs to a footer section. This is usually used for post-processing.
		/// </summary>
		public bool BelongsToPageFooter {
			get {
				return _belongsToPageFooter;
			}
			set {
				if (_belongsToPageFooter != value) {
					Infragistics.Models.Data.DataObjectImpl.SetValue(this, BelongsToPageFooterProperty, value, null, ref _belongsToPageFooter);
				}
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether the element requires post-processing.
		/// </summary>
		public bool RequiresPostProcessing {
			get {
				return _requiresPostProcessing;
			}
			set {
				if (_requiresPostProcessing != value) {
					Infragistics.Models.Data.DataObjectImpl.SetValue(this, RequiresPostProcessingProperty, value, null, ref _requiresPostProcessing);
				}
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether the item indicates the page number.
		/// </summary>
		public bool IsSearchable {
			get {
				return _isSearchable;
			}
			set {
				if (_isSearchable != value) {
					Infragistics.Models.Data.DataObjectImpl.SetValue(this, IsSearchableProperty, value, null, ref _isSearchable);
				}
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether the element represents the split item
		/// which can further be broken into parts if we run out of space for the
		/// element in the page.
		/// </summary>
		public bool SplittedItem {
			get {
				return _splittedItem;
			}
			set {
				if (_splittedItem != value) {
					Infragistics.Models.Data.DataObjectImpl.SetValue(this, SplittedItemProperty, value, null, ref _splittedItem);
				}
			}
		}
		
		/// <summary>
		/// Gets a value indicating if the element is a continuation.
		/// </summary>
		public bool Continuation {
			get {
				return _continuation;
			}
			set {
				if (_continuation != value) {
					Infragistics.Models.Data.DataObjectImpl.SetValue(this, ContinuationProperty, value, null, ref _continuation);
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the horizontal position of the element. Positions are relative to the parent element except for the case of floating images.
		/// </summary>
		public double PositionXInPx {
			get {
				return _positionXInPx;
			}
			set {
				if (_positionXInPx != value) {
					Infragistics.Models.Data.DataObjectImpl.SetValue(this, PositionXInPxProperty, value, null, ref _positionXInPx);
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the vertical position of the element.
		/// </summary>
		public double PositionYInPx {
			get {
				return _positionYInPx;
			}
			set {
				if (_positionYInPx != value) {
					Infragistics.Models.Data.DataObjectImpl.SetValue(this, PositionYInPxProperty, value, null, ref _positionYInPx);
				}
			}
		}
		
		/// <summary>
		/// Gets the width of the element.
		/// </summary>
		public double WidthInPx {
			get {
				return _widthInPx;
			}
			set {
				if (_widthInPx != value) {
					Infragistics.Models.Data.DataObjectImpl.SetValue(this, WidthInPxProperty, value, null, ref _widthInPx);
				}
			}
		}
		
		/// <summary>
		/// Gets the height of the element.
		/// </summary>
		public double HeightInPx {
			get {
				return _heightInPx;
			}
			set {
				if (_heightInPx != value) {
					Infragistics.Models.Data.DataObjectImpl.SetValue(this, HeightInPxProperty, value, null, ref _heightInPx);
				}
			}
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether the element is visible.
		/// </summary>
		public bool Visible {
			get {
				return _visible;
			}
			set {
				if (_visible != value) {
					Infragistics.Models.Data.DataObjectImpl.SetValue(this, VisibleProperty, value, null, ref _visible);
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the Z-Index value for the layout control. This property is usually updated automatically by the layout engine.
		/// </summary>
		public int ZIndex {
			get {
				return _zIndex;
			}
			set {
				if (_zIndex != value) {
					Infragistics.Models.Data.DataObjectImpl.SetValue(this, ZIndexProperty, value, null, ref _zIndex);
				}
			}
		}
		
		/// <summary>
		/// Represents the data type instance corresponding to ReportItem.
		/// </summary>
		public readonly static Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports.Instance", "ReportItem", Infragistics.Models.Data.DataTypeKind.Class, typeof(ReportItem), typeof(Infragistics.Models.Data.DataObject), null, Infragistics.Models.Data.DataObjectImpl.ThrowCreateInstanceNotSupported, LoadTypeMembers, null);
		
		/// <summary>
		/// Represents the 'Parent' property defined by ReportItem.
		/// </summary>
		public readonly static Infragistics.Models.Data.DataProperty ParentProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "Parent", typeof(ReportItem), null, Infragistics.Models.Data.DataPropertyFlags.ReadOnly | Infragistics.Models.Data.DataPropertyFlags.Parent);
		
		/// <summary>
		/// Represents the 'BelongsToPageHeader' property defined by ReportItem.
		/// </summary>
		public readonly static Infragistics.Models.Data.DataProperty BelongsToPageHeaderProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "BelongsToPageHeader", typeof(bool), false);
		
		/// <summary>
		/// Represents the 'BelongsToPageFooter' property defined by ReportItem.
		/// </summary>
		public readonly static Infragistics.Models.Data.DataProperty BelongsToPageFooterProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "BelongsToPageFooter", typeof(bool), false);
		
		/// <summary>
		/// Represents the 'RequiresPostProcessing' property defined by ReportItem.
		/// </summary>
		public readonly static Infragistics.Models.Data.DataProperty RequiresPostProcessingProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "RequiresPostProcessing", typeof(bool), false);
		
		/// <summary>
		/// Represents the 'IsSearchable' property defined by ReportItem.
		/// </summary>
		public readonly static Infragistics.Models.Data.DataProperty IsSearchableProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "IsSearchable", typeof(bool), false);
		
		/// <summary>
		/// Represents the 'SplittedItem' property defined by ReportItem.
		/// </summary>
		public readonly static Infragistics.Models.Data.DataProperty SplittedItemProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "SplittedItem", typeof(bool), false);
		
		/// <summary>
		/// Represents the 'Continuation' property defined by ReportItem.
		/// </summary>
		public readonly static Infragistics.Models.Data.DataProperty ContinuationProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "Continuation", typeof(bool), false);
		
		/// <summary>
		/// Represents the 'PositionXInPx' property defined by ReportItem.
		/// </summary>
		public readonly static Infragistics.Models.Data.DataProperty PositionXInPxProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "PositionXInPx", typeof(double), 0d);
		
		/// <summary>
		/// Represents the 'PositionYInPx' property defined by ReportItem.
		/// </summary>
		public readonly static Infragistics.Models.Data.DataProperty PositionYInPxProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "PositionYInPx", typeof(double), 0d);
		
		/// <summary>
		/// Represents the 'WidthInPx' property defined by ReportItem.
		/// </summary>
		public readonly static Infragistics.Models.Data.DataProperty WidthInPxProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "WidthInPx", typeof(double), 0d);
		
		/// <summary>
		/// Represents the 'HeightInPx' property defined by ReportItem.
		/// </summary>
		public readonly static Infragistics.Models.Data.DataProperty HeightInPxProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "HeightInPx", typeof(double), 0d);
		
		/// <summary>
		/// Represents the 'Visible' property defined by ReportItem.
		/// </summary>
		public readonly static Infragistics.Models.Data.DataProperty VisibleProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "Visible", typeof(bool), false);
		
		/// <summary>
		/// Represents the 'ZIndex' property defined by ReportItem.
		/// </summary>
		public readonly static Infragistics.Models.Data.DataProperty ZIndexProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "ZIndex", typeof(int), 0);
		
		/// <summary>
		/// Represents the 'RequiresDeserialization' property defined by ReportItem.
		/// </summary>
		public readonly static Infragistics.Models.Data.DataProperty RequiresDeserializationExtensionProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "RequiresDeserialization", typeof(bool), false, Infragistics.Models.Data.DataPropertyFlags.Extension);
		
		/// <summary>
		/// Represents the 'DataStoreLoaderTypeString' property defined by ReportItem.
		/// </summary>
		public readonly static Infragistics.Models.Data.DataProperty DataStoreLoaderTypeStringExtensionProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "DataStoreLoaderTypeString", typeof(string), string.Empty, Infragistics.Models.Data.DataPropertyFlags.Extension);
		
		/// <summary>
		/// Represents the 'DataRequirementsProperties' property defined by ReportItem.
		/// </summary>
		public readonly static Infragistics.Models.Data.DataProperty DataRequirementsPropertiesExtensionProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "DataRequirementsProperties", typeof(string), string.Empty, Infragistics.Models.Data.DataPropertyFlags.Extension);
	}
	
	[System.CodeDom.Compiler.GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	class PageBreak : ReportItem
	{
		private Infragistics.Reports.PageBreak _relatedPageBreak;
		
		/// <summary>
		/// Creates a new instance of PageBreak type.
		/// </summary>
		public PageBreak (Infragistics.Reports.PageBreak definition)
		{
			RelatedPageBreak = definition;
		}
		
		/// <summary>
		/// Gets the ReportItem definition instance.
		/// </summary>
		public override Infragistics.Reports.ReportItem RelatedReportItem {
			get {
				return RelatedPageBreak;
			}
		}
		
		/// <summary>
		/// Returns this instance.
		/// </summary>
		public override ReportItem CreateNewEmptyReportItemBasedOn ()
		{
			return this;
		}
		
		/// <summary>
		/// Gets the element bounding rect with the instance coordinates and dimensions, because 
		/// the width and height should be zero for the page break item.
		/// </summary>
		public override System.Windows.Rect InstanceRect {
			get {
				return new System.Windows.Rect(PositionXInPx, PositionYInPx, 1, 1);
			}
		}
		
		/// <summary>
		/// Processes the report item. This is called by the engine after a page has been created.
		/// </summary>
		public override void Process (IPostProcessor visitor)
		{
			
		}
		
		/// <summary>
		/// Creates a new instance of PageBreak type.
		/// </summary>
		public PageBreak ()
		{
			
		}

		private static void LoadTypeMembers (Infragistics.Models.Data.DataType type, Infragistics.Models.Data.DataCollection<Infragistics.Models.Data.DataMember> collection)
		{
			collection.Capacity = 1;
			collection.Add(RelatedPageBreakProperty);
		}
		
		/// <summary>
		/// Gets the DataType instance corresponding to this class.
		/// </summary>
		public override Infragistics.Models.Data.DataType GetDataType ()
		{
			return DataTypeInstance;
		}
		
		/// <summary>
		/// Writes all writable property values for this instance.
		/// </summary>
		protected override void WriteValues (Infragistics.Models.Data.Serialization.IDataPropertyWriter writer)
		{
			writer.WriteDataObject(RelatedPageBreakProperty, _relatedPageBreak);
			base.WriteValues(writer);
		}
		
		/// <summary>
		/// Gets the value of the specified property.
		/// </summary>
		protected override object GetValue (Infragistics.Models.Data.DataProperty prop, bool createDefaultInstance)
		{
			int nameLength = prop.Name.Length;
			if (nameLength == 16 && (object)prop == RelatedPageBreakProperty) {
				return RelatedPageBreak;
			}
			return base.GetValue(prop, createDefaultInstance);
		}
		
		/// <summary>
		/// Sets the value of the specified property.
		/// </summary>
		protected override void SetValue (Infragistics.Models.Data.DataProperty prop, object value)
		{
			int nameLength = prop.Name.Length;
			if (nameLength == 16 && (object)prop == RelatedPageBreakProperty) {
				RelatedPageBreak = (Infragistics.Reports.PageBreak)value;
				return;
			}
			base.SetValue(prop, value);
		}
		
		public Infragistics.Reports.PageBreak RelatedPageBreak {
			get {
				return _relatedPageBreak;
			}
			set {
				if ((object)_relatedPageBreak != (object)value) {
					Infragistics.Models.Data.DataObjectImpl.SetDataObjectValue(this, RelatedPageBreakProperty, value, null, ref _relatedPageBreak);
				}
			}
		}
		
		/// <summary>
		/// Represents the data type instance corresponding to PageBreak.
		/// </summary>
		public readonly static Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports.Instance", "PageBreak", Infragistics.Models.Data.DataTypeKind.Class, typeof(PageBreak), typeof(ReportItem), null, (Infragistics.Models.Data.DataType t) => {
			return new PageBreak();
		}, LoadTypeMembers, null);
		
		/// <summary>
		/// Represents the 'RelatedPageBreak' property defined by PageBreak.
		/// </summary>
		public readonly static Infragistics.Models.Data.DataProperty RelatedPageBreakProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "RelatedPageBreak", typeof(Infragistics.Reports.PageBreak), null);
	}

	public class RequiredByDragon
	{
		public RequiredByDragon ()
		{
			
		}
	}
}
