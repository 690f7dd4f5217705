/*
 * Paginates a single label instance, which has no child parts, by deciding whether it fits the
 * remaining page height, must move to the next page, or must be cut in two. Split compares the
 * label's height, adjusted for its offset inside the parent, with the available height and sets
 * SplitState accordingly. When cutting, the private Split returns a clone holding the top piece
 * and rewrites the original label in place as the remainder, so Height and later Split calls work
 * on what is left. LabelInfo snapshots the label's border, padding and content sizes in pixels for
 * that cut.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Reports.Instance;

namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// Represents the paginator for <see cref="Label"/> object.
    /// </summary>
    internal class LabelPaginator : ComposedPaginatorBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="LabelPaginator" /> class with corresponding <see cref="Instance.Label"/> and <see cref="IControlPaginatorHost" />.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="host">The host.</param>
        internal LabelPaginator(Instance.Label label, IControlPaginatorHost host)
        {
            Item = Label = label;
            Host = host;
            // A label has no child parts, so it starts Built; AppendPart and BuildResult throw
            // NotSupportedException.
            BuildState = PaginatorBuildState.Built; // should never ask for its parts
        }

		#endregion //Constructor

		#region ControlPaginatorFactory

		/// <summary>
		/// The control paginator factory for label
		/// </summary>
		/// <param name="item"></param>
		/// <param name="host"></param>
		/// <returns></returns>
		[ControlPaginatorFactory(typeof(Instance.Label))]
		public static IReportItemPaginator LabelPaginatorFactory(Infragistics.Reports.Instance.ReportItem item, IControlPaginatorHost host)
		{
			// Registered as the paginator factory for label instances; the item is cast directly.
			return new LabelPaginator((Instance.Label)item, host);
		}

		#endregion


		#region Methods

		#region ComposedPaginatorBase Implementation

		#region Methods.Public
		/// <summary>
		/// Not supported (it is impossible by the current design).
		/// </summary>
		/// <param name="part"></param>
		/// <param name="lastPart"></param>
		/// <exception cref="System.NotSupportedException"></exception>
		public override bool AppendPart(Instance.ReportItem part, bool lastPart)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Splits the part into parts based on avaliable height, setting the split state accordingly.
        /// </summary>
        /// <param name="currentAvailableHeight">Height of the current available.</param>
        /// <param name="maximumAvailableHeight">Height of the maximum available.</param>
        /// <param name="totalHeight">The total height.</param>
        /// <returns></returns>
        /// <exception cref="Infragistics.Reports.Engine.InternalEngineException"> No sufficient space to display at least one line of text.</exception>
        public override IEnumerable<Instance.ReportItem> Split(double currentAvailableHeight, double maximumAvailableHeight, out double totalHeight)
        {
            // height & coordinates are relative to the immediate parent part position, so we need to adjust
            // match them wit the currentAvailableHeight
            currentAvailableHeight -= Label.PositionYInPx;
            // Example: a label at Y 30 with 100 px left on the page gets 70 px; a 50 px label fits
            // and is returned whole with totalHeight 50.
            if (this.Label.HeightInPx <= currentAvailableHeight)
            {
                SplitState = PaginatorSplitState.PendingNextReset;
                totalHeight = this.Label.HeightInPx;
                // A label without a parent is returned itself; one with a parent is returned as a
                // host clone.
                return new Instance.ReportItem[] { 
                    (Label.Parent == null) ? Label : Host.Clone(Label) 
                };
            }

            // Nothing is placed when no height is left, or when the label must be kept together
            // and a full page of maximumAvailableHeight could hold it; e.g. a 120 px KeepTogether
            // label with 70 px left and 500 px per page moves on.
            if (currentAvailableHeight <= 0d || (this.Label.RelatedLabel.KeepTogether && this.Label.HeightInPx <= maximumAvailableHeight))
            {
                SplitState = PaginatorSplitState.NotEnoughSpace;
                totalHeight = 0d;
                return System.Linq.Enumerable.Empty<Infragistics.Reports.Instance.ReportItem>();
            }

            // Otherwise the label is cut: the returned top piece fills exactly the available
            // height and totalHeight reports it, while this paginator keeps the remainder for the
            // next page.
            SplitState = PaginatorSplitState.PendingNextSplit;
            Instance.Label splitLabel = Split(currentAvailableHeight, maximumAvailableHeight);
            totalHeight = splitLabel.HeightInPx;
            return new Instance.Label[] { splitLabel };
        }

        /// <summary>
        /// Displaces the part by the specified displacement.
        /// </summary>
        /// <param name="displacement">The displacement.</param>
        public override void DisplaceBy(double displacement)
        {
            // After a split the remainder has been reset to Y 0, so only an uncut label is moved.
            if (!Splitted)
                Label.PositionYInPx += displacement;
        }

        #endregion //Methods.Public

        #region Methods.Protected

        /// <summary>
        /// Always throw <see cref="NotSupportedException"/>.
        /// </summary>
        /// <param name="totalHeight">Height of the total.</param>
        /// <returns></returns>
        /// <exception cref="NotSupportedException"></exception>
        protected override List<Infragistics.Reports.Instance.ReportItem> BuildResult(out double totalHeight)
        {
            throw new NotSupportedException();
        }
        #endregion //Methods.Protected

        #region Methods.Private
        /// <summary>
        /// Keeps a piece's vertical borders within its height: height 3 with top 5 gives top 3 and
        /// bottom 0; height 6 with top 4 and bottom 3 trims the bottom to 2.
        /// </summary>
        static void CheckSizing(Instance.Label label)
        {
            if (label.BorderThickness.Top.InPixels >= label.HeightInPx)
                label.BorderThickness = new Thickness(label.BorderThickness.Left, new Measure(label.HeightInPx, Unit.Pixels), label.BorderThickness.Right, new Measure(0, Unit.Pixels));
            else if (label.BorderThickness.Top.InPixels + label.BorderThickness.Bottom.InPixels >= label.HeightInPx)
                label.BorderThickness = new Thickness(label.BorderThickness.Left, label.BorderThickness.Top, label.BorderThickness.Right, new Measure(label.HeightInPx - label.BorderThickness.Top.InPixels, Unit.Pixels));
        }

        /// <summary>
        /// Cuts the label at currentAvailableHeight, already relative to the parent. The cases
        /// check, in order, whether the cut falls in the top border, the top padding, the bottom
        /// border, the bottom padding or the text. Only the text case asks the host to split the
        /// string; the others move all text to one side and divide the border or padding at the
        /// cut.
        /// </summary>
        private Instance.Label Split(double currentAvailableHeight, double maximumAvailableHeight)
        {
            Splitted = true;
            Info = new LabelInfo(this.Label, currentAvailableHeight);
            Thickness topLabel_border = this.Label.BorderThickness;
            Thickness topLabel_pad = this.Label.Padding;

            // Height of the label below the cut; the bottom-border and bottom-padding cases
            // compare against it.
            double contentHeight = this.Label.Height - currentAvailableHeight;

            VerticalAlign topVa = this.Label.VerticalTextAlignment;
            VerticalAlign botVa = this.Label.VerticalTextAlignment;
            Thickness topPad = topLabel_pad;
            Thickness botPad = topLabel_pad;

            Instance.SplitInfo splitInfo;
            Thickness topBorder, botBorder;

            // Cut inside the top border: top border 10 with 4 px available gives the top piece a 4
            // px border with no text or padding, and the remainder a 6 px top border with all the
            // text.
            if (Info.BorderTop >= Info.AvailHeight)
            {
                splitInfo = new Instance.SplitInfo
                {
                    TopPart = string.Empty,
                    BottomPart = Label.Text
                };
                topBorder = new Thickness(
                    topLabel_border.Left,
                    new Measure(Info.AvailHeight, Unit.Pixels),
                    topLabel_border.Right,
                    new Measure(0, Unit.Pixels));
                botBorder = new Thickness(
                    topLabel_border.Left,
                    new Measure(Info.BorderTop - Info.AvailHeight, Unit.Pixels),
                    topLabel_border.Right,
                    topLabel_border.Bottom);
                topPad = new Thickness("0px");
            }
            else if (Info.PaddingTop >= Info.AvailHeight - Info.BorderTop)
            {
                // Cut inside the top padding, after the full top border: border 2, padding 10 and
                // 5 available give the top piece 3 px padding and the remainder 7 px, with no top
                // border.
                splitInfo = new Instance.SplitInfo
                {
                    TopPart = string.Empty,
                    BottomPart = Label.Text
                };
                topBorder = new Thickness(
                    topLabel_border.Left,
                    topLabel_border.Top,
                    topLabel_border.Right,
                    new Measure(0, Unit.Pixels));
                botBorder = new Thickness(
                    topLabel_border.Left,
                    new Measure(0, Unit.Pixels),
                    topLabel_border.Right,
                    topLabel_border.Bottom);
                topPad = new Thickness(
                    topLabel_pad.Left,
                    new Measure(Info.AvailHeight - Info.BorderTop, Unit.Pixels),
                    topLabel_pad.Right,
                    new Measure(0, Unit.Pixels));
                botPad = new Thickness(
                    topLabel_pad.Left,
                    new Measure(Info.PaddingTop - (Info.AvailHeight - Info.BorderTop), Unit.Pixels),
                    topLabel_pad.Right,
                    topLabel_pad.Bottom);
            }
            else if (Info.BorderBottom >= contentHeight)
            {
                // Cut inside the bottom border, so all text stays on top: bottom border 6 with 4
                // below the cut leaves 2 px on the top piece and 4 px, without padding, on the
                // remainder.
                splitInfo = new Instance.SplitInfo
                {
                    TopPart = Label.Text,
                    BottomPart = string.Empty
                };
                topBorder = new Thickness(
                    topLabel_border.Left,
                    topLabel_border.Top,
                    topLabel_border.Right,
                    new Measure(Info.BorderBottom - contentHeight, Unit.Pixels));
                botBorder = new Thickness(
                    topLabel_border.Left,
                    new Measure(0, Unit.Pixels),
                    topLabel_border.Right,
                    new Measure(contentHeight, Unit.Pixels));
                botPad = new Thickness("0px");
            }
            else if (Info.PaddingBottom >= contentHeight - Info.BorderBottom)
            {
                // Cut inside the bottom padding: bottom border 2, bottom padding 10 and 5 below
                // the cut give the top piece 7 px bottom padding and no bottom border, and the
                // remainder 3 px padding plus the 2 px border.
                splitInfo = new Instance.SplitInfo
                {
                    TopPart = Label.Text,
                    BottomPart = string.Empty
                };
                topBorder = new Thickness(
                    topLabel_border.Left,
                    topLabel_border.Top,
                    topLabel_border.Right,
                    new Measure(0, Unit.Pixels));
                botBorder = new Thickness(
                    topLabel_border.Left,
                    new Measure(0, Unit.Pixels),
                    topLabel_border.Right,
                    topLabel_border.Bottom);
                topPad = new Thickness(
                    topLabel_pad.Left,
                    topLabel_pad.Top,
                    topLabel_pad.Right,
                    new Measure(Info.PaddingBottom - (contentHeight - Info.BorderBottom), Unit.Pixels));
                botPad = new Thickness(
                    topLabel_pad.Left,
                    new Measure(0, Unit.Pixels),
                    topLabel_pad.Right,
                    new Measure(contentHeight - Info.BorderBottom, Unit.Pixels));
            }
            else
            {
                // Cut inside the text: the host splits the string for the content box, with the
                // height left for text being the available height minus top border and padding.
                splitInfo = Host.Split(Label.Text, Label.FormatSettings,
                    Info.ContentWidth, Info.ContentHeight, Info.Align, Info.CanGrow,
                    currentAvailableHeight - Info.MarginTop);

                // A line taller than a whole page, less 1 px, cannot fit even on a fresh page, so
                // an engine exception is thrown.
                if (splitInfo.LineHeight > maximumAvailableHeight - 1)
                {
                    throw new InternalEngineException(SR.NotEnoughSpaceForContentErrorMsg);
                }
                topBorder = new Thickness(
                    topLabel_border.Left,
                    topLabel_border.Top,
                    topLabel_border.Right,
                    new Measure(0, Unit.Pixels));
                botBorder = new Thickness(
                    topLabel_border.Left,
                    new Measure(0, Unit.Pixels),
                    topLabel_border.Right,
                    topLabel_border.Bottom);
                // The host's corrections become the padding on each side of the cut, and the inner
                // borders at the cut are removed.
                topPad = new Thickness(
                    topLabel_pad.Left,
                    topLabel_pad.Top,
                    topLabel_pad.Right,
                    new Measure(splitInfo.TopPartCorrection, Unit.Pixels));
                botPad = new Thickness(
                    topLabel_pad.Left,
                    new Measure(splitInfo.BottomPartCorrection, Unit.Pixels),
                    topLabel_pad.Right,
                    topLabel_pad.Bottom);
                // Middle-aligned text is pinned to the cut, bottom-aligned on the top piece and
                // top-aligned on the remainder, so both halves meet at the break.
                if (Label.VerticalTextAlignment == VerticalAlign.Middle)
                    topVa = VerticalAlign.Bottom;
                if (Label.VerticalTextAlignment == VerticalAlign.Middle)
                    botVa = VerticalAlign.Top;
            }

            // The top piece is a host clone sized to exactly the available height; the original
            // label becomes the remainder, moved to Y 0 and reduced by that height, e.g. 120 - 70
            // = 50.
            Instance.Label topLabel = (Instance.Label)Host.Clone(Label);
            topLabel.Text = splitInfo.TopPart;
            topLabel.HeightInPx = currentAvailableHeight;
            topLabel.BorderThickness = topBorder;
            topLabel.Padding = topPad;
            topLabel.VerticalTextAlignment = topVa;

            Label.Text = splitInfo.BottomPart;
            Label.PositionYInPx = 0;
            Label.HeightInPx -= topLabel.HeightInPx;
            Label.BorderThickness = botBorder;
            Label.Padding = botPad;
            Label.VerticalTextAlignment = botVa;
            // correct the size of the part if the label grows
            if (Label.RelatedLabel.CanGrow && splitInfo.HeightCorrection > 0)
                Label.HeightInPx += splitInfo.HeightCorrection;
            // Applied after any growth, so a border larger than the piece's final height is
            // clipped.
            CheckSizing(topLabel);
            CheckSizing(Label);

            return topLabel;
        }

        #endregion //Methods.Private

        #endregion //ComposedPaginatorBase Implementation

        #endregion //Methods

        #region Properties

        #region Properties.Private

        /// <summary>
        /// Geometry snapshot taken when the label is cut, before its borders, padding and text are
        /// rewritten.
        /// </summary>
        private LabelInfo Info
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>The label.</value>
        private Instance.Label Label
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the paginator was already split
        /// </summary>
        /// <value><c>true</c> if splitted; otherwise, <c>false</c>.</value>
        private bool Splitted
        {
            get;
            set;
        }

        #endregion //Properties.Private

        #region Properties.Public

        /// <summary>
        /// Gets the height.
        /// </summary>
        /// <value>The height.</value>
        public override double Height
        {
            // Follows the label's current height, so after a split it reports the remainder.
            get { return Label.HeightInPx; }
        }

        #endregion //Properties.Public

        #endregion //Properties

        #region Structures

        /// <summary>
        /// Pixel geometry of a label, read once in the constructor; the fields do not change
        /// afterwards.
        /// </summary>
        internal struct LabelInfo
        {
            internal readonly double AvailHeight;
            internal readonly double BorderLeft;
            internal readonly double BorderRight;
            internal readonly double BorderTop;
            internal readonly double BorderBottom;
            internal readonly double PaddingLeft;
            internal readonly double PaddingRight;
            internal readonly double PaddingTop;
            internal readonly double PaddingBottom;
            /// <summary>
            /// Margin here means border plus padding on one side, not an outer margin; border 2 and
            /// padding 5 give MarginTop 7.
            /// </summary>
            internal readonly double MarginTop;
            internal readonly double MarginBottom;
            internal readonly double MarginLeft;
            internal readonly double MarginRight;
            internal readonly double ContentWidth;
            /// <summary>
            /// Content box is the label size less both side margins, e.g. height 100 with top 7 and
            /// bottom 3 gives 90.
            /// </summary>
            internal readonly double ContentHeight;
            internal readonly double Width;
            internal readonly double Height;

            internal readonly bool CanGrow;

            internal readonly Instance.VAlign Align;

            internal LabelInfo(Instance.Label label, double availHeight)
            {
                AvailHeight = availHeight;

                BorderLeft = label.BorderThickness.Left.InPixels;
                BorderRight = label.BorderThickness.Right.InPixels;
                BorderTop = label.BorderThickness.Top.InPixels;
                BorderBottom = label.BorderThickness.Bottom.InPixels;

                PaddingLeft = label.Padding.Left.InPixels;
                PaddingRight = label.Padding.Right.InPixels;
                PaddingTop = label.Padding.Top.InPixels;
                PaddingBottom = label.Padding.Bottom.InPixels;

                MarginLeft = BorderLeft + PaddingLeft;
                MarginRight = BorderRight + PaddingRight;
                MarginTop = BorderTop + PaddingTop;
                MarginBottom = BorderBottom + PaddingBottom;

                Width = label.WidthInPx;
                Height = label.HeightInPx;

                ContentWidth = Width - MarginLeft - MarginRight;
                ContentHeight = Height - MarginTop - MarginBottom;

                CanGrow = label.RelatedLabel.CanGrow;

                // Only Bottom and Middle map directly; any other alignment becomes Top.
                switch (label.VerticalTextAlignment)
                {
                    case VerticalAlign.Bottom: Align = Instance.VAlign.Bottom; break;
                    case VerticalAlign.Middle: Align = Instance.VAlign.Middle; break;
                    default: Align = Instance.VAlign.Top; break;
                }
            }
        }
		#endregion Structures
	}
}
