namespace VisioForge.MediaFramework.ONVIF {
    using System.ComponentModel;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.CodeDom.Compiler;

    
    /// <summary>
    ///Wrapper for GetAnalyticsModuleOptions operation.
    ///</summary>
    [MessageContract(WrapperName="GetAnalyticsModuleOptions", WrapperNamespace="http://www.onvif.org/ver20/analytics/wsdl", IsWrapped=true)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [DebuggerStepThrough()]
    public class GetAnalyticsModuleOptionsRequest {
        
        [MessageBodyMember(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=0)]
        public System.Xml.XmlQualifiedName Type;
        
        [MessageBodyMember(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=1)]
        public string ConfigurationToken;
        
        public GetAnalyticsModuleOptionsRequest() {
        }
        
        public GetAnalyticsModuleOptionsRequest(System.Xml.XmlQualifiedName Type, string ConfigurationToken) {
            this.Type = Type;
            this.ConfigurationToken = ConfigurationToken;
        }
    }
}
