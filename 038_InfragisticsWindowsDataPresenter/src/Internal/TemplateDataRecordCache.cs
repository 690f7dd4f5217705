/*
 * Builds a hidden template record for one field layout and caches the measurements taken from it.
 * It creates an off-screen DataRecordPresenter and GroupByRecordPresenter and fills the template's
 * cell and label panels with one placeholder per in-layout field. It then measures and arranges
 * them once and records the results: which cells, labels and filter cells are virtualized, the
 * control created per element key, and the offsets and chrome between record edges and their
 * content. Most queries first call VerifyCache. That builds everything on first use, and re-syncs
 * the placeholders when BumpCacheVersion has moved _cacheVersion past _verifiedCacheVersion.
 * ReleaseCache drops the template so it is rebuilt from scratch. When the layout has an
 * AlignmentFieldLayout, several size and count queries are answered by that layout's cache
 * instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Infragistics.Windows.DataPresenter.Internal
{
    internal class TemplateDataRecordCache
    {
        /// <summary>
        /// Sentinel for "not computed yet"; _templateGridSize starts here and ReleaseCache puts it
        /// back.
        /// </summary>
        internal static readonly Size NaNSize = new Size(double.NaN, double.NaN);

        /// <summary>
        /// Per-thread value shared by every cache on that thread. It holds the offset last passed
        /// for a depth-0 record in GetReportLayoutInfoForRecord, and serves as the base when an
        /// offset must be estimated for a deeper record.
        /// </summary>
        [ThreadStatic]
        private static double s_lastZeroIndentOffset = 20d;

        /// <summary>
        /// Attached flag set on panels. Only a change to true matters: it queues
        /// VerifyTemplateCache through the dispatcher so the template can be dropped if its record
        /// presenter received a different panel.
        /// </summary>
        internal static readonly DependencyProperty IsTemplateRecordPanelProperty = DependencyProperty.RegisterAttached(
            "IsTemplateRecordPanel",
            typeof(bool),
            typeof(TemplateDataRecordCache),
            new FrameworkPropertyMetadata(KnownBoxes.FalseBox, new PropertyChangedCallback(OnIsTemplateRecordPanelChanged)));

        private FieldLayout _fieldLayout;
        /// <summary>
        /// The hidden template DataRecordPresenter; a null here means nothing has been built, and
        /// ReleaseCache returns early.
        /// </summary>
        private DataRecordPresenter _lastRecordPresenter;
        /// <summary>
        /// VerifyCache treats a null cell area as "template not built" and calls
        /// InitializeCachedCellArea.
        /// </summary>
        private DataRecordCellArea _lastCellArea;
        /// <summary>
        /// Panel named "ContentItemGrid" inside the template cell area; holds one CellPlaceholder
        /// per in-layout field.
        /// </summary>
        private Panel _lastCellPanel;
        /// <summary>
        /// Panel named "HeaderItemGrid" inside the template header area; holds the label
        /// placeholders.
        /// </summary>
        private Panel _lastLabelPanel;
        /// <summary>
        /// Cell placeholders sorted by the fields' IndexForCompare; a field's TemplateCellIndex is
        /// its position in this list.
        /// </summary>
        private List<CellPlaceholder> _cellPlaceHolders;
        /// <summary>
        /// Keyed by the field's CellElementKey, so fields sharing a key share one entry and the
        /// last one cached wins.
        /// </summary>
        private Dictionary<CellElementKey, Control> _cellElements;
        private Dictionary<LabelElementKey, Control> _labelElements;
        private bool _isInitializingCache;
        /// <summary>
        /// Virtualized and non-virtualized field lists are filled together in InitializeCellInfo
        /// and each is sorted by IndexForCompare.
        /// </summary>
        private List<Field> _virtualizedCellFields;
        private List<Field> _unVirtualizedCellFields;
        private List<Field> _virtualizedFilterCellFields;
        private List<Field> _unVirtualizedFilterCellFields;
        /// <summary>
        /// Maps each filter cell element key to the first virtualized cell field that uses it; that
        /// field is the one measured for the key.
        /// </summary>
        private Dictionary<FilterCellElementKey, Field> _filterCellFieldMap;
        private List<Field> _virtualizedLabelFields;
        private List<Field> _unVirtualizedLabelFields;
        private List<GridDefinitionLayoutItem> _rowLayoutItems;
        private List<GridDefinitionLayoutItem> _colLayoutItems;
        /// <summary>
        /// Only fields spanning a single absolute-width column or absolute-height row get an entry
        /// here.
        /// </summary>
        private Dictionary<Field, Size> _gridDefinitionSizes;
        private List<Field> _allFields;
        /// <summary>
        /// Gaps between the record presenter's edges and its content site, along the layout's cross
        /// axis; filled by InitializeCachedCellArea.
        /// </summary>
        private double _nearOffsetDataRecord;
        private double _farOffsetDataRecord;
        /// <summary>
        /// Gaps between the content site and its ContentItemGrid; the ToRP pair below measures the
        /// same grid against the record presenter.
        /// </summary>
        private double _nearOffsetVirtualizingPanel;
        private double _farOffsetVirtualizingPanel;
        private double _nearOffsetVirtualizingPanelToRP;
        private double _farOffsetVirtualizingPanelToRP;
        /// <summary>
        /// Largest record selector number size seen per NestingDepthOfDataRcds, plus the overall
        /// largest; these only ever grow.
        /// </summary>
        private List<Size> _levelRecordNumberSizes;
        private Size _largestRecordNumberSize;
        private List<Control> _cellElementsInReportOrder;
        /// <summary>
        /// Report layout infos keyed by the record offset they were built for, so records sharing
        /// an offset share one info.
        /// </summary>
        private Dictionary<double, ReportLayoutInfo> _reportLayoutInfos;
        private Dictionary<int, double> _reportLayoutNestingDepthOffsetCache;
        /// <summary>
        /// Inputs of the last report layout; a change in any of these three discards the report
        /// caches.
        /// </summary>
        private double _lastPanelExtent;
        private bool _lastIsHorizontal;
        private CellPageSpanStrategy _lastCellPageSpanStrategy;
        private bool _wasOnAutoSizeCalculateCalled;
        private Dictionary<CellElementKey, Thickness> _cellPresenterMargins;
        private GroupByRecordPresenter _lastGroupByPresenter;
        /// <summary>
        /// Auto-fit cell area sizes keyed by record nesting depth; NaN stored as a value reads back
        /// as "no cached size".
        /// </summary>
        private Dictionary<int, double> _autoFitCellAreaWidthCache;
        private Dictionary<int, double> _autoFitCellAreaHeightCache;
        private GridFieldMap _cellFieldMap;
        private GridFieldMap _labelFieldMap;
        private Dictionary<SummaryDisplayAreaContext, Tuple<IList<Field>, IList<Field>>> _virtualizedSummaryFieldCache;
        /// <summary>
        /// NaN in these fields means "not measured yet"; ReleaseCache resets them all to NaN.
        /// </summary>
        private Size _templateGridSize = NaNSize;
        private double _nearOffsetGroupByRecord = double.NaN;
        private double _nearOffsetExpandableFieldRecord = double.NaN;
        private double _farOffsetGroupByRecord = double.NaN;
        private double _farOffsetExpandableFieldRecord = double.NaN;
        private double _nearOffsetGroupByChrome = double.NaN;
        private double _nearOffsetExpandableFieldChrome = double.NaN;
        private double _nearOffsetDataRecordChrome = double.NaN;
        private double _farOffsetDataRecordChrome = double.NaN;
        private double _farOffsetGroupByChrome = double.NaN;
        private double _farOffsetExpandableFieldChrome = double.NaN;
        /// <summary>
        /// Starting at 1 against -1 marks the cache stale before the first verification;
        /// InitializeCachedCellArea copies _cacheVersion into _verifiedCacheVersion.
        /// </summary>
        private int _cacheVersion = 1;
        private int _verifiedCacheVersion = -1;
        /// <summary>
        /// Combined version of summaries, fields, layout items and this cache at the time
        /// _virtualizedSummaryFieldCache was last cleared.
        /// </summary>
        private int _verifiedSummaryFieldsVersion = -1;

        /// <summary>
        /// Only stores the layout and creates the summary cache; the template itself is built
        /// lazily by the first query that calls VerifyCache.
        /// </summary>
        internal TemplateDataRecordCache(FieldLayout fieldLayout)
        {
            _fieldLayout = fieldLayout;
            _virtualizedSummaryFieldCache = new Dictionary<SummaryDisplayAreaContext, Tuple<IList<Field>, IList<Field>>>();
        }

        /// <summary>
        /// Non-virtualized plus virtualized cell fields, sorted by IndexForCompare. Stays null when
        /// no template cell panel could be built.
        /// </summary>
        internal List<Field> AllFields
        {
            get
            {
                VerifyCache();
                return _allFields;
            }
        }

        /// <summary>
        /// Incremented by BumpCacheVersion(false) and by ReleaseCache, so callers can compare it
        /// against a value they saved earlier.
        /// </summary>
        internal int CacheVersion
        {
            get { return _cacheVersion; }
        }

        /// <summary>
        /// Built only for report controls, and kept until CacheCellElement adds a cell element.
        /// Elements are ordered by ReportElementComparer along columns in vertical views and along
        /// rows otherwise. For any other presenter it returns whatever was last built, normally
        /// null.
        /// </summary>
        public List<Control> CellElementsInReportOrder
        {
            get
            {
                if (_cellElementsInReportOrder == null && _fieldLayout.DataPresenter.IsReportControl)
                {
                    VerifyCache();
                    Control[] elements = new Control[_cellElements.Count];
                    if (elements.Length != 0)
                    {
                        _cellElements.Values.CopyTo(elements, 0);
                        if (elements.Length > 1)
                        {
                            // items refers to the same array as elements through array covariance,
                            // so the list built below reflects the order SortMerge leaves in it.
                            object[] items = elements;
                            bool isVertical = _fieldLayout.DataPresenter.CurrentViewInternal.LogicalOrientation == Orientation.Vertical;
                            CoreUtilities.SortMerge(items, new ReportElementComparer(isVertical));
                        }
                    }
                    _cellElementsInReportOrder = new List<Control>(elements);
                }
                return _cellElementsInReportOrder;
            }
        }

        /// <summary>
        /// Built on first use from the layout's export positions; BumpCacheVersion and ReleaseCache
        /// set it back to null.
        /// </summary>
        internal GridFieldMap CellFieldMap
        {
            get
            {
                if (_cellFieldMap == null)
                    _cellFieldMap = InitializeCompressedFieldMap(false);
                return _cellFieldMap;
            }
        }

        /// <summary>
        /// Row and column layout items are created together by InitializeGridDefinitionItems; a
        /// null list here means neither has been built.
        /// </summary>
        internal IList<GridDefinitionLayoutItem> GridColumnLayoutItems
        {
            get
            {
                if (_colLayoutItems == null)
                    InitializeGridDefinitionItems();
                return _colLayoutItems;
            }
        }

        internal IList<GridDefinitionLayoutItem> GridRowLayoutItems
        {
            get
            {
                if (_rowLayoutItems == null)
                    InitializeGridDefinitionItems();
                return _rowLayoutItems;
            }
        }

        /// <summary>
        /// True while InitializeCachedCellArea or ReinitializeCellInfo runs. Template-changed and
        /// panel notifications raised by the build itself are ignored while it is set.
        /// </summary>
        internal bool IsInitializingCache
        {
            get { return _isInitializingCache; }
        }

        private static bool GetIsTemplateRecordPanel(DependencyObject d)
        {
            return (bool)d.GetValue(IsTemplateRecordPanelProperty);
        }

        private static void SetIsTemplateRecordPanel(DependencyObject d, bool value)
        {
            d.SetValue(IsTemplateRecordPanelProperty, value);
        }

        private static void OnIsTemplateRecordPanelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // BeginInvoke defers the check until after this property change has finished, rather
            // than walking the tree while the value is being set.
            if (true.Equals(e.NewValue))
                d.Dispatcher.BeginInvoke(DispatcherPriority.Send, new DispatcherOperationCallback(VerifyTemplateCache), d);
        }

        /// <summary>
        /// Dispatcher callback. It finds the nearest RecordPresenter above the panel and lets that
        /// presenter's field layout cache decide whether the panel belongs to its template. Returns
        /// null because the callback result is unused.
        /// </summary>
        private static object VerifyTemplateCache(object param)
        {
            Panel panel = param as Panel;
            if (panel != null)
            {
                RecordPresenter recordPresenter = Utilities.GetAncestorFromType(panel, typeof(RecordPresenter), true) as RecordPresenter;
                FieldLayout fieldLayout = recordPresenter != null ? recordPresenter.FieldLayout : null;
                if (fieldLayout != null)
                    fieldLayout.TemplateDataRecordCache.VerifyTemplateRecordPanel(panel, recordPresenter);
            }
            return null;
        }

        /// <summary>
        /// Label counterpart of CellFieldMap, built from header positions and cleared by the same
        /// calls.
        /// </summary>
        internal GridFieldMap LabelFieldMap
        {
            get
            {
                if (_labelFieldMap == null)
                    _labelFieldMap = InitializeCompressedFieldMap(true);
                return _labelFieldMap;
            }
        }

        internal List<Field> NonVirtualizedCellFields
        {
            get
            {
                VerifyCache();
                return _unVirtualizedCellFields;
            }
        }

        internal List<Field> NonVirtualizedFilterCellFields
        {
            get
            {
                VerifyCache();
                return _unVirtualizedFilterCellFields;
            }
        }

        internal List<Field> NonVirtualizedLabelFields
        {
            get
            {
                VerifyCache();
                return _unVirtualizedLabelFields;
            }
        }

        /// <summary>
        /// An alignment layout answers for this one. Otherwise the size is taken from the
        /// generator's template grid while building grid items, and stays NaNSize when there is no
        /// template grid.
        /// </summary>
        internal Size TemplateGridSize
        {
            get
            {
                FieldLayout alignmentLayout = _fieldLayout.AlignmentFieldLayout;
                if (alignmentLayout != null)
                    return alignmentLayout.TemplateDataRecordCache.TemplateGridSize;

                if (_rowLayoutItems == null)
                    InitializeGridDefinitionItems();
                return _templateGridSize;
            }
        }

        internal List<Field> VirtualizedCellFields
        {
            get
            {
                VerifyCache();
                return _virtualizedCellFields;
            }
        }

        internal List<Field> VirtualizedFilterCellFields
        {
            get
            {
                VerifyCache();
                return _virtualizedFilterCellFields;
            }
        }

        internal List<Field> VirtualizedLabelFields
        {
            get
            {
                VerifyCache();
                return _virtualizedLabelFields;
            }
        }

        /// <summary>
        /// Field maps and cached summary splits are always dropped. With releaseCache the whole
        /// template is torn down; ReleaseCache increments the version only when a template existed.
        /// Otherwise only the version moves, and the next VerifyCache re-syncs the existing
        /// placeholders through ReinitializeCellInfo instead of rebuilding the presenters.
        /// </summary>
        internal void BumpCacheVersion(bool releaseCache)
        {
            _cellFieldMap = null;
            _labelFieldMap = null;
            _virtualizedSummaryFieldCache.Clear();
            if (releaseCache)
            {
                ReleaseCache();
                return;
            }
            _cacheVersion++;
        }

        /// <summary>
        /// Records the control a placeholder created, keyed by the field's label or cell element
        /// key; a later call for the same key replaces the earlier control.
        /// </summary>
        internal void CacheCellElement(Field field, Control control, bool label)
        {
            if (label)
            {
                if (_labelElements == null)
                    _labelElements = new Dictionary<LabelElementKey, Control>();
                _labelElements[field.LabelElementKey] = control;
                return;
            }

            if (_cellElements == null)
                _cellElements = new Dictionary<CellElementKey, Control>();
            _cellElements[field.CellElementKey] = control;
            // The report-ordered list contains only cell elements, so only adding a cell
            // invalidates it.
            _cellElementsInReportOrder = null;
        }

        /// <summary>
        /// True when no element is cached for the field. False when the element has no
        /// CellValuePresenter, or the presenter has no editor. Otherwise it is true only when the
        /// editor's extent along the given orientation does not depend on its value; a null
        /// orientation uses the layout's.
        /// </summary>
        internal bool EditorAllowsVirtualization(Field field, Orientation? orientation)
        {
            VerifyCache();
            Control element = GetCellElement(field);
            if (element == null)
                return true;

            CellValuePresenter cvp;
            if (element is CellValuePresenter)
                cvp = (CellValuePresenter)element;
            else if (element is CellPresenter)
                cvp = ((CellPresenter)element).CellValuePresenter;
            else
                cvp = null;

            // Applying the template makes sure the presenter has created its Editor before it is
            // inspected.
            if (cvp != null)
                cvp.ApplyTemplate();

            if (cvp != null && cvp.Editor != null)
            {
                Orientation resolved = orientation ?? (_fieldLayout.IsHorizontal ? Orientation.Horizontal : Orientation.Vertical);
                return !cvp.Editor.IsExtentBasedOnValue(resolved);
            }
            return false;
        }

        /// <summary>
        /// Returns null when nothing was stored for the record's nesting depth or the stored value
        /// is NaN. For example, SetCachedAutoFitHeight(rcd, double.NaN) makes this return null
        /// again for that depth.
        /// </summary>
        internal double? GetCachedAutoFitHeight(Record rcd)
        {
            double height = double.NaN;
            if (_autoFitCellAreaHeightCache != null && _autoFitCellAreaHeightCache.TryGetValue(rcd.NestingDepth, out height) && !double.IsNaN(height))
                return height;
            return null;
        }

        /// <summary>
        /// Width counterpart of GetCachedAutoFitHeight, using the same per-depth rule.
        /// </summary>
        internal double? GetCachedAutoFitWidth(Record rcd)
        {
            double width = double.NaN;
            if (_autoFitCellAreaWidthCache != null && _autoFitCellAreaWidthCache.TryGetValue(rcd.NestingDepth, out width) && !double.IsNaN(width))
                return width;
            return null;
        }

        /// <summary>
        /// Number of cell placeholders in the template, or 0 when none were built; answered by the
        /// alignment layout's cache when there is one.
        /// </summary>
        internal int GetCellCount()
        {
            VerifyCache();
            FieldLayout alignmentLayout = _fieldLayout.AlignmentFieldLayout;
            if (alignmentLayout != null)
                return alignmentLayout.TemplateDataRecordCache.GetCellCount();

            if (_cellPlaceHolders == null)
                return 0;
            return _cellPlaceHolders.Count;
        }

        internal Control GetCellElement(Field field)
        {
            return GetCellElement(field, false);
        }

        /// <summary>
        /// Looks up the cell or label dictionary by the field's element key. Returns null when that
        /// dictionary was never created or has no entry.
        /// </summary>
        internal Control GetCellElement(Field field, bool label)
        {
            if ((!label && _cellElements == null) || (label && _labelElements == null))
                return null;

            Control element;
            if (label)
                _labelElements.TryGetValue(field.LabelElementKey, out element);
            else
                _cellElements.TryGetValue(field.CellElementKey, out element);
            return element;
        }

        /// <summary>
        /// index runs from 0 to GetCellCount() - 1 in TemplateCellIndex order.
        /// </summary>
        internal CellPlaceholder GetCellPlaceHolder(int index)
        {
            VerifyCache();
            return _cellPlaceHolders[index];
        }

        internal CellValuePresenter GetCellValuePresenter(Field field)
        {
            return GetCellValuePresenter(field, false);
        }

        /// <summary>
        /// With createIfNull, a field that has no element yet gets a new placeholder in the
        /// template cell panel, which is then measured at infinite size. The lookup is retried once
        /// without creation, so at most one placeholder is added per call, and null comes back if
        /// measuring registered no element. A CellPresenter yields its inner CellValuePresenter.
        /// </summary>
        internal CellValuePresenter GetCellValuePresenter(Field field, bool createIfNull)
        {
            VerifyCache();
            FrameworkElement element = GetCellElement(field);
            if (createIfNull && element == null && _lastCellPanel != null && field != null && field.IsValid)
            {
                CellPlaceholder placeholder = AddPlaceholder(_lastCellPanel, field, false);
                placeholder.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                return GetCellValuePresenter(field, false);
            }

            if (element is CellPresenter)
                return ((CellPresenter)element).CellValuePresenter;
            return element as CellValuePresenter;
        }

        /// <summary>
        /// Looks in the label elements first, then falls back to the cell element, which may be a
        /// CellPresenter carrying its own label.
        /// </summary>
        private LabelPresenter GetLabelPresenter(Field field)
        {
            VerifyCache();
            LabelPresenter labelPresenter = GetCellElement(field, true) as LabelPresenter;
            if (labelPresenter != null)
                return labelPresenter;

            FrameworkElement element = GetCellElement(field);
            if (element is CellPresenter)
                return ((CellPresenter)element).LabelPresenter;
            return element as LabelPresenter;
        }

        /// <summary>
        /// While the cache is being built, VerifyCache is skipped because the build is what fills
        /// the margins. Missing entries give a zero Thickness.
        /// </summary>
        internal Thickness GetCellPresenterMargin(Field field)
        {
            if (_cellPresenterMargins == null && !_isInitializingCache)
                VerifyCache();

            Thickness margin;
            if (_cellPresenterMargins == null || !_cellPresenterMargins.TryGetValue(field.CellElementKey, out margin))
                margin = default(Thickness);
            return margin;
        }

        internal double GetCellValuePresenterHeight(Field field)
        {
            Size size;
            if (GetCellValuePresenterDesiredSize(field, out size))
                return size.Height;
            return double.NaN;
        }

        /// <summary>
        /// Reports the presenter's DesiredSize from its last measure without measuring again;
        /// returns false with Size.Empty when the field has no presenter.
        /// </summary>
        internal bool GetCellValuePresenterDesiredSize(Field field, out Size size)
        {
            CellValuePresenter cvp = GetCellValuePresenter(field);
            if (cvp != null)
            {
                size = cvp.DesiredSize;
                return true;
            }
            size = Size.Empty;
            return false;
        }

        /// <summary>
        /// Returns the absolute width of the single template column the field occupies, and
        /// otherwise the passed extent. For example, a field in a 120-pixel absolute column returns
        /// 120, while one in a star column or spanning two columns returns extent unchanged.
        /// </summary>
        internal double GetDefaultCellWidth(Field field, double extent)
        {
            if (_gridDefinitionSizes == null)
                InitializeGridDefinitionItems();

            Size size;
            if (_gridDefinitionSizes.TryGetValue(field, out size) && !double.IsNaN(size.Width))
                extent = size.Width;
            return extent;
        }

        internal Field GetField(int index)
        {
            return GetCellPlaceHolder(index).Field;
        }

        /// <summary>
        /// VerifyCache runs first so the index reflects the current placeholders; fields not placed
        /// in the template have -1.
        /// </summary>
        internal int GetFieldIndex(Field field)
        {
            VerifyCache();
            return field.TemplateCellIndex;
        }

        /// <summary>
        /// Returns the field whose filter cell is measured for this field's filter key, or null
        /// when the key is not mapped.
        /// </summary>
        internal Field GetFilterFieldToMeasure(Field field)
        {
            VerifyCache();
            Field filterField;
            _filterCellFieldMap.TryGetValue(field.FilterCellElementKey, out filterField);
            return filterField;
        }

        internal double GetLabelPresenterHeight(Field field)
        {
            Size size;
            if (GetLabelPresenterDesiredSize(field, out size))
                return size.Height;
            return double.NaN;
        }

        /// <summary>
        /// Measures the label at infinite size only if its measure is invalid, so an up-to-date
        /// DesiredSize is returned without re-measuring.
        /// </summary>
        private bool GetLabelPresenterDesiredSize(Field field, out Size size)
        {
            LabelPresenter labelPresenter = GetLabelPresenter(field);
            if (labelPresenter != null)
            {
                if (!labelPresenter.IsMeasureValid)
                    labelPresenter.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                size = labelPresenter.DesiredSize;
                return true;
            }
            size = Size.Empty;
            return false;
        }

        /// <summary>
        /// Asks for a placeholder whose control belongs to this field, then applies templates and
        /// measures that control if needed. The label width is read from the LabelPresenter found
        /// inside it. Returns NaN when there is no placeholder or no label presenter.
        /// </summary>
        internal double GetLabelPresenterWidth(Field field)
        {
            CellPlaceholder placeholder = GetPlaceHolder(field, true, true);
            if (placeholder != null)
            {
                Control child = placeholder.ChildCellElement;
                if (!child.IsMeasureValid)
                {
                    VirtualizingDataRecordCellPanel.ApplyTemplateRecursively(child);
                    child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                }

                LabelPresenter labelPresenter = AutoSizeFieldHelper.GetCellElement(child, true) as LabelPresenter;
                if (labelPresenter != null)
                    return labelPresenter.DesiredSize.Width;
            }
            return double.NaN;
        }

        /// <summary>
        /// Returns the chrome between a record's nested content site and the ItemsPresenter inside
        /// it, on the near or far side. Values are cached per record kind; record kinds other than
        /// data, group-by and expandable-field records get 0. When nothing is cached yet, both
        /// elements must already be arranged. Otherwise 0 is returned and nothing is cached, so a
        /// later call measures again.
        /// </summary>
        internal double GetNestedContentChrome(Record record, bool near)
        {
            double cached;
            if (record is DataRecord)
                cached = near ? _nearOffsetDataRecordChrome : _farOffsetDataRecordChrome;
            else if (record is GroupByRecord)
                cached = near ? _nearOffsetGroupByChrome : _farOffsetGroupByChrome;
            else if (record is ExpandableFieldRecord)
                cached = near ? _nearOffsetExpandableFieldChrome : _farOffsetExpandableFieldChrome;
            else
                return 0d;

            if (!double.IsNaN(cached))
                return cached;

            RecordPresenter recordPresenter = record.AssociatedRecordPresenter;
            if (recordPresenter == null || recordPresenter.NestedContent == null)
                return 0d;

            FrameworkElement nestedSite = recordPresenter.GetNestedContentSite();
            double nearOffset = 0d;
            double farOffset = 0d;

            if (nestedSite != null)
            {
                RecordListControl recordList = recordPresenter.NestedContent as RecordListControl;
                ItemsPresenter itemsPresenter = recordList != null
                    ? Utilities.GetDescendantFromType(recordList, typeof(ItemsPresenter), true) as ItemsPresenter
                    : null;

                if (itemsPresenter != null && itemsPresenter.IsArrangeValid && nestedSite.IsArrangeValid)
                {
                    Size itemsSize = itemsPresenter.DesiredSize;
                    Size siteSize = nestedSite.DesiredSize;
                    // Measuring both corners inside the site, then applying the site's
                    // RenderTransform, gives the gaps on each side. For example, in a vertical
                    // layout, a 300-wide site whose items span X 12 to 290 gives near 12 and far
                    // 10.
                    Point topLeft = itemsPresenter.TranslatePoint(default(Point), nestedSite);
                    Point bottomRight = itemsPresenter.TranslatePoint(new Point(itemsSize.Width, itemsSize.Height), nestedSite);

                    GeneralTransform transform = nestedSite.RenderTransform;
                    if (transform != Transform.Identity && transform != null)
                    {
                        topLeft = transform.Transform(topLeft);
                        bottomRight = transform.Transform(bottomRight);
                    }

                    if (_fieldLayout.IsHorizontal)
                    {
                        nearOffset = topLeft.Y;
                        farOffset = siteSize.Height - bottomRight.Y;
                    }
                    else
                    {
                        nearOffset = topLeft.X;
                        farOffset = siteSize.Width - bottomRight.X;
                    }

                    // Values within rounding of zero are snapped to exactly 0.
                    if (GridUtilities.AreClose(0d, nearOffset))
                        nearOffset = 0d;
                    if (GridUtilities.AreClose(0d, farOffset))
                        farOffset = 0d;

                    if (record is DataRecord)
                    {
                        _nearOffsetDataRecordChrome = nearOffset;
                        _farOffsetDataRecordChrome = farOffset;
                    }
                    else if (record is GroupByRecord)
                    {
                        _nearOffsetGroupByChrome = nearOffset;
                        _farOffsetGroupByChrome = farOffset;
                    }
                    else
                    {
                        _nearOffsetExpandableFieldChrome = nearOffset;
                        _farOffsetExpandableFieldChrome = farOffset;
                    }

                    // Cached chrome changes record indentation, so the layout's indent version is
                    // bumped to make dependents recalculate.
                    _fieldLayout.BumpRecordIndentVersion();
                }
            }

            return near ? nearOffset : farOffset;
        }

        /// <summary>
        /// Builds the template cell area if needed. For labels it searches the label panel first,
        /// then falls back to the cell placeholder at the field's TemplateCellIndex. With
        /// requireMatchingField, a placeholder whose child belongs to another field, as happens
        /// when fields share an element key, is made to create its own control.
        /// </summary>
        internal CellPlaceholder GetPlaceHolder(Field f, bool label, bool requireMatchingField)
        {
            if (_lastCellArea == null)
                InitializeCachedCellArea();

            CellPlaceholder placeholder = null;
            if (label && _lastLabelPanel != null)
                placeholder = GetPlacedholder(_lastLabelPanel, f);

            if (placeholder == null && f.TemplateCellIndex >= 0)
                placeholder = _cellPlaceHolders[f.TemplateCellIndex];

            if (placeholder != null && placeholder.ChildCellElement != null)
            {
                if (requireMatchingField && f != GridUtilities.GetFieldFromControl(placeholder.ChildCellElement))
                    placeholder.EnsureHasOwnControl();
            }
            return placeholder;
        }

        /// <summary>
        /// Linear scan of the panel's visual children; returns the first placeholder for the field.
        /// </summary>
        private static CellPlaceholder GetPlacedholder(Panel parent, Field field)
        {
            for (int i = 0, count = VisualTreeHelper.GetChildrenCount(parent); i < count; i++)
            {
                CellPlaceholder placeholder = VisualTreeHelper.GetChild(parent, i) as CellPlaceholder;
                if (placeholder != null && placeholder.Field == field)
                    return placeholder;
            }
            return null;
        }

        /// <summary>
        /// Adds up the requested sides of the gap between the content site and its ContentItemGrid.
        /// Both sides stay 0 when the template had no content site or grid.
        /// </summary>
        internal double GetVirtPanelOffset(bool near, bool far)
        {
            VerifyCache();
            double offset = 0d;
            if (near)
                offset += _nearOffsetVirtualizingPanel;
            if (far)
                offset += _farOffsetVirtualizingPanel;
            return offset;
        }

        /// <summary>
        /// Same as GetVirtPanelOffset, but measured from the record presenter's edges instead of
        /// the content site's.
        /// </summary>
        internal double GetVirtPanelOffsetToRecordPresenter(bool near, bool far)
        {
            VerifyCache();
            double offset = 0d;
            if (near)
                offset += _nearOffsetVirtualizingPanelToRP;
            if (far)
                offset += _farOffsetVirtualizingPanelToRP;
            return offset;
        }

        /// <summary>
        /// The cached splits are dropped whenever the sum of the summaries, fields, layout-item and
        /// cache versions differs from the last one seen. The split for each
        /// SummaryDisplayAreaContext is then computed once and reused.
        /// </summary>
        internal void GetVirtualizedSummaryFields(SummaryRecord record, out IList<Field> virtualizedFields, out IList<Field> nonVirtualizedFields)
        {
            VerifyCache();
            int version = _fieldLayout.SummaryDefinitions.SummariesVersion + _fieldLayout.Fields.Version + _fieldLayout.LayoutItemVersion + _cacheVersion;
            if (_verifiedSummaryFieldsVersion != version)
            {
                _verifiedSummaryFieldsVersion = version;
                _virtualizedSummaryFieldCache.Clear();
            }

            Tuple<IList<Field>, IList<Field>> cached;
            if (!_virtualizedSummaryFieldCache.TryGetValue(record.SummaryDisplayAreaContext, out cached))
            {
                CreateVirtualizedSummaryFieldList(record, out virtualizedFields, out nonVirtualizedFields);
                _virtualizedSummaryFieldCache[record.SummaryDisplayAreaContext] = Tuple.Create(virtualizedFields, nonVirtualizedFields);
                return;
            }

            virtualizedFields = cached.Item1;
            nonVirtualizedFields = cached.Item2;
        }

        internal double GetRecordOffset(Record record, bool near)
        {
            if (record == null)
                return 0d;

            VerifyCache();
            double offset = near ? _nearOffsetDataRecord : _farOffsetDataRecord;

            if (record is DataRecord || record is SummaryRecord)
                return offset;

            if (record is GroupByRecord)
            {
                if (!double.IsNaN(_nearOffsetGroupByRecord))
                    return near ? _nearOffsetGroupByRecord : _farOffsetGroupByRecord;
            }
            else if (record is ExpandableFieldRecord)
            {
                if (!double.IsNaN(_nearOffsetExpandableFieldRecord))
                    return near ? _nearOffsetExpandableFieldRecord : _farOffsetExpandableFieldRecord;
            }
            else
            {
                return offset;
            }

            RecordPresenter recordPresenter = record.AssociatedRecordPresenter;
            if (recordPresenter == null || !recordPresenter.IsInitialized || !recordPresenter.IsArrangeValid)
                return offset;

            // From here the result is 0 unless a measurement succeeds with a nonzero side.
            offset = 0d;
            double nearOffset, farOffset;
            if (GetRecordOffset(recordPresenter, out nearOffset, out farOffset))
            {
                // A result of zero on both sides is not cached, so later calls measure again.
                if (nearOffset != 0d || farOffset != 0d)
                {
                    if (record is GroupByRecord)
                    {
                        _nearOffsetGroupByRecord = nearOffset;
                        _farOffsetGroupByRecord = farOffset;
                    }
                    else
                    {
                        _nearOffsetExpandableFieldRecord = nearOffset;
                        _farOffsetExpandableFieldRecord = farOffset;
                    }

                    _fieldLayout.BumpRecordIndentVersion();
                    offset += near ? nearOffset : farOffset;
                }
            }
            return offset;
        }

        /// <summary>
        /// Returns false, with both outputs NaN, when the presenter has no content site or field
        /// layout. For group-by presenters with a nested site the nested site is measured;
        /// otherwise the content site is. Size.Empty has negative-infinite dimensions, so without a
        /// nested site Math.Max simply takes the content size.
        /// </summary>
        private static bool GetRecordOffset(RecordPresenter rp, out double nearOffset, out double farOffset)
        {
            nearOffset = double.NaN;
            farOffset = double.NaN;

            FrameworkElement contentSite = rp == null ? null : rp.GetRecordContentSite();
            if (contentSite == null)
                return false;

            FieldLayout fieldLayout = rp.FieldLayout;
            if (fieldLayout == null)
                return false;

            Size contentSize = contentSite.DesiredSize;
            Size nestedSize;
            FrameworkElement nestedSite = rp.GetNestedContentSite();
            if (nestedSite != null)
                nestedSize = nestedSite.DesiredSize;
            else
                nestedSize = Size.Empty;

            Point maxPoint = new Point(Math.Max(contentSize.Width, nestedSize.Width), Math.Max(contentSize.Height, nestedSize.Height));
            Point topLeft, bottomRight;
            if (nestedSite != null && rp is GroupByRecordPresenter)
            {
                topLeft = nestedSite.TranslatePoint(default(Point), rp);
                bottomRight = nestedSite.TranslatePoint(maxPoint, rp);
            }
            else
            {
                topLeft = contentSite.TranslatePoint(default(Point), rp);
                bottomRight = contentSite.TranslatePoint(maxPoint, rp);
            }

            if (fieldLayout.IsHorizontal)
            {
                // Horizontal near offset includes the presenter's vertical margins whenever
                // either offset is nonzero. Example: content at Y 5 with margins 2 top and
                // 3 bottom gives 10.
                nearOffset = topLeft.Y;
                farOffset = rp.DesiredSize.Height - bottomRight.Y;
                if (GridUtilities.AreClose(farOffset, 0d))
                    farOffset = 0d;

                if (nearOffset != 0d || farOffset != 0d)
                {
                    Thickness margin = rp.Margin;
                    nearOffset = nearOffset + (margin.Top + margin.Bottom);
                }
            }
            else
            {
                // In vertical layouts the presenter's margins are not added to either offset.
                nearOffset = topLeft.X;
                farOffset = rp.DesiredSize.Width - bottomRight.X;
                if (GridUtilities.AreClose(farOffset, 0d))
                    farOffset = 0d;
            }
            return true;
        }

        /// <summary>
        /// Each data-record nesting depth gets its own largest number size. Tree views, null
        /// records and depths never measured use the overall largest size.
        /// </summary>
        internal Size GetRecordSelectorNumberSize(Record rcd)
        {
            FieldLayout alignmentLayout = _fieldLayout.AlignmentFieldLayout;
            if (alignmentLayout != null)
                return alignmentLayout.TemplateDataRecordCache.GetRecordSelectorNumberSize(rcd);

            if (!_fieldLayout.IsTreeView && rcd != null && _levelRecordNumberSizes != null)
            {
                int depth = rcd.NestingDepthOfDataRcds;
                if (depth < _levelRecordNumberSizes.Count)
                    return _levelRecordNumberSizes[depth];
            }
            return _largestRecordNumberSize;
        }

        /// <summary>
        /// Returns null and drops the report caches unless this is a report control with a section,
        /// a report view and a current panel. It also does so for auto-fit layouts, Scale
        /// horizontal pagination and the Continue span strategy. Otherwise it returns a shared
        /// ReportLayoutInfo for the record's offset against the panel's cross-axis extent.
        /// </summary>
        internal ReportLayoutInfo GetReportLayoutInfoForRecord(Record record, double? recordOffset)
        {
            DataPresenterReportControl reportControl = _fieldLayout.DataPresenter as DataPresenterReportControl;
            ReportViewBase reportView = null;
            Infragistics.Windows.Reporting.ReportSection section = null;
            if (reportControl != null)
            {
                reportView = reportControl.CurrentViewInternal as ReportViewBase;
                section = reportControl.Section;
            }

            if (reportControl == null
                || reportView == null
                || section == null
                || reportControl.CurrentPanel == null
                || _fieldLayout.IsAutoFit
                || section.Report.ReportSettings.HorizontalPaginationMode == Infragistics.Windows.Reporting.HorizontalPaginationMode.Scale
                || reportView.CellPageSpanStrategy == CellPageSpanStrategy.Continue)
            {
                _reportLayoutInfos = null;
                _reportLayoutNestingDepthOffsetCache = null;
                return null;
            }

            CellPageSpanStrategy spanStrategy = reportView.CellPageSpanStrategy;
            bool isHorizontal = _fieldLayout.IsHorizontal;
            double panelExtent = isHorizontal ? reportControl.CurrentPanel.ActualHeight : reportControl.CurrentPanel.ActualWidth;

            // A different panel extent, orientation or span strategy invalidates every info built
            // for the old page shape.
            if (panelExtent != _lastPanelExtent || isHorizontal != _lastIsHorizontal || spanStrategy != _lastCellPageSpanStrategy)
            {
                _lastPanelExtent = panelExtent;
                _lastIsHorizontal = isHorizontal;
                _lastCellPageSpanStrategy = spanStrategy;
                _reportLayoutInfos = null;
                _reportLayoutNestingDepthOffsetCache = null;
            }

            double offset;
            bool isTreeView = _fieldLayout.IsTreeView;
            // Tree views indent inside the record rather than by nesting, so every record is
            // handled as depth 0.
            int nestingDepth = isTreeView ? 0 : (record != null ? record.NestingDepth : 0);

            if (recordOffset.HasValue)
            {
                offset = recordOffset.Value;
                if (nestingDepth == 0)
                    s_lastZeroIndentOffset = offset;
            }
            else if (nestingDepth > 0 && !_fieldLayout.IsTreeView && _reportLayoutNestingDepthOffsetCache != null && _reportLayoutNestingDepthOffsetCache.ContainsKey(nestingDepth))
            {
                offset = _reportLayoutNestingDepthOffsetCache[nestingDepth];
            }
            else
            {
                double indentation;
                if (reportView is TabularReportView)
                    indentation = ((TabularReportView)reportView).LevelIndentation;
                else
                    indentation = 10d;
                // Estimates the offset from depth. For example, with LevelIndentation 15, depth 2
                // and a last zero-depth offset of 20, the offset is 2 × 15 + 20 = 50. Views that
                // are not TabularReportView use 10 per level.
                offset = nestingDepth * indentation + s_lastZeroIndentOffset;
            }

            ReportLayoutInfo layoutInfo = null;
            if (_reportLayoutInfos == null)
                _reportLayoutInfos = new Dictionary<double, ReportLayoutInfo>();
            else
                _reportLayoutInfos.TryGetValue(offset, out layoutInfo);

            if (layoutInfo == null)
            {
                layoutInfo = new ReportLayoutInfo(offset, panelExtent, _fieldLayout);
                _reportLayoutInfos[offset] = layoutInfo;
            }

            if (_reportLayoutNestingDepthOffsetCache == null)
                _reportLayoutNestingDepthOffsetCache = new Dictionary<int, double>();
            // Remembers the offset used for this depth so later calls for the same depth without
            // an explicit offset reuse it.
            _reportLayoutNestingDepthOffsetCache[nestingDepth] = offset;

            return layoutInfo;
        }

        /// <summary>
        /// Identity test against the current hidden template presenter; null and stale presenters
        /// return false.
        /// </summary>
        internal bool IsTemplateRecordPresenter(DataRecordPresenter rp)
        {
            return rp != null && rp == _lastRecordPresenter;
        }

        /// <summary>
        /// Acts only on the first call. For report controls it discards the layout infos built
        /// before the first auto-size pass, so they are rebuilt.
        /// </summary>
        internal void OnAutoSizeCalculate()
        {
            if (!_wasOnAutoSizeCalculateCalled)
            {
                _wasOnAutoSizeCalculateCalled = true;
                DataPresenterBase dataPresenter = _fieldLayout.DataPresenter;
                if (dataPresenter != null && dataPresenter.IsReportControl)
                    _reportLayoutInfos = null;
            }
        }

        /// <summary>
        /// Detaches the hidden template presenters from the data presenter's logical tree; the
        /// cached values themselves are left in place.
        /// </summary>
        internal void OnFieldLayoutRemoved()
        {
            DataPresenterBase dataPresenter = _fieldLayout.DataPresenter;
            if (dataPresenter != null)
            {
                if (_lastRecordPresenter != null)
                    dataPresenter.InternalRemoveLogicalChild(_lastRecordPresenter);
                if (_lastGroupByPresenter != null)
                    dataPresenter.InternalRemoveLogicalChild(_lastGroupByPresenter);
            }
        }

        /// <summary>
        /// Grows the overall largest and the per-depth record number sizes from a measured size.
        /// With an alignment layout the update goes to that cache, and this layout's async version
        /// is bumped too. A null record updates only the overall size.
        /// </summary>
        internal bool OnRecordSelectorNumberMeasure(Record rcd, Size desiredSize)
        {
            bool changed = false;
            try
            {
                FieldLayout alignmentLayout = _fieldLayout.AlignmentFieldLayout;
                if (alignmentLayout != null)
                {
                    changed = alignmentLayout.TemplateDataRecordCache.OnRecordSelectorNumberMeasure(rcd, desiredSize);
                    return changed;
                }

                Size largest = new Size(
                    Math.Max(_largestRecordNumberSize.Width, desiredSize.Width),
                    Math.Max(_largestRecordNumberSize.Height, desiredSize.Height));
                if (largest != _largestRecordNumberSize)
                {
                    changed = true;
                    _largestRecordNumberSize = largest;
                }

                if (rcd == null)
                    return false;

                int depth = rcd.NestingDepthOfDataRcds;
                if (_levelRecordNumberSizes == null)
                    _levelRecordNumberSizes = new List<Size>();

                // New depths are padded with the measured size itself, so adding a depth counts as
                // a change only if the overall largest size grew. For example, with [(20,16)] and
                // depth 2 measuring (24,16), two (24,16) entries are added.
                while (_levelRecordNumberSizes.Count <= depth)
                    _levelRecordNumberSizes.Add(desiredSize);

                Size levelSize = _levelRecordNumberSizes[depth];
                levelSize.Width = Math.Max(levelSize.Width, desiredSize.Width);
                levelSize.Height = Math.Max(levelSize.Height, desiredSize.Height);
                if (levelSize != _levelRecordNumberSizes[depth])
                {
                    changed = true;
                    _levelRecordNumberSizes[depth] = levelSize;
                }
            }
            finally
            {
                // Runs on every exit path, including the early returns, so any growth always
                // schedules a version bump.
                if (changed)
                    _fieldLayout.BumpRecordSelectorNumberSizeVersionAsync();
            }
            return changed;
        }

        /// <summary>
        /// Only a template change on the hidden group-by presenter counts, and only outside a
        /// build; it discards the template and bumps the layout item version.
        /// </summary>
        internal void OnTemplateRecordTemplateChanged(FrameworkElement fe)
        {
            if (IsInitializingCache)
                return;

            if (fe == _lastGroupByPresenter)
            {
                ReleaseCache();
                _fieldLayout.BumpLayoutItemVersion();
            }
        }

        /// <summary>
        /// Does nothing if no template was built. Otherwise it detaches both hidden presenters and
        /// clears every cached element, list, map, panel and measured chrome and offset. It also
        /// resets each field's TemplateCellIndex to -1. Record number sizes, auto-fit sizes, report
        /// infos and the data-record and virtualizing-panel offsets are kept.
        /// </summary>
        internal void ReleaseCache()
        {
            if (_lastRecordPresenter == null)
                return;

            _cellFieldMap = null;
            _labelFieldMap = null;
            _cacheVersion++;

            DataPresenterBase dataPresenter = _fieldLayout.DataPresenter;
            if (dataPresenter != null)
            {
                dataPresenter.InternalRemoveLogicalChild(_lastRecordPresenter);
                dataPresenter.InternalRemoveLogicalChild(_lastGroupByPresenter);
            }

            // Locals keep the old presenters so their DataContext can be cleared after the fields
            // are reset.
            DataRecordPresenter recordPresenter = _lastRecordPresenter;
            GroupByRecordPresenter groupByPresenter = _lastGroupByPresenter;

            _lastRecordPresenter = null;
            _lastCellArea = null;
            _cellPlaceHolders = null;
            _lastGroupByPresenter = null;
            _cellElements = null;
            _labelElements = null;
            _virtualizedCellFields = null;
            _unVirtualizedCellFields = null;
            _virtualizedSummaryFieldCache.Clear();
            _virtualizedFilterCellFields = null;
            _unVirtualizedFilterCellFields = null;
            _filterCellFieldMap = null;
            _rowLayoutItems = null;
            _colLayoutItems = null;
            _gridDefinitionSizes = null;
            _templateGridSize = NaNSize;
            _virtualizedLabelFields = null;
            _unVirtualizedLabelFields = null;
            _allFields = null;
            _cellPresenterMargins = null;
            _lastCellPanel = null;
            _lastLabelPanel = null;
            _nearOffsetGroupByRecord = double.NaN;
            _nearOffsetExpandableFieldRecord = double.NaN;
            _farOffsetGroupByRecord = double.NaN;
            _farOffsetExpandableFieldRecord = double.NaN;
            _nearOffsetGroupByChrome = double.NaN;
            _nearOffsetExpandableFieldChrome = double.NaN;
            _nearOffsetDataRecordChrome = double.NaN;
            _farOffsetDataRecordChrome = double.NaN;
            _farOffsetGroupByChrome = double.NaN;
            _farOffsetExpandableFieldChrome = double.NaN;

            FieldCollection fields = _fieldLayout.Fields;
            for (int i = 0, count = fields.Count; i < count; i++)
                fields[i].TemplateCellIndex = -1;

            if (recordPresenter != null)
                recordPresenter.ClearValue(FrameworkElement.DataContextProperty);
            if (groupByPresenter != null)
                groupByPresenter.ClearValue(FrameworkElement.DataContextProperty);
        }

        /// <summary>
        /// Keyed by nesting depth, so every record at the same depth shares one cached height.
        /// </summary>
        internal void SetCachedAutoFitHeight(Record rcd, double height)
        {
            if (_autoFitCellAreaHeightCache == null)
                _autoFitCellAreaHeightCache = new Dictionary<int, double>();
            _autoFitCellAreaHeightCache[rcd.NestingDepth] = height;
        }

        internal void SetCachedAutoFitWidth(Record rcd, double width)
        {
            if (_autoFitCellAreaWidthCache == null)
                _autoFitCellAreaWidthCache = new Dictionary<int, double>();
            _autoFitCellAreaWidthCache[rcd.NestingDepth] = width;
        }

        /// <summary>
        /// Lets other code force VerifyCache without reading any cached value.
        /// </summary>
        internal void Verify()
        {
            VerifyCache();
        }

        /// <summary>
        /// Field and IsLabel are set between BeginInit and EndInit, and the placeholder joins the
        /// panel before EndInit. This way it finishes initialization already parented and knowing
        /// its field. Card-view styling is chosen only when the layout uses card view with cell
        /// presenters.
        /// </summary>
        private CellPlaceholder AddPlaceholder(Panel placeholderPanel, Field field, bool isLabel)
        {
            bool isCardView = _fieldLayout.CellPresentation == CellPresentation.CardView && _fieldLayout.UseCellPresenters;
            CellPlaceholder placeholder = new CellPlaceholder(isCardView);
            placeholder.BeginInit();
            placeholder.SetValue(CellPlaceholder.IsLabelProperty, isLabel);
            placeholder.SetValue(CellPlaceholder.FieldProperty, field);
            placeholderPanel.Children.Add(placeholder);
            placeholder.EndInit();
            return placeholder;
        }

        /// <summary>
        /// Counts summary results per position field, keeping only fields that are visible, placed
        /// in the template and in layout. In PreLoad mode, or with no data presenter, every such
        /// field is non-virtualized. Otherwise each template row keeps one non-virtualized field:
        /// the one with the most summaries, with ties going to the lower IndexForCompare. The other
        /// fields in the row are virtualized.
        /// </summary>
        private static void CreateVirtualizedSummaryFieldList(SummaryRecord record, out IList<Field> virtualizedFields, out IList<Field> nonVirtualizedFields)
        {
            Dictionary<Field, int> summaryCounts = new Dictionary<Field, int>();
            foreach (SummaryResult result in record.SummaryResults)
            {
                Field positionField = result.PositionFieldResolved;
                if (positionField != null
                    && positionField.VisibilityResolved != Visibility.Collapsed
                    && positionField.TemplateCellIndex >= 0
                    && positionField.IsInLayout)
                {
                    int count;
                    summaryCounts.TryGetValue(positionField, out count);
                    summaryCounts[positionField] = count + 1;
                }
            }

            DataPresenterBase dataPresenter = record.DataPresenter;
            IComparer<Field> fieldComparer = CoreUtilities.CreateComparer<Field>(
                (f1, f2) => f1.IndexForCompare.CompareTo(f2.IndexForCompare));

            if (dataPresenter == null || dataPresenter.SummaryCellContainerGenerationMode == CellContainerGenerationMode.PreLoad)
            {
                Field[] allFields = new Field[summaryCounts.Count];
                summaryCounts.Keys.CopyTo(allFields, 0);
                Field[] noFields = new Field[0];
                Array.Sort(noFields, fieldComparer);
                Array.Sort(allFields, fieldComparer);
                virtualizedFields = noFields;
                nonVirtualizedFields = allFields;
                return;
            }

            List<List<KeyValuePair<Field, int>>> rows = new List<List<KeyValuePair<Field, int>>>();
            foreach (KeyValuePair<Field, int> pair in summaryCounts)
            {
                FieldPosition position = pair.Key.ActualPosition;
                while (rows.Count <= position.Row)
                    rows.Add(new List<KeyValuePair<Field, int>>());
                rows[position.Row].Add(pair);
            }

            // Sorts by summary count descending, then by IndexForCompare. For example, A with 2, B
            // with 3 and C with 3 where C comes after B: B stays non-virtualized, and A and C
            // become virtualized.
            IComparer<KeyValuePair<Field, int>> pairComparer = CoreUtilities.CreateComparer<KeyValuePair<Field, int>>(
                (p1, p2) =>
                {
                    int result = p2.Value.CompareTo(p1.Value);
                    if (result == 0)
                        result = p1.Key.IndexForCompare.CompareTo(p2.Key.IndexForCompare);
                    return result;
                });

            List<Field> nonVirtualized = new List<Field>();
            List<Field> virtualized = new List<Field>();
            // Row order does not affect the result because both lists are sorted by
            // IndexForCompare afterwards.
            for (int rowIndex = rows.Count - 1; rowIndex >= 0; rowIndex--)
            {
                List<KeyValuePair<Field, int>> row = rows[rowIndex];
                if (row.Count > 0)
                {
                    row.Sort(pairComparer);
                    nonVirtualized.Add(row[0].Key);
                    for (int i = 1, count = row.Count; i < count; i++)
                        virtualized.Add(row[i].Key);
                }
            }

            nonVirtualized.Sort(fieldComparer);
            virtualized.Sort(fieldComparer);
            virtualizedFields = virtualized;
            nonVirtualizedFields = nonVirtualized;
        }

        /// <summary>
        /// Verifies the cache first, so it returns null only when no template cell panel could be
        /// found.
        /// </summary>
        internal Panel GetCellPanel()
        {
            VerifyCache();
            return _lastCellPanel;
        }

        /// <summary>
        /// Builds the template. It creates a hidden DataRecordPresenter bound to the template
        /// record and applies all templates, then fills the header and cell panels with
        /// placeholders and measures and arranges it all at infinite size. From that it reads the
        /// cell info, offsets and group-by chrome. The finally block restores the initializing flag
        /// and bumps the layout item version even on early returns. Without a data presenter or
        /// style generator, _lastCellArea stays null and the next VerifyCache tries again.
        /// </summary>
        private void InitializeCachedCellArea()
        {
            if (_lastCellArea != null)
                return;

            // Marking the version verified before building means VerifyCache calls made during the
            // build, such as the one in GetCellPanel, find nothing to do.
            _verifiedCacheVersion = _cacheVersion;
            bool wasInitializing = _isInitializingCache;
            try
            {
                _isInitializingCache = true;

                DataPresenterBase dataPresenter = _fieldLayout.DataPresenter;
                if (dataPresenter == null)
                    return;

                FieldLayoutTemplateGenerator generator = _fieldLayout.StyleGenerator;
                if (generator == null)
                    return;

                DataRecordPresenter recordPresenter = new DataRecordPresenter();
                _lastRecordPresenter = recordPresenter;
                Utilities.SetIsHiddenElementForMeasuring(recordPresenter, true);

                // While the template is built, every command routed through it reports CanExecute
                // true; the handler is removed once the build completes.
                CanExecuteRoutedEventHandler canExecuteHandler = (sender, e) =>
                {
                    e.CanExecute = true;
                    e.Handled = true;
                };
                CommandManager.AddCanExecuteHandler(recordPresenter, canExecuteHandler);

                recordPresenter.Tag = RecordPresenter.TemplateRecordPresenterId;
                DataRecord templateRecord = _fieldLayout.TemplateDataRecord;
                recordPresenter.DataContext = templateRecord;

                if (_fieldLayout.WasRemovedFromCollection)
                    GridUtilities.LogDebuggerWarning("Should not be initializing a TemplateDataRecordCache for a FieldLayout that was removed from the FieldLayouts collection.");

                dataPresenter.InternalAddLogicalChild(recordPresenter);
                recordPresenter.PrepareContainerForItem(templateRecord);
                recordPresenter.InitializeHeaderContent(true);
                VirtualizingDataRecordCellPanel.ApplyTemplateRecursively(recordPresenter);

                Infragistics.Windows.Controls.ExpansionIndicator expansionIndicator = GridUtilities.GetExpansionIndicator(_lastRecordPresenter);
                // The indicator is forced visible and laid out once so the layout learns its size
                // even when template rows would not show one.
                if (expansionIndicator != null)
                {
                    expansionIndicator.Visibility = Visibility.Visible;
                    expansionIndicator.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    expansionIndicator.Arrange(new Rect(expansionIndicator.DesiredSize));
                    Size indicatorSize = expansionIndicator.DesiredSize;
                    if (!indicatorSize.IsEmpty)
                        _fieldLayout.ExpansionIndicatorSize = indicatorSize;
                }

                HeaderLabelArea headerArea = Utilities.GetDescendantFromType<HeaderLabelArea>(recordPresenter, true, null);
                if (headerArea != null)
                {
                    _lastLabelPanel = Utilities.GetDescendantFromName(headerArea, "HeaderItemGrid") as Panel;
                    InitializeCellPanel(_lastLabelPanel, true);
                }

                _lastCellArea = Utilities.GetDescendantFromType<DataRecordCellArea>(recordPresenter, true, null);
                if (_lastCellArea != null)
                {
                    _lastCellPanel = Utilities.GetDescendantFromName(_lastCellArea, "ContentItemGrid") as Panel;
                    InitializeCellPanel(_lastCellPanel, false);
                }

                _lastRecordPresenter.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                _lastRecordPresenter.Arrange(new Rect(recordPresenter.DesiredSize));

                if (_lastCellPanel != null)
                    InitializeCellInfo();

                // The record offsets use the larger of the content and header extents. For
                // example, in a vertical layout, a content site spanning X 30 to 390 in a 400-wide
                // presenter gives near 30 and far 10.
                FrameworkElement contentSite = _lastRecordPresenter.GetRecordContentSite();
                if (contentSite != null)
                {
                    bool isHorizontal = _fieldLayout.IsHorizontal;
                    Size contentSize = contentSite.RenderSize;
                    Size headerSize = headerArea == null ? default(Size) : headerArea.RenderSize;
                    Point siteTopLeft = contentSite.TranslatePoint(default(Point), recordPresenter);
                    Point siteBottomRight = contentSite.TranslatePoint(
                        new Point(Math.Max(contentSize.Width, headerSize.Width), Math.Max(contentSize.Height, headerSize.Height)),
                        recordPresenter);

                    FrameworkElement itemGrid = Utilities.GetDescendantFromName(contentSite, "ContentItemGrid");
                    if (itemGrid != null)
                    {
                        Size gridSize = itemGrid.RenderSize;
                        Size siteSize = contentSite.RenderSize;
                        Point gridTopLeft = itemGrid.TranslatePoint(default(Point), contentSite);
                        Point gridBottomRight = itemGrid.TranslatePoint(new Point(gridSize.Width, gridSize.Height), contentSite);
                        if (isHorizontal)
                        {
                            _nearOffsetVirtualizingPanel = gridTopLeft.Y;
                            _farOffsetVirtualizingPanel = siteSize.Height - gridBottomRight.Y;
                        }
                        else
                        {
                            _nearOffsetVirtualizingPanel = gridTopLeft.X;
                            _farOffsetVirtualizingPanel = siteSize.Width - gridBottomRight.X;
                        }

                        gridTopLeft = itemGrid.TranslatePoint(default(Point), _lastRecordPresenter);
                        gridBottomRight = itemGrid.TranslatePoint(new Point(gridSize.Width, gridSize.Height), _lastRecordPresenter);
                        Size presenterSize = _lastRecordPresenter.RenderSize;
                        if (isHorizontal)
                        {
                            _nearOffsetVirtualizingPanelToRP = gridTopLeft.Y;
                            _farOffsetVirtualizingPanelToRP = presenterSize.Height - gridBottomRight.Y;
                        }
                        else
                        {
                            _nearOffsetVirtualizingPanelToRP = gridTopLeft.X;
                            _farOffsetVirtualizingPanelToRP = presenterSize.Width - gridBottomRight.X;
                        }
                    }

                    Size recordSize = _lastRecordPresenter.RenderSize;
                    if (isHorizontal)
                    {
                        _nearOffsetDataRecord = siteTopLeft.Y;
                        _farOffsetDataRecord = recordSize.Height - siteBottomRight.Y;
                    }
                    else
                    {
                        _nearOffsetDataRecord = siteTopLeft.X;
                        _farOffsetDataRecord = recordSize.Width - siteBottomRight.X;
                    }
                }

                InitializeGroupByRecordCache();
                CommandManager.RemoveCanExecuteHandler(recordPresenter, canExecuteHandler);
            }
            finally
            {
                _isInitializingCache = wasInitializing;
                _fieldLayout.BumpLayoutItemVersion();
            }
        }

        /// <summary>
        /// Collects the cell placeholders, sorts them by IndexForCompare and numbers them as each
        /// field's TemplateCellIndex. It then decides cell, label and filter-cell virtualization
        /// per field and sorts every list by IndexForCompare. For cell presenters it also measures
        /// the margin around each element key's layout element.
        /// </summary>
        private void InitializeCellInfo()
        {
            // GetCellPanel's VerifyCache finds the versions already matching here, so it does not
            // re-enter the build.
            Panel cellPanel = GetCellPanel();
            List<CellPlaceholder> placeholders = new List<CellPlaceholder>();
            _virtualizedCellFields = new List<Field>();
            _unVirtualizedCellFields = new List<Field>();
            _virtualizedFilterCellFields = new List<Field>();
            _unVirtualizedFilterCellFields = new List<Field>();
            _filterCellFieldMap = new Dictionary<FilterCellElementKey, Field>();
            _virtualizedLabelFields = new List<Field>();
            _unVirtualizedLabelFields = new List<Field>();
            _allFields = new List<Field>();
            _cellPresenterMargins = new Dictionary<CellElementKey, Thickness>();

            bool preLoad = _fieldLayout.DataPresenter != null
                && _fieldLayout.DataPresenter.CellContainerGenerationMode == CellContainerGenerationMode.PreLoad;
            bool useCellPresenters = _fieldLayout.UseCellPresenters;

            for (int i = 0, count = cellPanel.Children.Count; i < count; i++)
            {
                CellPlaceholder placeholder = cellPanel.Children[i] as CellPlaceholder;
                if (placeholder != null)
                    placeholders.Add(placeholder);
            }

            Comparison<CellPlaceholder> placeholderComparison = (c1, c2) =>
            {
                Field field1 = c1.Field;
                Field field2 = c2.Field;
                int index1 = field1 != null ? field1.IndexForCompare : -1;
                int index2 = field2 != null ? field2.IndexForCompare : -1;
                return index1.CompareTo(index2);
            };
            placeholders.Sort(CoreUtilities.CreateComparer<CellPlaceholder>(placeholderComparison));

            int templateIndex = 0;
            for (int i = 0, count = placeholders.Count; i < count; i++)
            {
                CellPlaceholder placeholder = placeholders[i];
                if (placeholder == null)
                    continue;

                Field field = placeholder.Field;
                field.TemplateCellIndex = templateIndex;
                templateIndex++;

                // A cell is virtualized only outside PreLoad and when the field allows it. With
                // cell presenters, the label must also allow it, since label and cell live in one
                // presenter.
                bool cellVirtualized = !preLoad
                    && field.AllowCellVirtualizationResolved
                    && (!useCellPresenters || field.AllowLabelVirtualizationResolved);
                field.IsCellVirtualized = cellVirtualized;
                if (cellVirtualized)
                {
                    _virtualizedCellFields.Add(field);
                }
                else
                {
                    // A non-virtualized cell always gets a non-virtualized filter cell; fields
                    // with no filter UI are removed from that list further down.
                    _unVirtualizedFilterCellFields.Add(field);
                    field.IsFilterCellVirtualized = false;
                    _unVirtualizedCellFields.Add(field);
                }

                // With cell presenters the label follows the cell's decision; otherwise it depends
                // only on PreLoad and the field's own label setting.
                bool labelVirtualized = useCellPresenters ? cellVirtualized : !preLoad && field.AllowLabelVirtualizationResolved;
                field.IsLabelVirtualized = labelVirtualized;
                if (labelVirtualized)
                    _virtualizedLabelFields.Add(field);
                else
                    _unVirtualizedLabelFields.Add(field);
            }

            // Among virtualized cells with a filter UI, the first field per FilterCellElementKey
            // keeps a real, non-virtualized filter cell and is mapped for measuring. Later fields
            // with the same key are virtualized.
            foreach (Field field in _virtualizedCellFields)
            {
                if (field.FilterOperandUITypeResolved == FilterOperandUIType.None)
                {
                    field.IsFilterCellVirtualized = false;
                }
                else
                {
                    Field mappedField;
                    _filterCellFieldMap.TryGetValue(field.FilterCellElementKey, out mappedField);
                    if (mappedField == null)
                    {
                        _filterCellFieldMap[field.FilterCellElementKey] = field;
                        field.IsFilterCellVirtualized = false;
                        _unVirtualizedFilterCellFields.Add(field);
                    }
                    else
                    {
                        field.IsFilterCellVirtualized = true;
                        _virtualizedFilterCellFields.Add(field);
                    }
                }
            }

            for (int i = _unVirtualizedFilterCellFields.Count - 1; i >= 0; i--)
            {
                if (_unVirtualizedFilterCellFields[i].FilterOperandUITypeResolved == FilterOperandUIType.None)
                    _unVirtualizedFilterCellFields.RemoveAt(i);
            }

            _allFields.AddRange(_unVirtualizedCellFields);
            _allFields.AddRange(_virtualizedCellFields);

            IComparer<Field> fieldComparer = CoreUtilities.CreateComparer<Field>(
                (f1, f2) => f1.IndexForCompare.CompareTo(f2.IndexForCompare));
            _allFields.Sort(fieldComparer);
            _virtualizedCellFields.Sort(fieldComparer);
            _virtualizedFilterCellFields.Sort(fieldComparer);
            _virtualizedLabelFields.Sort(fieldComparer);
            _unVirtualizedCellFields.Sort(fieldComparer);
            _unVirtualizedFilterCellFields.Sort(fieldComparer);
            _unVirtualizedLabelFields.Sort(fieldComparer);

            _cellPlaceHolders = placeholders;

            for (int i = 0, count = placeholders.Count; i < count; i++)
            {
                CellPlaceholder placeholder = placeholders[i];
                if (placeholder == null)
                    continue;

                Field field = placeholder.Field;
                // Only the first placeholder per CellElementKey is measured, since fields sharing
                // a key share a margin.
                if (useCellPresenters
                    && !_cellPresenterMargins.ContainsKey(field.CellElementKey)
                    && VisualTreeHelper.GetChildrenCount(placeholder) > 0)
                {
                    CellPresenter cellPresenter = VisualTreeHelper.GetChild(placeholder, 0) as CellPresenter;
                    if (cellPresenter != null)
                    {
                        cellPresenter.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                        cellPresenter.Arrange(new Rect(cellPresenter.DesiredSize));

                        CellPresenterLayoutElementBase layoutElement = Utilities.GetDescendantFromType(cellPresenter, typeof(CellPresenterLayoutElementBase), true) as CellPresenterLayoutElementBase;
                        if (layoutElement != null)
                        {
                            Size layoutSize = layoutElement.RenderSize;
                            Point topLeft = layoutElement.TranslatePoint(default(Point), cellPresenter);
                            Point bottomRight = layoutElement.TranslatePoint(new Point(layoutSize.Width, layoutSize.Height), cellPresenter);
                            // The margin is the gap between the presenter and its layout element.
                            // For example, a layout element from (4,2) to (96,28) in a 100×30
                            // presenter gives (4,2,4,2).
                            Thickness margin = new Thickness(
                                topLeft.X,
                                topLeft.Y,
                                cellPresenter.ActualWidth - bottomRight.X,
                                cellPresenter.ActualHeight - bottomRight.Y);
                            _cellPresenterMargins[field.CellElementKey] = margin;
                            // The forced measurement is invalidated afterwards so the presenter is
                            // laid out again by the normal pass.
                            cellPresenter.InvalidateLayoutElement();
                            cellPresenter.InvalidateMeasure();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one placeholder per in-layout field from GetAllFields(false); a null panel is
        /// skipped.
        /// </summary>
        private void InitializeCellPanel(Panel placeholderPanel, bool isLabelPanel)
        {
            if (placeholderPanel == null)
                return;

            foreach (Field field in _fieldLayout.GetAllFields(false))
            {
                if (field.IsInLayout)
                    AddPlaceholder(placeholderPanel, field, isLabelPanel);
            }
        }

        /// <summary>
        /// Computes the grid bounds from every positioned field, then fills each covered grid cell
        /// with its field; where fields overlap, the later one in the collection wins. For example,
        /// row 1 with RowSpan 2 covers rows 1 and 2 and makes rowCount at least 3. With no
        /// positions, the style generator's own map is returned.
        /// </summary>
        private GridFieldMap InitializeCompressedFieldMap(bool header)
        {
            ExportLayoutInformation layoutInfo = new ExportLayoutInformation(_fieldLayout, header);
            FieldCollection fields = _fieldLayout.Fields;
            int fieldCount = fields.Count;
            int rowCount = 0;
            int columnCount = 0;

            for (int i = 0; i < fieldCount; i++)
            {
                FieldPosition? position = layoutInfo.GetFieldPosition(fields[i], header);
                if (position.HasValue)
                {
                    rowCount = Math.Max(position.Value.Row + position.Value.RowSpan, rowCount);
                    columnCount = Math.Max(position.Value.Column + position.Value.ColumnSpan, columnCount);
                }
            }

            if (rowCount == 0 || columnCount == 0)
                return _fieldLayout.StyleGenerator.GridFieldMap;

            Field[,] map = new Field[rowCount, columnCount];
            for (int i = 0; i < fieldCount; i++)
            {
                Field field = fields[i];
                FieldPosition? position = layoutInfo.GetFieldPosition(field, header);
                if (!position.HasValue)
                    continue;

                int firstRow = position.Value.Row;
                int lastRow = firstRow + position.Value.RowSpan - 1;
                int firstColumn = position.Value.Column;
                int lastColumn = firstColumn + position.Value.ColumnSpan - 1;
                for (int row = firstRow; row <= lastRow; row++)
                {
                    for (int column = firstColumn; column <= lastColumn; column++)
                        map[row, column] = field;
                }
            }

            return new GridFieldMap(_fieldLayout.StyleGenerator, header, map, layoutInfo);
        }

        /// <summary>
        /// Builds row and column lists from the generator's template grid, using the default
        /// definitions past the grid's own. It creates layout items for those that need one, and
        /// records the absolute sizes of single-span fields. The lists are created before any early
        /// return, so the lazy getters do not retry when there is no generator.
        /// </summary>
        private void InitializeGridDefinitionItems()
        {
            _colLayoutItems = new List<GridDefinitionLayoutItem>();
            _rowLayoutItems = new List<GridDefinitionLayoutItem>();
            _gridDefinitionSizes = new Dictionary<Field, Size>();

            FieldLayoutTemplateGenerator generator = _fieldLayout.StyleGenerator;
            if (generator == null)
                return;

            // Templates are generated first unless generation is already in progress, which avoids
            // re-entering it.
            if (!generator.IsGeneratingTemplates)
                generator.GenerateTemplates();

            ColumnDefinition defaultColumn = generator.DefaultColumnDefinition;
            RowDefinition defaultRow = generator.DefaultRowDefinition;
            Grid templateGrid = generator.TemplateGrid;
            bool useCellPresenters = _fieldLayout.UseCellPresenters;

            if (templateGrid != null)
                _templateGridSize = new Size(templateGrid.Width, templateGrid.Height);

            List<ColumnDefinition> columns = new List<ColumnDefinition>();
            List<RowDefinition> rows = new List<RowDefinition>();

            for (int i = 0, count = _fieldLayout.TotalColumnsGenerated; i < count; i++)
            {
                ColumnDefinition column = templateGrid == null || i >= templateGrid.ColumnDefinitions.Count
                    ? defaultColumn
                    : templateGrid.ColumnDefinitions[i];
                columns.Add(column);
            }

            for (int i = 0, count = _fieldLayout.TotalRowsGenerated; i < count; i++)
            {
                RowDefinition row = templateGrid == null || i >= templateGrid.RowDefinitions.Count
                    ? defaultRow
                    : templateGrid.RowDefinitions[i];
                rows.Add(row);
            }

            bool autoFitWidth = _fieldLayout.IsAutoFitWidth;
            bool autoFitHeight = _fieldLayout.IsAutoFitHeight;
            bool needColumnItems = false;
            bool needRowItems = false;

            // Under auto-fit width, column items are skipped only when every column is exactly 1*.
            // For example, columns 1* and 1* need no items, while 1* and 2* do.
            if (autoFitWidth)
            {
                for (int i = 0, count = columns.Count; i < count; i++)
                {
                    if (columns[i].Width.IsStar && GridUtilities.AreClose(1d, columns[i].Width.Value))
                        continue;
                    needColumnItems = true;
                    break;
                }
            }
            else
            {
                needColumnItems = true;
            }

            if (autoFitHeight)
            {
                for (int i = 0, count = rows.Count; i < count; i++)
                {
                    if (rows[i].Height.IsStar && GridUtilities.AreClose(1d, rows[i].Height.Value))
                        continue;
                    needRowItems = true;
                    break;
                }
            }
            else
            {
                needRowItems = true;
            }

            if (needColumnItems)
            {
                for (int i = 0, count = columns.Count; i < count; i++)
                {
                    ColumnDefinition column = columns[i];
                    if (GridDefinitionLayoutItem.IsItemNeeded(column))
                        _colLayoutItems.Add(new GridDefinitionLayoutItem(column, i, useCellPresenters));
                }
            }

            if (needRowItems)
            {
                for (int i = 0, count = rows.Count; i < count; i++)
                {
                    RowDefinition row = rows[i];
                    if (GridDefinitionLayoutItem.IsItemNeeded(row))
                        _rowLayoutItems.Add(new GridDefinitionLayoutItem(row, i, useCellPresenters));
                }
            }

            foreach (Field field in _fieldLayout.GetAllFields(false))
            {
                if (!field.IsInLayout)
                    continue;

                Field.FieldGridPosition gridPosition = field.GridPosition;
                Size size = new Size(double.NaN, double.NaN);

                // Only a single-span field can take a size from one definition; a span of 2 or
                // more leaves that side NaN.
                if (gridPosition.ColumnSpan == 1)
                {
                    ColumnDefinition column = columns[gridPosition.Column];
                    if (column.Width.IsAbsolute)
                        size.Width = column.Width.Value;
                }

                if (gridPosition.RowSpan == 1)
                {
                    RowDefinition row = rows[gridPosition.Row];
                    if (row.Height.IsAbsolute)
                        size.Height = row.Height.Value;
                }

                // A field whose width and height are both still NaN gets no entry.
                if (!double.IsNaN(size.Width) || !double.IsNaN(size.Height))
                    _gridDefinitionSizes.Add(field, size);
            }
        }

        /// <summary>
        /// Builds the hidden GroupByRecordPresenter with a plain FrameworkElement as nested content
        /// so it has a nested site to measure. Its chrome is the gap between that element and the
        /// site. Its record offsets are then written straight into the group-by offset fields, and
        /// stay NaN if measuring fails. Relies on the data presenter already checked by
        /// InitializeCachedCellArea.
        /// </summary>
        private void InitializeGroupByRecordCache()
        {
            GroupByRecordPresenter groupByPresenter = new GroupByRecordPresenter();
            _lastGroupByPresenter = groupByPresenter;
            Utilities.SetIsHiddenElementForMeasuring(groupByPresenter, true);
            groupByPresenter.Tag = RecordPresenter.TemplateRecordPresenterId;
            _fieldLayout.DataPresenter.InternalAddLogicalChild(groupByPresenter);
            groupByPresenter.PrepareContainerForItem(_fieldLayout.TemplateGroupByRecord);
            groupByPresenter.DataContext = _fieldLayout.TemplateGroupByRecord;
            groupByPresenter.InitializeGroupByRecordContentVisibility(true);

            FrameworkElement nestedContent = new FrameworkElement();
            groupByPresenter.InitializeNestedContent(nestedContent);
            VirtualizingDataRecordCellPanel.ApplyTemplateRecursively(groupByPresenter);

            Infragistics.Windows.Controls.ExpansionIndicator expansionIndicator = GridUtilities.GetExpansionIndicator(groupByPresenter);
            if (expansionIndicator != null)
                expansionIndicator.Visibility = Visibility.Visible;

            groupByPresenter.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            groupByPresenter.Arrange(new Rect(_lastGroupByPresenter.DesiredSize));

            bool isHorizontal = _fieldLayout.IsHorizontal;
            FrameworkElement nestedSite = groupByPresenter.GetNestedContentSite();
            if (nestedSite != null)
            {
                Size contentSize = nestedContent.DesiredSize;
                Size siteSize = nestedSite.DesiredSize;
                Point topLeft = nestedContent.TranslatePoint(default(Point), nestedSite);
                Point bottomRight = nestedContent.TranslatePoint(new Point(contentSize.Width, contentSize.Height), nestedSite);
                if (isHorizontal)
                {
                    _nearOffsetGroupByChrome = topLeft.Y;
                    _farOffsetGroupByChrome = siteSize.Height - bottomRight.Y;
                }
                else
                {
                    _nearOffsetGroupByChrome = topLeft.X;
                    _farOffsetGroupByChrome = siteSize.Width - bottomRight.X;
                }
            }

            GetRecordOffset(_lastGroupByPresenter, out _nearOffsetGroupByRecord, out _farOffsetGroupByRecord);
        }

        /// <summary>
        /// Re-syncs the existing cell and label panels and rebuilds the cell info without creating
        /// new presenters. The layout item version is bumped only when this is the outermost build.
        /// </summary>
        private void ReinitializeCellInfo()
        {
            bool wasInitializing = _isInitializingCache;
            try
            {
                _isInitializingCache = true;
                VerifyCellPanel(_lastCellPanel, false);
                VerifyCellPanel(_lastLabelPanel, true);
                InitializeCellInfo();
            }
            finally
            {
                _isInitializingCache = wasInitializing;
                if (!_isInitializingCache)
                    _fieldLayout.BumpLayoutItemVersion();
            }
        }

        /// <summary>
        /// Verifies the alignment layout's cache first, then builds this template if missing. A
        /// stale version is not handled while a CellPlaceholder is measuring; the version stays
        /// unverified and a later call retries. Otherwise the style generator templates are
        /// verified. The template is then rebuilt if it was released in the meantime, or else
        /// re-synced.
        /// </summary>
        private void VerifyCache()
        {
            FieldLayout alignmentLayout = _fieldLayout.AlignmentFieldLayout;
            if (alignmentLayout != null)
                alignmentLayout.TemplateDataRecordCache.VerifyCache();

            if (_lastCellArea == null)
            {
                InitializeCachedCellArea();
                return;
            }

            if (_cacheVersion != _verifiedCacheVersion)
            {
                if (CellPlaceholder.IsInMeasure)
                    return;

                _verifiedCacheVersion = _cacheVersion;
                _fieldLayout.VerifyStyleGeneratorTemplates();

                if (_lastCellArea == null)
                {
                    InitializeCachedCellArea();
                    return;
                }

                ReinitializeCellInfo();
            }
        }

        /// <summary>
        /// Clears the cached elements for this panel kind, then walks the placeholders from the end
        /// so RemoveAt keeps the remaining indexes valid. A placeholder is dropped if its control
        /// belongs to no field, an invalid field or a field no longer in layout. Controls belonging
        /// to the placeholder's own field are re-cached.
        /// </summary>
        private void VerifyCellPanel(Panel cellPanel, bool isLabel)
        {
            if (cellPanel == null)
                return;

            IDictionary elements = isLabel ? (IDictionary)_labelElements : _cellElements;
            if (elements != null)
                elements.Clear();

            Dictionary<Field, CellPlaceholder> placeholdersByField = new Dictionary<Field, CellPlaceholder>();
            for (int i = cellPanel.Children.Count - 1; i >= 0; i--)
            {
                CellPlaceholder placeholder = cellPanel.Children[i] as CellPlaceholder;
                if (placeholder == null)
                    continue;

                Field field = placeholder.Field;
                if (placeholder.ChildCellElement != null)
                {
                    Field elementField = GridUtilities.GetFieldFromControl(placeholder.ChildCellElement);
                    if (elementField == null || !elementField.IsValid || !elementField.IsInLayout)
                    {
                        cellPanel.Children.RemoveAt(i);
                        continue;
                    }

                    if (elementField == field)
                        CacheCellElement(field, placeholder.ChildCellElement, isLabel);
                }
                placeholdersByField[field] = placeholder;
            }

            // Every field, in layout or not, is checked against the panel. New in-layout fields
            // get a placeholder, and fields that left the layout lose theirs and get a
            // TemplateCellIndex of -1.
            foreach (Field field in _fieldLayout.GetAllFields(true))
            {
                CellPlaceholder placeholder;
                if (!placeholdersByField.TryGetValue(field, out placeholder))
                {
                    if (!field.IsInLayout)
                        field.TemplateCellIndex = -1;
                    else
                        AddPlaceholder(cellPanel, field, isLabel);
                }
                else if (!field.IsInLayout)
                {
                    field.TemplateCellIndex = -1;
                    cellPanel.Children.Remove(placeholder);
                }
            }

            // Measuring the panel lets newly added placeholders create their elements.
            cellPanel.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        }

        /// <summary>
        /// Acts only on panels of the current template presenter outside a build. A panel other
        /// than the cached cell or label panel means the template's visual tree was replaced, so
        /// the template is discarded and rebuilt on next use.
        /// </summary>
        internal void VerifyTemplateRecordPanel(Panel panel, RecordPresenter rp)
        {
            if (rp != _lastRecordPresenter)
                return;

            if (IsInitializingCache)
                return;

            if (panel == _lastCellPanel || panel == _lastLabelPanel)
                return;

            ReleaseCache();
            _fieldLayout.BumpLayoutItemVersion();
        }

        /// <summary>
        /// Orders report cell elements by their field's start, then end, along columns in vertical
        /// views and rows otherwise. Null controls and elements with no field come first. For
        /// example, A at column 0 span 2, B at column 0 span 1 and C at column 1 span 1 are ordered
        /// B, A, C.
        /// </summary>
        private class ReportElementComparer : IComparer
        {
            private bool _isVertical;

            internal ReportElementComparer(bool isVertical)
            {
                _isVertical = isVertical;
            }

            public int Compare(object x, object y)
            {
                Control control1 = x as Control;
                Control control2 = y as Control;
                if (control1 == control2)
                    return 0;
                if (control2 == null)
                    return 1;
                if (control1 == null)
                    return -1;

                Field field1 = GridUtilities.GetFieldFromControl(control1);
                Field field2 = GridUtilities.GetFieldFromControl(control2);
                if (field1 == field2)
                    return 0;
                if (field2 == null)
                    return 1;
                if (field1 == null)
                    return -1;

                Field.FieldGridPosition position1 = field1.GridPosition;
                Field.FieldGridPosition position2 = field2.GridPosition;
                int start1, span1, start2, span2;
                if (_isVertical)
                {
                    start1 = position1.Column;
                    span1 = position1.ColumnSpan;
                    start2 = position2.Column;
                    span2 = position2.ColumnSpan;
                }
                else
                {
                    start1 = position1.Row;
                    span1 = position1.RowSpan;
                    start2 = position2.Row;
                    span2 = position2.RowSpan;
                }

                int end1 = start1 + span1;
                int end2 = start2 + span2;
                if (start1 < start2)
                    return -1;
                if (start1 > start2)
                    return 1;
                if (end1 < end2)
                    return -1;
                if (end1 > end2)
                    return 1;
                return 0;
            }
        }
    }
}
