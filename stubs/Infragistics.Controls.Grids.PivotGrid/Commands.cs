// Stands in for the control library's command plumbing (CommandSource, ICommandTarget,
// CommandSourceManager), which no folder of the first commit holds.
using System.Collections.Generic;
using System.Windows.Input;

namespace Infragistics.Controls
{
    /// <summary>
    /// Where a command comes from and the parameter it carries.
    /// </summary>
    public class CommandSource
    {
        public ICommand Command { get; set; }
    }

    /// <summary>
    /// An object that commands can act on.
    /// </summary>
    public interface ICommandTarget
    {
        bool SupportsCommand(ICommand command);
        object GetParameter(CommandSource source);
    }

    /// <summary>
    /// Keeps the registered command targets.
    /// </summary>
    public static class CommandSourceManager
    {
        private static readonly List<System.WeakReference> _targets = new List<System.WeakReference>();

        public static void RegisterCommandTarget(ICommandTarget target)
        {
            _targets.Add(new System.WeakReference(target));
        }
    }
}
