/*
 * Gives callers three public ways to run a routed command on the presenter, and all of them lead
 * to one private path. The wrapper and bare-command overloads pass a null parameter, while the
 * third passes the caller's parameter. Each turns event raising on and packs the command into an
 * ExecuteCommandInfo for the overload that takes it, returning that overload's bool result.
 */
namespace Infragistics.Windows.DataPresenter
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Input;

    public abstract partial class DataPresenterBase : Infragistics.Windows.Controls.IGControlBase, Infragistics.Windows.Resizing.IResizeHost, Infragistics.Windows.Selection.ISelectionHost, Infragistics.Windows.Commands.ICommandHost, Infragistics.Windows.Scrolling.IDeferredScrollHost, Infragistics.Windows.DataPresenter.IViewPanelInfo, Infragistics.Windows.Resizing.IAutoResizeHost, IWeakEventListener, Infragistics.Windows.Reporting.IEmbeddedVisualPaginatorFactory
    {
        public bool ExecuteCommand(Infragistics.Windows.Commands.CommandWrapper commandWrapper)
        {
            // A null wrapper is rejected here, before its Command property is read.
            if (commandWrapper == null)
            {
                throw new ArgumentNullException("commandWrapper");
            }
            return this.ExecuteCommand(commandWrapper.Command, null);
        }

        public bool ExecuteCommand(RoutedCommand command)
        {
            return this.ExecuteCommandImpl(command, null, true);
        }

        public bool ExecuteCommand(RoutedCommand command, object parameter)
        {
            return this.ExecuteCommandImpl(command, parameter, true);
        }

        private bool ExecuteCommandImpl(RoutedCommand command, object commandParameter, bool raiseEvents)
        {
            // The third ExecuteCommandInfo argument is always null on this path.
            return this.ExecuteCommandImpl(new Infragistics.Windows.Commands.ExecuteCommandInfo(command, commandParameter, null), raiseEvents);
        }
    }
}
