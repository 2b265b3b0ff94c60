namespace VisioForge.MediaFramework.ONVIF {
    using System;
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAnalyticsEnginesResponse", WrapperNamespace="http://www.onvif.org/ver10/analyticsdevice/wsdl", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetAnalyticsEnginesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/analyticsdevice/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configuration")]
        public VisioForge.MediaFramework.ONVIF.AnalyticsEngine[] Configuration;
        
        public GetAnalyticsEnginesResponse() {
        }
        
        public GetAnalyticsEnginesResponse(VisioForge.MediaFramework.ONVIF.AnalyticsEngine[] Configuration) {
            this.Configuration = Configuration;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAnalyticsEngineInputs", WrapperNamespace="http://www.onvif.org/ver10/analyticsdevice/wsdl", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetAnalyticsEngineInputsRequest {
        
        public GetAnalyticsEngineInputsRequest() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAnalyticsEngineInputsResponse", WrapperNamespace="http://www.onvif.org/ver10/analyticsdevice/wsdl", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetAnalyticsEngineInputsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/analyticsdevice/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configuration")]
        public VisioForge.MediaFramework.ONVIF.AnalyticsEngineInput[] Configuration;
        
        public GetAnalyticsEngineInputsResponse() {
        }
        
        public GetAnalyticsEngineInputsResponse(VisioForge.MediaFramework.ONVIF.AnalyticsEngineInput[] Configuration) {
            this.Configuration = Configuration;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAnalyticsDeviceStreamUri", WrapperNamespace="http://www.onvif.org/ver10/analyticsdevice/wsdl", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetAnalyticsDeviceStreamUriRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/analyticsdevice/wsdl", Order=0)]
        public VisioForge.MediaFramework.ONVIF.StreamSetup StreamSetup;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/analyticsdevice/wsdl", Order=1)]
        public string AnalyticsEngineControlToken;
        
        public GetAnalyticsDeviceStreamUriRequest() {
        }
        
        public GetAnalyticsDeviceStreamUriRequest(VisioForge.MediaFramework.ONVIF.StreamSetup StreamSetup, string AnalyticsEngineControlToken) {
            this.StreamSetup = StreamSetup;
            this.AnalyticsEngineControlToken = AnalyticsEngineControlToken;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAnalyticsDeviceStreamUriResponse", WrapperNamespace="http://www.onvif.org/ver10/analyticsdevice/wsdl", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetAnalyticsDeviceStreamUriResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/analyticsdevice/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI")]
        public string Uri;
        
        public GetAnalyticsDeviceStreamUriResponse() {
        }
        
        public GetAnalyticsDeviceStreamUriResponse(string Uri) {
            this.Uri = Uri;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateAnalyticsEngineInputs", WrapperNamespace="http://www.onvif.org/ver10/analyticsdevice/wsdl", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CreateAnalyticsEngineInputsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/analyticsdevice/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configuration")]
        public VisioForge.MediaFramework.ONVIF.AnalyticsEngineInput[] Configuration;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/analyticsdevice/wsdl", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("ForcePersistence")]
        public bool[] ForcePersistence;
        
        public CreateAnalyticsEngineInputsRequest() {
        }
        
        public CreateAnalyticsEngineInputsRequest(VisioForge.MediaFramework.ONVIF.AnalyticsEngineInput[] Configuration, bool[] ForcePersistence) {
            this.Configuration = Configuration;
            this.ForcePersistence = ForcePersistence;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateAnalyticsEngineInputsResponse", WrapperNamespace="http://www.onvif.org/ver10/analyticsdevice/wsdl", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CreateAnalyticsEngineInputsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/analyticsdevice/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configuration")]
        public VisioForge.MediaFramework.ONVIF.AnalyticsEngineInput[] Configuration;
        
        public CreateAnalyticsEngineInputsResponse() {
        }
        
        public CreateAnalyticsEngineInputsResponse(VisioForge.MediaFramework.ONVIF.AnalyticsEngineInput[] Configuration) {
            this.Configuration = Configuration;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteAnalyticsEngineInputs", WrapperNamespace="http://www.onvif.org/ver10/analyticsdevice/wsdl", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class DeleteAnalyticsEngineInputsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/analyticsdevice/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ConfigurationToken")]
        public string[] ConfigurationToken;
        
        public DeleteAnalyticsEngineInputsRequest() {
        }
        
        public DeleteAnalyticsEngineInputsRequest(string[] ConfigurationToken) {
            this.ConfigurationToken = ConfigurationToken;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteAnalyticsEngineInputsResponse", WrapperNamespace="http://www.onvif.org/ver10/analyticsdevice/wsdl", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class DeleteAnalyticsEngineInputsResponse {
        
        public DeleteAnalyticsEngineInputsResponse() {
        }
    }
}
