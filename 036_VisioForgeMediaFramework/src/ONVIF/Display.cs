using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace VisioForge.MediaFramework.ONVIF
{
    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "SetLayoutResponse", WrapperNamespace = "http://www.onvif.org/ver10/display/wsdl")]
    public class SetLayoutResponse
    {
        [XmlAnyElement()]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public global::System.Xml.XmlElement[] Any;

        public SetLayoutResponse()
        {
        }

        public SetLayoutResponse(global::System.Xml.XmlElement[] Any)
        {
            this.Any = Any;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "GetDisplayOptions", WrapperNamespace = "http://www.onvif.org/ver10/display/wsdl")]
    public class GetDisplayOptionsRequest
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/display/wsdl", Order = 0)]
        public string VideoOutput;

        [XmlAnyElement()]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public global::System.Xml.XmlElement[] Any;

        public GetDisplayOptionsRequest()
        {
        }

        public GetDisplayOptionsRequest(string VideoOutput, global::System.Xml.XmlElement[] Any)
        {
            this.VideoOutput = VideoOutput;
            this.Any = Any;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "GetDisplayOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/display/wsdl")]
    public class GetDisplayOptionsResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/display/wsdl", Order = 0)]
        public LayoutOptions LayoutOptions;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/display/wsdl", Order = 1)]
        public CodingCapabilities CodingCapabilities;

        [XmlAnyElement()]
        [MessageBodyMember(Namespace = "", Order = 2)]
        public global::System.Xml.XmlElement[] Any;

        public GetDisplayOptionsResponse()
        {
        }

        public GetDisplayOptionsResponse(LayoutOptions LayoutOptions, CodingCapabilities CodingCapabilities, global::System.Xml.XmlElement[] Any)
        {
            this.LayoutOptions = LayoutOptions;
            this.CodingCapabilities = CodingCapabilities;
            this.Any = Any;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = true, WrapperName = "GetPaneConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/display/wsdl")]
    public class GetPaneConfigurationsRequest
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/display/wsdl", Order = 0)]
        public string VideoOutput;

        [XmlAnyElement()]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public global::System.Xml.XmlElement[] Any;

        public GetPaneConfigurationsRequest()
        {
        }

        public GetPaneConfigurationsRequest(string VideoOutput, global::System.Xml.XmlElement[] Any)
        {
            this.VideoOutput = VideoOutput;
            this.Any = Any;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = true, WrapperName = "GetPaneConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/display/wsdl")]
    public class GetPaneConfigurationsResponse
    {
        [XmlElement("PaneConfiguration")]
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/display/wsdl", Order = 0)]
        public PaneConfiguration[] PaneConfiguration;

        public GetPaneConfigurationsResponse()
        {
        }

        public GetPaneConfigurationsResponse(PaneConfiguration[] PaneConfiguration)
        {
            this.PaneConfiguration = PaneConfiguration;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "GetPaneConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/display/wsdl")]
    public class GetPaneConfigurationRequest
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/display/wsdl", Order = 0)]
        public string VideoOutput;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/display/wsdl", Order = 1)]
        public string Pane;

        [XmlAnyElement()]
        [MessageBodyMember(Namespace = "", Order = 2)]
        public global::System.Xml.XmlElement[] Any;

        public GetPaneConfigurationRequest()
        {
        }

        public GetPaneConfigurationRequest(string VideoOutput, string Pane, global::System.Xml.XmlElement[] Any)
        {
            this.VideoOutput = VideoOutput;
            this.Pane = Pane;
            this.Any = Any;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "GetPaneConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/display/wsdl")]
    public class GetPaneConfigurationResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/display/wsdl", Order = 0)]
        public PaneConfiguration PaneConfiguration;

        [XmlAnyElement()]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public global::System.Xml.XmlElement[] Any;

        public GetPaneConfigurationResponse()
        {
        }

        public GetPaneConfigurationResponse(PaneConfiguration PaneConfiguration, global::System.Xml.XmlElement[] Any)
        {
            this.PaneConfiguration = PaneConfiguration;
            this.Any = Any;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = true, WrapperName = "SetPaneConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/display/wsdl")]
    public class SetPaneConfigurationsRequest
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/display/wsdl", Order = 0)]
        public string VideoOutput;

        [XmlElement("PaneConfiguration")]
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/display/wsdl", Order = 1)]
        public PaneConfiguration[] PaneConfiguration;

        public SetPaneConfigurationsRequest()
        {
        }

        public SetPaneConfigurationsRequest(string VideoOutput, PaneConfiguration[] PaneConfiguration)
        {
            this.VideoOutput = VideoOutput;
            this.PaneConfiguration = PaneConfiguration;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = true, WrapperName = "SetPaneConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/display/wsdl")]
    public class SetPaneConfigurationsResponse
    {
        [XmlAnyElement()]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public global::System.Xml.XmlElement[] Any;

        public SetPaneConfigurationsResponse()
        {
        }

        public SetPaneConfigurationsResponse(global::System.Xml.XmlElement[] Any)
        {
            this.Any = Any;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "SetPaneConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/display/wsdl")]
    public class SetPaneConfigurationRequest
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/display/wsdl", Order = 0)]
        public string VideoOutput;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/display/wsdl", Order = 1)]
        public PaneConfiguration PaneConfiguration;

        [XmlAnyElement()]
        [MessageBodyMember(Namespace = "", Order = 2)]
        public global::System.Xml.XmlElement[] Any;

        public SetPaneConfigurationRequest()
        {
        }

        public SetPaneConfigurationRequest(string VideoOutput, PaneConfiguration PaneConfiguration, global::System.Xml.XmlElement[] Any)
        {
            this.VideoOutput = VideoOutput;
            this.PaneConfiguration = PaneConfiguration;
            this.Any = Any;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "SetPaneConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/display/wsdl")]
    public class SetPaneConfigurationResponse
    {
        [XmlAnyElement()]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public global::System.Xml.XmlElement[] Any;

        public SetPaneConfigurationResponse()
        {
        }

        public SetPaneConfigurationResponse(global::System.Xml.XmlElement[] Any)
        {
            this.Any = Any;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "CreatePaneConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/display/wsdl")]
    public class CreatePaneConfigurationRequest
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/display/wsdl", Order = 0)]
        public string VideoOutput;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/display/wsdl", Order = 1)]
        public PaneConfiguration PaneConfiguration;

        [XmlAnyElement()]
        [MessageBodyMember(Namespace = "", Order = 2)]
        public global::System.Xml.XmlElement[] Any;

        public CreatePaneConfigurationRequest()
        {
        }

        public CreatePaneConfigurationRequest(string VideoOutput, PaneConfiguration PaneConfiguration, global::System.Xml.XmlElement[] Any)
        {
            this.VideoOutput = VideoOutput;
            this.PaneConfiguration = PaneConfiguration;
            this.Any = Any;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = true, WrapperName = "CreatePaneConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/display/wsdl")]
    public class CreatePaneConfigurationResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/display/wsdl", Order = 0)]
        public string PaneToken;

        [XmlAnyElement()]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public global::System.Xml.XmlElement[] Any;

        public CreatePaneConfigurationResponse()
        {
        }

        public CreatePaneConfigurationResponse(string PaneToken, global::System.Xml.XmlElement[] Any)
        {
            this.PaneToken = PaneToken;
            this.Any = Any;
        }
    }
}
