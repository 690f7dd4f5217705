namespace Infragistics.Controls.Reports
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using Infragistics.Models.Presentation;
    using Infragistics.Reports.Client;
    using Page = Infragistics.Reports.Instance.Page;

    /// <summary>
    /// The document sent to the printer: one fixed page per report page, rendered with the
    /// viewer's rendering function and, when the printable area differs from the report's paper,
    /// scaled to fit it.
    /// </summary>
    internal sealed class ReportToPrint
    {
        private readonly PageSettingsData _pageSettingsData;
        private readonly Func<Page, RenderedObject> _renderingFunction;
        private readonly bool _scale;
        private readonly double _printableAreaHeight;
        private readonly double _printableAreaWidth;

        public ReportToPrint(PageSettingsData pageSettingsData, Func<Page, RenderedObject> renderingFunction, bool scale, double printableAreaHeight, double printableAreaWidth)
        {
            this._pageSettingsData = pageSettingsData;
            this._renderingFunction = renderingFunction;
            this._scale = scale;
            this._printableAreaHeight = printableAreaHeight;
            this._printableAreaWidth = printableAreaWidth;
            this.Document = new FixedDocument();
        }

        /// <summary>
        /// Gets the document built so far.
        /// </summary>
        public FixedDocument Document { get; private set; }

        /// <summary>
        /// Renders the page and appends it. Pages may arrive on a worker thread; the document is
        /// only touched on the thread that owns it.
        /// </summary>
        public void AddPage(Page page)
        {
            if (!this.Document.Dispatcher.CheckAccess())
            {
                this.Document.Dispatcher.Invoke(new Action(() => this.AddPage(page)));
                return;
            }

            double pageWidth = this._pageSettingsData != null ? this._pageSettingsData.OrientedWidth : this._printableAreaWidth;
            double pageHeight = this._pageSettingsData != null ? this._pageSettingsData.OrientedHeight : this._printableAreaHeight;

            UIElement content = this._renderingFunction(page).Representation;
            var fixedPage = new FixedPage();
            if (this._scale)
            {
                fixedPage.Width = this._printableAreaWidth;
                fixedPage.Height = this._printableAreaHeight;
                var container = new Canvas { Width = pageWidth, Height = pageHeight };
                container.Children.Add(content);
                var viewbox = new Viewbox { Width = this._printableAreaWidth, Height = this._printableAreaHeight, Stretch = Stretch.Uniform, Child = container };
                fixedPage.Children.Add(viewbox);
            }
            else
            {
                fixedPage.Width = pageWidth;
                fixedPage.Height = pageHeight;
                fixedPage.Children.Add(content);
            }

            var size = new Size(fixedPage.Width, fixedPage.Height);
            fixedPage.Measure(size);
            fixedPage.Arrange(new Rect(size));
            fixedPage.UpdateLayout();

            var pageContent = new PageContent();
            ((System.Windows.Markup.IAddChild)pageContent).AddChild(fixedPage);
            this.Document.Pages.Add(pageContent);
        }
    }
}
