using System.Collections.Generic;
using System.Linq;
using Hierchical;
using Hierchical.Model;
using Xunit;

namespace Hierchical.Tests
{
    public class MainWindowViewModelTests
    {
        private static IEnumerable<Employee> All(IEnumerable<Employee> employees)
        {
            return employees.SelectMany(e => new[] { e }.Concat(All(e.Subordinates)));
        }

        [Fact]
        public void AddEmployeeAddsASubordinateWithANewId()
        {
            var vm = new MainWindowViewModel();
            var jane = All(vm.Employees).Single(e => e.Name == "Jane");
            vm.SelectedEmployee = jane;

            vm.AddEmployeeCommand.Execute(null);

            var added = jane.Subordinates.Last();
            Assert.Equal("Name", added.Name);
            var ids = All(vm.Employees).Select(e => e.Id).ToList();
            Assert.Equal(ids.Count, ids.Distinct().Count());
        }

        [Fact]
        public void AddEmployeeNeedsASelectedEmployee()
        {
            var vm = new MainWindowViewModel();

            Assert.False(vm.AddEmployeeCommand.CanExecute(null));
            vm.SelectedEmployee = vm.Employees[0];
            Assert.True(vm.AddEmployeeCommand.CanExecute(null));
        }
    }
}
