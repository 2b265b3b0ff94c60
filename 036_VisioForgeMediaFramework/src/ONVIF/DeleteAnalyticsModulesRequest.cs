namespace VisioForge.MediaFramework.ONVIF {
    using System.ComponentModel;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.CodeDom.Compiler;

    
    /// <summary>
    ///Wrapper for DeleteAnalyticsModules operation.
    ///</summary>
    [MessageContract(WrapperName="DeleteAnalyticsModules", WrapperNamespace="http://www.onvif.org/ver20/analytics/wsdl", IsWrapped=true)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [DebuggerStepThrough()]
    public class DeleteAnalyticsModulesRequest {
        
        [MessageBodyMember(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=0)]
        public string ConfigurationToken;
        
        [MessageBodyMember(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("AnalyticsModuleName")]
        public string[] AnalyticsModuleName;
        
        public DeleteAnalyticsModulesRequest() {
        }
        
        public DeleteAnalyticsModulesRequest(string ConfigurationToken, string[] AnalyticsModuleName) {
            this.ConfigurationToken = ConfigurationToken;
            this.AnalyticsModuleName = AnalyticsModuleName;
        }
    }
}
