using System.Data;
using System.Linq;
using WpfApplication1;
using Xunit;

namespace Samples.Tests
{
    public class WpfApplication1Tests
    {
        [Fact]
        public void GridItemsHoldFifteenRowsOfFiveFourCharacterColumns()
        {
            MainWindowViewModel vm = new MainWindowViewModel();

            DataTable table = vm.GridItems.Table;
            Assert.Equal(new[] { "Column 0", "Column 1", "Column 2", "Column 3", "Column 4" },
                table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(15, vm.GridItems.Count);
            Assert.All(table.Rows.Cast<DataRow>().SelectMany(r => r.ItemArray), v => Assert.Equal(4, ((string)v).Length));
        }
    }
}
