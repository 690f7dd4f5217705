/*
 * Draws tree connector lines over a panel of record presenters as an adorner that ignores hit
 * testing, limited to one region of the grid: top-fixed records, bottom-fixed records, scrollable
 * records, or all of them. ArrangeOverride clips the adorner to the column that holds the tree
 * expanders, cutting out summary rows, and OnRender walks the region's record presenters in
 * display order to draw vertical and horizontal segments. The walk keeps a stack of open vertical
 * lines, one per nesting depth, plus a per-depth list of Y values where a line may stop. Deeper
 * lines are closed when a shallower record appears. IsLineContinuationRequired decides whether
 * lines run past the first or last record toward the neighbouring region. Settings, pen and
 * horizontal offset are fetched through delegates on each pass rather than stored.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Media = System.Windows.Media;
using Infragistics.Windows.Internal;
using Infragistics.Windows.Helpers;
using System.Windows.Media;
using System.Linq;

namespace Infragistics.Windows.DataPresenter
{
    internal partial class TreeLineRenderer : AdornerEx
    {
        /// <summary>
        /// Selects which record presenters GetRecordPresenters returns. It also selects how the
        /// clip is bounded and whether lines may continue beyond the first or last record drawn.
        /// </summary>
        internal enum Area
        {
            TopFixedOnly,
            BottomFixedOnly,
            ScrollableOnly,
            All
        }

        /// <summary>
        /// The adorner is drawn on top of the records, so hit testing is turned off for every
        /// instance; otherwise it would take mouse input meant for the cells beneath it.
        /// </summary>
        static TreeLineRenderer()
        {
            IsHitTestVisibleProperty.OverrideMetadata(typeof(TreeLineRenderer),
                new FrameworkPropertyMetadata(KnownBoxes.FalseBox));
        }

        /// <summary>
        /// The adorned panel. Every position used for clipping and drawing is translated into this
        /// panel's coordinate space.
        /// </summary>
        private Panel _panel;
        private DataPresenterBase _presenter;
        /// <summary>
        /// Invoked on every arrange and render. Lines are drawn only when it yields a
        /// TreeViewSettings whose TreeLineVisibility is Visible.
        /// </summary>
        private Func<GridViewSettingsBase> _settingsFunc;
        private Func<Pen> _penFunc;
        /// <summary>
        /// Added to each expander's X position in OnRender, so the drawn lines follow a horizontal
        /// offset that TranslatePoint does not include.
        /// </summary>
        private Func<double> _horizontalOffsetFunc;
        /// <summary>
        /// The last clip applied, kept so that ArrangeOverride clears the Clip property only when
        /// it set one, and only once.
        /// </summary>
        private Rect _lastClipRect = Rect.Empty;
        private Area _area;

        /// <summary>
        /// The panel is passed to the base class as the adorned element and also kept for
        /// coordinate translation; all delegates are expected to be non-null, as they are invoked
        /// without checks.
        /// </summary>
        internal TreeLineRenderer(Panel panel, DataPresenterBase presenter, Area area,
            Func<GridViewSettingsBase> settingsFunc, Func<Pen> penFunc, Func<double> horizontalOffsetFunc)
            : base(panel)
        {
            _panel = panel;
            _presenter = presenter;
            _area = area;
            _settingsFunc = settingsFunc;
            _penFunc = penFunc;
            _horizontalOffsetFunc = horizontalOffsetFunc;
        }

        #region ArrangeOverride, OnRender

        /// <summary>
        /// Computes a clip rectangle that spans the width of the first found
        /// TreeCellValuePresenter, runs from that record (or its header) downward, and has summary
        /// rows cut out. When no such presenter is found, or lines are hidden, any earlier clip is
        /// removed or the current one left alone.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            Size r = base.ArrangeOverride(finalSize);

            TreeViewSettings settings = _settingsFunc.Invoke() as TreeViewSettings;

            if (settings == null || settings.TreeLineVisibility != Visibility.Visible)
                return r;

            if (_presenter == null)
                return r;

            // we need to know where to clip the records that contain the expander
            // so they don't overlap the lines. we don't supress the checks so we
            // can keep the distance between the lines consistent
            RecordPresenter childRecord = null;
            TreeCellValuePresenter childTVP = null;
            RecordPresenter parentRecord = null;
            List<RecordPresenter> summaryRows = null;

            // One pass records three things: the first data record whose expander sits inside a
            // TreeCellValuePresenter of that record, the last data record seen, and all summary
            // rows. For Area.All the loop stops at the first match.
            foreach (RecordPresenter rp in this.GetRecordPresenters())
            {
                // header records are handled through the drawing
                if (rp.IsHeaderRecord)
                    continue;

                // Presenters without a record, and special records, never count as the child or
                // parent record; summary records among them are only gathered for exclusion from
                // the clip.
                if (rp.Record == null || rp.Record.IsSpecialRecord)
                {
                    if (rp.Record != null && rp.Record.RecordType == RecordType.SummaryRecord)
                    {
                        if (summaryRows == null)
                            summaryRows = new List<RecordPresenter>();

                        summaryRows.Add(rp);
                    }

                    continue;
                }

                // Updated on every data record before the expander test, so after the loop it
                // holds the last data record presenter visited, whether or not it has an expander.
                parentRecord = rp;

                FrameworkElement expander = rp.TreeExpander;

                if (expander == null)
                    continue;

                // make sure the expander is in the rp
                TreeCellValuePresenter tvp = Utilities.GetAncestorFromType(expander, typeof(TreeCellValuePresenter), true, rp) as TreeCellValuePresenter;

                // Only the first matching presenter is kept; its X position and width fix the
                // horizontal extent of the clip.
                if (childTVP == null)
                {
                    childTVP = tvp;
                    if (childTVP != null)
                    {
                        childRecord = rp;

                        // Area.All never bounds the clip by the last record, so the rest of the
                        // records need not be scanned.
                        if (this._area == Area.All)
                            break;
                    }
                }

                continue;
            }

            if (childTVP != null)
            {
                Point tcvPoint = childTVP.TranslatePoint(new Point(0, 0), _panel);
                double top = tcvPoint.Y;

                // if the child has a header, start above it
                if (childRecord.HasHeaderContent)
                {
                    var rcs = childRecord.GetRecordContentSite();

                    if (rcs != null)
                        top = rcs.TranslatePoint(new Point(0, 0), _panel).Y;
                }

                // Default height reaches the panel's bottom edge; e.g. a panel 500 high with top
                // at 120 gives a height of 380.
                double bottom = _panel.ActualHeight - top;

                // Regions other than All end the clip at the bottom of the last data record's
                // content site, or of the presenter itself when it has no content site.
                if (parentRecord != null && this._area != Area.All)
                {
                    var rcs = parentRecord.GetRecordContentSite();
                    var element = rcs ?? (FrameworkElement)parentRecord;
                    var point = element.TranslatePoint(new Point(0, element.ActualHeight), _panel);

                    bottom = point.Y - top;
                }

                switch (this._area)
                {
                    // The scrollable region must not draw over the bottom-fixed records, so the
                    // height is capped at the top of the first bottom-fixed presenter that exists.
                    // Example: top 100, first fixed presenter at Y 400 gives at most 300.
                    case Area.ScrollableOnly:
                        {
                            // go up to the non-special record not in the scrollable area if there is one
                            foreach (var fixedRecordPresenter in this.GetFixedRecordPresenters(false))
                            {
                                var point = fixedRecordPresenter.TranslatePoint(new Point(0, 0), _panel);

                                double maxPoint = point.Y - top;

                                bottom = Math.Min(bottom, maxPoint);

                                break;
                            }
                        }
                        goto default;
                    case Area.BottomFixedOnly:
                    default:
                        {
                            // Height can come out negative when the last record or a fixed record
                            // lies above the start point; clamping to zero keeps the Rect
                            // constructor from throwing.
                            bottom = Math.Max(bottom, 0);

                            Rect clip = new Rect(tcvPoint.X, top, childTVP.ActualWidth, bottom);
                            _lastClipRect = clip;

                            Media.Geometry geo = new Media.RectangleGeometry(clip);

                            // exclude the summary rows from the line
                            if (summaryRows != null)
                            {
                                // Each summary row that overlaps the clip is subtracted from the
                                // geometry, so no line is drawn across it.
                                foreach (var rp in summaryRows)
                                {
                                    tcvPoint = rp.TranslatePoint(new Point(0, 0), _panel);

                                    Rect rpRect = new Rect(tcvPoint, rp.RenderSize);

                                    if (rpRect.IntersectsWith(clip))
                                        geo = Media.Geometry.Combine(geo, new Media.RectangleGeometry(rpRect), Media.GeometryCombineMode.Exclude, null);
                                }
                            }

                            this.Clip = geo;

                            return r;
                        }
                }
            }

            // Reached when no tree cell was found; the earlier clip is removed so it does not hide
            // lines drawn later.
            if (this._lastClipRect.IsEmpty == false)
            {
                this._lastClipRect = Rect.Empty;
                this.ClearValue(UIElement.ClipProperty);
            }

            return r;
        }

        /// <summary>
        /// Draws the tree lines in one pass over the region's record presenters. The pass runs top
        /// to bottom when child records follow their parent, and bottom to top otherwise. Nothing
        /// is drawn without visible tree lines, a pen, a presenter and a default field layout.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            TreeViewSettings settings = _settingsFunc.Invoke() as TreeViewSettings;

            if (settings == null || settings.TreeLineVisibility != Visibility.Visible)
                return;

            Pen pen = _penFunc.Invoke();

            if (pen == null)
                return;

            if (_presenter == null)
                return;

            FieldLayout fl = _presenter.DefaultFieldLayout;

            if (fl == null)
                return;

            // get the dpi factor
            Media.Matrix matrix = Utilities.GetDeviceMatrix(true, this);
            // The inverse of the device horizontal scale is the size of one device pixel in layout
            // units; e.g. a scale of 1.5 gives about 0.667.
            double dpiFactor = 1 / matrix.M11;

            // adjust the pen so we're aligned on pixel boundaries
            if (dpiFactor != 1.0)
            {
                // At non-unit scales the pen thickness is rounded to whole device pixels. The pen
                // is cloned before it is changed, because the supplied pen may be shared or
                // frozen.
                double roundedThickness = GridUtilities.RoundToIntegralDevicePixel(dpiFactor, pen.Thickness);

                // A rounded thickness below one device pixel is not used, and the pen is replaced
                // only when the rounding changed the thickness.
                if (roundedThickness >= dpiFactor && roundedThickness != pen.Thickness)
                {
                    pen = pen.Clone();
                    pen.Thickness = roundedThickness;
                    pen.Freeze();
                }
            }

            Thickness thickness = new Thickness(pen.Thickness);

            // A pen thinner than one device pixel draws nothing.
            if (thickness.Bottom < dpiFactor)
                return;

            double indentPerLevel = settings.IndentPerLevel;

            List<RecordPresenter> recordPresenters = new List<RecordPresenter>(GetRecordPresenters());
            int recordPresentersCount = recordPresenters.Count;

            Stack<StackEntry> stack = null;
            List<double> verticalLinePoints = new List<double>();

            bool continueLines;
            bool continueEndingSegment;

            // Fixed regions start with no continuation and leave it to IsLineContinuationRequired.
            // The scrollable and All regions assume lines continue past both ends, subject to the
            // same check.
            switch (this._area)
            {
                case Area.BottomFixedOnly:
                case Area.TopFixedOnly:
                    continueLines = false;
                    continueEndingSegment = false;
                    break;
                case Area.ScrollableOnly:
                case Area.All:
                default:
                    continueLines = true;
                    continueEndingSegment = true;
                    break;
            }


            // Starts at the top of the first data record in list order. Header records met during
            // the main walk move it to their bottom edge. In reverse order, lines that are not
            // closed end here.
            double lastDataRecordY = 0;
            // Forward means children are shown below their parent; otherwise the walk starts at
            // the last presenter and all vertical geometry is mirrored (row bottom instead of top,
            // expander top instead of bottom).
            bool isForwardDirection = fl.ChildRecordsDisplayOrderResolved == ChildRecordsDisplayOrder.AfterParent;

            // go through the record presenters until we find one.
            for (int i = 0; i < recordPresentersCount; i++)
            {
                RecordPresenter rp = recordPresenters[i];

                if (rp.IsHeaderRecord)
                    continue;

                Record record = rp.Record;

                if (record == null || record.IsSpecialRecord)
                    continue;

                lastDataRecordY = rp.TranslatePoint(new Point(), _panel).Y;
                break;
            }

            var vrc = this._presenter.ViewableRecords;
            // Example with 5 presenters: forward visits 0..4 with step 1; reverse visits 4..0 with
            // step -1 and stops at -1.
            int beginIndex = isForwardDirection ? 0 : recordPresentersCount - 1;
            int endIndex = isForwardDirection ? recordPresentersCount : -1;
            int step = isForwardDirection ? 1 : -1;

            int totalExpanderCount = 0;
            Record lastRecord = null;


            // go through the record presenters until we find a data record
            for (int i = beginIndex; i != endIndex; i += step)
            {
                RecordPresenter rp = recordPresenters[i];

                // Headers are not drawn on, but they move the limit that open lines reach in the
                // reverse direction.
                if (rp.IsHeaderRecord)
                {
                    var topRight = rp.TranslatePoint(default(Point), _panel);
                    lastDataRecordY = topRight.Y + rp.ActualHeight;
                    continue;
                }

                Record record = rp.Record;

                if (record == null)
                    continue;

                // Set before the special-record check, so the ending test may run against a
                // special record when one comes last.
                lastRecord = record;

                if (record.IsSpecialRecord)
                    continue;

                FrameworkElement expander = rp.TreeExpander;

                if (expander == null)
                    continue;

                // Only visible expanders are counted; with none, the ending continuation is not
                // recomputed and keeps its initial value.
                bool isExpanderVisible = expander.Visibility == Visibility.Visible;

                if (isExpanderVisible)
                    ++totalExpanderCount;

                // determine where to draw the horizontal segment
                Point expanderPoint = expander.TranslatePoint(new Point(0, 0), _panel);
                // Expander metrics follow: y1 and y2 are its top and bottom, midpoint is its
                // centre X (shifted by the scroll offset), and midpointY its centre Y.
                double horizontalOffset = _horizontalOffsetFunc.Invoke();
                expanderPoint.X += horizontalOffset;

                double expanderHeight = expander.ActualHeight;
                double expanderWidth = expander.ActualWidth;
                double y1 = expanderPoint.Y;
                double y2 = expanderPoint.Y + expanderHeight;
                double midpoint = expanderPoint.X + expanderWidth / 2;
                double midpointY = expanderPoint.Y + (expanderHeight / 2);

                // the top/bottom of the rp for the array
                Point rpPoint = rp.TranslatePoint(new Point(0, 0), _panel);
                double rpTop = rpPoint.Y;
                double rpBottom = rpTop + rp.ActualHeight;

                // Depth among data records, used both as the stack index and as the index into
                // verticalLinePoints.
                int level = record.NestingDepthOfDataRcds;

                // initialize on the first visible record presenter
                if (stack == null)
                {
                    continueLines = IsLineContinuationRequired(continueLines, true, isForwardDirection, vrc, record);

                    // go up until we know about all the levels
                    List<Record> parentRecords = new List<Record>();
                    Record parentRecord = record;

                    // Walks up one ParentDataRecord per level, so parentRecords ends with exactly
                    // 'level' ancestors, nearest first.
                    while (level > parentRecords.Count)
                    {
                        parentRecord = parentRecord.ParentDataRecord;
                        parentRecords.Add(parentRecord);
                    }

                    // add to the stack. we have to enumerate in reverse since parent record
                    // will be on top.
                    parentRecords.Reverse();

                    stack = new Stack<StackEntry>();

                    for (int ir = 0; ir < parentRecords.Count; ir++)
                    {
                        Record pr = parentRecords[ir];
                        verticalLinePoints.Add(isForwardDirection ? rpTop : rpBottom);
                        // Ancestor lines are placed one indent apart, leftward from this expander.
                        // Example: level 2, indent 15, midpoint 50 gives X values 20 and 35. Their
                        // stop point equals their start Y, so they draw nothing when closed unless
                        // a leaf later sets a lower stop point at that depth.
                        stack.Push(new StackEntry(new Point(midpoint - indentPerLevel * (level - stack.Count), rpPoint.Y), pr, isExpanderVisible));
                    }

                    if (isExpanderVisible)
                    {
                        if (continueLines)
                        {
                            // to to the starting point just above the expander and stop at the indicator
                            DrawLine(drawingContext, pen, dpiFactor, thickness,
                                new Point(midpoint, isForwardDirection ? rpTop : rpBottom),
                            new Point(midpoint, isForwardDirection ? y1 : y2));
                        }

                        // start the line from the expander
                        stack.Push(new StackEntry(new Point(midpoint, isForwardDirection ? y2 : y1), record, isExpanderVisible));
                    }
                    else
                    {
                        // no expander - have the line start at the edge of the row
                        stack.Push(new StackEntry(new Point(midpoint, isForwardDirection ? rpTop : rpBottom), record, isExpanderVisible));
                    }
                }
                else
                {
                    // A record at or below the current depth starts a new line at its own X,
                    // beginning at the row edge and reaching the expander or the row's centre.
                    if (level >= stack.Count)
                    {
                        if (isExpanderVisible)
                        {
                            // to to the starting point just above the expander and stop at the indicator
                            DrawLine(drawingContext, pen, dpiFactor, thickness, new Point(midpoint, isForwardDirection ? rpTop : rpBottom), new Point(midpoint, isForwardDirection ? y1 : y2));

                            stack.Push(new StackEntry(new Point(midpoint, isForwardDirection ? y2 : y1), record, isExpanderVisible));
                        }
                        else
                        {
                            DrawLine(drawingContext, pen, dpiFactor, thickness, new Point(midpoint, isForwardDirection ? rpTop : rpBottom), new Point(midpoint, midpointY));
                            stack.Push(new StackEntry(new Point(midpoint, midpointY), record, isExpanderVisible));
                        }
                    }
                    else
                    {
                        // close the lines of the deeper levels
                        while (stack.Count > level + 1)
                        {
                            // Each deeper line is closed at its stored stop point. The line is
                            // drawn only if it is set and lies beyond the start in the walk
                            // direction; a NaN or earlier point draws nothing.
                            StackEntry entry = stack.Pop();

                            if (verticalLinePoints.Count > stack.Count)
                            {
                                double point = verticalLinePoints[stack.Count];

                                if (!Double.IsNaN(point))
                                {
                                    bool isPastStart = isForwardDirection
                                        ? point > entry._lineStartPoint.Y
                                        : point < entry._lineStartPoint.Y;

                                    if (isPastStart)
                                        DrawLine(drawingContext, pen, dpiFactor, thickness, entry._lineStartPoint, new Point(entry._lineStartPoint.X, point));
                                }
                            }
                        }

                        // continue the line from the previous sibling
                        StackEntry sibling = stack.Pop();

                        // A sibling joins the line left open by the previous record at this depth;
                        // the new entry then starts below the expander (or at the row's centre)
                        // for the next sibling or child.
                        if (isExpanderVisible)
                        {
                            DrawLine(drawingContext, pen, dpiFactor, thickness, sibling._lineStartPoint, new Point(midpoint, isForwardDirection ? y1 : y2));
                            stack.Push(new StackEntry(new Point(midpoint, isForwardDirection ? y2 : y1), record, isExpanderVisible));
                        }
                        else
                        {
                            DrawLine(drawingContext, pen, dpiFactor, thickness, sibling._lineStartPoint, new Point(midpoint, midpointY));
                            stack.Push(new StackEntry(new Point(midpoint, midpointY), record, isExpanderVisible));
                        }
                    }
                }

                // determine where to stop the horizontal segment
                double endPointOffset = expander.Margin.Right + 2;
                // The horizontal stub reaches two units past the expander's right margin. Example:
                // X 40, width 10, right margin 3 gives an end X of 55; it starts at 50 with a
                // visible expander, or at 45 without one.
                Point endPoint = new Point(expanderPoint.X + expanderWidth + endPointOffset, midpointY);
                Point startPoint = isExpanderVisible ? new Point(expanderPoint.X + expanderWidth, midpointY) : new Point(midpoint, midpointY);

                DrawLine(drawingContext, pen, dpiFactor, thickness, startPoint, endPoint);

                // if we had an expander, wait until the child lines are drawn before
                // drawing this node's vertical line. otherwise, draw the line now
                if (!isExpanderVisible)
                {
                    // A record without a visible expander marks its centre as where the line at
                    // its depth may stop; missing lower depths are padded with NaN meaning no stop
                    // point.
                    while (verticalLinePoints.Count < level + 1)
                        verticalLinePoints.Add(Double.NaN);

                    verticalLinePoints[level] = midpointY;
                }
            }

            // The ending check runs only when at least one visible expander was drawn; otherwise
            // continueEndingSegment keeps its region default.
            if (lastRecord != null)
            {
                if (totalExpanderCount > 0)
                    continueEndingSegment = IsLineContinuationRequired(continueEndingSegment, false, isForwardDirection, vrc, lastRecord);
            }

            // stop the remaining lines at the last record
            if (stack != null)
            {
                // Lines still open after the walk are only drawn when continuation applies;
                // otherwise they are dropped undrawn.
                if (continueEndingSegment)
                {
                    while (stack.Count > 0)
                    {
                        StackEntry entry = stack.Pop();

                        if (isForwardDirection)
                        {

                            // The last visible sibling stops at its depth's stop point; other
                            // entries run to the adorner's bottom edge, because more siblings lie
                            // beyond the visible records.
                            if (entry._record.IsLastVisibleSibling)
                            {
                                if (verticalLinePoints.Count > stack.Count)
                                {
                                    double point = verticalLinePoints[stack.Count];

                                    if (!Double.IsNaN(point))
                                    {
                                        if (point > entry._lineStartPoint.Y)
                                        {
                                            DrawLine(drawingContext, pen, dpiFactor, thickness, entry._lineStartPoint, new Point(entry._lineStartPoint.X, point));
                                        }
                                    }
                                }
                            }
                            else
                            {
                                DrawLine(drawingContext, pen, dpiFactor, thickness, entry._lineStartPoint, new Point(entry._lineStartPoint.X, ActualHeight));
                            }
                        }
                        else
                        {
                            // Mirror of the forward case: the first visible sibling stops at its
                            // stop point, others run up to lastDataRecordY.
                            if (entry._record.IsFirstVisibleSibling)
                            {
                                if (verticalLinePoints.Count > stack.Count)
                                {
                                    double point = verticalLinePoints[stack.Count];

                                    if (!Double.IsNaN(point))
                                    {
                                        if (point < entry._lineStartPoint.Y)
                                        {
                                            DrawLine(drawingContext, pen, dpiFactor, thickness, entry._lineStartPoint, new Point(entry._lineStartPoint.X, point));
                                        }
                                    }
                                }
                            }
                            else
                            {
                                DrawLine(drawingContext, pen, dpiFactor, thickness, entry._lineStartPoint, new Point(entry._lineStartPoint.X, lastDataRecordY));
                            }
                        }
                    }
                }
            }
            
        }


        /// <summary>
        /// Both end points are moved by GridUtilities.AdjustPoint using the device pixel size and
        /// pen thickness before drawing, the same way for every segment.
        /// </summary>
        private void DrawLine(DrawingContext drawingContext, Pen pen, double dpiFactor, Thickness thickness, Point point1, Point point2)
        {
            Point adjustedPoint1 = GridUtilities.AdjustPoint(point1, dpiFactor, thickness);
            Point adjustedPoint2 = GridUtilities.AdjustPoint(point2, dpiFactor, thickness);

            drawingContext.DrawLine(pen, adjustedPoint1, adjustedPoint2);
        }

        // this is used to keep track of the info we need when the rendering is done
        private struct StackEntry
        {
            /// <summary>
            /// Where the open vertical line for this depth begins; closing draws from here to a
            /// stop point, the adorner edge, or the next sibling.
            /// </summary>
            internal readonly Point _lineStartPoint;
            /// <summary>
            /// Tested when the walk ends to choose between stopping at the stop point and running
            /// to the edge.
            /// </summary>
            internal readonly Record _record;
            internal readonly bool _isExpanderVisible;

            internal StackEntry(Point lineStartPoint, Record record, bool isExpanderVisible)
            {
                _lineStartPoint = lineStartPoint;
                _record = record;
                _isExpanderVisible = isExpanderVisible;
            }
        }

        #endregion // OnRender

        #region GetFixedRecordPresenters

        /// <summary>
        /// Yields presenters for the top-fixed records (indices 0 up to the top-fixed count) or the
        /// bottom-fixed ones (the last bottom-fixed count indices) of the root viewable records.
        /// Example: 10 records with 2 fixed at the bottom gives indices 8 and 9. Records without a
        /// presenter are skipped.
        /// </summary>
        private IEnumerable<RecordPresenter> GetFixedRecordPresenters(bool top)
        {
            var rootvrc = this._presenter.ViewableRecords;
            int count = rootvrc.Count;
            var bottomFixedCount = rootvrc.CountOfFixedRecordsOnBottom;
            var topFixedCount = rootvrc.CountOfFixedRecordsOnTop;

            int start = top ? 0 : count - bottomFixedCount;
            int end = top ? topFixedCount : count;

            for (int i = start; i < end; i++)
            {
                var record = rootvrc[i];

                if (record != null)
                {
                    var rp = record.AssociatedRecordPresenter;

                    if (rp != null)
                        yield return rp;
                }
            }
        }
        #endregion // GetFixedRecordPresenters

        #region GetRecordPresenters

        /// <summary>
        /// Single source of presenters for both arrange and render, so clip and lines always cover
        /// the same set.
        /// </summary>
        private IEnumerable<RecordPresenter> GetRecordPresenters()
        {
            switch (this._area)
            {
                case Area.BottomFixedOnly:
                    return this.GetFixedRecordPresenters(false);
                case Area.TopFixedOnly:
                    return this.GetFixedRecordPresenters(true);
                case Area.ScrollableOnly:
                    return this.GetScrollableRecordPresenters();
                case Area.All:
                default:
                    return this._presenter.GetRecordPresentersInView(true, true, true, true);
            }
        }
        #endregion //GetRecordPresenters

        #region GetScrollableRecordPresenters

        /// <summary>
        /// Keeps child records and unfixed root records; fixed root records and presenters without
        /// a record are left out.
        /// </summary>
        private IEnumerable<RecordPresenter> GetScrollableRecordPresenters()
        {
            foreach (var rp in this._presenter.GetRecordPresentersInView(true, true, true, true))
            {
                var record = rp.Record;

                if (record != null)
                {
                    if (record.ParentRecord != null || !record.IsFixed)
                        yield return rp;
                }
            }
        }
        #endregion //GetScrollableRecordPresenters		
    
        #region IsLineContinuationRequired
        /// <summary>
        /// Decides whether a line runs past the first (start true) or last (start false) record
        /// toward the next region. For fixed regions the incoming flag is ignored and the answer
        /// depends only on direction and on the record being expanded with children.
        /// </summary>
        private bool IsLineContinuationRequired(bool continueLines, bool start, bool forward, ViewableRecordCollection rootVrc, Record record)
        {
            switch (this._area)
            {
                // Bottom-fixed lines reach up only when walking in reverse and the first record
                // drawn is an expanded parent with children.
                case Area.BottomFixedOnly:
                    // continue lines up if we have children
                    return start && !forward && record.IsExpanded && record.HasChildrenInternal;
                // Top-fixed lines reach down only when walking forward and the last record drawn
                // is an expanded parent with children.
                case Area.TopFixedOnly:
                    // continue down if we have children
                    return !start && forward && record.IsExpanded && record.HasChildrenInternal;
                case Area.ScrollableOnly:
                case Area.All:
                default:
                    {
                        if (continueLines)
                        {
                            // if we're dealing with the "at the start" and the direction is forward then
                            // we need to continue the lines if the record's index is after the fixed at top records.
                            // otherwise we're at the end so we need to exclude the fixed at bottom ones
                            bool continueForward = start;

                            // Reversing the walk swaps the ends, so continueForward is true when
                            // the record sits at the top edge (forward start or reverse end) and
                            // false at the bottom edge.
                            if (forward == false)
                                continueForward = continueForward == false;

                            // Bottom edge: continue unless the record sits at the position just
                            // before the bottom-fixed records. Example: scroll count 20 with 2
                            // fixed on the bottom stops at position 17.
                            if (continueForward)
                            {
                                // Top edge: continue only when the record lies past the top-fixed
                                // records. Example: 2 fixed on top, position 3 continues, position
                                // 2 does not.
                                return record.OverallScrollPosition > rootVrc.CountOfFixedRecordsOnTop;
                            }
                            else
                            {
                                // if this record is before the fixed at bottom records then continue the records
                                return record.OverallScrollPosition != ((IViewPanelInfo)this._presenter).OverallScrollCount - (rootVrc.CountOfFixedRecordsOnBottom + 1);
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
            }
        }
        #endregion // IsLineContinuationRequired
    }

}
