/*
 * Members a host implements: children are added, inserted at an index, removed or cleared, line
 * visuals enumerated, and the root flag, layout plane and provider read.
 */
namespace Infragistics.Controls.Editors
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using Infragistics.Documents.RichText;

    internal interface IContentElementHost
    {
        void AddChild(DependencyObject child);

        void InsertChild(int index, DependencyObject child);

        void ClearChildren();

        void RemoveChild(DependencyObject child);

        IEnumerable<Visual> GetLineVisuals();

        bool IsRootContentElementHost { get; }

        LayoutPlane LayoutPlane { get; }

        LayoutProvider LayoutProvider { get; }
    }
}
