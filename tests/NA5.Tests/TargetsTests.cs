using System.Xml;
using SYSALIN;
using SYSALIN.NA5.UI;
using SYSALIN.Toolkit;
using Xunit;

namespace NA5.Tests
{
    public class TargetsTests
    {
        [Fact]
        public void AnEditedRangeMayBeAddedOnlyWhenValidAndFreeOfTheIncludes()
        {
            var ranges = new XmlDocument().AddChildNode("ip_ranges");
            ranges.InnerXml = "<ip_range><value>10.0.0.0/24</value><use>include</use></ip_range><ip_range><value>10.0.0.7</value><use>exclude</use></ip_range>";
            var target = new TargetVM(ranges, true);
            Assert.Equal(IPRangeType.CIDR, target.Includes[0].Type);
            Assert.Equal(256, target.Includes[0].Count);

            target.Edited = new IPRangeVM(IPRangeType.FromTo);
            target.Edited.Data = "10.0.0.200-10.0.1.5";
            Assert.True(target.Edited.IsOverlay);
            Assert.False(target.Edited.CanInclude);

            target.Edited.Data = "10.0.1.1-10.0.1.5";
            Assert.True(target.Edited.CanInclude);

            target.Edited.Data = "10.0.1.300";
            Assert.False(target.Edited.CanInclude);
        }

        [Fact]
        public void AnExcludeInsideAnIncludeMayBeChanged()
        {
            var ranges = new XmlDocument().AddChildNode("ip_ranges");
            ranges.InnerXml = "<ip_range><value>10.0.0.0/24</value><use>include</use></ip_range><ip_range><value>10.0.0.7</value><use>exclude</use></ip_range>";
            var target = new TargetVM(ranges, true);
            target.ExcludeSelected = target.Excludes[0];
            target.Edited.Data = "10.0.0.8";
            Assert.True(target.ChangeCommand.CanExecute(null));
        }

        [Theory]
        [InlineData("192.168.1.10", "192.168.1.10", "192.168.1.10", 1)]
        [InlineData("192.168.1.10-192.168.1.20", "192.168.1.10", "192.168.1.20", 11)]
        [InlineData("192.168.1.10-20", "192.168.1.10", "192.168.1.20", 11)]
        [InlineData("192.168.1.77/255.255.255.192", "192.168.1.64", "192.168.1.127", 64)]
        [InlineData("192.168.1.77/26", "192.168.1.64", "192.168.1.127", 64)]
        [InlineData("192.168.*.*", "192.168.0.0", "192.168.255.255", 65536)]
        public void RangesOfEachFormatGiveTheirBoundsAndCount(string range, string from, string to, int count)
        {
            Assert.True(IPRangeFormatter.IsValidIPRange(range));
            Assert.Equal(from, IPRangeFormatter.GetFrom(range));
            Assert.Equal(to, IPRangeFormatter.GetTo(range));
            Assert.Equal(count, IPRangeFormatter.GetCount(range));
        }

        [Fact]
        public void HostNamesCountOneAndMalformedRangesAreRefused()
        {
            Assert.True(IPRangeFormatter.IsURLFormat("www.example.com"));
            Assert.Equal(1, IPRangeFormatter.GetCount("www.example.com"));
            Assert.False(IPRangeFormatter.IsValidIPRange("10.0.0.9-10.0.0.1"));
            Assert.False(IPRangeFormatter.IsValidIPRange("10.0.0.1/255.0.255.0"));
            Assert.False(IPRangeFormatter.IsValidIPRange("10.0.0"));
            Assert.True(IPRangeFormatter.IsLeftIncludeRight("10.0.0.0/24", "10.0.0.5-10.0.0.9"));
            Assert.False(IPRangeFormatter.IsLeftIncludeRight("10.0.0.5-10.0.0.9", "10.0.0.0/24"));
        }
    }
}
