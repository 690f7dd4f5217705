/*
 * Defines the view that navigation reaches by its export name; Shared creation makes MEF return
 * one instance per container, and the view always allows shutdown and does no cleanup.
 */
using System.Windows.Controls;
using System.ComponentModel.Composition;
using Host.Infrastructure.BaseClasses;

namespace ModuleD
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export("ModuleDView")]
    public partial class ModuleDView : UserControlBase
    {
        public ModuleDView()
        {
            InitializeComponent();
        }

        public override bool CanShutdown()
        {
            return true;
        }

        public override void Shutdown()
        {

        }
    }
}
