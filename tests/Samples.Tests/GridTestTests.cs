using System.Linq;
using GridTest;
using Xunit;

namespace Samples.Tests
{
    public class GridTestTests
    {
        [Fact]
        public void FillChildrenAppendsFourNumberedChildrenAndClearEmptiesThem()
        {
            DerivedClass record = new DerivedClass(7, true);
            Assert.Equal(new[] { "Property 1 801", "Property 1 802", "Property 1 803", "Property 1 804" },
                record.SubCollection.Select(c => c.Property1));
            var children = record.SubCollection;

            record.FillChildren();
            Assert.Same(children, record.SubCollection);
            Assert.Equal(8, record.SubCollection.Count);

            record.ClearChildren();
            Assert.Empty(record.SubCollection);
            Assert.Null(new DerivedClass(1, false).SubCollection);
        }
    }
}
