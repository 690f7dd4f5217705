using System.Collections.Generic;
using System.Linq;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Serialization;

namespace Infragistics.Reports
{
	/// <summary>
	/// Represents an element in a report model.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal abstract class ModelItem : DataObject
	{
		private readonly IEnumerable<string> _possibleProperties = new[] { "Left", "Top", "Width", "Height" };

		public static readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "ModelItem", DataTypeKind.Regular, typeof(ModelItem), typeof(DataObject), null, DataObjectImpl.ThrowCreateInstanceNotSupported, LoadTypeMembers, null);

		public static readonly DataProperty ChildrenProperty = DataProperty.Create(DataTypeInstance, "Children", typeof(DataCollection<ModelItem>), null, DataPropertyFlags.None);

		public static readonly DataProperty ParentProperty = DataProperty.Create(DataTypeInstance, "Parent", typeof(ModelItem), null, DataPropertyFlags.ReadonlyProperty | DataPropertyFlags.ParentProperty);

		private DataCollection<ModelItem> _children;
		private ModelItem _parent;

		static ModelItem()
		{
			DataObjectImpl.SetMetadataCapacity(DataTypeInstance, 1);
			var serializationMetadata = new SerializationMetadata();
			serializationMetadata.Content = "Children";
			DataObjectImpl.AddMetadata(DataTypeInstance, serializationMetadata);
		}

		public ModelItem()
		{
		}

		private void OnParentPropertyChanged(ModelItem oldValue, ModelItem newValue)
		{
			if (newValue != null)
            {
                newValue.PropertyChanged += OnPropertyChanged;
            }
			if (oldValue != null)
            {
                oldValue.PropertyChanged -= OnPropertyChanged;
            }
		}

		private void OnPropertyChanged(object sender, DataPropertyChangedEventArgs e)
		{
			if (_possibleProperties.Contains(e.Property.Name)) {
				
				Raise(DataObject.PropertyChangedEvent,
					new DataPropertyChangedEventArgs(e.Property, e.OldValue, e.NewValue));
			}
		}

		private static void LoadTypeMembers( DataType type, DataCollection<DataMember> collection )
		{
			collection.Capacity = 2;
			collection.Add( ChildrenProperty );
			collection.Add( ParentProperty );
		}

		public override DataType GetDataType()
		{
			return DataTypeInstance;
		}

		protected override void WriteValues( IDataPropertyWriter writer )
		{
			if ((object)_children != null)
				writer.WriteDataObject( ChildrenProperty, _children );
			writer.WriteDataObject( ParentProperty, _parent );
			base.WriteValues( writer );
		}

		protected override object GetValue( DataProperty prop, bool createDefaultInstance )
		{
			switch( prop.Name.Length )
			{
				case 6:
					if( prop == ParentProperty )
						return Parent;
					break;
				case 8:
					if( prop == ChildrenProperty )
						return Children;
					break;
			}
			return base.GetValue(prop, createDefaultInstance);
		}

		protected override void SetValue( DataProperty prop, object value )
		{
			switch( prop.Name.Length )
			{
				case 6:
					if( prop == ParentProperty )
						DataObjectImpl.ThrowCannotSetParentProperty( "Parent" );
					break;
				case 8:
					if( prop == ChildrenProperty )
						DataObjectImpl.ThrowCannotSetCollectionProperty( "Children" );
					break;
			}
			base.SetValue(prop, value);
		}

		protected override void SetParent( DataObject parent, DataProperty property )
		{
			var modelParent = parent as ModelItem;
			if (modelParent != null)
			{
				if (_parent == null)
				{
					DataObjectImpl.SetValue(this, ParentProperty, modelParent, OnParentPropertyChanged, ref _parent);
				}
				else
				{
					DataObjectImpl.ThrowObjectAlreadyHasAParent("Parent");
				}
			}
			base.SetParent( parent, property );
		}

		protected override void UnsetParent( DataObject parent )
		{
			if ((object)parent == (object)_parent && _parent != null)
			{
				DataObjectImpl.SetValue<ModelItem>(this, ParentProperty, null, OnParentPropertyChanged, ref _parent);
			}
			base.UnsetParent( parent );
		}

		public DataCollection<ModelItem> Children
		{
			get
			{
				if (_children == null)
				{
					_children = new DataCollection<ModelItem>(this, ChildrenProperty);
					DataObjectImpl.NotifyCollectionCreated(this, ChildrenProperty, _children);
				}
				return _children;
			}
		}

		public ModelItem Parent
		{
			get
			{
				return _parent;
			}
		}
	}
}
