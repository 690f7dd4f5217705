using System.Collections.Generic;
using Infragistics.Windows.DataPresenter;
using Xunit;

namespace DataPresenter.Tests
{
    public class ScheduleUtilitiesTests
    {
        // A null value leaves the map as it is (null stays null); the map is created when the first value is added.
        [Fact]
        public void AddEntryHelperCreatesTheMapOnlyForAValue()
        {
            Dictionary<string, string> map = ScheduleUtilities.AddEntryHelper<string, string>(null, "a", null);
            Assert.Null(map);

            map = ScheduleUtilities.AddEntryHelper(map, "a", "1");
            map = ScheduleUtilities.AddEntryHelper(map, "a", "2");

            Assert.Equal("2", map["a"]);
            Assert.Single(map);
        }

        // The non-null arguments are kept in their order.
        [Fact]
        public void GetNonNullValuesKeepsOrder()
        {
            Assert.Equal(new[] { "x", "y" }, ScheduleUtilities.GetNonNullValues("x", null, "y", null));
            Assert.Empty(ScheduleUtilities.GetNonNullValues<string>());
        }
    }
}
