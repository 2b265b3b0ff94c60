namespace VisioForge.MediaFramework.ONVIF {
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDigitalInputsResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetDigitalInputsResponse {
        
        [System.Xml.Serialization.XmlElementAttribute("DigitalInputs")]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public VisioForge.MediaFramework.ONVIF.DigitalInput[] DigitalInputs;
        
        public GetDigitalInputsResponse() {
        }
        
        public GetDigitalInputsResponse(VisioForge.MediaFramework.ONVIF.DigitalInput[] DigitalInputs) {
            this.DigitalInputs = DigitalInputs;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetDigitalInputConfigurations", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class SetDigitalInputConfigurationsRequest {
        
        [System.Xml.Serialization.XmlElementAttribute("DigitalInputs")]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public VisioForge.MediaFramework.ONVIF.DigitalInput[] DigitalInputs;
        
        public SetDigitalInputConfigurationsRequest() {
        }
        
        public SetDigitalInputConfigurationsRequest(VisioForge.MediaFramework.ONVIF.DigitalInput[] DigitalInputs) {
            this.DigitalInputs = DigitalInputs;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetDigitalInputConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class SetDigitalInputConfigurationsResponse {
        
        public SetDigitalInputConfigurationsResponse() {
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSerialPorts", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetSerialPortsRequest {
        
        public GetSerialPortsRequest() {
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSerialPortsResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetSerialPortsResponse {
        
        [System.Xml.Serialization.XmlElementAttribute("SerialPort")]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public VisioForge.MediaFramework.ONVIF.SerialPort[] SerialPort;
        
        public GetSerialPortsResponse() {
        }
        
        public GetSerialPortsResponse(VisioForge.MediaFramework.ONVIF.SerialPort[] SerialPort) {
            this.SerialPort = SerialPort;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendReceiveSerialCommand", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SendReceiveSerialCommandRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=1)]
        public VisioForge.MediaFramework.ONVIF.SerialData SerialData;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=2)]
        public string TimeOut;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=3)]
        public string DataLength;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=4)]
        public string Delimiter;
        
        public SendReceiveSerialCommandRequest() {
        }
        
        public SendReceiveSerialCommandRequest(string Token, VisioForge.MediaFramework.ONVIF.SerialData SerialData, string TimeOut, string DataLength, string Delimiter) {
            this.Token = Token;
            this.SerialData = SerialData;
            this.TimeOut = TimeOut;
            this.DataLength = DataLength;
            this.Delimiter = Delimiter;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendReceiveSerialCommandResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SendReceiveSerialCommandResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public VisioForge.MediaFramework.ONVIF.SerialData SerialData;
        
        public SendReceiveSerialCommandResponse() {
        }
        
        public SendReceiveSerialCommandResponse(VisioForge.MediaFramework.ONVIF.SerialData SerialData) {
            this.SerialData = SerialData;
        }
    }
}
