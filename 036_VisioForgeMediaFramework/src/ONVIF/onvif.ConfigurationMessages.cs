namespace VisioForge.MediaFramework.ONVIF {
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoSourceConfiguration", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetVideoSourceConfigurationRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public string VideoSourceToken;
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public System.Xml.XmlElement[] Any;
        
        public GetVideoSourceConfigurationRequest() {
        }
        
        public GetVideoSourceConfigurationRequest(string VideoSourceToken, System.Xml.XmlElement[] Any) {
            this.VideoSourceToken = VideoSourceToken;
            this.Any = Any;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoSourceConfigurationResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetVideoSourceConfigurationResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public VideoSourceConfiguration VideoSourceConfiguration;
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public System.Xml.XmlElement[] Any;
        
        public GetVideoSourceConfigurationResponse() {
        }
        
        public GetVideoSourceConfigurationResponse(VideoSourceConfiguration VideoSourceConfiguration, System.Xml.XmlElement[] Any) {
            this.VideoSourceConfiguration = VideoSourceConfiguration;
            this.Any = Any;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoOutputConfiguration", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetVideoOutputConfigurationRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public string VideoOutputToken;
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public System.Xml.XmlElement[] Any;
        
        public GetVideoOutputConfigurationRequest() {
        }
        
        public GetVideoOutputConfigurationRequest(string VideoOutputToken, System.Xml.XmlElement[] Any) {
            this.VideoOutputToken = VideoOutputToken;
            this.Any = Any;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoOutputConfigurationResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetVideoOutputConfigurationResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public VideoOutputConfiguration VideoOutputConfiguration;
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public System.Xml.XmlElement[] Any;
        
        public GetVideoOutputConfigurationResponse() {
        }
        
        public GetVideoOutputConfigurationResponse(VideoOutputConfiguration VideoOutputConfiguration, System.Xml.XmlElement[] Any) {
            this.VideoOutputConfiguration = VideoOutputConfiguration;
            this.Any = Any;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioSourceConfiguration", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetAudioSourceConfigurationRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public string AudioSourceToken;
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public System.Xml.XmlElement[] Any;
        
        public GetAudioSourceConfigurationRequest() {
        }
        
        public GetAudioSourceConfigurationRequest(string AudioSourceToken, System.Xml.XmlElement[] Any) {
            this.AudioSourceToken = AudioSourceToken;
            this.Any = Any;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioSourceConfigurationResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetAudioSourceConfigurationResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public AudioSourceConfiguration AudioSourceConfiguration;
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public System.Xml.XmlElement[] Any;
        
        public GetAudioSourceConfigurationResponse() {
        }
        
        public GetAudioSourceConfigurationResponse(AudioSourceConfiguration AudioSourceConfiguration, System.Xml.XmlElement[] Any) {
            this.AudioSourceConfiguration = AudioSourceConfiguration;
            this.Any = Any;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioOutputConfiguration", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetAudioOutputConfigurationRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public string AudioOutputToken;
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public System.Xml.XmlElement[] Any;
        
        public GetAudioOutputConfigurationRequest() {
        }
        
        public GetAudioOutputConfigurationRequest(string AudioOutputToken, System.Xml.XmlElement[] Any) {
            this.AudioOutputToken = AudioOutputToken;
            this.Any = Any;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioOutputConfigurationResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetAudioOutputConfigurationResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public AudioOutputConfiguration AudioOutputConfiguration;
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public System.Xml.XmlElement[] Any;
        
        public GetAudioOutputConfigurationResponse() {
        }
        
        public GetAudioOutputConfigurationResponse(AudioOutputConfiguration AudioOutputConfiguration, System.Xml.XmlElement[] Any) {
            this.AudioOutputConfiguration = AudioOutputConfiguration;
            this.Any = Any;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetVideoSourceConfiguration", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class SetVideoSourceConfigurationRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public VideoSourceConfiguration Configuration;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=1)]
        public bool ForcePersistence;
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public System.Xml.XmlElement[] Any;
        
        public SetVideoSourceConfigurationRequest() {
        }
        
        public SetVideoSourceConfigurationRequest(VideoSourceConfiguration Configuration, bool ForcePersistence, System.Xml.XmlElement[] Any) {
            this.Configuration = Configuration;
            this.ForcePersistence = ForcePersistence;
            this.Any = Any;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetVideoSourceConfigurationResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class SetVideoSourceConfigurationResponse {
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public System.Xml.XmlElement[] Any;
        
        public SetVideoSourceConfigurationResponse() {
        }
        
        public SetVideoSourceConfigurationResponse(System.Xml.XmlElement[] Any) {
            this.Any = Any;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetVideoOutputConfiguration", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class SetVideoOutputConfigurationRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public VideoOutputConfiguration Configuration;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=1)]
        public bool ForcePersistence;
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public System.Xml.XmlElement[] Any;
        
        public SetVideoOutputConfigurationRequest() {
        }
        
        public SetVideoOutputConfigurationRequest(VideoOutputConfiguration Configuration, bool ForcePersistence, System.Xml.XmlElement[] Any) {
            this.Configuration = Configuration;
            this.ForcePersistence = ForcePersistence;
            this.Any = Any;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetVideoOutputConfigurationResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class SetVideoOutputConfigurationResponse {
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public System.Xml.XmlElement[] Any;
        
        public SetVideoOutputConfigurationResponse() {
        }
        
        public SetVideoOutputConfigurationResponse(System.Xml.XmlElement[] Any) {
            this.Any = Any;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetAudioSourceConfiguration", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class SetAudioSourceConfigurationRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public AudioSourceConfiguration Configuration;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=1)]
        public bool ForcePersistence;
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public System.Xml.XmlElement[] Any;
        
        public SetAudioSourceConfigurationRequest() {
        }
        
        public SetAudioSourceConfigurationRequest(AudioSourceConfiguration Configuration, bool ForcePersistence, System.Xml.XmlElement[] Any) {
            this.Configuration = Configuration;
            this.ForcePersistence = ForcePersistence;
            this.Any = Any;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetAudioSourceConfigurationResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class SetAudioSourceConfigurationResponse {
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public System.Xml.XmlElement[] Any;
        
        public SetAudioSourceConfigurationResponse() {
        }
        
        public SetAudioSourceConfigurationResponse(System.Xml.XmlElement[] Any) {
            this.Any = Any;
        }
    }
}
