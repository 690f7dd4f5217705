using System;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Serialization;

[assembly: DataXmlnsDefinition("urn:tests:models", "ModelsData.Tests")]

namespace ModelsData.Tests
{
	// A model class written the way the generated model classes of the code base are.
	public class Person : DataObject
	{
		public static readonly DataType DataTypeInstance = new DataType("ModelsData.Tests", "Person", DataTypeKind.CompositeType,
			typeof(Person), typeof(DataObject), null, t => new Person(), LoadTypeMembers, null);

		public static readonly DataProperty NameProperty = DataProperty.Create(DataTypeInstance, "Name", typeof(string), null, DataPropertyFlags.None);
		public static readonly DataProperty AgeProperty = DataProperty.Create(DataTypeInstance, "Age", typeof(int), 0, DataPropertyFlags.None);
		public static readonly DataProperty PartnerProperty = DataProperty.Create(DataTypeInstance, "Partner", typeof(Person), null, DataPropertyFlags.None);
		public static readonly DataProperty FriendsProperty = DataProperty.Create(DataTypeInstance, "Friends", typeof(DataCollection<Person>), null, DataPropertyFlags.None);
		public static readonly DataProperty TagsProperty = DataProperty.Create(DataTypeInstance, "Tags", typeof(DataCollection<string>), null, DataPropertyFlags.Extension);

		private string _name;
		private int _age;
		private Person _partner;
		private DataCollection<Person> _friends;

		public string Name
		{
			get { return _name; }
			set { if (_name != value) DataObjectImpl.SetValue(this, NameProperty, value, null, ref _name); }
		}

		public int Age
		{
			get { return _age; }
			set { if (_age != value) DataObjectImpl.SetValue(this, AgeProperty, value, null, ref _age); }
		}

		public Person Partner
		{
			get { return _partner; }
			set { if (!ReferenceEquals(_partner, value)) DataObjectImpl.SetDataObjectValue(this, PartnerProperty, value, null, ref _partner); }
		}

		public DataCollection<Person> Friends
		{
			get
			{
				if (_friends == null)
				{
					_friends = new DataCollection<Person>(this, FriendsProperty);
					DataObjectImpl.NotifyCollectionCreated(this, FriendsProperty, _friends);
				}
				return _friends;
			}
		}

		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Add(NameProperty);
			collection.Add(AgeProperty);
			collection.Add(PartnerProperty);
			collection.Add(FriendsProperty);
			collection.Add(TagsProperty);
		}

		public override DataType GetDataType() { return DataTypeInstance; }

		protected override void WriteValues(IDataPropertyWriter writer)
		{
			writer.WriteString(NameProperty, _name);
			writer.WriteInt(AgeProperty, _age);
			writer.WriteDataObject(PartnerProperty, _partner);
			if (_friends != null)
				writer.WriteDataObject(FriendsProperty, _friends);
			base.WriteValues(writer);
		}

		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			if (prop == NameProperty) return Name;
			if (prop == AgeProperty) return Age;
			if (prop == PartnerProperty) return Partner;
			if (prop == FriendsProperty) return Friends;
			return base.GetValue(prop, createDefaultInstance);
		}

		protected override void SetValue(DataProperty prop, object value)
		{
			if (prop == NameProperty) { Name = (string)value; return; }
			if (prop == AgeProperty) { Age = (int)value; return; }
			if (prop == PartnerProperty) { Partner = (Person)value; return; }
			if (prop == FriendsProperty) { DataObjectImpl.ThrowCannotSetCollectionProperty("Friends"); }
			base.SetValue(prop, value);
		}
	}
}
