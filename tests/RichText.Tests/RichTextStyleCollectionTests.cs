using System;
using System.Collections.Generic;
using Infragistics.Documents.RichText;
using Xunit;

namespace RichText.Tests
{
    internal class RecordingListener : IPropertyChangeListener
    {
        public readonly List<Tuple<object, string, object>> Changes = new List<Tuple<object, string, object>>();

        public void OnPropertyValueChanged(object sender, string property, object extraInfo)
        {
            Changes.Add(Tuple.Create(sender, property, extraInfo));
        }
    }

    public class RichTextStyleCollectionTests
    {
        private readonly RichTextDocument _doc = new RichTextDocument();
        private readonly ParagraphNode _paragraph = new ParagraphNode();

        public RichTextStyleCollectionTests()
        {
            _doc.RootNode.Body.ChildNodes.Add(_paragraph);
        }

        private RichTextStyleCollection Styles { get { return _doc.RootNode.Styles; } }

        [Fact]
        public void StylesAreFoundByIdAndTheDefaultIsUsedWithoutOne()
        {
            var normal = new ParagraphStyle("Normal") { IsDefault = true };
            var heading = new ParagraphStyle("Heading1");
            var emphasis = new CharacterStyle("Emphasis") { IsDefault = true };
            Styles.Add(normal);
            Styles.Add(heading);
            Styles.Add(emphasis);

            Assert.Same(heading, RichTextStyleCollection.GetStyleHelper<ParagraphStyle>(_paragraph, "Heading1"));
            Assert.Same(normal, RichTextStyleCollection.GetStyleResolvedHelper<ParagraphStyle>(_paragraph, null, true));
            Assert.Same(emphasis, RichTextStyleCollection.GetStyleHelper<CharacterStyle>(_paragraph, "", true));
            Assert.Null(RichTextStyleCollection.GetStyleHelper<ParagraphStyle>(_paragraph, null));
            // An id of a style of another kind gives no style.
            Assert.Null(RichTextStyleCollection.GetStyleHelper<ParagraphStyle>(_paragraph, "Emphasis"));
            Assert.Null(RichTextStyleCollection.GetStyleHelper<TableStyle>(_paragraph, null, true));
            Assert.Null(RichTextStyleCollection.GetStyleHelper<ParagraphStyle>(new ParagraphNode(), "Heading1"));
        }

        [Fact]
        public void DefaultStyleFollowsIsDefaultAndRemovalAndTellsDefaultListenersOnce()
        {
            var normal = new ParagraphStyle("Normal") { IsDefault = true };
            var heading = new ParagraphStyle("Heading1");
            Styles.Add(normal);
            Styles.Add(heading);
            var listener = new RecordingListener();
            _doc.RootNode._styleListeners.AddListener(null, listener, false);
            Assert.Same(normal, RichTextStyleCollection.GetStyleHelper<ParagraphStyle>(_paragraph, null, true));

            normal.IsDefault = false;
            heading.IsDefault = true;
            Assert.Single(listener.Changes);
            Assert.Equal("DefaultStyle", listener.Changes[0].Item2);
            Assert.Same(heading, RichTextStyleCollection.GetStyleHelper<ParagraphStyle>(_paragraph, null, true));

            Styles.Remove(heading);
            Assert.Null(RichTextStyleCollection.GetStyleHelper<ParagraphStyle>(_paragraph, null, true));
            Assert.Equal(2, listener.Changes.Count);
        }

        [Fact]
        public void SettingByIdReplacesTheStyleAndRecordsTheChange()
        {
            var first = new ParagraphStyle("Quote");
            var second = new CharacterStyle("Quote");
            Styles.Add(first);
            var manager = (KeyedCollectionChangeManager<RichTextStyleCollection, RichTextStyleBase>)_doc.StylesChangeManager;
            int version = manager.Version;

            Styles["Quote"] = second;

            Assert.Same(second, Styles["Quote"]);
            Assert.Equal(1, Styles.Count);
            Assert.Null(first.Owner);
            Assert.Equal(version + 2, manager.Version);
            Assert.Contains("Quote", manager.ChangedIds);
            Assert.Throws<ArgumentException>(() => Styles["Other"] = new ParagraphStyle("Quote2"));
            Assert.Throws<ArgumentException>(() => Styles.Add(new ParagraphStyle("Quote")));
        }

        [Fact]
        public void PropertyChangesOfAStyleReachItsListeners()
        {
            var style = new TableStyle("Grid");
            Styles.Add(style);
            var listener = new RecordingListener();
            RichTextStyleCollection.AddStyleListenerHelper(Styles, "Grid", listener);

            style.IsDefault = true;
            RichTextStyleCollection.RemoveStyleListenerHelper(Styles, "Grid", listener);
            style.IsDefault = false;

            Assert.Single(listener.Changes);
            Assert.Same(style, listener.Changes[0].Item1);
            Assert.Equal("IsDefault", listener.Changes[0].Item2);
        }
    }
}
