using System;
using System.Linq;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Clone;
using Infragistics.Models.Data.Visitors;
using Xunit;

namespace ModelsData.Tests
{
	public class DocumentTests
	{
		[Fact]
		public void DocumentFindsObjectsByIdAndTheirAncestors()
		{
			var root = SerializationTests.Sample();
			var friend = root.Friends[1];
			var document = new DataDocument(root, true);

			Assert.Same(friend, document.GetByUuid(DataId.GetUuid(friend)));
			Assert.Equal(new[] { root }, document.GetAncestors<Person>(friend).ToArray());
			Assert.Same(root, document.GetParent<Person>(root.Partner));
		}

		[Fact]
		public void DocumentFindsObjectsByIdAfterItsLastListenerLeft()
		{
			var root = SerializationTests.Sample();
			var friend = root.Friends[1];
			var document = new DataDocument(root, true);
			document.GetByUuid(DataId.GetUuid(friend));
			EventHandler<DataObjectAttachedEventArgs> listener = (s, e) => { };
			document.DataObjectAttached += listener;
			document.DataObjectAttached -= listener;

			Assert.Same(friend, document.GetByUuid(DataId.GetUuid(friend)));
		}

		[Fact]
		public void DocumentFollowsAddedAndRemovedObjects()
		{
			var root = SerializationTests.Sample();
			var document = new DataDocument(root);
			Person attached = null;
			document.DataObjectAttached += (s, e) => attached = e.Object as Person;
			var newcomer = new Person { Name = "Fay" };

			root.Friends.Add(newcomer);
			Assert.True(document.Contains(newcomer));
			Assert.Same(newcomer, attached);

			root.Friends.Remove(newcomer);
			Assert.False(document.Contains(newcomer));
		}

		[Fact]
		public void ObjectWithAnotherParentStaysInTheDocument()
		{
			var root = SerializationTests.Sample();
			var document = new DataDocument(root);
			document.DataObjectAttached += (s, e) => { };
			var shared = new Person();
			root.Friends[0].Partner = shared;
			root.Friends[1].Partner = shared;

			root.Friends[0].Partner = null;

			Assert.True(document.Contains(shared));
		}

		[Fact]
		public void ResetExtensionValueDoesNotComeBack()
		{
			// Of five properties at least two share a home slot in the four-slot value table.
			var properties = new DataProperty[5];
			for (int i = 0; i < properties.Length; i++)
				properties[i] = DataProperty.Create(Person.DataTypeInstance, "Extra" + i, typeof(int), 0, DataPropertyFlags.Extension);

			foreach (var first in properties)
				foreach (var second in properties.Where(p => p != first))
				{
					var person = new Person();
					first.SetValue(person, 1);
					second.SetValue(person, 1);
					first.Reset(person);
					second.SetValue(person, 2);
					second.Reset(person);

					Assert.Equal(0, second.GetValue(person));
				}
		}

		[Fact]
		public void CloneIsDeepAndEqual()
		{
			var root = SerializationTests.Sample();

			var clone = root.Clone();

			Assert.NotSame(root.Friends[0], clone.Friends[0]);
			Assert.True(new EqualsVisitor().AreEqual(root, clone));
			clone.Partner.Age = 8;
			Assert.False(new EqualsVisitor().AreEqual(root, clone));
		}

		[Fact]
		public void BreadthFirstVisitReachesEachObjectOnceAfterEntriesAreReused()
		{
			var root = new Person { Name = "A", Partner = new Person { Name = "B", Partner = new Person { Name = "C", Partner = new Person { Name = "D" } } } };
			Assert.Empty(root.Friends);
			var visited = new System.Collections.Generic.List<DataObject>();

			DataVisitor.BreadthFirstVisit(root, o => { visited.Add(o); return VisitorAction.Continue; });

			Assert.Equal(new[] { "A", "B", "C", "D" }, visited.OfType<Person>().Select(p => p.Name));
			Assert.Equal(5, visited.Count);
		}

		[Fact]
		public void BreadthFirstVisitSkipsTheItemsOfASkippedCollection()
		{
			var root = SerializationTests.Sample();
			var visited = new System.Collections.Generic.List<DataObject>();

			DataVisitor.BreadthFirstVisit(root, o => { visited.Add(o); return o is IDataCollection ? VisitorAction.Skip : VisitorAction.Continue; });

			Assert.Equal(new[] { "Ann", "Bob" }, visited.OfType<Person>().Select(p => p.Name));
		}

		[Fact]
		public void BreadthFirstVisitReachesTheItemsOfANestedCollection()
		{
			var outer = new DataCollection<DataObject> { new Person { Name = "Bob" }, new DataCollection<Person> { new Person { Name = "Cid" } } };
			var visited = new System.Collections.Generic.List<DataObject>();

			DataVisitor.BreadthFirstVisit(outer, o => { visited.Add(o); return VisitorAction.Continue; });

			Assert.Equal(new[] { "Bob", "Cid" }, visited.OfType<Person>().Select(p => p.Name));
			Assert.Equal(4, visited.Count);
		}

		[Fact]
		public void CloneKeepsUuidOnlyWhenAsked()
		{
			var root = SerializationTests.Sample();
			var id = DataId.GenerateUuid(root);

			Assert.Equal(Guid.Empty, DataId.GetUuid(root.Clone()));
			Assert.Equal(id, DataId.GetUuid(root.Clone(true)));
			Assert.Null(root.Clone(true, Person.PartnerProperty).Partner);
		}
	}
}
