using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Documents.RichText;
using Xunit;

namespace RichText.Tests
{
    public class TabStopCollectionTests
    {
        private static Extent Pt(double points) { return new Extent(points, ExtentUnitType.Points); }

        private static double[] Positions(TabStopCollection tabs) { return tabs.Select(t => t.Position.Points).ToArray(); }

        /// <summary>Replays recorded changes newest first, as an undo would.</summary>
        private static void Undo(TabStopCollection tabs, RecordingListener recorded)
        {
            var changes = recorded.Changes.ToArray();
            recorded.Changes.Clear();
            foreach (var change in changes.Reverse())
                Assert.True(tabs.SetPropertyValue(change.Item2, change.Item3));
        }

        [Fact]
        public void StopsAreKeptSortedWithOneStopPerPosition()
        {
            var tabs = new TabStopCollection();
            var recorded = new RecordingListener();
            tabs.AddListener(recorded);

            tabs.AddTab(Pt(72));
            tabs.AddTab(Pt(36));
            tabs.AddTab(Pt(54), TabStopAlignment.Center);
            tabs.AddTab(Pt(54), TabStopAlignment.End, TabStopLeader.Dot);
            tabs.AddTab(Pt(54), TabStopAlignment.End, TabStopLeader.Dot);

            Assert.Equal(new[] { 36.0, 54, 72 }, Positions(tabs));
            Assert.Equal(TabStopLeader.Dot, tabs[1].Leader);
            // The identical stop added last records nothing.
            Assert.Equal(4, recorded.Changes.Count);
            Assert.All(recorded.Changes, c => Assert.Equal("CollectionChange", c.Item2));
            Assert.True(tabs.RemoveTab(Pt(36)));
            Assert.False(tabs.RemoveTab(Pt(36)));
            Assert.True(tabs.Contains(Pt(54)));
        }

        [Fact]
        public void UndoOfReplaceAndRemoveRestoresTheLeader()
        {
            var tabs = new TabStopCollection();
            tabs.AddTab(Pt(36), TabStopAlignment.Decimal, TabStopLeader.Hyphen);
            tabs.AddTab(Pt(72), TabStopAlignment.Start, TabStopLeader.Dot);
            var recorded = new RecordingListener();
            tabs.AddListener(recorded);

            tabs.AddTab(Pt(36), TabStopAlignment.Center);
            tabs.RemoveTab(Pt(72));
            Undo(tabs, recorded);

            Assert.Equal(new[] { new TabStop(Pt(36), TabStopAlignment.Decimal, TabStopLeader.Hyphen), new TabStop(Pt(72), TabStopAlignment.Start, TabStopLeader.Dot) }, tabs.ToArray());
        }

        [Fact]
        public void UndoOfInsertRemovesAndUndoOfClearRestoresAll()
        {
            var tabs = new TabStopCollection();
            tabs.AddTab(Pt(10));
            tabs.AddTab(Pt(20), TabStopAlignment.End, TabStopLeader.Underscore);
            var recorded = new RecordingListener();
            tabs.AddListener(recorded);

            tabs.AddTab(Pt(15));
            Undo(tabs, recorded);
            Assert.Equal(new[] { 10.0, 20 }, Positions(tabs));
            // The undo itself was recorded as a removal (the redo record); it is not undone here.
            Assert.Single(recorded.Changes);
            recorded.Changes.Clear();

            var before = tabs.ToArray();
            tabs.Clear();
            Assert.Empty(tabs);
            Undo(tabs, recorded);
            Assert.Equal(before, tabs.ToArray());
            // Undoing the reset records the emptied state, so it can be redone.
            Assert.Single(recorded.Changes);
        }

        [Fact]
        public void SealedCollectionRefusesChanges()
        {
            var tabs = new TabStopCollection();
            tabs.AddTab(Pt(10));
            tabs.Seal();

            Assert.True(tabs.IsReadOnly);
            Assert.Throws<InvalidOperationException>(() => tabs.AddTab(Pt(20)));
            Assert.Throws<InvalidOperationException>(() => tabs.Clear());
        }

        [Fact]
        public void CopiesCompareEqualElementByElement()
        {
            var tabs = new TabStopCollection();
            tabs.AddTab(Pt(20), TabStopAlignment.End);
            tabs.AddTab(Pt(10));
            var copy = (TabStopCollection)tabs.PropsInfo.CreateNew();
            copy.CopyFrom(tabs);

            Assert.True(RichTextObjectBase.AreEquivalent(tabs, copy));
            Assert.Equal(tabs.GetEquivalentHashCode(), copy.GetEquivalentHashCode());
            copy.AddTab(Pt(20));
            Assert.False(RichTextObjectBase.AreEquivalent(tabs, copy));
        }
    }
}
