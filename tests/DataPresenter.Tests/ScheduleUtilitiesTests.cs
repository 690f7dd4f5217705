using System;
using System.Collections.Generic;
using System.Reflection;
using Xunit;

namespace DataPresenter.Tests
{
    public class ScheduleUtilitiesTests
    {
        // ScheduleUtilities is internal and is reached by reflection: Mono cannot read the DataPresenter assembly's friend list,
        // whose ThemeInfo attribute comes from PresentationFramework, which Mono lacks.
        private static object Call(string name, Type[] typeArguments, params object[] arguments)
        {
            Type type = Assembly.Load("Infragistics.Windows.DataPresenter").GetType("Infragistics.Windows.DataPresenter.ScheduleUtilities");
            MethodInfo method = type.GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic).MakeGenericMethod(typeArguments);
            return method.Invoke(null, arguments);
        }

        // A null value leaves the map as it is (null stays null); the map is created when the first value is added.
        [Fact]
        public void AddEntryHelperCreatesTheMapOnlyForAValue()
        {
            Type[] stringPair = { typeof(string), typeof(string) };
            var map = (Dictionary<string, string>)Call("AddEntryHelper", stringPair, null, "a", null);
            Assert.Null(map);

            map = (Dictionary<string, string>)Call("AddEntryHelper", stringPair, map, "a", "1");
            map = (Dictionary<string, string>)Call("AddEntryHelper", stringPair, map, "a", "2");

            Assert.Equal("2", map["a"]);
            Assert.Single(map);
        }

        // The non-null arguments are kept in their order.
        [Fact]
        public void GetNonNullValuesKeepsOrder()
        {
            Type[] stringType = { typeof(string) };
            Assert.Equal(new[] { "x", "y" }, (string[])Call("GetNonNullValues", stringType, (object)new[] { "x", null, "y", null }));
            Assert.Empty((string[])Call("GetNonNullValues", stringType, (object)new string[0]));
        }
    }
}
