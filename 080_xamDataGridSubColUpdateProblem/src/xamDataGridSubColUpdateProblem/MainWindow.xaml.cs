using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors;

namespace xamDataGridSubColUpdateProblem
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public TestVM VM { get; set; }
        
        public MainWindow()
        {
            InitializeComponent();
            this.DataContext = VM = new TestVM();
            this.Loaded += (a, b) => grdConvDocs.Records.ExpandAll(true);
        }

        /// <summary>
        /// Assumes the editor's DataContext is a DataRecord wrapping a ConvGroupedDocs, then copies
        /// the editor's Text onto every document in that group.
        /// </summary>
        private void XamComboEditor_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Retrieve the documents of the data record bound to this editor
            ObservableCollection<ConvDoc> ConvDocs = (((sender as XamComboEditor).DataContext as DataRecord).DataItem as ConvGroupedDocs).Docs;

            foreach (ConvDoc doc in ConvDocs)
            {
                doc.Type = (sender as XamComboEditor).Text;
            }

            // Each ConvDoc reports its own Type change to its row; the view model's ConvDocs name
            // is notified as well.
            VM.NotifyPropertyChanged("ConvDocs");

            #region Check the value stored in the source
            Debugger.Launch();

            // Both groups are built with three documents, so index zero exists here.
            string TmpType = VM.ConvDocs[0].Docs[0].Type;
            #endregion

        }

        /// <summary>
        /// Each editor gets its own list, because SynergyTypeList builds a new one on every read.
        /// </summary>
        private void XamComboEditor_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as XamComboEditor).ItemsSource = VM.SynergyTypeList;
        }
    }
}
