using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
namespace VisioForge.MediaFramework.ONVIF
{
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName = "GetPresets", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class GetPresetsRequest
    {

        [MessageBodyMemberAttribute(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 0)]
        public string ProfileToken;

        public GetPresetsRequest()
        {
        }

        public GetPresetsRequest(string ProfileToken)
        {
            this.ProfileToken = ProfileToken;
        }
    }
}
