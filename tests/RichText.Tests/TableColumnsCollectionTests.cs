using Infragistics.Documents.RichText;
using Xunit;

namespace RichText.Tests
{
    public class TableColumnsCollectionTests
    {
        [Fact]
        public void CopyMakesNewColumnsWithTheSameWidths()
        {
            var columns = new TableColumnsCollection();
            columns.Add(new TableColumn { Width = new Extent(100, ExtentUnitType.Points) });
            columns.Add(new TableColumn());

            var copy = (TableColumnsCollection)columns.PropsInfo.CreateNew();
            copy.CopyFrom(columns);

            Assert.Equal(2, copy.Count);
            Assert.NotSame(columns[0], copy[0]);
            Assert.Equal(100, copy[0].Width.Value.Points);
            Assert.Null(copy[1].Width);
            Assert.NotNull(columns.CreateResolver());
        }
    }
}
