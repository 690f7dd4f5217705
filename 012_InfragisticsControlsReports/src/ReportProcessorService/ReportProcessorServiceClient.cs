namespace Infragistics.Controls.Reports.ReportProcessorService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ReportProcessorServiceClient : System.ServiceModel.ClientBase<IReportProcessorService>, IReportProcessorService {
        
        private System.ServiceModel.ClientBase<IReportProcessorService>.BeginOperationDelegate onBeginGetParametersValuesDelegate;
        
        private System.ServiceModel.ClientBase<IReportProcessorService>.EndOperationDelegate onEndGetParametersValuesDelegate;
        
        private System.Threading.SendOrPostCallback onGetParametersValuesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IReportProcessorService>.BeginOperationDelegate onBeginCreateSessionForReportDelegate;
        
        private System.ServiceModel.ClientBase<IReportProcessorService>.EndOperationDelegate onEndCreateSessionForReportDelegate;
        
        private System.Threading.SendOrPostCallback onCreateSessionForReportCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IReportProcessorService>.BeginOperationDelegate onBeginProcessReportDelegate;
        
        private System.ServiceModel.ClientBase<IReportProcessorService>.EndOperationDelegate onEndProcessReportDelegate;
        
        private System.Threading.SendOrPostCallback onProcessReportCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IReportProcessorService>.BeginOperationDelegate onBeginPageCountDelegate;
        
        private System.ServiceModel.ClientBase<IReportProcessorService>.EndOperationDelegate onEndPageCountDelegate;
        
        private System.Threading.SendOrPostCallback onPageCountCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IReportProcessorService>.BeginOperationDelegate onBeginGetPageRangeDelegate;
        
        private System.ServiceModel.ClientBase<IReportProcessorService>.EndOperationDelegate onEndGetPageRangeDelegate;
        
        private System.Threading.SendOrPostCallback onGetPageRangeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IReportProcessorService>.BeginOperationDelegate onBeginHasEndedProcessingDelegate;
        
        private System.ServiceModel.ClientBase<IReportProcessorService>.EndOperationDelegate onEndHasEndedProcessingDelegate;
        
        private System.Threading.SendOrPostCallback onHasEndedProcessingCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IReportProcessorService>.BeginOperationDelegate onBeginCancelDelegate;
        
        private System.ServiceModel.ClientBase<IReportProcessorService>.EndOperationDelegate onEndCancelDelegate;
        
        private System.Threading.SendOrPostCallback onCancelCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IReportProcessorService>.BeginOperationDelegate onBeginRepaginateDelegate;
        
        private System.ServiceModel.ClientBase<IReportProcessorService>.EndOperationDelegate onEndRepaginateDelegate;
        
        private System.Threading.SendOrPostCallback onRepaginateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IReportProcessorService>.BeginOperationDelegate onBeginGetFragmentsDelegate;
        
        private System.ServiceModel.ClientBase<IReportProcessorService>.EndOperationDelegate onEndGetFragmentsDelegate;
        
        private System.Threading.SendOrPostCallback onGetFragmentsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IReportProcessorService>.BeginOperationDelegate onBeginExportDelegate;
        
        private System.ServiceModel.ClientBase<IReportProcessorService>.EndOperationDelegate onEndExportDelegate;
        
        private System.Threading.SendOrPostCallback onExportCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IReportProcessorService>.BeginOperationDelegate onBeginCancelExportDelegate;
        
        private System.ServiceModel.ClientBase<IReportProcessorService>.EndOperationDelegate onEndCancelExportDelegate;
        
        private System.Threading.SendOrPostCallback onCancelExportCompletedDelegate;
        
        /// <remarks/>
        public ReportProcessorServiceClient() {
        }
        
        /// <remarks/>
        public ReportProcessorServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public ReportProcessorServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public ReportProcessorServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public ReportProcessorServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public event System.EventHandler<GetParametersValuesCompletedEventArgs> GetParametersValuesCompleted;
        
        /// <remarks/>
        public event System.EventHandler<CreateSessionForReportCompletedEventArgs> CreateSessionForReportCompleted;
        
        /// <remarks/>
        public event System.EventHandler<ProcessReportCompletedEventArgs> ProcessReportCompleted;
        
        /// <remarks/>
        public event System.EventHandler<PageCountCompletedEventArgs> PageCountCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetPageRangeCompletedEventArgs> GetPageRangeCompleted;
        
        /// <remarks/>
        public event System.EventHandler<HasEndedProcessingCompletedEventArgs> HasEndedProcessingCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CancelCompleted;
        
        /// <remarks/>
        public event System.EventHandler<RepaginateCompletedEventArgs> RepaginateCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetFragmentsCompletedEventArgs> GetFragmentsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<ExportCompletedEventArgs> ExportCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CancelExportCompleted;
        
        /// <remarks/>
        public Infragistics.Reports.Engine.Parameter[] GetParametersValues(Infragistics.Reports.Client.ReportSource reportSource, System.Collections.Generic.Dictionary<string, string> selectedParametersValues) {
            return base.Channel.GetParametersValues(reportSource, selectedParametersValues);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetParametersValues(Infragistics.Reports.Client.ReportSource reportSource, System.Collections.Generic.Dictionary<string, string> selectedParametersValues, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetParametersValues(reportSource, selectedParametersValues, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Infragistics.Reports.Engine.Parameter[] EndGetParametersValues(System.IAsyncResult result) {
            return base.Channel.EndGetParametersValues(result);
        }
        
        private System.IAsyncResult OnBeginGetParametersValues(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Infragistics.Reports.Client.ReportSource reportSource = ((Infragistics.Reports.Client.ReportSource)(inValues[0]));
            System.Collections.Generic.Dictionary<string, string> selectedParametersValues = ((System.Collections.Generic.Dictionary<string, string>)(inValues[1]));
            return this.BeginGetParametersValues(reportSource, selectedParametersValues, callback, asyncState);
        }
        
        private object[] OnEndGetParametersValues(System.IAsyncResult result) {
            Infragistics.Reports.Engine.Parameter[] retVal = this.EndGetParametersValues(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetParametersValuesCompleted(object state) {
            if ((this.GetParametersValuesCompleted != null)) {
                System.ServiceModel.ClientBase<IReportProcessorService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportProcessorService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetParametersValuesCompleted(this, new GetParametersValuesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetParametersValuesAsync(Infragistics.Reports.Client.ReportSource reportSource, System.Collections.Generic.Dictionary<string, string> selectedParametersValues) {
            this.GetParametersValuesAsync(reportSource, selectedParametersValues, null);
        }
        
        /// <remarks/>
        public void GetParametersValuesAsync(Infragistics.Reports.Client.ReportSource reportSource, System.Collections.Generic.Dictionary<string, string> selectedParametersValues, object userState) {
            if ((this.onBeginGetParametersValuesDelegate == null)) {
                this.onBeginGetParametersValuesDelegate = new System.ServiceModel.ClientBase<IReportProcessorService>.BeginOperationDelegate(this.OnBeginGetParametersValues);
            }
            if ((this.onEndGetParametersValuesDelegate == null)) {
                this.onEndGetParametersValuesDelegate = new System.ServiceModel.ClientBase<IReportProcessorService>.EndOperationDelegate(this.OnEndGetParametersValues);
            }
            if ((this.onGetParametersValuesCompletedDelegate == null)) {
                this.onGetParametersValuesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetParametersValuesCompleted);
            }
            base.InvokeAsync(this.onBeginGetParametersValuesDelegate, new object[] {
                        reportSource,
                        selectedParametersValues}, this.onEndGetParametersValuesDelegate, this.onGetParametersValuesCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Infragistics.Reports.Server.ReportData CreateSessionForReport(Infragistics.Reports.Client.ReportSource reportSource, System.Collections.Generic.Dictionary<string, string> settings) {
            return base.Channel.CreateSessionForReport(reportSource, settings);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateSessionForReport(Infragistics.Reports.Client.ReportSource reportSource, System.Collections.Generic.Dictionary<string, string> settings, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateSessionForReport(reportSource, settings, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Infragistics.Reports.Server.ReportData EndCreateSessionForReport(System.IAsyncResult result) {
            return base.Channel.EndCreateSessionForReport(result);
        }
        
        private System.IAsyncResult OnBeginCreateSessionForReport(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Infragistics.Reports.Client.ReportSource reportSource = ((Infragistics.Reports.Client.ReportSource)(inValues[0]));
            System.Collections.Generic.Dictionary<string, string> settings = ((System.Collections.Generic.Dictionary<string, string>)(inValues[1]));
            return this.BeginCreateSessionForReport(reportSource, settings, callback, asyncState);
        }
        
        private object[] OnEndCreateSessionForReport(System.IAsyncResult result) {
            Infragistics.Reports.Server.ReportData retVal = this.EndCreateSessionForReport(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCreateSessionForReportCompleted(object state) {
            if ((this.CreateSessionForReportCompleted != null)) {
                System.ServiceModel.ClientBase<IReportProcessorService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportProcessorService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateSessionForReportCompleted(this, new CreateSessionForReportCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CreateSessionForReportAsync(Infragistics.Reports.Client.ReportSource reportSource, System.Collections.Generic.Dictionary<string, string> settings) {
            this.CreateSessionForReportAsync(reportSource, settings, null);
        }
        
        /// <remarks/>
        public void CreateSessionForReportAsync(Infragistics.Reports.Client.ReportSource reportSource, System.Collections.Generic.Dictionary<string, string> settings, object userState) {
            if ((this.onBeginCreateSessionForReportDelegate == null)) {
                this.onBeginCreateSessionForReportDelegate = new System.ServiceModel.ClientBase<IReportProcessorService>.BeginOperationDelegate(this.OnBeginCreateSessionForReport);
            }
            if ((this.onEndCreateSessionForReportDelegate == null)) {
                this.onEndCreateSessionForReportDelegate = new System.ServiceModel.ClientBase<IReportProcessorService>.EndOperationDelegate(this.OnEndCreateSessionForReport);
            }
            if ((this.onCreateSessionForReportCompletedDelegate == null)) {
                this.onCreateSessionForReportCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateSessionForReportCompleted);
            }
            base.InvokeAsync(this.onBeginCreateSessionForReportDelegate, new object[] {
                        reportSource,
                        settings}, this.onEndCreateSessionForReportDelegate, this.onCreateSessionForReportCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public int ProcessReport(string token, System.Collections.Generic.Dictionary<string, string> selectedParameterValues, Infragistics.Reports.Client.PageSettingsData pageSettingsData) {
            return base.Channel.ProcessReport(token, selectedParameterValues, pageSettingsData);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginProcessReport(string token, System.Collections.Generic.Dictionary<string, string> selectedParameterValues, Infragistics.Reports.Client.PageSettingsData pageSettingsData, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginProcessReport(token, selectedParameterValues, pageSettingsData, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndProcessReport(System.IAsyncResult result) {
            return base.Channel.EndProcessReport(result);
        }
        
        private System.IAsyncResult OnBeginProcessReport(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            System.Collections.Generic.Dictionary<string, string> selectedParameterValues = ((System.Collections.Generic.Dictionary<string, string>)(inValues[1]));
            Infragistics.Reports.Client.PageSettingsData pageSettingsData = ((Infragistics.Reports.Client.PageSettingsData)(inValues[2]));
            return this.BeginProcessReport(token, selectedParameterValues, pageSettingsData, callback, asyncState);
        }
        
        private object[] OnEndProcessReport(System.IAsyncResult result) {
            int retVal = this.EndProcessReport(result);
            return new object[] {
                    retVal};
        }
        
        private void OnProcessReportCompleted(object state) {
            if ((this.ProcessReportCompleted != null)) {
                System.ServiceModel.ClientBase<IReportProcessorService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportProcessorService>.InvokeAsyncCompletedEventArgs)(state));
                this.ProcessReportCompleted(this, new ProcessReportCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ProcessReportAsync(string token, System.Collections.Generic.Dictionary<string, string> selectedParameterValues, Infragistics.Reports.Client.PageSettingsData pageSettingsData) {
            this.ProcessReportAsync(token, selectedParameterValues, pageSettingsData, null);
        }
        
        /// <remarks/>
        public void ProcessReportAsync(string token, System.Collections.Generic.Dictionary<string, string> selectedParameterValues, Infragistics.Reports.Client.PageSettingsData pageSettingsData, object userState) {
            if ((this.onBeginProcessReportDelegate == null)) {
                this.onBeginProcessReportDelegate = new System.ServiceModel.ClientBase<IReportProcessorService>.BeginOperationDelegate(this.OnBeginProcessReport);
            }
            if ((this.onEndProcessReportDelegate == null)) {
                this.onEndProcessReportDelegate = new System.ServiceModel.ClientBase<IReportProcessorService>.EndOperationDelegate(this.OnEndProcessReport);
            }
            if ((this.onProcessReportCompletedDelegate == null)) {
                this.onProcessReportCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnProcessReportCompleted);
            }
            base.InvokeAsync(this.onBeginProcessReportDelegate, new object[] {
                        token,
                        selectedParameterValues,
                        pageSettingsData}, this.onEndProcessReportDelegate, this.onProcessReportCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public int PageCount(string token) {
            return base.Channel.PageCount(token);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPageCount(string token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPageCount(token, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndPageCount(System.IAsyncResult result) {
            return base.Channel.EndPageCount(result);
        }
        
        private System.IAsyncResult OnBeginPageCount(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            return this.BeginPageCount(token, callback, asyncState);
        }
        
        private object[] OnEndPageCount(System.IAsyncResult result) {
            int retVal = this.EndPageCount(result);
            return new object[] {
                    retVal};
        }
        
        private void OnPageCountCompleted(object state) {
            if ((this.PageCountCompleted != null)) {
                System.ServiceModel.ClientBase<IReportProcessorService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportProcessorService>.InvokeAsyncCompletedEventArgs)(state));
                this.PageCountCompleted(this, new PageCountCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void PageCountAsync(string token) {
            this.PageCountAsync(token, null);
        }
        
        /// <remarks/>
        public void PageCountAsync(string token, object userState) {
            if ((this.onBeginPageCountDelegate == null)) {
                this.onBeginPageCountDelegate = new System.ServiceModel.ClientBase<IReportProcessorService>.BeginOperationDelegate(this.OnBeginPageCount);
            }
            if ((this.onEndPageCountDelegate == null)) {
                this.onEndPageCountDelegate = new System.ServiceModel.ClientBase<IReportProcessorService>.EndOperationDelegate(this.OnEndPageCount);
            }
            if ((this.onPageCountCompletedDelegate == null)) {
                this.onPageCountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPageCountCompleted);
            }
            base.InvokeAsync(this.onBeginPageCountDelegate, new object[] {
                        token}, this.onEndPageCountDelegate, this.onPageCountCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Infragistics.Reports.Server.ReportPageRange GetPageRange(string token, string requestId, string range) {
            return base.Channel.GetPageRange(token, requestId, range);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPageRange(string token, string requestId, string range, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPageRange(token, requestId, range, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Infragistics.Reports.Server.ReportPageRange EndGetPageRange(System.IAsyncResult result) {
            return base.Channel.EndGetPageRange(result);
        }
        
        private System.IAsyncResult OnBeginGetPageRange(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            string requestId = ((string)(inValues[1]));
            string range = ((string)(inValues[2]));
            return this.BeginGetPageRange(token, requestId, range, callback, asyncState);
        }
        
        private object[] OnEndGetPageRange(System.IAsyncResult result) {
            Infragistics.Reports.Server.ReportPageRange retVal = this.EndGetPageRange(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetPageRangeCompleted(object state) {
            if ((this.GetPageRangeCompleted != null)) {
                System.ServiceModel.ClientBase<IReportProcessorService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportProcessorService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPageRangeCompleted(this, new GetPageRangeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetPageRangeAsync(string token, string requestId, string range) {
            this.GetPageRangeAsync(token, requestId, range, null);
        }
        
        /// <remarks/>
        public void GetPageRangeAsync(string token, string requestId, string range, object userState) {
            if ((this.onBeginGetPageRangeDelegate == null)) {
                this.onBeginGetPageRangeDelegate = new System.ServiceModel.ClientBase<IReportProcessorService>.BeginOperationDelegate(this.OnBeginGetPageRange);
            }
            if ((this.onEndGetPageRangeDelegate == null)) {
                this.onEndGetPageRangeDelegate = new System.ServiceModel.ClientBase<IReportProcessorService>.EndOperationDelegate(this.OnEndGetPageRange);
            }
            if ((this.onGetPageRangeCompletedDelegate == null)) {
                this.onGetPageRangeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPageRangeCompleted);
            }
            base.InvokeAsync(this.onBeginGetPageRangeDelegate, new object[] {
                        token,
                        requestId,
                        range}, this.onEndGetPageRangeDelegate, this.onGetPageRangeCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public bool HasEndedProcessing(string token) {
            return base.Channel.HasEndedProcessing(token);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginHasEndedProcessing(string token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginHasEndedProcessing(token, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndHasEndedProcessing(System.IAsyncResult result) {
            return base.Channel.EndHasEndedProcessing(result);
        }
        
        private System.IAsyncResult OnBeginHasEndedProcessing(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            return this.BeginHasEndedProcessing(token, callback, asyncState);
        }
        
        private object[] OnEndHasEndedProcessing(System.IAsyncResult result) {
            bool retVal = this.EndHasEndedProcessing(result);
            return new object[] {
                    retVal};
        }
        
        private void OnHasEndedProcessingCompleted(object state) {
            if ((this.HasEndedProcessingCompleted != null)) {
                System.ServiceModel.ClientBase<IReportProcessorService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportProcessorService>.InvokeAsyncCompletedEventArgs)(state));
                this.HasEndedProcessingCompleted(this, new HasEndedProcessingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void HasEndedProcessingAsync(string token) {
            this.HasEndedProcessingAsync(token, null);
        }
        
        /// <remarks/>
        public void HasEndedProcessingAsync(string token, object userState) {
            if ((this.onBeginHasEndedProcessingDelegate == null)) {
                this.onBeginHasEndedProcessingDelegate = new System.ServiceModel.ClientBase<IReportProcessorService>.BeginOperationDelegate(this.OnBeginHasEndedProcessing);
            }
            if ((this.onEndHasEndedProcessingDelegate == null)) {
                this.onEndHasEndedProcessingDelegate = new System.ServiceModel.ClientBase<IReportProcessorService>.EndOperationDelegate(this.OnEndHasEndedProcessing);
            }
            if ((this.onHasEndedProcessingCompletedDelegate == null)) {
                this.onHasEndedProcessingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnHasEndedProcessingCompleted);
            }
            base.InvokeAsync(this.onBeginHasEndedProcessingDelegate, new object[] {
                        token}, this.onEndHasEndedProcessingDelegate, this.onHasEndedProcessingCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void Cancel(string token, bool cleanReportResources) {
            base.Channel.Cancel(token, cleanReportResources);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCancel(string token, bool cleanReportResources, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCancel(token, cleanReportResources, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndCancel(System.IAsyncResult result) {
            base.Channel.EndCancel(result);
        }
        
        private System.IAsyncResult OnBeginCancel(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            bool cleanReportResources = ((bool)(inValues[1]));
            return this.BeginCancel(token, cleanReportResources, callback, asyncState);
        }
        
        private object[] OnEndCancel(System.IAsyncResult result) {
            this.EndCancel(result);
            return null;
        }
        
        private void OnCancelCompleted(object state) {
            if ((this.CancelCompleted != null)) {
                System.ServiceModel.ClientBase<IReportProcessorService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportProcessorService>.InvokeAsyncCompletedEventArgs)(state));
                this.CancelCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CancelAsync(string token, bool cleanReportResources) {
            this.CancelAsync(token, cleanReportResources, null);
        }
        
        /// <remarks/>
        public void CancelAsync(string token, bool cleanReportResources, object userState) {
            if ((this.onBeginCancelDelegate == null)) {
                this.onBeginCancelDelegate = new System.ServiceModel.ClientBase<IReportProcessorService>.BeginOperationDelegate(this.OnBeginCancel);
            }
            if ((this.onEndCancelDelegate == null)) {
                this.onEndCancelDelegate = new System.ServiceModel.ClientBase<IReportProcessorService>.EndOperationDelegate(this.OnEndCancel);
            }
            if ((this.onCancelCompletedDelegate == null)) {
                this.onCancelCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCancelCompleted);
            }
            base.InvokeAsync(this.onBeginCancelDelegate, new object[] {
                        token,
                        cleanReportResources}, this.onEndCancelDelegate, this.onCancelCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public int Repaginate(string token, Infragistics.Reports.Client.PageSettingsData pageSettingsData) {
            return base.Channel.Repaginate(token, pageSettingsData);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRepaginate(string token, Infragistics.Reports.Client.PageSettingsData pageSettingsData, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRepaginate(token, pageSettingsData, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndRepaginate(System.IAsyncResult result) {
            return base.Channel.EndRepaginate(result);
        }
        
        private System.IAsyncResult OnBeginRepaginate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            Infragistics.Reports.Client.PageSettingsData pageSettingsData = ((Infragistics.Reports.Client.PageSettingsData)(inValues[1]));
            return this.BeginRepaginate(token, pageSettingsData, callback, asyncState);
        }
        
        private object[] OnEndRepaginate(System.IAsyncResult result) {
            int retVal = this.EndRepaginate(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRepaginateCompleted(object state) {
            if ((this.RepaginateCompleted != null)) {
                System.ServiceModel.ClientBase<IReportProcessorService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportProcessorService>.InvokeAsyncCompletedEventArgs)(state));
                this.RepaginateCompleted(this, new RepaginateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void RepaginateAsync(string token, Infragistics.Reports.Client.PageSettingsData pageSettingsData) {
            this.RepaginateAsync(token, pageSettingsData, null);
        }
        
        /// <remarks/>
        public void RepaginateAsync(string token, Infragistics.Reports.Client.PageSettingsData pageSettingsData, object userState) {
            if ((this.onBeginRepaginateDelegate == null)) {
                this.onBeginRepaginateDelegate = new System.ServiceModel.ClientBase<IReportProcessorService>.BeginOperationDelegate(this.OnBeginRepaginate);
            }
            if ((this.onEndRepaginateDelegate == null)) {
                this.onEndRepaginateDelegate = new System.ServiceModel.ClientBase<IReportProcessorService>.EndOperationDelegate(this.OnEndRepaginate);
            }
            if ((this.onRepaginateCompletedDelegate == null)) {
                this.onRepaginateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRepaginateCompleted);
            }
            base.InvokeAsync(this.onBeginRepaginateDelegate, new object[] {
                        token,
                        pageSettingsData}, this.onEndRepaginateDelegate, this.onRepaginateCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Infragistics.Reports.Server.ReportFragments GetFragments(string token) {
            return base.Channel.GetFragments(token);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetFragments(string token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetFragments(token, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Infragistics.Reports.Server.ReportFragments EndGetFragments(System.IAsyncResult result) {
            return base.Channel.EndGetFragments(result);
        }
        
        private System.IAsyncResult OnBeginGetFragments(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            return this.BeginGetFragments(token, callback, asyncState);
        }
        
        private object[] OnEndGetFragments(System.IAsyncResult result) {
            Infragistics.Reports.Server.ReportFragments retVal = this.EndGetFragments(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetFragmentsCompleted(object state) {
            if ((this.GetFragmentsCompleted != null)) {
                System.ServiceModel.ClientBase<IReportProcessorService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportProcessorService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetFragmentsCompleted(this, new GetFragmentsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetFragmentsAsync(string token) {
            this.GetFragmentsAsync(token, null);
        }
        
        /// <remarks/>
        public void GetFragmentsAsync(string token, object userState) {
            if ((this.onBeginGetFragmentsDelegate == null)) {
                this.onBeginGetFragmentsDelegate = new System.ServiceModel.ClientBase<IReportProcessorService>.BeginOperationDelegate(this.OnBeginGetFragments);
            }
            if ((this.onEndGetFragmentsDelegate == null)) {
                this.onEndGetFragmentsDelegate = new System.ServiceModel.ClientBase<IReportProcessorService>.EndOperationDelegate(this.OnEndGetFragments);
            }
            if ((this.onGetFragmentsCompletedDelegate == null)) {
                this.onGetFragmentsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFragmentsCompleted);
            }
            base.InvokeAsync(this.onBeginGetFragmentsDelegate, new object[] {
                        token}, this.onEndGetFragmentsDelegate, this.onGetFragmentsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public System.Uri Export(string token, string format, bool printOnOpen) {
            return base.Channel.Export(token, format, printOnOpen);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExport(string token, string format, bool printOnOpen, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExport(token, format, printOnOpen, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Uri EndExport(System.IAsyncResult result) {
            return base.Channel.EndExport(result);
        }
        
        private System.IAsyncResult OnBeginExport(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            string format = ((string)(inValues[1]));
            bool printOnOpen = ((bool)(inValues[2]));
            return this.BeginExport(token, format, printOnOpen, callback, asyncState);
        }
        
        private object[] OnEndExport(System.IAsyncResult result) {
            System.Uri retVal = this.EndExport(result);
            return new object[] {
                    retVal};
        }
        
        private void OnExportCompleted(object state) {
            if ((this.ExportCompleted != null)) {
                System.ServiceModel.ClientBase<IReportProcessorService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportProcessorService>.InvokeAsyncCompletedEventArgs)(state));
                this.ExportCompleted(this, new ExportCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ExportAsync(string token, string format, bool printOnOpen) {
            this.ExportAsync(token, format, printOnOpen, null);
        }
        
        /// <remarks/>
        public void ExportAsync(string token, string format, bool printOnOpen, object userState) {
            if ((this.onBeginExportDelegate == null)) {
                this.onBeginExportDelegate = new System.ServiceModel.ClientBase<IReportProcessorService>.BeginOperationDelegate(this.OnBeginExport);
            }
            if ((this.onEndExportDelegate == null)) {
                this.onEndExportDelegate = new System.ServiceModel.ClientBase<IReportProcessorService>.EndOperationDelegate(this.OnEndExport);
            }
            if ((this.onExportCompletedDelegate == null)) {
                this.onExportCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExportCompleted);
            }
            base.InvokeAsync(this.onBeginExportDelegate, new object[] {
                        token,
                        format,
                        printOnOpen}, this.onEndExportDelegate, this.onExportCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void CancelExport(string token) {
            base.Channel.CancelExport(token);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCancelExport(string token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCancelExport(token, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndCancelExport(System.IAsyncResult result) {
            base.Channel.EndCancelExport(result);
        }
        
        private System.IAsyncResult OnBeginCancelExport(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string token = ((string)(inValues[0]));
            return this.BeginCancelExport(token, callback, asyncState);
        }
        
        private object[] OnEndCancelExport(System.IAsyncResult result) {
            this.EndCancelExport(result);
            return null;
        }
        
        private void OnCancelExportCompleted(object state) {
            if ((this.CancelExportCompleted != null)) {
                System.ServiceModel.ClientBase<IReportProcessorService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IReportProcessorService>.InvokeAsyncCompletedEventArgs)(state));
                this.CancelExportCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CancelExportAsync(string token) {
            this.CancelExportAsync(token, null);
        }
        
        /// <remarks/>
        public void CancelExportAsync(string token, object userState) {
            if ((this.onBeginCancelExportDelegate == null)) {
                this.onBeginCancelExportDelegate = new System.ServiceModel.ClientBase<IReportProcessorService>.BeginOperationDelegate(this.OnBeginCancelExport);
            }
            if ((this.onEndCancelExportDelegate == null)) {
                this.onEndCancelExportDelegate = new System.ServiceModel.ClientBase<IReportProcessorService>.EndOperationDelegate(this.OnEndCancelExport);
            }
            if ((this.onCancelExportCompletedDelegate == null)) {
                this.onCancelExportCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCancelExportCompleted);
            }
            base.InvokeAsync(this.onBeginCancelExportDelegate, new object[] {
                        token}, this.onEndCancelExportDelegate, this.onCancelExportCompletedDelegate, userState);
        }
    }
}
