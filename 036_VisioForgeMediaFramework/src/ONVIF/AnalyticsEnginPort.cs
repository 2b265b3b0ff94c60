namespace VisioForge.MediaFramework.ONVIF {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRelayOutputOptions", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetRelayOutputOptionsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public string RelayOutputToken;
        
        public GetRelayOutputOptionsRequest() {
        }
        
        public GetRelayOutputOptionsRequest(string RelayOutputToken) {
            this.RelayOutputToken = RelayOutputToken;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRelayOutputOptionsResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetRelayOutputOptionsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("RelayOutputOptions")]
        public RelayOutputOptions[] RelayOutputOptions;
        
        public GetRelayOutputOptionsResponse() {
        }
        
        public GetRelayOutputOptionsResponse(RelayOutputOptions[] RelayOutputOptions) {
            this.RelayOutputOptions = RelayOutputOptions;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioSources", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetAudioSourcesRequest1 {
        
        public GetAudioSourcesRequest1() {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioSourcesResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetAudioSourcesResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Token")]
        public string[] Token;
        
        public GetAudioSourcesResponse1() {
        }
        
        public GetAudioSourcesResponse1(string[] Token) {
            this.Token = Token;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioOutputs", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetAudioOutputsRequest1 {
        
        public GetAudioOutputsRequest1() {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioOutputsResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetAudioOutputsResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Token")]
        public string[] Token;
        
        public GetAudioOutputsResponse1() {
        }
        
        public GetAudioOutputsResponse1(string[] Token) {
            this.Token = Token;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoSources", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetVideoSourcesRequest1 {
        
        public GetVideoSourcesRequest1() {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoSourcesResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetVideoSourcesResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Token")]
        public string[] Token;
        
        public GetVideoSourcesResponse1() {
        }
        
        public GetVideoSourcesResponse1(string[] Token) {
            this.Token = Token;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoOutputs", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetVideoOutputsRequest {
        
        public GetVideoOutputsRequest() {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoOutputsResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetVideoOutputsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("VideoOutputs")]
        public VideoOutput[] VideoOutputs;
        
        public GetVideoOutputsResponse() {
        }
        
        public GetVideoOutputsResponse(VideoOutput[] VideoOutputs) {
            this.VideoOutputs = VideoOutputs;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AnalyticsEnginePortClient : System.ServiceModel.ClientBase<AnalyticsEnginePort>, AnalyticsEnginePort {
        
        public AnalyticsEnginePortClient() {
        }
        
        public AnalyticsEnginePortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AnalyticsEnginePortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AnalyticsEnginePortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AnalyticsEnginePortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Capabilities9 GetServiceCapabilities() {
            return base.Channel.GetServiceCapabilities();
        }
        
        public System.Threading.Tasks.Task<Capabilities9> GetServiceCapabilitiesAsync() {
            return base.Channel.GetServiceCapabilitiesAsync();
        }
        
        public SupportedAnalyticsModules GetSupportedAnalyticsModules(string ConfigurationToken) {
            return base.Channel.GetSupportedAnalyticsModules(ConfigurationToken);
        }
        
        public System.Threading.Tasks.Task<SupportedAnalyticsModules> GetSupportedAnalyticsModulesAsync(string ConfigurationToken) {
            return base.Channel.GetSupportedAnalyticsModulesAsync(ConfigurationToken);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAnalyticsModuleOptionsResponse AnalyticsEnginePort.GetAnalyticsModuleOptions(GetAnalyticsModuleOptionsRequest request) {
            return base.Channel.GetAnalyticsModuleOptions(request);
        }
        
        public AnalyticsModuleConfigOptions[] GetAnalyticsModuleOptions(System.Xml.XmlQualifiedName Type, string ConfigurationToken) {
            GetAnalyticsModuleOptionsRequest inValue = new GetAnalyticsModuleOptionsRequest();
            inValue.Type = Type;
            inValue.ConfigurationToken = ConfigurationToken;
            GetAnalyticsModuleOptionsResponse retVal = ((AnalyticsEnginePort)(this)).GetAnalyticsModuleOptions(inValue);
            return retVal.Options;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAnalyticsModuleOptionsResponse> AnalyticsEnginePort.GetAnalyticsModuleOptionsAsync(GetAnalyticsModuleOptionsRequest request) {
            return base.Channel.GetAnalyticsModuleOptionsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAnalyticsModuleOptionsResponse> GetAnalyticsModuleOptionsAsync(System.Xml.XmlQualifiedName Type, string ConfigurationToken) {
            GetAnalyticsModuleOptionsRequest inValue = new GetAnalyticsModuleOptionsRequest();
            inValue.Type = Type;
            inValue.ConfigurationToken = ConfigurationToken;
            return ((AnalyticsEnginePort)(this)).GetAnalyticsModuleOptionsAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateAnalyticsModulesResponse AnalyticsEnginePort.CreateAnalyticsModules(CreateAnalyticsModulesRequest request) {
            return base.Channel.CreateAnalyticsModules(request);
        }
        
        public void CreateAnalyticsModules(string ConfigurationToken, Config[] AnalyticsModule) {
            CreateAnalyticsModulesRequest inValue = new CreateAnalyticsModulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.AnalyticsModule = AnalyticsModule;
            CreateAnalyticsModulesResponse retVal = ((AnalyticsEnginePort)(this)).CreateAnalyticsModules(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CreateAnalyticsModulesResponse> AnalyticsEnginePort.CreateAnalyticsModulesAsync(CreateAnalyticsModulesRequest request) {
            return base.Channel.CreateAnalyticsModulesAsync(request);
        }
        
        public System.Threading.Tasks.Task<CreateAnalyticsModulesResponse> CreateAnalyticsModulesAsync(string ConfigurationToken, Config[] AnalyticsModule) {
            CreateAnalyticsModulesRequest inValue = new CreateAnalyticsModulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.AnalyticsModule = AnalyticsModule;
            return ((AnalyticsEnginePort)(this)).CreateAnalyticsModulesAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteAnalyticsModulesResponse AnalyticsEnginePort.DeleteAnalyticsModules(DeleteAnalyticsModulesRequest request) {
            return base.Channel.DeleteAnalyticsModules(request);
        }
        
        public void DeleteAnalyticsModules(string ConfigurationToken, string[] AnalyticsModuleName) {
            DeleteAnalyticsModulesRequest inValue = new DeleteAnalyticsModulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.AnalyticsModuleName = AnalyticsModuleName;
            DeleteAnalyticsModulesResponse retVal = ((AnalyticsEnginePort)(this)).DeleteAnalyticsModules(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteAnalyticsModulesResponse> AnalyticsEnginePort.DeleteAnalyticsModulesAsync(DeleteAnalyticsModulesRequest request) {
            return base.Channel.DeleteAnalyticsModulesAsync(request);
        }
        
        public System.Threading.Tasks.Task<DeleteAnalyticsModulesResponse> DeleteAnalyticsModulesAsync(string ConfigurationToken, string[] AnalyticsModuleName) {
            DeleteAnalyticsModulesRequest inValue = new DeleteAnalyticsModulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.AnalyticsModuleName = AnalyticsModuleName;
            return ((AnalyticsEnginePort)(this)).DeleteAnalyticsModulesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAnalyticsModulesResponse AnalyticsEnginePort.GetAnalyticsModules(GetAnalyticsModulesRequest request) {
            return base.Channel.GetAnalyticsModules(request);
        }
        
        public Config[] GetAnalyticsModules(string ConfigurationToken) {
            GetAnalyticsModulesRequest inValue = new GetAnalyticsModulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            GetAnalyticsModulesResponse retVal = ((AnalyticsEnginePort)(this)).GetAnalyticsModules(inValue);
            return retVal.AnalyticsModule;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAnalyticsModulesResponse> AnalyticsEnginePort.GetAnalyticsModulesAsync(GetAnalyticsModulesRequest request) {
            return base.Channel.GetAnalyticsModulesAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAnalyticsModulesResponse> GetAnalyticsModulesAsync(string ConfigurationToken) {
            GetAnalyticsModulesRequest inValue = new GetAnalyticsModulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            return ((AnalyticsEnginePort)(this)).GetAnalyticsModulesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ModifyAnalyticsModulesResponse AnalyticsEnginePort.ModifyAnalyticsModules(ModifyAnalyticsModulesRequest request) {
            return base.Channel.ModifyAnalyticsModules(request);
        }
        
        public void ModifyAnalyticsModules(string ConfigurationToken, Config[] AnalyticsModule) {
            ModifyAnalyticsModulesRequest inValue = new ModifyAnalyticsModulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.AnalyticsModule = AnalyticsModule;
            ModifyAnalyticsModulesResponse retVal = ((AnalyticsEnginePort)(this)).ModifyAnalyticsModules(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ModifyAnalyticsModulesResponse> AnalyticsEnginePort.ModifyAnalyticsModulesAsync(ModifyAnalyticsModulesRequest request) {
            return base.Channel.ModifyAnalyticsModulesAsync(request);
        }
        
        public System.Threading.Tasks.Task<ModifyAnalyticsModulesResponse> ModifyAnalyticsModulesAsync(string ConfigurationToken, Config[] AnalyticsModule) {
            ModifyAnalyticsModulesRequest inValue = new ModifyAnalyticsModulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.AnalyticsModule = AnalyticsModule;
            return ((AnalyticsEnginePort)(this)).ModifyAnalyticsModulesAsync(inValue);
        }
    }
}
