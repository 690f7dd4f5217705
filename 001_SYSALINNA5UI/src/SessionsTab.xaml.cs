using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml;
using System.Windows.Threading;
using Infragistics.Windows.DataPresenter;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// Interaction logic for SessionsTab.xaml
    /// </summary>
    public partial class SessionsTab : UserControl
    {
        #region Constructors

        public SessionsTab()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// With IsOnlyShowActiveHost set, only host nodes whose "state" text is exactly "up"
        /// (case-sensitive) pass; otherwise every row passes. The flag is read on each filter pass,
        /// so toggling it takes effect only after the view refreshes.
        /// </summary>
        private void CollectionViewSource_Filter(object sender, System.Windows.Data.FilterEventArgs e)
        {
            if (NAVM.Instance.SessionsVM.IsOnlyShowActiveHost)
            {
                if (XmlNodeHelper.GetText(e.Item as XmlNode, "state") == "up")
                {
                    e.Accepted = true;
                }
                else
                {
                    e.Accepted = false;
                }
            }
            else
            {
                e.Accepted = true;
            }
        }
    }
}
