namespace Infragistics.Olap.Xmla {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MsXmlAnalysisHttpGetClient : System.ServiceModel.ClientBase<Infragistics.Olap.Xmla.MsXmlAnalysisHttpGet>, Infragistics.Olap.Xmla.MsXmlAnalysisHttpGet {
        
        public MsXmlAnalysisHttpGetClient() {
        }
        
        public MsXmlAnalysisHttpGetClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MsXmlAnalysisHttpGetClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MsXmlAnalysisHttpGetClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MsXmlAnalysisHttpGetClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
    }
}
