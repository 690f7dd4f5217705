using System.Collections.Generic;
using System.Linq;
using Infragiestics_DragDropControls;
using Xunit;

namespace Samples17.Tests
{
    public class DragDropControlsTests
    {
        [Fact]
        public void LoadNewDataSwapsInTheNewFiguresAndNotifiesTheViews()
        {
            LandingPageViewModel vm = new LandingPageViewModel();
            List<string> changed = new List<string>();
            vm.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            var returned = vm.LoadNewData();

            Assert.Same(vm.ModelList, returned);
            Assert.Equal(new[] { "ModelList" }, changed);
            Assert.Equal(new[] { "Test1", "Test2", "Test3", "Test4" }, vm.ModelList.Select(m => m.TestName));
            Assert.Equal(new[] { 20, 50, 40, 90 }, vm.ModelList.Select(m => m.TotalCount.Single().PassedCount));
            Assert.Equal(new[] { 80, 40, 40, 2 }, vm.ModelList.Select(m => m.TotalCount.Single().FailedCount));
        }
    }
}
