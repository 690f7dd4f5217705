/*
 * Declares, inside the Spreadsheet class, a private set of bit flags backed by a long, so many
 * yes/no states can be packed into one value and tested or combined with bitwise operators.
 */
namespace Infragistics.Controls.Grids.Core
{
    using Infragistics;
    using Infragistics.Collections;
    using Infragistics.Controls.Menus;
    using Infragistics.Controls.Grids;
    using Infragistics.Controls.Grids.Primitives;
    using Infragistics.Documents.Excel;
    using Infragistics.Documents.Excel.Filtering;
    using Infragistics.Documents.Excel.Serialization;
    using Infragistics.Documents.Excel.Serialization.OOXML;
    using Infragistics.Documents.Excel.ApplicationDefinitions;
    using Infragistics.Collections.Generic;
    using System;
    using System.CodeDom;
    using System.IO.Packaging;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media.TextFormatting;
    using Infragistics.Controls.Interactions.Primitives;
 




    internal partial class Spreadsheet : PropertyChangeNotifierExtended, IWidgetInternalObject
    {



        /// <summary>
        /// With the Flags attribute, ToString lists every set member by name; combining members
        /// works because each one below is a single distinct bit.
        /// </summary>
        [Flags]
        private enum InternalFlags : long
        {
            /// <summary>
            /// Values run from 0x01 up to 0x4000000, each one bit above the last, so bits 0 through
            /// 26 are used and the long type leaves room for more.
            /// </summary>
            NotifyCanExecuteChanged = 0x01,
            IsInitialized = 0x02,
            IsUndoEnabled = 0x04,
            IsVerifyingState = 0x08,
            NeedsCanUndoRedoVerification = 0x10,
            CanUndo = 0x20,
            CanRedo = 0x40,
            HasPendingChangeNotification = 0x80,
            ActiveTabChanged = 0x100,
            SelectedTabsChanged = 0x200,
            NeedsFormatChangeNotification = 0x400,
            NeedsWorkbookDirtiedNotification = 0x800,
            NeedsNameBoxValueVerification = 0x1000,
            NeedsFormulaBarValueVerification = 0x2000,
            VerifyIsRenamingWorksheet = 0x4000,
            IsInitializingZoomLevel = 0x8000,
            NeedsZoomLevelInitialization = 0x10000,
            IsInitializingShowHeaders = 0x20000,
            NeedsShowHeadersInitialization = 0x40000,
            IsInitializingShowGridlines = 0x80000,
            NeedsShowGridlinesInitialization = 0x100000,
            IsInitializing = 0x200000,
            UpdateCellEditorHost = 0x400000,
            IsInEditMode = 0x800000,
            ActiveCellValue = 0x1000000,
            IsInitializingCellEditor = 0x2000000,
            /// <summary>
            /// Highest bit, equal to 1 shifted left 26 times; for example, IsInEditMode |
            /// ActiveCellValue is 0x1800000, and clearing one of them leaves the other set.
            /// </summary>
            NeedsInputMsgPosInitialization = 0x4000000,
        }




    }
}
