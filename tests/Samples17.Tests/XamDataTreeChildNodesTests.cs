using System.Linq;
using XamDataTreeChildNodes;
using Xunit;

namespace Samples17.Tests
{
    public class XamDataTreeChildNodesTests
    {
        [Fact]
        public void DataGridVMGivesTwoPeopleSharingTheirDepartments()
        {
            DataGridVM vm = new DataGridVM();

            Assert.Equal(new[] { "Tom", "Samantha" }, vm.ListOfPersons.Select(p => p.PersonName));
            Assert.Equal(new[] { "1", "2" }, vm.ListOfPersons[0].Departments.Select(d => d.DepId));
            Assert.Equal(new[] { "1", "2", "3" }, vm.ListOfPersons[1].Departments.Select(d => d.DepId));
            Assert.Same(vm.ListOfPersons[0].Departments[0], vm.ListOfPersons[1].Departments[0]);
        }
    }
}
