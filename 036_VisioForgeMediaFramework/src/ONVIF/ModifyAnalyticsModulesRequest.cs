namespace VisioForge.MediaFramework.ONVIF {
    using System.ComponentModel;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.CodeDom.Compiler;

    
    /// <summary>
    ///Wrapper for ModifyAnalyticsModules operation.
    ///</summary>
    [MessageContract(WrapperName="ModifyAnalyticsModules", WrapperNamespace="http://www.onvif.org/ver20/analytics/wsdl", IsWrapped=true)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [DebuggerStepThrough()]
    public class ModifyAnalyticsModulesRequest {
        
        [MessageBodyMember(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=0)]
        public string ConfigurationToken;
        
        [MessageBodyMember(Namespace="http://www.onvif.org/ver20/analytics/wsdl", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("AnalyticsModule")]
        public Config[] AnalyticsModule;
        
        public ModifyAnalyticsModulesRequest() {
        }
        
        public ModifyAnalyticsModulesRequest(string ConfigurationToken, Config[] AnalyticsModule) {
            this.ConfigurationToken = ConfigurationToken;
            this.AnalyticsModule = AnalyticsModule;
        }
    }
}
