#pragma warning disable 1591

namespace xamDataGridSubColUpdateProblem {
    using Infragistics.Windows.DataPresenter;
    using Infragistics.Windows.Editors;
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    
    
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        internal Infragistics.Windows.DataPresenter.XamDataGrid grdConvDocs;
        
        internal Infragistics.Windows.DataPresenter.FieldLayout Docs;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/xamDataGridSubColUpdateProblem;component/mainwindow.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\MainWindow.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.grdConvDocs = ((Infragistics.Windows.DataPresenter.XamDataGrid)(target));
            return;
            case 3:
            this.Docs = ((Infragistics.Windows.DataPresenter.FieldLayout)(target));
            return;
            }
            this._contentLoaded = true;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 2:
            
            #line 39 "..\..\MainWindow.xaml"
            ((Infragistics.Windows.Editors.XamComboEditor)(target)).Loaded += new System.Windows.RoutedEventHandler(this.XamComboEditor_Loaded);
            
            #line default
            #line hidden
            
            #line 41 "..\..\MainWindow.xaml"
            ((Infragistics.Windows.Editors.XamComboEditor)(target)).SelectedItemChanged += new System.Windows.RoutedPropertyChangedEventHandler<object>(this.XamComboEditor_SelectedItemChanged);
            
            #line default
            #line hidden
            break;
            }
        }
    }
}

#pragma warning restore 1591
