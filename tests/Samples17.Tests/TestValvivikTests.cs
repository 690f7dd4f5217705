using System.Linq;
using TestValvivikProject;
using Xunit;

namespace Samples17.Tests
{
    public class TestValvivikTests
    {
        [Fact]
        public void MainViewModelBuildsOneHundredNumberedActiveCalls()
        {
            MainViewModel vm = new MainViewModel();

            Assert.Equal(100, vm.Calls.Count);
            Assert.Empty(vm.CallDetails);
            var first = vm.Calls[0].Fields;
            Assert.Equal(new[] { "ActiveCall", "BookMark", "Date", "Time", "Interviewer", "Household", "Topic", "Name", "Phone", "Email", "State", "Project" },
                first.Select(f => f.Name));
            Assert.All(vm.Calls, c => Assert.True(bool.Parse(c.Fields.Single(f => f.Name == "ActiveCall").Value)));
            Assert.All(vm.Calls, c => Assert.False(bool.Parse(c.Fields.Single(f => f.Name == "BookMark").Value)));
            Assert.Equal("Jane Doe99", vm.Calls[99].Fields.Single(f => f.Name == "Interviewer").Value);
            Assert.Equal(FieldType.Enum, first.Single(f => f.Name == "State").Type);
        }
    }
}
