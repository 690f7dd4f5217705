/*
 * Declares part of the tile manager, which implements ILayoutContainer: a nested private wrapper
 * holding a map keyed by DependencyObject with object values, and an internal enum with two
 * members for the maximized and minimized tile areas.
 */
using Infragistics.Collections;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Interop;
using Infragistics.Windows.Automation.Peers;
using Infragistics.Windows.Automation;
using Infragistics.Windows.Tiles;
using Infragistics.Windows.Internal;
using Infragistics.Windows.Tiles.Events;
using Infragistics.Windows.Tiles.Legacy;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Controls.Events;
using Infragistics.Windows;
using Infragistics.Windows.Internal.Tiling;
using System.Windows.Controls.Primitives;
using Infragistics.Windows.DataPresenter;
using Infragistics.Controls.Layouts;
using Infragistics.Controls.Layouts.Primitives;
using Infragistics.Shared;
using Infragistics.Windows.Internal.Scrolling;

namespace Infragistics.Windows.Internal
{
    /// <summary>
    /// Helper class that contains all of the info needed by the
    /// TilesControl to display the tiles.
    /// </summary>
    public partial class TileManager : ILayoutContainer
    {
        private partial class ContainerToItemMapWrapper
        {
            /// <summary>
            /// A fresh object instance equals nothing but itself by reference, so it serves as a
            /// sentinel that no real value can match; being static, one instance is shared by every
            /// wrapper.
            /// </summary>
            private static object ItemIsContainerMarker = new object();
            /// <summary>
            /// Each wrapper creates its own map when it is constructed.
            /// </summary>
            private WeakDictionary<DependencyObject, object> _map = new WeakDictionary<DependencyObject, object>(true, false);
        }

        #region TileArea enum

        /// <summary>
        /// Members carry implicit values, so MaximizedTiles is 0 and MinimizedTiles is 1.
        /// </summary>
        internal enum TileArea
        {
            MaximizedTiles,
            MinimizedTiles,
        }

        #endregion //TileArea enum
    }
}
