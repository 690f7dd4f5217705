/*
 * Drives the target tab's sliding input panel. The panel is six entry widths wide, with the Mask,
 * CIDR, FromTo, WildCard and URL entries placed at one to five widths. Each keyframe holds the
 * negative left offset of its entry, so sliding the panel there shows that entry. When the
 * TargetVM data context reports Edited, ShowEntry switches to the visual state named by the edited
 * range's lowercase type. Grid activations set the selected include or exclude range, and two
 * setters relabel the group boxes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// Interaction logic for TargetTab.xaml
    /// </summary>
    public partial class TargetTab : UserControl
    {
        double _Width;
        double _Height;

        public TargetTab()
        {
            InitializeComponent();
            // Fills the CIDR prefix list with nullable ints 0 through 32, the possible prefix
            // lengths of an IPv4 mask.
            for (int i = 0; i <= 32; i++) cidrCIDR.Items.Add((int?)i);
            // The input panel slides to the entry of the edited range's type.
            DataContextChanged += (sender, e) =>
            {
                var targetVM = e.NewValue as TargetVM;
                if (targetVM == null) return;
                targetVM.PropertyChanged += (s, args) => { if (args.PropertyName == "Edited") ShowEntry(targetVM); };
                ShowEntry(targetVM);
            };

            // Before the first layout pass ActualWidth and ActualHeight are 0, so the real sizes
            // arrive through the SizeChanged handlers.
            ReCalculateAnimationDimensions();
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ReCalculateAnimationDimensions();
        }

        public void ReCalculateAnimationDimensions()
        {
            _Width = OuterIPInputGrid.ColumnDefinitions[0].ActualWidth;
            _Height = OuterIPInputGrid.RowDefinitions[0].ActualHeight;

            // Removing before adding keeps exactly one OuterIPInputGrid_SizeChanged subscription,
            // however often a resize calls this.
            OuterIPInputGrid.SizeChanged -= new SizeChangedEventHandler(OuterIPInputGrid_SizeChanged);
            OuterIPInputGrid.SizeChanged += new SizeChangedEventHandler(OuterIPInputGrid_SizeChanged);
        }

        void OuterIPInputGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            _Width = OuterIPInputGrid.ColumnDefinitions[0].ActualWidth;
            _Height = OuterIPInputGrid.RowDefinitions[0].ActualHeight;
            InnerIPInputGrid.Width = _Width;

            #region "Animation"
            InputPanel.Width = _Width * 6;
            Single.Width = _Width;
            Mask.Width = _Width;
            // Example: a first column 200 wide puts Mask at 200, CIDR at 400, FromTo at 600,
            // WildCard at 800 and URL at 1000. Their keyframes are -200 through -1000, inside a
            // panel 1200 wide.
            double _Left = _Width;
            Canvas.SetLeft(Mask, _Left);
            maskframe.Value = -_Left;

            CIDR.Width = _Width;
            _Left = _Width * 2;
            Canvas.SetLeft(CIDR, _Left);
            cidrframe.Value = -_Left;

            FromTo.Width = _Width;
            _Left = _Width * 3;
            Canvas.SetLeft(FromTo, _Left);
            fromtoframe.Value = -_Left;

            WildCard.Width = _Width;
            _Left = _Width * 4;
            Canvas.SetLeft(WildCard, _Left);
            wildcardframe.Value = -_Left;

            URL.Width = _Width;
            _Left = _Width * 5;
            Canvas.SetLeft(URL, _Left);
            urlframe.Value = -_Left;
            #endregion
        }

        // The active grid row is the range the commands work on.
        private void dgInc_RecordActivated(object sender, Infragistics.Windows.DataPresenter.Events.RecordActivatedEventArgs e)
        {
            var targetVM = DataContext as TargetVM;
            if (targetVM != null) targetVM.IncludeSelected = dgInc.ActiveDataItem as IPRangeVM;
        }

        private void dgExc_RecordActivated(object sender, Infragistics.Windows.DataPresenter.Events.RecordActivatedEventArgs e)
        {
            var targetVM = DataContext as TargetVM;
            if (targetVM != null) targetVM.ExcludeSelected = dgExc.ActiveDataItem as IPRangeVM;
        }

        private void ShowEntry(TargetVM targetVM)
        {
            // The lowercase text of the edited range's Type names the visual state on LayoutRoot.
            // With no edited range, the panel stays where it is.
            if (targetVM.Edited != null)
                VisualStateManager.GoToElementState(LayoutRoot, targetVM.Edited.Type.ToString().ToLower(), true);
        }

        /// <summary>
        /// Write-only; it sets the header text of the include group box, as ExcludeCaption does for
        /// the exclude box.
        /// </summary>
        public string IncludeCaption
        {
            set
            {
                this.IncludeGroupBox.Header = value;
            }
        }

        public string ExcludeCaption
        {
            set
            {
                this.ExcludeGroupBox.Header = value;
            }
        }
    }
}
