// Namespaces that the DataPresenter's files import but whose types this build does not need: empty markers so the using directives resolve.
namespace Infragistics.Windows.Events { internal static class NamespaceMarker_Infragistics_Windows_Events { } }
namespace Infragistics.Windows.Styles { internal static class NamespaceMarker_Infragistics_Windows_Styles { } }
namespace Infragistics.Windows.DataPresenter.EventObjects { internal static class NamespaceMarker_Infragistics_Windows_DataPresenter_EventObjects { } }
namespace Infragistics.Controls.Layouts { internal static class NamespaceMarker_Infragistics_Controls_Layouts { } }
namespace Infragistics.Windows.Primitives { internal static class NamespaceMarker_Infragistics_Windows_Primitives { } }
namespace Infragistics.Collections.Calculations { internal static class NamespaceMarker_Infragistics_Collections_Calculations { } }
namespace Infragistics.Controls.Layout { internal static class NamespaceMarker_Infragistics_Controls_Layout { } }
namespace Infragistics.Windows.Selection.Events { internal static class NamespaceMarker_Infragistics_Windows_Selection_Events { } }
namespace Infragistics.Windows.Classification { internal static class NamespaceMarker_Infragistics_Windows_Classification { } }
namespace Infragistics.Windows.DataPresenter.FieldLayoutPanels { internal static class NamespaceMarker_Infragistics_Windows_DataPresenter_FieldLayoutPanels { } }
namespace Infragistics.Windows.DataPresenter.Extensibility { internal static class NamespaceMarker_Infragistics_Windows_DataPresenter_Extensibility { } }
