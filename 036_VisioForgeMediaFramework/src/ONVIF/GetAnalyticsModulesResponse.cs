namespace VisioForge.MediaFramework.ONVIF {
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.CodeDom.Compiler;

    
    /// <summary>
    ///Wrapper for GetAnalyticsModulesResponse operation.
    ///</summary>
    [MessageContract(WrapperName="GetAnalyticsModulesResponse", WrapperNamespace="http://www.onvif.org/ver20/analytics/wsdl", IsWrapped=true)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [DebuggerStepThrough()]
    public class GetAnalyticsModulesResponse {
        
        [MessageBodyMember(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("AnalyticsModule")]
        public Config[] AnalyticsModule;
        
        public GetAnalyticsModulesResponse() {
        }
        
        public GetAnalyticsModulesResponse(Config[] AnalyticsModule) {
            this.AnalyticsModule = AnalyticsModule;
        }
    }
}
