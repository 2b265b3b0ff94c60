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
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeletePaneConfiguration", WrapperNamespace="http://www.onvif.org/ver10/display/wsdl", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DeletePaneConfigurationRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/display/wsdl", Order=0)]
        public string VideoOutput;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/display/wsdl", Order=1)]
        public string PaneToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any;
        
        public DeletePaneConfigurationRequest() {
        }
        
        public DeletePaneConfigurationRequest(string VideoOutput, string PaneToken, System.Xml.XmlElement[] Any) {
            this.VideoOutput = VideoOutput;
            this.PaneToken = PaneToken;
            this.Any = Any;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeletePaneConfigurationResponse", WrapperNamespace="http://www.onvif.org/ver10/display/wsdl", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DeletePaneConfigurationResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any;
        
        public DeletePaneConfigurationResponse() {
        }
        
        public DeletePaneConfigurationResponse(System.Xml.XmlElement[] Any) {
            this.Any = Any;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DisplayPortClient : System.ServiceModel.ClientBase<DisplayPort>, DisplayPort {
        
        public DisplayPortClient() {
        }
        
        public DisplayPortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DisplayPortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DisplayPortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DisplayPortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Capabilities6 GetServiceCapabilities() {
            return base.Channel.GetServiceCapabilities();
        }
        
        public System.Threading.Tasks.Task<Capabilities6> GetServiceCapabilitiesAsync() {
            return base.Channel.GetServiceCapabilitiesAsync();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLayoutResponse DisplayPort.GetLayout(GetLayoutRequest request) {
            return base.Channel.GetLayout(request);
        }
        
        public Layout GetLayout(string VideoOutput, ref System.Xml.XmlElement[] Any) {
            GetLayoutRequest inValue = new GetLayoutRequest();
            inValue.VideoOutput = VideoOutput;
            inValue.Any = Any;
            GetLayoutResponse retVal = ((DisplayPort)(this)).GetLayout(inValue);
            Any = retVal.Any;
            return retVal.Layout;
        }
        
        public System.Threading.Tasks.Task<GetLayoutResponse> GetLayoutAsync(GetLayoutRequest request) {
            return base.Channel.GetLayoutAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetLayoutResponse DisplayPort.SetLayout(SetLayoutRequest request) {
            return base.Channel.SetLayout(request);
        }
        
        public void SetLayout(string VideoOutput, Layout Layout, ref System.Xml.XmlElement[] Any) {
            SetLayoutRequest inValue = new SetLayoutRequest();
            inValue.VideoOutput = VideoOutput;
            inValue.Layout = Layout;
            inValue.Any = Any;
            SetLayoutResponse retVal = ((DisplayPort)(this)).SetLayout(inValue);
            Any = retVal.Any;
        }
        
        public System.Threading.Tasks.Task<SetLayoutResponse> SetLayoutAsync(SetLayoutRequest request) {
            return base.Channel.SetLayoutAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDisplayOptionsResponse DisplayPort.GetDisplayOptions(GetDisplayOptionsRequest request) {
            return base.Channel.GetDisplayOptions(request);
        }
        
        public LayoutOptions GetDisplayOptions(string VideoOutput, ref System.Xml.XmlElement[] Any, out CodingCapabilities CodingCapabilities) {
            GetDisplayOptionsRequest inValue = new GetDisplayOptionsRequest();
            inValue.VideoOutput = VideoOutput;
            inValue.Any = Any;
            GetDisplayOptionsResponse retVal = ((DisplayPort)(this)).GetDisplayOptions(inValue);
            Any = retVal.Any;
            CodingCapabilities = retVal.CodingCapabilities;
            return retVal.LayoutOptions;
        }
        
        public System.Threading.Tasks.Task<GetDisplayOptionsResponse> GetDisplayOptionsAsync(GetDisplayOptionsRequest request) {
            return base.Channel.GetDisplayOptionsAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPaneConfigurationsResponse DisplayPort.GetPaneConfigurations(GetPaneConfigurationsRequest request) {
            return base.Channel.GetPaneConfigurations(request);
        }
        
        public PaneConfiguration[] GetPaneConfigurations(string VideoOutput, System.Xml.XmlElement[] Any) {
            GetPaneConfigurationsRequest inValue = new GetPaneConfigurationsRequest();
            inValue.VideoOutput = VideoOutput;
            inValue.Any = Any;
            GetPaneConfigurationsResponse retVal = ((DisplayPort)(this)).GetPaneConfigurations(inValue);
            return retVal.PaneConfiguration;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetPaneConfigurationsResponse> DisplayPort.GetPaneConfigurationsAsync(GetPaneConfigurationsRequest request) {
            return base.Channel.GetPaneConfigurationsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetPaneConfigurationsResponse> GetPaneConfigurationsAsync(string VideoOutput, System.Xml.XmlElement[] Any) {
            GetPaneConfigurationsRequest inValue = new GetPaneConfigurationsRequest();
            inValue.VideoOutput = VideoOutput;
            inValue.Any = Any;
            return ((DisplayPort)(this)).GetPaneConfigurationsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPaneConfigurationResponse DisplayPort.GetPaneConfiguration(GetPaneConfigurationRequest request) {
            return base.Channel.GetPaneConfiguration(request);
        }
        
        public PaneConfiguration GetPaneConfiguration(string VideoOutput, string Pane, ref System.Xml.XmlElement[] Any) {
            GetPaneConfigurationRequest inValue = new GetPaneConfigurationRequest();
            inValue.VideoOutput = VideoOutput;
            inValue.Pane = Pane;
            inValue.Any = Any;
            GetPaneConfigurationResponse retVal = ((DisplayPort)(this)).GetPaneConfiguration(inValue);
            Any = retVal.Any;
            return retVal.PaneConfiguration;
        }
        
        public System.Threading.Tasks.Task<GetPaneConfigurationResponse> GetPaneConfigurationAsync(GetPaneConfigurationRequest request) {
            return base.Channel.GetPaneConfigurationAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetPaneConfigurationsResponse DisplayPort.SetPaneConfigurations(SetPaneConfigurationsRequest request) {
            return base.Channel.SetPaneConfigurations(request);
        }
        
        public System.Xml.XmlElement[] SetPaneConfigurations(string VideoOutput, PaneConfiguration[] PaneConfiguration) {
            SetPaneConfigurationsRequest inValue = new SetPaneConfigurationsRequest();
            inValue.VideoOutput = VideoOutput;
            inValue.PaneConfiguration = PaneConfiguration;
            SetPaneConfigurationsResponse retVal = ((DisplayPort)(this)).SetPaneConfigurations(inValue);
            return retVal.Any;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SetPaneConfigurationsResponse> DisplayPort.SetPaneConfigurationsAsync(SetPaneConfigurationsRequest request) {
            return base.Channel.SetPaneConfigurationsAsync(request);
        }
        
        public System.Threading.Tasks.Task<SetPaneConfigurationsResponse> SetPaneConfigurationsAsync(string VideoOutput, PaneConfiguration[] PaneConfiguration) {
            SetPaneConfigurationsRequest inValue = new SetPaneConfigurationsRequest();
            inValue.VideoOutput = VideoOutput;
            inValue.PaneConfiguration = PaneConfiguration;
            return ((DisplayPort)(this)).SetPaneConfigurationsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetPaneConfigurationResponse DisplayPort.SetPaneConfiguration(SetPaneConfigurationRequest request) {
            return base.Channel.SetPaneConfiguration(request);
        }
        
        public void SetPaneConfiguration(string VideoOutput, PaneConfiguration PaneConfiguration, ref System.Xml.XmlElement[] Any) {
            SetPaneConfigurationRequest inValue = new SetPaneConfigurationRequest();
            inValue.VideoOutput = VideoOutput;
            inValue.PaneConfiguration = PaneConfiguration;
            inValue.Any = Any;
            SetPaneConfigurationResponse retVal = ((DisplayPort)(this)).SetPaneConfiguration(inValue);
            Any = retVal.Any;
        }
        
        public System.Threading.Tasks.Task<SetPaneConfigurationResponse> SetPaneConfigurationAsync(SetPaneConfigurationRequest request) {
            return base.Channel.SetPaneConfigurationAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreatePaneConfigurationResponse DisplayPort.CreatePaneConfiguration(CreatePaneConfigurationRequest request) {
            return base.Channel.CreatePaneConfiguration(request);
        }
        
        public string CreatePaneConfiguration(string VideoOutput, PaneConfiguration PaneConfiguration, ref System.Xml.XmlElement[] Any) {
            CreatePaneConfigurationRequest inValue = new CreatePaneConfigurationRequest();
            inValue.VideoOutput = VideoOutput;
            inValue.PaneConfiguration = PaneConfiguration;
            inValue.Any = Any;
            CreatePaneConfigurationResponse retVal = ((DisplayPort)(this)).CreatePaneConfiguration(inValue);
            Any = retVal.Any;
            return retVal.PaneToken;
        }
        
        public System.Threading.Tasks.Task<CreatePaneConfigurationResponse> CreatePaneConfigurationAsync(CreatePaneConfigurationRequest request) {
            return base.Channel.CreatePaneConfigurationAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeletePaneConfigurationResponse DisplayPort.DeletePaneConfiguration(DeletePaneConfigurationRequest request) {
            return base.Channel.DeletePaneConfiguration(request);
        }
        
        public void DeletePaneConfiguration(string VideoOutput, string PaneToken, ref System.Xml.XmlElement[] Any) {
            DeletePaneConfigurationRequest inValue = new DeletePaneConfigurationRequest();
            inValue.VideoOutput = VideoOutput;
            inValue.PaneToken = PaneToken;
            inValue.Any = Any;
            DeletePaneConfigurationResponse retVal = ((DisplayPort)(this)).DeletePaneConfiguration(inValue);
            Any = retVal.Any;
        }
        
        public System.Threading.Tasks.Task<DeletePaneConfigurationResponse> DeletePaneConfigurationAsync(DeletePaneConfigurationRequest request) {
            return base.Channel.DeletePaneConfigurationAsync(request);
        }
    }
}
