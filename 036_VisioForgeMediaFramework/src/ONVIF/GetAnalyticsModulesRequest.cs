namespace VisioForge.MediaFramework.ONVIF {
    using System.ComponentModel;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.CodeDom.Compiler;

    
    /// <summary>
    ///Wrapper for GetAnalyticsModules operation.
    ///</summary>
    [MessageContract(WrapperName="GetAnalyticsModules", WrapperNamespace="http://www.onvif.org/ver20/analytics/wsdl", IsWrapped=true)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [DebuggerStepThrough()]
    public class GetAnalyticsModulesRequest {
        
        [MessageBodyMember(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=0)]
        public string ConfigurationToken;
        
        public GetAnalyticsModulesRequest() {
        }
        
        public GetAnalyticsModulesRequest(string ConfigurationToken) {
            this.ConfigurationToken = ConfigurationToken;
        }
    }
}
