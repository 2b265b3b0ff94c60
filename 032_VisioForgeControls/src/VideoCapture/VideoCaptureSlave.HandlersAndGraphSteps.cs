namespace VisioForge.Controls.VideoCapture
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using DirectShowLib;

    using VisioForge.MediaFramework.Classes;
    using VisioForge.Shared.MFP;
    using VisioForge.Types;

    /// <summary>
    /// Helpers, handlers and call proxies that the Slave's graph-building, sample and call proxy pieces use and no piece declares.
    /// </summary>
    public sealed partial class VideoCaptureSlave
    {
        /// <summary>
        /// A step of the graph building (its name and group), noted as CommonHelpers' feature tracking notes it.
        /// </summary>
        private void LogGraphStep(string name, string group) => this.TrackFeature(name, group);

        private void naVUMeter_OnAudioVolume(object sender, AudioLevelEventArgs e)
        {
            onAudioVUMeterProVolumeHandlers?.Invoke(this, e);
        }

        private void naVUMeter_OnFFTCalculated(object sender, VUMeterFFTEventArgs e)
        {
            onAudioVUMeterProFFTCalculatedHandlers?.Invoke(this, e);
        }

        private void naVUMeter_OnMaximumCalculated(object sender, VUMeterMaxSampleEventArgs e)
        {
            OnAudioVUMeterProMaximumCalculated?.Invoke(this, e);
        }

        private void vuMeter_OnAudioVUMeter(object sender, VUMeterEventArgs e)
        {
            onAudioVUMeterHandlers?.Invoke(this, e);
        }

        /// <summary>
        /// The barcode reader found a code.
        /// </summary>
        private void barcodeReader_OnBarcode(object sender, BarcodeEventArgs e)
        {
            OnBarcodeDetected?.Invoke(this, e);
        }

        private void dsBDASource_Tuner_OnChannelFound(object sender, BDAChannelEventArgs e)
        {
            OnBDAChannelFound?.Invoke(this, e);
        }

        private void EventWindow_OnDeviceLost(object sender, EventArgs e)
        {
            onDeviceLostHandlers?.Invoke(this, e);
        }

        /// <summary>
        /// Motion found by the effects filter: its matrix copied, with the level the filter gives.
        /// </summary>
        private void VideoEffects_OnMotion(object sender, MotionDetectionInternalEventArgs e)
        {
            if (e.Buffer == IntPtr.Zero || e.BufferLen <= 0)
            {
                return;
            }

            var matrix = new byte[e.BufferLen];
            Marshal.Copy(e.Buffer, matrix, 0, e.BufferLen);
            OnMotion?.Invoke(this, new MotionDetectionEventArgs(e.Similarity, matrix));
        }

        private void AForge_MotionDetection(object sender, AFMotionDetectionEventArgs e)
        {
            OnAForgeMotionDetection?.Invoke(this, e);
        }

        /// <summary>
        /// What the tuner source was built with, for the debug log.
        /// </summary>
        private string GetBDADebugInfo()
        {
            return "BDA source: " + dsBDASource.Name + ", receiver: " + dsBDASource.Receiver_Name + ", type: " + dsBDASource.SourceType
                + ", video pin: " + (dsBDASource.dsVideoOutputPin != null) + ", audio pin: " + (dsBDASource.dsAudioOutputPin != null);
        }

        /// <summary>
        /// Releases the main screen's renderer of an earlier graph, so that none of its state carries over.
        /// </summary>
        private void ResetVideoRenderer()
        {
            dsMainScreen?.Clear();
        }

        /// <summary>
        /// Draws an RGB24 picture (the preroll mark) onto an RGB24 frame at left/top.
        /// </summary>
        private static void YS2DkM7z2ajR3Jx4gnf(IntPtr picture, int pictureWidth, int pictureHeight, IntPtr frame, int width, int height, int left, int top)
        {
            MFP.Draw_RGB24OnRGB24S(picture, pictureWidth, pictureHeight, ImageHelper.GetStrideRGB24(pictureWidth), frame, width, height, ImageHelper.GetStrideRGB24(width), left, top);
        }

        /// <summary>
        /// The preroll mark on a picture-in-picture frame, as the main grabber draws it on its frames.
        /// </summary>
        private void SuppressOSD28bpp(IntPtr frame, int width, int height)
        {
            if (_trialMode > 0)
            {
                YS2DkM7z2ajR3Jx4gnf(tvMatrix, 120, 30, frame, width, height, 0, 0);
            }
        }

        /// <summary>
        /// In debug mode, logs a grabbed frame whose buffer is missing or smaller than its RGB24 size.
        /// </summary>
        private void CheckBuffer(SampleGrabberBufferCBEventArgs e, string source)
        {
            if (Debug_Mode && (e.Buffer == IntPtr.Zero || e.BufferLen < ImageHelper.GetStrideRGB24(e.Width) * e.Height))
            {
                _logger.Debug(source + ": frame buffer of " + e.BufferLen + " bytes for " + e.Width + "x" + e.Height);
            }
        }

        /// <summary>
        /// The obfuscator's start-up call on this class (PIPAndVideoEffectProxies' InitializeStatic): the static state it would set up
        /// is set by the class's own initialisers in this build.
        /// </summary>
        private static void Y2bd6ZX6ek()
        {
        }

        private DSCatFilter customVideoSource;

        private DSCatFilter customAudioSource;

        /// <summary>
        /// The custom source of the custom modes (public settings property the start reads; c1 owns Settings.cs).
        /// </summary>
        public VisioForge.Types.Sources.CustomSourceSettings Custom_Source { get; set; }

        /// <summary>
        /// The custom source of the custom modes: its video and audio filters (by CLSID, else by name in their category,
        /// each given its file or URL when it reads one) give the video and audio pins the rest of the graph starts from.
        /// </summary>
        private void CreateCustomSource()
        {
            LogGraphStep("CustomSource", "Sources");
            if (Custom_Source == null)
            {
                _logger.Error("Custom_Source is null! You must set properties to use custom source.");
                return;
            }

            customVideoSource = AddCustomSourceFilter(Custom_Source.VideoFilterCLSID, Custom_Source.VideoFilterName, Custom_Source.VideoFilterCategory, Custom_Source.VideoFilenameOrURL);
            _videoOutputPin = customVideoSource?.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);

            customAudioSource = Custom_Source.AudioFilterCLSID == Guid.Empty && string.IsNullOrEmpty(Custom_Source.AudioFilterName)
                ? customVideoSource
                : AddCustomSourceFilter(Custom_Source.AudioFilterCLSID, Custom_Source.AudioFilterName, Custom_Source.AudioFilterCategory, Custom_Source.AudioFilenameOrURL);
            _audioOutputPin = customAudioSource?.GetFreePinByMediaType(PinDirection.Output, MediaType.Audio);

            if (_videoOutputPin == null && _audioOutputPin == null)
            {
                _logger.Error("Unable to add custom source: no video or audio output.");
            }
        }

        private DSCatFilter AddCustomSourceFilter(Guid clsid, string name, VFFilterCategory category, string fileOrUrl)
        {
            if (clsid == Guid.Empty && string.IsNullOrEmpty(name))
            {
                return null;
            }

            var filter = new DSCatFilter { Name = string.IsNullOrEmpty(name) ? "Custom Source" : name, FilterCategory = DSHelper.ConvertFilterCategory(category) };
            if (!(clsid != Guid.Empty ? filter.InitCLSID(filterGraph, clsid) : filter.Init(filterGraph)))
            {
                _logger.Error("Unable to add custom source filter: " + filter.Name);
                return null;
            }

            if (!string.IsNullOrEmpty(fileOrUrl) && filter.Filter is IFileSourceFilter fileSource && fileSource.Load(fileOrUrl, null) != 0)
            {
                _logger.Error("Unable to set file name for custom source filter: " + fileOrUrl);
            }

            return filter;
        }

        /// <summary>
        /// The steps that end the video chain after the effects: the OpenCL processor when it is on, and the AForge
        /// motion detector (set up or dropped by its own setting).
        /// </summary>
        private void CompleteVideoChain()
        {
            if (OpenCL_Enabled && !AddOpenCL())
            {
                _logger.Error("Unable to start OpenCL processing.");
            }

            SetupMotionDetection();
        }

        /// <summary>
        /// The graph's clock: the capture device's own when it gives one, else the graph's default.
        /// </summary>
        private void SetReferenceClock()
        {
            LogGraphStep("SetReferenceClock", "Main");
            if (_videoInputDevice?.dsVideoIn?.Filter is IReferenceClock deviceClock && filterGraph is IMediaFilter mediaFilter)
            {
                mediaFilter.SetSyncSource(deviceClock);
                return;
            }

            filterGraph?.SetDefaultSyncSource();
        }

        /// <summary>
        /// The AVI output (the AVI writer step), or the same writer on the Matroska muxer: file, video compressor and
        /// audio settings, the video connected; with audio the graph is finished by add_audio.
        /// </summary>
        private void CreateAviMkvOutput(bool matroska)
        {
            if (!matroska)
            {
                create_avi_graph(false);
                return;
            }

            LogGraphStep("MKV.AddVideo", "VideoCapture");
            try
            {
                aviMkvEncoder?.RemoveFilters();
                aviMkvEncoder?.Dispose();
            }
            catch
            {
            }

            aviMkvEncoder = new DSAVIEncoder
            {
                Matroska = true,
                Filename = Output_Filename,
                VideoUseCompression = Video_Use_Compression,
                VideoCodec = Video_Use_Compression ? Video_Codec : null,
                AudioEnabled = Audio_RecordAudio,
                AudioBPS = Audio_Codec_BPS,
                AudioChannels = Audio_Codec_Channels,
                AudioSamplesPerSec = Audio_Codec_SampleRate,
                AudioCodec = Audio_Codec_Name,
                AudioUseCompression = Audio_Use_Compression,
                AudioStreamEnabled2 = Audio_RecordAudio && additionalAudioInputList.Count > 0,
                AudioStreamEnabled3 = Audio_RecordAudio && additionalAudioInputList.Count > 1,
                AudioStreamEnabled4 = Audio_RecordAudio && additionalAudioInputList.Count > 2,
            };

            if (aviMkvEncoder.Init(mainFilterGraph))
            {
                aviMkvEncoder.AddVideoCapture();
                if (aviMkvEncoder.ConnectVideoIn(mainFilterGraph, _videoOutputPin) != 0)
                {
                    _logger.Error("Unable to connect MKV video.");
                }
                else if (_videoOutputPin != null)
                {
                    Marshal.ReleaseComObject(_videoOutputPin);
                    _videoOutputPin = null;
                }
            }

            if (!Audio_RecordAudio)
            {
                aviMkvEncoder.Build(mainFilterGraph);
            }
        }

        /// <summary>
        /// The audio-only output records no video: the capture branch's video pin is let go (the preview keeps its own).
        /// </summary>
        private void CreateAudioOnlyOutput()
        {
            LogGraphStep("AudioOnly.AddVideo", "VideoCapture");
            if (_videoOutputPin != null)
            {
                Marshal.ReleaseComObject(_videoOutputPin);
                _videoOutputPin = null;
            }
        }

        /// <summary>
        /// The audio of the audio-only output: the audio codec's encoder writing the file (the native encoder step),
        /// and the timer started with the running graph.
        /// </summary>
        private void CreateAudioOnlyEncoder()
        {
            AddNativeAudioEncoder();
            if (_audioOnlyTimer == null)
            {
                _audioOnlyTimer = new Timer();
            }
        }

        /// <summary>
        /// Puts the codec's format on the audio-only encoder before the graph runs.
        /// </summary>
        private void ConfigureAudioOnlyEncoder(DSACMEncoder encoder)
        {
            if (!encoder.ApplyFormat())
            {
                _logger.Error("Unable to set the audio-only encoder's format: " + encoder.CodecName);
            }
        }

        /// <summary>
        /// The main screen after its video is connected: the captions on its spare input and its renderer settings.
        /// </summary>
        private void ConfigureMainScreen()
        {
            ConnectVBIRenderer();
            ApplyVideoRendererSettings();
        }

        /// <summary>
        /// Clears a filter wrapper of the teardown (its graph links and interfaces).
        /// </summary>
        private static void ClearFilter(object filter)
        {
            switch (filter)
            {
                case DSSimpleBaseFilter baseFilter:
                    baseFilter.Clear();
                    break;
                case DSVideoCaptureSource source:
                    source.Clear();
                    break;
                case DSVideoRendererBase renderer:
                    renderer.Clear();
                    break;
                case System.Collections.IList list:
                    foreach (object item in list)
                    {
                        ClearFilter(item);
                    }

                    break;
            }
        }

        /// <summary>
        /// Releases what the teardown hands over: a wrapper or list is disposed, a COM object
        /// (filter, graph, interface) released.
        /// </summary>
        private static void ReleaseFilter(object filter)
        {
            switch (filter)
            {
                case null:
                    break;
                case IDisposable disposable:
                    disposable.Dispose();
                    break;
                case System.Collections.IList list:
                    foreach (object item in list)
                    {
                        ReleaseFilter(item);
                    }

                    break;
                default:
                    if (Marshal.IsComObject(filter))
                    {
                        Marshal.ReleaseComObject(filter);
                    }

                    break;
            }
        }

        /// <summary>
        /// Stops a graph, a filter, or a wrapper that runs on its own.
        /// </summary>
        private static void StopFilter(object filter)
        {
            switch (filter)
            {
                case IMediaControl control:
                    control.Stop();
                    break;
                case DSSimpleBaseFilter wrapper when wrapper.Filter != null:
                    wrapper.Filter.Stop();
                    break;
                case IBaseFilter baseFilter:
                    baseFilter.Stop();
                    break;
            }
        }

        /// <summary>
        /// Breaks every link of a filter's pins, so the filter can leave the graph.
        /// </summary>
        private static void DisconnectFilter(object filter)
        {
            IBaseFilter baseFilter = filter as IBaseFilter ?? (filter as DSSimpleBaseFilter)?.Filter;
            if (baseFilter == null || baseFilter.EnumPins(out IEnumPins pins) != 0 || pins == null)
            {
                return;
            }

            var pin = new IPin[1];
            while (pins.Next(1, pin, IntPtr.Zero) == 0)
            {
                if (pin[0].ConnectedTo(out IPin other) == 0 && other != null)
                {
                    other.Disconnect();
                    Marshal.ReleaseComObject(other);
                }

                pin[0].Disconnect();
                Marshal.ReleaseComObject(pin[0]);
            }

            Marshal.ReleaseComObject(pins);
        }

        /// <summary>
        /// Hidden text of the PIP error message: the reference to its entry, not the text.
        /// </summary>
        private static string M05dVYHkQWykylpwUmO()
        {
            return "#M05dVYHkQWykylpwUmO";
        }

        /// <summary>
        /// Hidden text of the audio input connection error: the reference to its entry, not the text.
        /// </summary>
        private static string HZ0AaPf2mxYY00ySUko()
        {
            return "#HZ0AaPf2mxYY00ySUko";
        }
    }
}
