namespace Infragistics.Olap.Xmla {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:schemas-microsoft-com:xml-analysis", ConfigurationName="WinFormsServiceReference.MsXmlAnalysisSoap")]
    public interface MsXmlAnalysisSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:schemas-microsoft-com:xml-analysis:Discover", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        DiscoverResponse1 Discover(DiscoverRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:schemas-microsoft-com:xml-analysis:Discover", ReplyAction="*")]
        System.IAsyncResult BeginDiscover(DiscoverRequest request, System.AsyncCallback callback, object asyncState);
        
        DiscoverResponse1 EndDiscover(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:schemas-microsoft-com:xml-analysis:Execute", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        ExecuteResponse1 Execute(ExecuteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:schemas-microsoft-com:xml-analysis:Execute", ReplyAction="*")]
        System.IAsyncResult BeginExecute(ExecuteRequest request, System.AsyncCallback callback, object asyncState);
        
        ExecuteResponse1 EndExecute(System.IAsyncResult result);
    }
}
