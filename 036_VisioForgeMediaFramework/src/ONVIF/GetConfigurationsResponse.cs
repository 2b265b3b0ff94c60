using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;
namespace VisioForge.MediaFramework.ONVIF
{
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName = "GetConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl",
     IsWrapped = true)]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class GetConfigurationsResponse
    {

        [XmlElementAttribute("PTZConfiguration")]
        [MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 0)]
        public PTZConfiguration[] PTZConfiguration;

        public GetConfigurationsResponse()
        {
        }

        public GetConfigurationsResponse(PTZConfiguration[] PTZConfiguration)
        {
            this.PTZConfiguration = PTZConfiguration;
        }
    }
}
