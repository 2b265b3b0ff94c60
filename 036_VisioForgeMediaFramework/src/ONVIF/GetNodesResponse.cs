using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;
namespace VisioForge.MediaFramework.ONVIF
{
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName = "GetNodesResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl",
     IsWrapped = true)]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class GetNodesResponse
    {

        [XmlElementAttribute("PTZNode")]
        [MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 0)]
        public PTZNode[] PTZNode;

        public GetNodesResponse()
        {
        }

        public GetNodesResponse(PTZNode[] PTZNode)
        {
            this.PTZNode = PTZNode;
        }
    }
}
