namespace Infragistics.Controls.Reports
{
    using global::System.CodeDom.Compiler;
    using global::System.ComponentModel;
    using global::Infragistics.Reports;
    using global::Infragistics.Reports.Instance;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.Windows;
    using global::System.Windows.Media;
    using global::System.Windows.Controls;
    using global::System.Windows.Media.Imaging;
    using global::Infragistics.Controls.Reports.Primitives;
    using global::Infragistics.Reports.Controls;
    using global::Infragistics.Models.Data;
    using global::Infragistics.Models.Data.Bindings;
    using global::Infragistics.Models.Data.Serialization;
    using Page = global::Infragistics.Reports.Instance.Page;
    using Image = global::Infragistics.Reports.Instance.Image;
    using DataObject = global::Infragistics.Models.Data.DataObject;
    using Section = global::Infragistics.Reports.Instance.Section;
    using Table = global::Infragistics.Reports.Instance.Table;
    using Chart = global::Infragistics.Reports.Instance.Chart;
    
    [GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal static class ViewerBindings
    {
        private static DataBindingGroup<Report, global::System.Windows.Controls.Canvas> _reportContent;
        private static DataBindingGroup<Page, PageCanvas> _pageContent;
        private static DataBindingGroup<Section, SectionCanvas> _sectionContent;
        private static DataBindingGroup<Infragistics.Reports.Instance.Label, LabelControl> _labelContent;
        private static DataBindingGroup<Table, CustomTable> _tableContent;
        private static DataBindingGroup<TableRecordField, global::System.Windows.Controls.ContentControl> _fieldContent;
        private static DataBindingGroup<Chart, ChartView> _chartContent;
        private static DataBindingGroup<Image, ImageView> _imageContent;
        private static DataBindingGroup<Infragistics.Reports.Instance.HorizontalLine, Infragistics.Reports.Controls.HorizontalLine> _horizontalLineContent;
        
        static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
        {
            collection.Capacity = 9;
            DataBindings d = new DataBindings(DataTypeInstance, "ReportContent", typeof(Report), typeof(global::System.Windows.Controls.Canvas), () => ReportContent);
            DataObjectImpl.SetMetadataCapacity(d, 0);
            collection.Add(d);
            d = new DataBindings(DataTypeInstance, "PageContent", typeof(Page), typeof(PageCanvas), () => PageContent);
            DataObjectImpl.SetMetadataCapacity(d, 0);
            collection.Add(d);
            d = new DataBindings(DataTypeInstance, "SectionContent", typeof(Section), typeof(SectionCanvas), () => SectionContent);
            DataObjectImpl.SetMetadataCapacity(d, 0);
            collection.Add(d);
            d = new DataBindings(DataTypeInstance, "LabelContent", typeof(Infragistics.Reports.Instance.Label), typeof(LabelControl), () => LabelContent);
            DataObjectImpl.SetMetadataCapacity(d, 0);
            collection.Add(d);
            d = new DataBindings(DataTypeInstance, "TableContent", typeof(Table), typeof(CustomTable), () => TableContent);
            DataObjectImpl.SetMetadataCapacity(d, 0);
            collection.Add(d);
            d = new DataBindings(DataTypeInstance, "FieldContent", typeof(TableRecordField), typeof(global::System.Windows.Controls.ContentControl), () => FieldContent);
            DataObjectImpl.SetMetadataCapacity(d, 0);
            collection.Add(d);
            d = new DataBindings(DataTypeInstance, "ChartContent", typeof(Chart), typeof(ChartView), () => ChartContent);
            DataObjectImpl.SetMetadataCapacity(d, 0);
            collection.Add(d);
            d = new DataBindings(DataTypeInstance, "ImageContent", typeof(Image), typeof(ImageView), () => ImageContent);
            DataObjectImpl.SetMetadataCapacity(d, 0);
            collection.Add(d);
            d = new DataBindings(DataTypeInstance, "HorizontalLineContent", typeof(Infragistics.Reports.Instance.HorizontalLine), typeof(Infragistics.Reports.Controls.HorizontalLine), () => HorizontalLineContent);
            DataObjectImpl.SetMetadataCapacity(d, 0);
            collection.Add(d);
        }
        
        public static DataBindingGroup<Report, global::System.Windows.Controls.Canvas> ReportContent
        {
            get
            {
                if (_reportContent == null)
                {
                    _reportContent = new DataBindingGroup<Report, global::System.Windows.Controls.Canvas>(new DataBindingDefinition[] {
                        DataBindingDefinition.SourceItems<Report, global::System.Windows.Controls.Canvas>(
                            (o, e) => e.RegisterDependency(o, "Pages").Pages,
                            (o, e) => e.RegisterBoundProperty(e.RegisterDependency(o, "Children"), null, "Children").Children,
                            DataConverterCatalog.GetConverterInstance(typeof(Infragistics.Models.Presentation.RenderConverter)))
                    });
                }
                
                return _reportContent;
            }
        }
        
        public static DataBindingGroup<Page, PageCanvas> PageContent
        {
            get
            {
                if (_pageContent == null)
                {
                    _pageContent = new DataBindingGroup<Page, PageCanvas>(new DataBindingDefinition[] {
                        DataBindingDefinition.SourceItems<Page, PageCanvas>(
                            (o, e) => e.RegisterDependency(o, "Sections").Sections,
                            (o, e) => e.RegisterBoundProperty(e.RegisterDependency(o, "Children2"), null, "Children2").Children2,
                            DataConverterCatalog.GetConverterInstance(typeof(Infragistics.Models.Presentation.RenderConverter))),
                        DataBindingDefinition.SourceToTarget<Page, PageCanvas, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "Width").Width,
                            o => o.Width,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "Width").Width = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Page, PageCanvas, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "Height").Height,
                            o => o.Height,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "Height").Height = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Page, PageCanvas, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "Width").Width,
                            o => o.ClipWidth,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "ClipWidth").ClipWidth = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Page, PageCanvas, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "Height").Height,
                            o => o.ClipHeight,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "ClipHeight").ClipHeight = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Page, PageCanvas, Infragistics.Reports.Color, System.Windows.Media.Brush>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "Background").Background,
                            o => o.Background,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "Background").Background = v,
                            null)
                    });
                }
                
                return _pageContent;
            }
        }
        
        public static DataBindingGroup<Section, SectionCanvas> SectionContent
        {
            get
            {
                if (_sectionContent == null)
                {
                    _sectionContent = new DataBindingGroup<Section, SectionCanvas>(new DataBindingDefinition[] {
                        DataBindingDefinition.SourceItems<Section, SectionCanvas>(
                            (o, e) => e.RegisterDependency(o, "Items").Items,
                            (o, e) => e.RegisterBoundProperty(e.RegisterDependency(o, "Children"), null, "Children").Children,
                            DataConverterCatalog.GetConverterInstance(typeof(Infragistics.Models.Presentation.RenderConverter))),
                        DataBindingDefinition.SourceToTarget<Section, SectionCanvas, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "PositionXInPx").PositionXInPx,
                            o => Canvas.GetLeft(o),
                            (o, e, v) => Canvas.SetLeft(e.RegisterBoundProperty(o, typeof(Canvas), "Left"), v),
                            null),
                        DataBindingDefinition.SourceToTarget<Section, SectionCanvas, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "PositionYInPx").PositionYInPx,
                            o => Canvas.GetTop(o),
                            (o, e, v) => Canvas.SetTop(e.RegisterBoundProperty(o, typeof(Canvas), "Top"), v),
                            null),
                        DataBindingDefinition.SourceToTarget<Section, SectionCanvas, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "WidthInPx").WidthInPx,
                            o => o.Width,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "Width").Width = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Section, SectionCanvas, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "HeightInPx").HeightInPx,
                            o => o.Height,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "Height").Height = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Section, SectionCanvas, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "WidthInPx").WidthInPx,
                            o => o.ClipWidth,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "ClipWidth").ClipWidth = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Section, SectionCanvas, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "HeightInPx").HeightInPx,
                            o => o.ClipHeight,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "ClipHeight").ClipHeight = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Section, SectionCanvas, Infragistics.Reports.Color, System.Windows.Media.Brush>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "Background").Background,
                            o => o.Background2,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "Background2").Background2 = v,
                            null)
                    });
                }
                
                return _sectionContent;
            }
        }
        
        public static DataBindingGroup<Infragistics.Reports.Instance.Label, LabelControl> LabelContent
        {
            get
            {
                if (_labelContent == null)
                {
                    _labelContent = new DataBindingGroup<Infragistics.Reports.Instance.Label, LabelControl>(new DataBindingDefinition[] {
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.Label, LabelControl, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "PositionXInPx").PositionXInPx,
                            o => Canvas.GetLeft(o),
                            (o, e, v) => Canvas.SetLeft(e.RegisterBoundProperty(o, typeof(Canvas), "Left"), v),
                            null),
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.Label, LabelControl, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "PositionYInPx").PositionYInPx,
                            o => Canvas.GetTop(o),
                            (o, e, v) => Canvas.SetTop(e.RegisterBoundProperty(o, typeof(Canvas), "Top"), v),
                            null),
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.Label, LabelControl, int, int>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "ZIndex").ZIndex,
                            o => Panel.GetZIndex(o),
                            (o, e, v) => Panel.SetZIndex(e.RegisterBoundProperty(o, typeof(Canvas), "ZIndex"), v),
                            null),
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.Label, LabelControl, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "HeightInPx").HeightInPx,
                            o => o.Height,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "Height").Height = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.Label, LabelControl, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "WidthInPx").WidthInPx,
                            o => o.Width,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "Width").Width = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.Label, LabelControl, Infragistics.Reports.Color, System.Windows.Media.Brush>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "BorderColor").BorderColor,
                            o => o.BorderBrush,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "BorderBrush").BorderBrush = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.Label, LabelControl, Infragistics.Reports.Thickness, System.Windows.Thickness>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "BorderThickness").BorderThickness,
                            o => o.BorderThickness,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "BorderThickness").BorderThickness = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.Label, LabelControl, Infragistics.Reports.Color, System.Windows.Media.Brush>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "Background").Background,
                            o => o.Background,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "Background").Background = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.Label, LabelControl, string, string>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "Text").Text,
                            o => o.Text,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "Text").Text = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.Label, LabelControl, Infragistics.Reports.Color, System.Windows.Media.Brush>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "Foreground").Foreground,
                            o => o.Foreground,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "Foreground").Foreground = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.Label, LabelControl, Infragistics.Reports.Measure, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "FontSize").FontSize,
                            o => o.FontSize,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "FontSize").FontSize = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.Label, LabelControl, Infragistics.Reports.FontWeight, System.Windows.FontWeight>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "FontWeight").FontWeight,
                            o => o.FontWeight,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "FontWeight").FontWeight = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.Label, LabelControl, Infragistics.Reports.FontStyle, System.Windows.FontStyle>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "FontStyle").FontStyle,
                            o => o.FontStyle,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "FontStyle").FontStyle = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.Label, LabelControl, string, System.Windows.Media.FontFamily>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "FontFamily").FontFamily,
                            o => o.FontFamily,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "FontFamily").FontFamily = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.Label, LabelControl, Infragistics.Reports.TextAlign, System.Windows.TextAlignment>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "HorizontalTextAlignment").HorizontalTextAlignment,
                            o => o.HorizontalTextAlignment,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "HorizontalTextAlignment").HorizontalTextAlignment = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.Label, LabelControl, Infragistics.Reports.VerticalAlign, System.Windows.VerticalAlignment>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "VerticalTextAlignment").VerticalTextAlignment,
                            o => o.VerticalTextAlignment,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "VerticalTextAlignment").VerticalTextAlignment = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.Label, LabelControl, Infragistics.Reports.TextDecoration, System.Windows.TextDecorationCollection>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "TextDecoration").TextDecoration,
                            o => o.TextDecorations,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "TextDecorations").TextDecorations = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.Label, LabelControl, Infragistics.Reports.Thickness, System.Windows.Thickness>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "Padding").Padding,
                            o => o.Padding,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "Padding").Padding = v,
                            null)
                    });
                }
                
                return _labelContent;
            }
        }
        
        public static DataBindingGroup<Table, CustomTable> TableContent
        {
            get
            {
                if (_tableContent == null)
                {
                    _tableContent = new DataBindingGroup<Table, CustomTable>(new DataBindingDefinition[] {
                        DataBindingDefinition.SourceToTarget<Table, CustomTable, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "PositionXInPx").PositionXInPx,
                            o => Canvas.GetLeft(o),
                            (o, e, v) => Canvas.SetLeft(e.RegisterBoundProperty(o, typeof(Canvas), "Left"), v),
                            null),
                        DataBindingDefinition.SourceToTarget<Table, CustomTable, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "PositionYInPx").PositionYInPx,
                            o => Canvas.GetTop(o),
                            (o, e, v) => Canvas.SetTop(e.RegisterBoundProperty(o, typeof(Canvas), "Top"), v),
                            null),
                        DataBindingDefinition.SourceToTarget<Table, CustomTable, int, int>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "ZIndex").ZIndex,
                            o => Panel.GetZIndex(o),
                            (o, e, v) => Panel.SetZIndex(e.RegisterBoundProperty(o, typeof(Canvas), "ZIndex"), v),
                            null),
                        DataBindingDefinition.SourceToTarget<Table, CustomTable, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "WidthInPx").WidthInPx,
                            o => o.Width,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "Width").Width = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Table, CustomTable, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "HeightInPx").HeightInPx,
                            o => o.Height,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "Height").Height = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Table, CustomTable, Infragistics.Reports.Color, System.Windows.Media.Brush>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "BorderColor").BorderColor,
                            o => o.BorderBrush,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "BorderBrush").BorderBrush = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Table, CustomTable, Infragistics.Reports.Thickness, System.Windows.Thickness>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "BorderThickness").BorderThickness,
                            o => o.BorderThickness,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "BorderThickness").BorderThickness = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Table, CustomTable, Infragistics.Reports.Color, System.Windows.Media.Brush>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "GridLinesColor").GridLinesColor,
                            o => o.GridLinesBrush,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "GridLinesBrush").GridLinesBrush = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Table, CustomTable, Infragistics.Reports.Measure, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "GridLinesThickness").GridLinesThickness,
                            o => o.GridLinesThickness,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "GridLinesThickness").GridLinesThickness = v,
                            null),
                        DataBindingDefinition.SourceItems<Table, CustomTable>(
                            (o, e) => e.RegisterDependency(o, "CellRects").CellRects,
                            (o, e) => e.RegisterBoundProperty(e.RegisterDependency(o, "CellRects"), null, "CellRects").CellRects,
                            null),
                        DataBindingDefinition.SourceItems<Table, CustomTable>(
                            (o, e) => e.RegisterDependency(o, "Fields").Fields,
                            (o, e) => e.RegisterBoundProperty(e.RegisterDependency(o, "Children"), null, "Children").Children,
                            DataConverterCatalog.GetConverterInstance(typeof(Infragistics.Models.Presentation.RenderConverter)))
                    });
                }
                
                return _tableContent;
            }
        }
        
        public static DataBindingGroup<TableRecordField, global::System.Windows.Controls.ContentControl> FieldContent
        {
            get
            {
                if (_fieldContent == null)
                {
                    _fieldContent = new DataBindingGroup<TableRecordField, global::System.Windows.Controls.ContentControl>(new DataBindingDefinition[] {
                        DataBindingDefinition.SourceToTarget<TableRecordField, global::System.Windows.Controls.ContentControl, Infragistics.Reports.Instance.ReportItem, object>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "Item").Item,
                            o => o.Content,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "Content").Content = v,
                            DataConverterCatalog.GetConverterInstance(typeof(Infragistics.Models.Presentation.RenderConverter))),
                        DataBindingDefinition.SourceToTarget<TableRecordField, global::System.Windows.Controls.ContentControl, int, int>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "Row").Row,
                            o => CustomTable.GetRow(o),
                            (o, e, v) => CustomTable.SetRow(e.RegisterBoundProperty(o, typeof(CustomTable), "Row"), v),
                            null),
                        DataBindingDefinition.SourceToTarget<TableRecordField, global::System.Windows.Controls.ContentControl, int, int>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "RowSpan").RowSpan,
                            o => CustomTable.GetRowSpan(o),
                            (o, e, v) => CustomTable.SetRowSpan(e.RegisterBoundProperty(o, typeof(CustomTable), "RowSpan"), v),
                            null),
                        DataBindingDefinition.SourceToTarget<TableRecordField, global::System.Windows.Controls.ContentControl, int, int>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "Column").Column,
                            o => CustomTable.GetColumn(o),
                            (o, e, v) => CustomTable.SetColumn(e.RegisterBoundProperty(o, typeof(CustomTable), "Column"), v),
                            null),
                        DataBindingDefinition.SourceToTarget<TableRecordField, global::System.Windows.Controls.ContentControl, int, int>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "ColumnSpan").ColumnSpan,
                            o => CustomTable.GetColumnSpan(o),
                            (o, e, v) => CustomTable.SetColumnSpan(e.RegisterBoundProperty(o, typeof(CustomTable), "ColumnSpan"), v),
                            null),
                        DataBindingDefinition.SourceToTarget<TableRecordField, global::System.Windows.Controls.ContentControl, Infragistics.Reports.Color, System.Windows.Media.Brush>(
                            null,
                            null,
                            (o, e) => e.Validate(o != null && e.RegisterDependency(o, "Item").Item != null, o, (o2, e2) => e2.RegisterDependency(o2.Item, "Background").Background),
                            o => CustomTable.GetCellBackground(o),
                            (o, e, v) => CustomTable.SetCellBackground(e.RegisterBoundProperty(o, typeof(CustomTable), "CellBackground"), v),
                            null)
                    });
                }
                
                return _fieldContent;
            }
        }
        
        public static DataBindingGroup<Chart, ChartView> ChartContent
        {
            get
            {
                if (_chartContent == null)
                {
                    _chartContent = new DataBindingGroup<Chart, ChartView>(new DataBindingDefinition[] {
                        DataBindingDefinition.SourceToTarget<Chart, ChartView, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "PositionXInPx").PositionXInPx,
                            o => Canvas.GetLeft(o),
                            (o, e, v) => Canvas.SetLeft(e.RegisterBoundProperty(o, typeof(Canvas), "Left"), v),
                            null),
                        DataBindingDefinition.SourceToTarget<Chart, ChartView, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "PositionYInPx").PositionYInPx,
                            o => Canvas.GetTop(o),
                            (o, e, v) => Canvas.SetTop(e.RegisterBoundProperty(o, typeof(Canvas), "Top"), v),
                            null),
                        DataBindingDefinition.SourceToTarget<Chart, ChartView, int, int>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "ZIndex").ZIndex,
                            o => Panel.GetZIndex(o),
                            (o, e, v) => Panel.SetZIndex(e.RegisterBoundProperty(o, typeof(Canvas), "ZIndex"), v),
                            null),
                        DataBindingDefinition.SourceToTarget<Chart, ChartView, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "HeightInPx").HeightInPx,
                            o => o.Height,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "Height").Height = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Chart, ChartView, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "WidthInPx").WidthInPx,
                            o => o.Width,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "Width").Width = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Chart, ChartView, Chart, DataObject>(
                            null,
                            null,
                            (o, e) => o,
                            o => o.Model,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "Model").Model = v,
                            null)
                    });
                }
                
                return _chartContent;
            }
        }
        
        public static DataBindingGroup<Image, ImageView> ImageContent
        {
            get
            {
                if (_imageContent == null)
                {
                    _imageContent = new DataBindingGroup<Image, ImageView>(new DataBindingDefinition[] {
                        DataBindingDefinition.SourceToTarget<Image, ImageView, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "PositionXInPx").PositionXInPx,
                            o => Canvas.GetLeft(o),
                            (o, e, v) => Canvas.SetLeft(e.RegisterBoundProperty(o, typeof(Canvas), "Left"), v),
                            null),
                        DataBindingDefinition.SourceToTarget<Image, ImageView, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "PositionYInPx").PositionYInPx,
                            o => Canvas.GetTop(o),
                            (o, e, v) => Canvas.SetTop(e.RegisterBoundProperty(o, typeof(Canvas), "Top"), v),
                            null),
                        DataBindingDefinition.SourceToTarget<Image, ImageView, int, int>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "ZIndex").ZIndex,
                            o => Panel.GetZIndex(o),
                            (o, e, v) => Panel.SetZIndex(e.RegisterBoundProperty(o, typeof(Canvas), "ZIndex"), v),
                            null),
                        DataBindingDefinition.SourceToTarget<Image, ImageView, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "HeightInPx").HeightInPx,
                            o => o.Height,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "Height").Height = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Image, ImageView, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "WidthInPx").WidthInPx,
                            o => o.Width,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "Width").Width = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Image, ImageView, Infragistics.Reports.ImageSizing, global::System.Windows.Media.Stretch>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "Sizing").Sizing,
                            o => o.Stretch,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "Stretch").Stretch = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Image, ImageView, Infragistics.Reports.Color, System.Windows.Media.Brush>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "Background").Background,
                            o => o.Background,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "Background").Background = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Image, ImageView, Infragistics.Reports.Color, System.Windows.Media.Brush>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "BorderColor").BorderColor,
                            o => o.BorderBrush,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "BorderBrush").BorderBrush = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Image, ImageView, Infragistics.Reports.Thickness, System.Windows.Thickness>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "BorderThickness").BorderThickness,
                            o => o.BorderThickness,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "BorderThickness").BorderThickness = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Image, ImageView, Image, DataObject>(
                            null,
                            null,
                            (o, e) => o,
                            o => o.Model,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "Model").Model = v,
                            null)
                    });
                }
                
                return _imageContent;
            }
        }
        
        public static DataBindingGroup<Infragistics.Reports.Instance.HorizontalLine, Infragistics.Reports.Controls.HorizontalLine> HorizontalLineContent
        {
            get
            {
                if (_horizontalLineContent == null)
                {
                    _horizontalLineContent = new DataBindingGroup<Infragistics.Reports.Instance.HorizontalLine, Infragistics.Reports.Controls.HorizontalLine>(new DataBindingDefinition[] {
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.HorizontalLine, Infragistics.Reports.Controls.HorizontalLine, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "PositionXInPx").PositionXInPx,
                            o => Canvas.GetLeft(o),
                            (o, e, v) => Canvas.SetLeft(e.RegisterBoundProperty(o, typeof(Canvas), "Left"), v),
                            null),
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.HorizontalLine, Infragistics.Reports.Controls.HorizontalLine, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "PositionYInPx").PositionYInPx,
                            o => Canvas.GetTop(o),
                            (o, e, v) => Canvas.SetTop(e.RegisterBoundProperty(o, typeof(Canvas), "Top"), v),
                            null),
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.HorizontalLine, Infragistics.Reports.Controls.HorizontalLine, int, int>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "ZIndex").ZIndex,
                            o => Panel.GetZIndex(o),
                            (o, e, v) => Panel.SetZIndex(e.RegisterBoundProperty(o, typeof(Canvas), "ZIndex"), v),
                            null),
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.HorizontalLine, Infragistics.Reports.Controls.HorizontalLine, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "HeightInPx").HeightInPx,
                            o => o.Height,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "Height").Height = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.HorizontalLine, Infragistics.Reports.Controls.HorizontalLine, double, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "WidthInPx").WidthInPx,
                            o => o.ViewerWidth,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "ViewerWidth").ViewerWidth = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.HorizontalLine, Infragistics.Reports.Controls.HorizontalLine, Infragistics.Reports.Color, System.Windows.Media.Brush>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "LineColor").LineColor,
                            o => o.Stroke,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "Stroke").Stroke = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.HorizontalLine, Infragistics.Reports.Controls.HorizontalLine, Infragistics.Reports.LineStyle, global::System.Windows.Media.DoubleCollection>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "LineStyle").LineStyle,
                            o => o.StrokeDashArray,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "StrokeDashArray").StrokeDashArray = v,
                            null),
                        DataBindingDefinition.SourceToTarget<Infragistics.Reports.Instance.HorizontalLine, Infragistics.Reports.Controls.HorizontalLine, Infragistics.Reports.Measure, double>(
                            null,
                            null,
                            (o, e) => e.RegisterDependency(o, "LineThickness").LineThickness,
                            o => o.StrokeThickness,
                            (o, e, v) => e.RegisterBoundProperty(o, null, "StrokeThickness").StrokeThickness = v,
                            null)
                    });
                }
                
                return _horizontalLineContent;
            }
        }
        
        public static readonly DataType DataTypeInstance = new Infragistics.Models.Data.DataType(
            "Infragistics.Controls.Reports",
            "ViewerBindings",
            Infragistics.Models.Data.DataTypeKind.BindingSource,
            typeof(Infragistics.Controls.Reports.ViewerBindings),
            typeof(Infragistics.Models.Data.DataObject),
            null,
            Infragistics.Models.Data.DataObjectImpl.ThrowCreateInstanceNotSupported,
            LoadTypeMembers,
            null);
    }
}
