using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace VisioForge.MediaFramework.ONVIF
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetReplayUri", WrapperNamespace="http://www.onvif.org/ver10/replay/wsdl", IsWrapped=true)]
    public class GetReplayUriRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/replay/wsdl", Order=0)]
        public StreamSetup StreamSetup;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/replay/wsdl", Order=1)]
        public string RecordingToken;
        
        public GetReplayUriRequest() {
        }
        
        public GetReplayUriRequest(StreamSetup StreamSetup, string RecordingToken) {
            this.StreamSetup = StreamSetup;
            this.RecordingToken = RecordingToken;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetReplayUriResponse", WrapperNamespace="http://www.onvif.org/ver10/replay/wsdl", IsWrapped=true)]
    public class GetReplayUriResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/replay/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI")]
        public string Uri;
        
        public GetReplayUriResponse() {
        }
        
        public GetReplayUriResponse(string Uri) {
            this.Uri = Uri;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ReplayPortClient : System.ServiceModel.ClientBase<ReplayPort>, ReplayPort {
        
        public ReplayPortClient() {
        }
        
        public ReplayPortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ReplayPortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ReplayPortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ReplayPortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Capabilities7 GetServiceCapabilities() {
            return base.Channel.GetServiceCapabilities();
        }
        
        public System.Threading.Tasks.Task<Capabilities7> GetServiceCapabilitiesAsync() {
            return base.Channel.GetServiceCapabilitiesAsync();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetReplayUriResponse ReplayPort.GetReplayUri(GetReplayUriRequest request) {
            return base.Channel.GetReplayUri(request);
        }
        
        public string GetReplayUri(StreamSetup StreamSetup, string RecordingToken) {
            GetReplayUriRequest inValue = new GetReplayUriRequest();
            inValue.StreamSetup = StreamSetup;
            inValue.RecordingToken = RecordingToken;
            GetReplayUriResponse retVal = ((ReplayPort)(this)).GetReplayUri(inValue);
            return retVal.Uri;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetReplayUriResponse> ReplayPort.GetReplayUriAsync(GetReplayUriRequest request) {
            return base.Channel.GetReplayUriAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetReplayUriResponse> GetReplayUriAsync(StreamSetup StreamSetup, string RecordingToken) {
            GetReplayUriRequest inValue = new GetReplayUriRequest();
            inValue.StreamSetup = StreamSetup;
            inValue.RecordingToken = RecordingToken;
            return ((ReplayPort)(this)).GetReplayUriAsync(inValue);
        }
        
        public ReplayConfiguration GetReplayConfiguration() {
            return base.Channel.GetReplayConfiguration();
        }
        
        public System.Threading.Tasks.Task<ReplayConfiguration> GetReplayConfigurationAsync() {
            return base.Channel.GetReplayConfigurationAsync();
        }
        
        public void SetReplayConfiguration(ReplayConfiguration Configuration) {
            base.Channel.SetReplayConfiguration(Configuration);
        }
        
        public System.Threading.Tasks.Task SetReplayConfigurationAsync(ReplayConfiguration Configuration) {
            return base.Channel.SetReplayConfigurationAsync(Configuration);
        }
    }
}
