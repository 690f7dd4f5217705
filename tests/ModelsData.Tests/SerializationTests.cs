using System;
using System.Linq;
using System.Xml.Linq;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Serialization;
using Infragistics.Models.Data.Serialization.Migration;
using Xunit;

namespace ModelsData.Tests
{
	public class SerializationTests
	{
		internal static Person Sample()
		{
			var root = new Person { Name = "Ann", Age = 40 };
			root.Partner = new Person { Name = "Bob", Age = 41 };
			root.Friends.Add(new Person { Name = "Cid" });
			root.Friends.Add(new Person { Name = "Dee", Age = 7 });
			return root;
		}

		[Fact]
		public void TypeCatalogMapsClrTypeDataTypeAndXmlNamespace()
		{
			var assemblyName = typeof(Person).Assembly.GetName().Name;

			Assert.Same(Person.DataTypeInstance, DataTypeCatalog.GetDataType(typeof(Person)));
			Assert.Same(Person.DataTypeInstance, DataTypeCatalog.GetDataType("urn:tests:models", "Person", null));
			Assert.Equal("urn:tests:models", DataTypeCatalog.GetXmlNamespace(assemblyName, "ModelsData.Tests"));
			Assert.Same(DataBuiltInTypes.Int, DataTypeCatalog.GetDataType(typeof(int)));
			Assert.Same(Person.AgeProperty, Person.DataTypeInstance.GetProperty("Age"));
		}

		[Fact]
		public void ModelWrittenToXmlReadsBackEqual()
		{
			var root = Sample();

			string xml = new DataDocument(root).ToXml();
			var read = DataXmlReader.LoadFromString<Person>(xml);

			Assert.Equal("Ann", read.Name);
			Assert.Equal(41, read.Partner.Age);
			Assert.Equal(new[] { "Cid", "Dee" }, read.Friends.Select(f => f.Name));
			Assert.Equal(7, read.Friends[1].Age);
		}

		[Fact]
		public void DateTimeKeepsMillisecondsAndReadsTheOldForm()
		{
			var stamp = new DateTime(2020, 3, 4, 5, 6, 7, 89);

			string text = DataBuiltInTypes.DateTime.ConvertObjectToString(stamp);

			Assert.Equal(stamp, DataBuiltInTypes.DateTime.ConvertObjectFromString(text));
			Assert.Equal("03/04/2020 05:06:07", DataBuiltInTypes.DateTime.ConvertObjectToString(new DateTime(2020, 3, 4, 5, 6, 7)));
			Assert.Equal(new DateTime(2020, 3, 4, 5, 6, 7), DataBuiltInTypes.DateTime.ConvertObjectFromString("03/04/2020 05:06:07"));
		}

		[Fact]
		public void SeveralObjectsAreReadFromOneString()
		{
			var read = DataXmlReader.LoadObjectsFromString<Person>("<Person xmlns='urn:tests:models' Name='Ann' /><Person xmlns='urn:tests:models' Name='Bob' />");

			Assert.Equal(new[] { "Ann", "Bob" }, read.Select(p => p.Name));
		}

		[Fact]
		public void UuidsAreWrittenAndReadBack()
		{
			var root = Sample();
			var id = DataId.GenerateUuid(root.Friends[1]);

			var read = DataXmlReader.LoadFromString<Person>(new DataDocument(root).ToXml());

			Assert.Equal(id, DataId.GetUuid(read.Friends[1]));
			Assert.Equal(Guid.Empty, DataId.GetUuid(read.Friends[0]));
		}

		[Fact]
		public void ContextGivesThePrefixOfANamespaceDeclaredOnTheRoot()
		{
			var readerType = typeof(DataXmlReader).GetNestedType("Reader", System.Reflection.BindingFlags.NonPublic);
			var input = new System.IO.StringReader("<m:Person xmlns:m='urn:tests:models' Name='Ann' />");

			var context = (IDataSerializationContext)Activator.CreateInstance(readerType, input, new DataXmlReaderSettings(), false);

			Assert.Equal("m", context.GetPrefix(Person.DataTypeInstance));
		}

		[Fact]
		public void UpdateResetsPropertiesMissingFromTheXml()
		{
			var person = new Person { Name = "Old", Age = 5 };

			DataXmlReader.UpdateFromString(person, "<Person xmlns='urn:tests:models' Name='New' />");

			Assert.Equal("New", person.Name);
			Assert.Equal(0, person.Age);
		}

		[Fact]
		public void CollectionAttributeKeepsAnEscapedCommaInsideItsItem()
		{
			var person = new Person();
			Person.TagsProperty.SetValue(person, new DataCollection<string>());

			DataXmlReader.UpdateFromString(person, @"<Person xmlns='urn:tests:models' Tags='a\,b,c' />");

			Assert.Equal(new[] { "a,b", "c" }, (DataCollection<string>)Person.TagsProperty.GetValue(person));
		}

		[Fact]
		public void ValueEndingInABraceWithoutAnOpeningOneIsNoBinding()
		{
			var settings = new DataXmlReaderSettings { BindingsSerializer = new FailingBindings() };

			var read = DataXmlReader.LoadFromString<Person>("<Person xmlns='urn:tests:models' Name='AB}' />", settings);

			Assert.Equal("AB}", read.Name);
		}

		private class FailingBindings : IDataBindingsSerializer
		{
			public void BeginRead() { }
			public void EndRead() { }
			public void Read(DataObject obj, DataProperty property, string bindings) { throw new InvalidOperationException(bindings); }
		}

		[Fact]
		public void OldModelIsMigratedWhileReading()
		{
			var manager = new DataMigrationManager();
			manager.Register("People", "1", DataMigrationManager.LastVersion, (doc, services) =>
			{
				var old = doc.Root;
				old.Name = services.DefaultNamespace + "Person";
				old.SetAttributeValue("Name", (string)old.Attribute("FullName"));
				old.Attribute("FullName").Remove();
			});
			const string oldXml = "<?Infragistics.Models version=\"1\" name=\"People\"?><OldPerson xmlns='urn:tests:models' FullName='Eve' />";

			var read = DataXmlReader.LoadFromString<Person>(oldXml, new DataXmlReaderSettings { MigrationManager = manager });

			Assert.Equal("Eve", read.Name);
		}

		[Fact]
		public void OldModelIsMigratedThroughEveryStep()
		{
			var manager = new DataMigrationManager();
			manager.Register("People", "1", "2", (doc, services) => doc.Root.Name = services.DefaultNamespace + "Person");
			manager.Register("People", "2", "3", (doc, services) => doc.Root.SetAttributeValue("Name", "Eve"));
			const string oldXml = "<?Infragistics.Models version=\"1\" name=\"People\"?><OldPerson xmlns='urn:tests:models' />";

			var read = DataXmlReader.LoadFromString<Person>(oldXml, new DataXmlReaderSettings { MigrationManager = manager });

			Assert.Equal("Eve", read.Name);
		}

		[Fact]
		public void MigrationWithoutPathFails()
		{
			var manager = new DataMigrationManager();
			const string oldXml = "<?Infragistics.Models version=\"1\" name=\"People\"?><OldPerson xmlns='urn:tests:models' />";

			var error = Assert.Throws<MigrationException>(() => DataXmlReader.LoadFromString<Person>(oldXml, new DataXmlReaderSettings { MigrationManager = manager }));

			Assert.Equal(MigrationError.NoAvailableMigrationPath, error.Error);
		}
	}
}
