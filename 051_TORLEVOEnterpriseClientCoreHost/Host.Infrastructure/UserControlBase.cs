using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Regions;

namespace Host.Infrastructure.BaseClasses
{
    /// <summary>
    /// Base of the views that modules show in the shell's regions. A view says whether it may be
    /// closed and cleans up when it is; its tab name arrives as the navigation query "TabDisplayName".
    /// </summary>
    public abstract class UserControlBase : UserControl, INavigationAware
    {
        public static readonly DependencyProperty TabDisplayNameProperty = DependencyProperty.Register(
            "TabDisplayName", typeof(string), typeof(UserControlBase), new PropertyMetadata(null));

        public string TabDisplayName
        {
            get { return (string)GetValue(TabDisplayNameProperty); }
            set { SetValue(TabDisplayNameProperty, value); }
        }

        public abstract bool CanShutdown();

        public abstract void Shutdown();

        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
            string name = navigationContext.Parameters["TabDisplayName"];
            if (name != null)
                TabDisplayName = name;
        }
    }
}
