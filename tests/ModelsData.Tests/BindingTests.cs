using System;
using System.Collections;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Bindings;
using Xunit;

namespace ModelsData.Tests
{
	public class BindingTests
	{
		private static string GetName(Person p, Infragistics.Models.Data.Bindings.Evaluation.DataEvaluation e)
		{
			e.RegisterDependency(p, Person.NameProperty);
			return p.Name;
		}

		private static void SetName(Person p, Infragistics.Models.Data.Bindings.Evaluation.DataEvaluation e, string value)
		{
			p.Name = value;
		}

		private static void SetBoundName(Person p, Infragistics.Models.Data.Bindings.Evaluation.DataEvaluation e, string value)
		{
			p.Name = value;
			e.RegisterBoundProperty(p, Person.NameProperty);
		}

		[Fact]
		public void SourceToTargetFollowsTheSource()
		{
			var source = new Person { Name = "a" };
			var target = new Person();

			new DataBindingContext(null).Bind(source, target, DataBindingDefinition.SourceToTarget<Person, Person, string, string>(GetName, SetName, null, null));
			Assert.Equal("a", target.Name);
			source.Name = "b";

			Assert.Equal("b", target.Name);
		}

		[Fact]
		public void OneTimeCopiesOnlyOnce()
		{
			var source = new Person { Name = "a" };
			var target = new Person();

			new DataBindingContext(null).Bind(source, target, DataBindingDefinition.OneTime<Person, Person, string, string>(GetName, SetName, null, null));
			source.Name = "b";

			Assert.Equal("a", target.Name);
		}

		[Fact]
		public void TwoWayFollowsBothSides()
		{
			var source = new Person { Name = "a" };
			var target = new Person();

			new DataBindingContext(null).Bind(source, target, DataBindingDefinition.TwoWay<Person, Person, string, string>(GetName, GetName, SetBoundName, SetBoundName, null, null));
			target.Name = "t";
			Assert.Equal("t", source.Name);
			source.Name = "s";

			Assert.Equal("s", target.Name);
		}

		[Fact]
		public void UnbindStopsUpdates()
		{
			var source = new Person { Name = "a" };
			var target = new Person();

			var binding = new DataBindingContext(null).Bind(source, target, DataBindingDefinition.SourceToTarget<Person, Person, string, string>(GetName, SetName, null, null));
			binding.Unbind();
			source.Name = "b";

			Assert.Equal("a", target.Name);
		}

		private class NameConverter : DataConverter<Person, string>
		{
			public override string Convert(Person value, IConvertContext context) { return value.Name; }
			public override Person ConvertBack(string value, IConvertContext context) { return new Person { Name = value }; }
		}

		[Fact]
		public void SourceItemsMirrorsTheCollection()
		{
			var source = SerializationTests.Sample();
			var target = new ArrayList();

			new DataBindingContext(null).Bind(source, target, DataBindingDefinition.SourceItems<Person, ArrayList>((s, e) => s.Friends, (t, e) => t, new NameConverter(), null));
			Assert.Equal(new object[] { "Cid", "Dee" }, target.ToArray());
			source.Friends.Insert(1, new Person { Name = "Ida" });
			source.Friends.RemoveAt(0);

			Assert.Equal(new object[] { "Ida", "Dee" }, target.ToArray());
		}

		[Fact]
		public void FilteredSourceItemsKeepTheSourceOrder()
		{
			var source = SerializationTests.Sample();
			source.Friends.Add(new Person { Name = "Eve" });
			var target = new ArrayList();

			new DataBindingContext(null).Bind(source, target, DataBindingDefinition.SourceItems<Person, ArrayList, Person>((s, e) => s.Friends, (t, e) => t,
				(Func<Person, Person, int>)null, (p, e) => p.Name != "Cid", new NameConverter(), null));

			Assert.Equal(new object[] { "Dee", "Eve" }, target.ToArray());
		}

		private class Button
		{
			public event EventHandler Clicked;
			public void Click() { if (Clicked != null) Clicked(this, EventArgs.Empty); }
		}

		private static readonly DataEvent BirthdayEvent = DataEvent.Create<EventArgs>(Person.DataTypeInstance, "Birthday");
		private static readonly DataAction BirthdayAction = new DataAction(Person.DataTypeInstance, "Birthday", BirthdayEvent, (o, args) => ((Person)o).Age++);

		[Fact]
		public void SourceActionRunsOnceTheSourceEventHasAHandler()
		{
			var source = new Person();
			var button = new Button();
			EventHandler handler = null;
			new DataBindingContext(null).Bind(source, button, DataBindingDefinition.SourceAction<Button>(BirthdayAction,
				(b, invoker) => b.Clicked += handler = (s, e) => invoker.Invoke(), (b, invoker) => b.Clicked -= handler));

			button.Click();
			Assert.Equal(0, source.Age);
			BirthdayEvent.Subscribe(source, (s, e) => { });
			button.Click();

			Assert.Equal(1, source.Age);
		}

		[Fact]
		public void UnsubscribingFromOneEventKeepsTheHandlerOnTheOther()
		{
			var person = new Person();
			var otherEvent = DataEvent.Create<EventArgs>(Person.DataTypeInstance, "Moved");
			Action<object, object> handler = (s, e) => { };
			BirthdayEvent.Subscribe(person, handler);
			otherEvent.Subscribe(person, handler);

			BirthdayEvent.Unsubscribe(person, handler);

			Assert.False(BirthdayEvent.HasHandler(person));
			Assert.True(otherEvent.HasHandler(person));
		}
	}
}
