namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Runtime.InteropServices;

    using DirectShowLib;

    using VisioForge.MediaFramework.Interfaces;
    using VisioForge.Shared.Decklink.DirectShow;
    using VisioForge.Types;

    /// <summary>
    /// The calls the capture slave makes on the video capture source under the names of its own version of this
    /// class: the device by name in a graph of the caller's, its tuner's name, the video adjustments, format and frame
    /// rate lists and crossbar routing (the H.264 direct captures are the copy in DSVideoCaptureSource.CoreCalls.cs).
    /// </summary>
    public partial class DSVideoCaptureSource
    {
        private IFilterGraph2 graph;

        private DSLameEncoder lame;

        /// <summary>The graph the device is looked up in by SetDevice/TVTunerName.</summary>
        public IFilterGraph2 Graph
        {
            get => this.graph;
            set => this.graph = value;
        }

        /// <summary>The device filter (null before Init).</summary>
        public IBaseFilter Filter => this.videoInFilter?.Filter;

        /// <summary>The audio format the device captures in when it encodes audio itself.</summary>
        public VFDirectCaptureFormat CurrentDeviceAudioInfo
        {
            get => this.DirectCaptureFormat;
            set => this.DirectCaptureFormat = value;
        }

        /// <summary>Whether the device encodes the audio itself (direct capture).</summary>
        public bool EncodeAudio
        {
            get => this.DirectCapture;
            set => this.DirectCapture = value;
        }

        /// <summary>The DV decoder's output size (CoreCalls' DVDecVideoRes), under the slave's two names.</summary>
        public VFDVVideoResolution Quality
        {
            get => this.DVDecVideoRes;
            set => this.DVDecVideoRes = value;
        }

        public VFDVVideoResolution DVDecoderVideoResolution
        {
            get => this.DVDecVideoRes;
            set => this.DVDecVideoRes = value;
        }

        public string InternalMPEGEncoderCodecName
        {
            get => this.MPEGEncName;
            set => this.MPEGEncName = value;
        }

        public string ASpecifiedAudioDecoder
        {
            get => this.MPEGAudioDecoder;
            set => this.MPEGAudioDecoder = value;
        }

        public string MPEGDecoder
        {
            get => this.MPEGVideoDecoder;
            set => this.MPEGVideoDecoder = value;
        }

        /// <summary>The MP3 encoder of the device's audio for the Sensoray direct capture.</summary>
        public DSLameEncoder dsLame => this.lame ?? (this.lame = new DSLameEncoder());

        public void SetDevice(string name) => this.Name = name;

        /// <summary>
        /// The name of the TV tuner in front of the device, empty when it has none: the device is added to Graph to
        /// look for it.
        /// </summary>
        public string TVTunerName
        {
            get
            {
                if (this.graph == null || string.IsNullOrEmpty(this.Name))
                {
                    return string.Empty;
                }

                if (this.videoInFilter?.Filter == null && !this.InitSimple(this.graph, null))
                {
                    return string.Empty;
                }

                var builder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
                try
                {
                    builder.SetFiltergraph(this.graph);
                    this.GetTVTunerInterfaces(builder, out IAMTVTuner tuner);
                    if (!(tuner is IBaseFilter tunerFilter) || tunerFilter.QueryFilterInfo(out FilterInfo info) != 0)
                    {
                        return string.Empty;
                    }

                    if (info.pGraph != null)
                    {
                        Marshal.ReleaseComObject(info.pGraph);
                    }

                    return info.achName;
                }
                finally
                {
                    Marshal.ReleaseComObject(builder);
                }
            }
        }

        public bool InitSimple(IFilterGraph2 filterGraph) => this.InitSimple(filterGraph, null);

        public bool InitDeviceSimple(IFilterGraph2 filterGraph) => this.InitDeviceSimple(filterGraph, null);

        public bool InitDevice(IFilterGraph2 filterGraph, out IAMExtTransport transport, string videoFormat) => this.InitDevice(filterGraph, out transport, videoFormat, null);

        /// <summary>Finds the device's video output pin again and reads its frame size.</summary>
        public bool FindVideoOutputPin()
        {
            this.outputVideoPin = GetVideoOutputPin(this.videoInFilter?.Filter);
            if (this.outputVideoPin == null)
            {
                return false;
            }

            this.ReadVideoPinInfo();
            return true;
        }

        /// <summary>Adds the device to the graph if it is not there yet and reads its video formats and frame rates.</summary>
        public void VideoFormats_Fill(IFilterGraph2 filterGraph)
        {
            if (this.videoInFilter?.Filter == null)
            {
                this.InitSimple(filterGraph, null);
            }

            this.GetVideoFormatsAll();
        }

        public void FrameRates_Fill(IFilterGraph2 filterGraph) => this.VideoFormats_Fill(filterGraph);

        /// <summary>
        /// Routes the device's crossbar: the video decoder output to the named video input, the audio decoder output
        /// to the named audio input. False without a crossbar or when a name is not one of its inputs.
        /// </summary>
        public bool SetCrossbarRouting(string videoFormat, string audioInput, string videoInput)
        {
            IBaseFilter device = this.videoInFilter?.Filter;
            if (device == null || device.QueryFilterInfo(out FilterInfo info) != 0 || info.pGraph == null)
            {
                return false;
            }

            var builder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
            IAMCrossbar crossbar = null;
            try
            {
                builder.SetFiltergraph((IGraphBuilder)info.pGraph);
                this.GetCrossbarIntf(info.pGraph as IFilterGraph2, builder, out crossbar);
                if (crossbar == null || crossbar.get_PinCounts(out int outputs, out int inputs) != 0)
                {
                    return false;
                }

                bool routed = true;
                for (int output = 0; output < outputs; output++)
                {
                    crossbar.get_CrossbarPinInfo(false, output, out _, out PhysicalConnectorType type);
                    string wanted = type == PhysicalConnectorType.Video_VideoDecoder ? videoInput : type == PhysicalConnectorType.Audio_AudioDecoder ? audioInput : null;
                    if (string.IsNullOrEmpty(wanted))
                    {
                        continue;
                    }

                    int input = FindCrossbarInput(crossbar, inputs, wanted);
                    routed &= input >= 0 && crossbar.Route(output, input) == 0;
                }

                return routed;
            }
            finally
            {
                if (crossbar != null)
                {
                    Marshal.ReleaseComObject(crossbar);
                }

                Marshal.ReleaseComObject(builder);
                Marshal.ReleaseComObject(info.pGraph);
            }
        }

        /// <summary>The crossbar input with the given name, as the pins are named to the user (repeats numbered).</summary>
        private static int FindCrossbarInput(IAMCrossbar crossbar, int inputs, string name)
        {
            var names = new System.Collections.Generic.List<string>();
            for (int input = 0; input < inputs; input++)
            {
                crossbar.get_CrossbarPinInfo(true, input, out _, out PhysicalConnectorType type);
                string pinName = VisioForge.MediaFramework.Helpers.DSHelper.Crossbar_GetPhysicalPinName(type);
                for (int k = 2; names.Contains(pinName) && k <= 20; k++)
                {
                    pinName = VisioForge.MediaFramework.Helpers.DSHelper.Crossbar_GetPhysicalPinName(type) + ' ' + k;
                }

                names.Add(pinName);
                if (pinName == name)
                {
                    return input;
                }
            }

            return -1;
        }

        public bool VideoAdjust_GetRanges(VFVideoHardwareAdjustment adjustType, out int min, out int max, out int steppingDelta, out int defaultValue, out bool auto)
        {
            min = max = steppingDelta = defaultValue = 0;
            auto = false;
            if (!(this.videoInFilter?.Filter is IAMVideoProcAmp procAmp))
            {
                return false;
            }

            int hr = procAmp.GetRange((VideoProcAmpProperty)adjustType, out min, out max, out steppingDelta, out defaultValue, out VideoProcAmpFlags flags);
            auto = (flags & VideoProcAmpFlags.Auto) != 0;
            return hr == 0;
        }

        public bool VideoAdjust_GetValue(VFVideoHardwareAdjustment adjustType, out int value, out bool auto)
        {
            value = 0;
            auto = false;
            if (!(this.videoInFilter?.Filter is IAMVideoProcAmp procAmp))
            {
                return false;
            }

            int hr = procAmp.Get((VideoProcAmpProperty)adjustType, out value, out VideoProcAmpFlags flags);
            auto = (flags & VideoProcAmpFlags.Auto) != 0;
            return hr == 0;
        }

        public bool VideoAdjust_SetValue(VFVideoHardwareAdjustment adjustType, int value, bool auto)
        {
            return this.videoInFilter?.Filter is IAMVideoProcAmp procAmp
                && procAmp.Set((VideoProcAmpProperty)adjustType, value, auto ? VideoProcAmpFlags.Auto : VideoProcAmpFlags.Manual) == 0;
        }

        /// <summary>The IO features of a Decklink device; null for any other device.</summary>
        public static DecklinkIOFeatures DecklinkGetIOFeatures(IBaseFilter device)
        {
            if (!(device is IDecklinkIOControl control) || control.GetIOFeatures(out _) != 0)
            {
                return null;
            }

            return new DecklinkIOFeatures();
        }
    }
}
