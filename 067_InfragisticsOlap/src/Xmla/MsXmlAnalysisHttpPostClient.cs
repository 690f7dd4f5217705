namespace Infragistics.Olap.Xmla {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MsXmlAnalysisHttpPostClient : System.ServiceModel.ClientBase<Infragistics.Olap.Xmla.MsXmlAnalysisHttpPost>, Infragistics.Olap.Xmla.MsXmlAnalysisHttpPost {
        
        public MsXmlAnalysisHttpPostClient() {
        }
        
        public MsXmlAnalysisHttpPostClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MsXmlAnalysisHttpPostClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MsXmlAnalysisHttpPostClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MsXmlAnalysisHttpPostClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
    }
}
