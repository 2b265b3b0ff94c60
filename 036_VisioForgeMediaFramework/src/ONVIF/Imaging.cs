using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace VisioForge.MediaFramework.ONVIF
{
    [MessageContract(WrapperName = "GetPresets", WrapperNamespace = "http://www.onvif.org/ver20/imaging/wsdl", IsWrapped = true)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class GetPresetsRequest1
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/imaging/wsdl", Order = 0)]
        public string VideoSourceToken;

        public GetPresetsRequest1()
        {
        }

        public GetPresetsRequest1(string VideoSourceToken)
        {
            this.VideoSourceToken = VideoSourceToken;
        }
    }

    [MessageContract(WrapperName = "GetPresetsResponse", WrapperNamespace = "http://www.onvif.org/ver20/imaging/wsdl", IsWrapped = true)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class GetPresetsResponse1
    {
        [XmlElement("Preset")]
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/imaging/wsdl", Order = 0)]
        public ImagingPreset[] Preset;

        public GetPresetsResponse1()
        {
        }

        public GetPresetsResponse1(ImagingPreset[] Preset)
        {
            this.Preset = Preset;
        }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class ImagingPortClient : ClientBase<ImagingPort>, ImagingPort
    {
        public ImagingPortClient()
        {
        }

        public ImagingPortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }

        public ImagingPortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public ImagingPortClient(string endpointConfigurationName, EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public ImagingPortClient(Binding binding, EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        public Capabilities8 GetServiceCapabilities()
        {
            return base.Channel.GetServiceCapabilities();
        }

        public Task<Capabilities8> GetServiceCapabilitiesAsync()
        {
            return base.Channel.GetServiceCapabilitiesAsync();
        }

        public ImagingSettings20 GetImagingSettings(string VideoSourceToken)
        {
            return base.Channel.GetImagingSettings(VideoSourceToken);
        }

        public Task<ImagingSettings20> GetImagingSettingsAsync(string VideoSourceToken)
        {
            return base.Channel.GetImagingSettingsAsync(VideoSourceToken);
        }

        public void SetImagingSettings(string VideoSourceToken, ImagingSettings20 ImagingSettings, bool ForcePersistence)
        {
            base.Channel.SetImagingSettings(VideoSourceToken, ImagingSettings, ForcePersistence);
        }

        public Task SetImagingSettingsAsync(string VideoSourceToken, ImagingSettings20 ImagingSettings, bool ForcePersistence)
        {
            return base.Channel.SetImagingSettingsAsync(VideoSourceToken, ImagingSettings, ForcePersistence);
        }

        public ImagingOptions20 GetOptions(string VideoSourceToken)
        {
            return base.Channel.GetOptions(VideoSourceToken);
        }

        public Task<ImagingOptions20> GetOptionsAsync(string VideoSourceToken)
        {
            return base.Channel.GetOptionsAsync(VideoSourceToken);
        }

        public void Move(string VideoSourceToken, FocusMove Focus)
        {
            base.Channel.Move(VideoSourceToken, Focus);
        }

        public Task MoveAsync(string VideoSourceToken, FocusMove Focus)
        {
            return base.Channel.MoveAsync(VideoSourceToken, Focus);
        }

        public MoveOptions20 GetMoveOptions(string VideoSourceToken)
        {
            return base.Channel.GetMoveOptions(VideoSourceToken);
        }

        public Task<MoveOptions20> GetMoveOptionsAsync(string VideoSourceToken)
        {
            return base.Channel.GetMoveOptionsAsync(VideoSourceToken);
        }

        public void Stop(string VideoSourceToken)
        {
            base.Channel.Stop(VideoSourceToken);
        }

        public Task StopAsync(string VideoSourceToken)
        {
            return base.Channel.StopAsync(VideoSourceToken);
        }

        public ImagingStatus20 GetStatus(string VideoSourceToken)
        {
            return base.Channel.GetStatus(VideoSourceToken);
        }

        public Task<ImagingStatus20> GetStatusAsync(string VideoSourceToken)
        {
            return base.Channel.GetStatusAsync(VideoSourceToken);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetPresetsResponse1 ImagingPort.GetPresets(GetPresetsRequest1 request)
        {
            return base.Channel.GetPresets(request);
        }

        public ImagingPreset[] GetPresets(string VideoSourceToken)
        {
            GetPresetsRequest1 inValue = new GetPresetsRequest1();
            inValue.VideoSourceToken = VideoSourceToken;
            GetPresetsResponse1 retVal = ((ImagingPort)(this)).GetPresets(inValue);
            return retVal.Preset;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<GetPresetsResponse1> ImagingPort.GetPresetsAsync(GetPresetsRequest1 request)
        {
            return base.Channel.GetPresetsAsync(request);
        }

        public Task<GetPresetsResponse1> GetPresetsAsync(string VideoSourceToken)
        {
            GetPresetsRequest1 inValue = new GetPresetsRequest1();
            inValue.VideoSourceToken = VideoSourceToken;
            return ((ImagingPort)(this)).GetPresetsAsync(inValue);
        }

        public ImagingPreset GetCurrentPreset(string VideoSourceToken)
        {
            return base.Channel.GetCurrentPreset(VideoSourceToken);
        }

        public Task<ImagingPreset> GetCurrentPresetAsync(string VideoSourceToken)
        {
            return base.Channel.GetCurrentPresetAsync(VideoSourceToken);
        }

        public void SetCurrentPreset(string VideoSourceToken, string PresetToken)
        {
            base.Channel.SetCurrentPreset(VideoSourceToken, PresetToken);
        }

        public Task SetCurrentPresetAsync(string VideoSourceToken, string PresetToken)
        {
            return base.Channel.SetCurrentPresetAsync(VideoSourceToken, PresetToken);
        }
    }
}
