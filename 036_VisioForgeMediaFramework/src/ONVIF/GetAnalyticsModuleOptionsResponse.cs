namespace VisioForge.MediaFramework.ONVIF {
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.CodeDom.Compiler;

    
    /// <summary>
    ///Wrapper for GetAnalyticsModuleOptionsResponse operation.
    ///</summary>
    [MessageContract(WrapperName="GetAnalyticsModuleOptionsResponse", WrapperNamespace="http://www.onvif.org/ver20/analytics/wsdl", IsWrapped=true)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [DebuggerStepThrough()]
    public class GetAnalyticsModuleOptionsResponse {
        
        [MessageBodyMember(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Options")]
        public AnalyticsModuleConfigOptions[] Options;
        
        public GetAnalyticsModuleOptionsResponse() {
        }
        
        public GetAnalyticsModuleOptionsResponse(AnalyticsModuleConfigOptions[] Options) {
            this.Options = Options;
        }
    }
}
