// Namespaces of the tiles assembly and its neighbours that TileManager.cs names in its using
// directives; their types are not part of the first commit.
namespace Infragistics.Windows.Tiles { }
namespace Infragistics.Windows.Tiles.Events { }
namespace Infragistics.Windows.Tiles.Legacy { }
namespace Infragistics.Windows.Automation { }
namespace Infragistics.Windows.Automation.Peers { }
namespace Infragistics.Windows.Internal.Tiling { }
namespace Infragistics.Windows.Internal.Scrolling { }
namespace Infragistics.Windows.DataPresenter { }
