/*
 * Wires the optional processing stages of the capture filter graph and handles the audio data they
 * produce. For the video path, `videoPin` is the current end of the chain: the effects filter and
 * any custom filters are each connected to it, and it then becomes that filter's output pin, so
 * whatever is added next goes after them. For the audio path, `AudioFrameCB1` receives each buffer
 * and passes it in turn to the audio effects, both VU meters and the `OnAudioFrameBuffer` event.
 * The meter setups copy their format from `mediaInfoOutput`, so that must be filled before they
 * run. The still-pin grabber and the motion detector are separate side branches, and the file also
 * builds names for separate capture files.
 */
namespace VisioForge.Controls.VideoCapture;

using System;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;

using VisioForge.MediaFramework;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.Shared.MFP;
using VisioForge.Types;
using VisioForge.MediaFramework.AForge;

public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
{

    /// <summary>
    /// Builds a branch on the capture filter's still pin, made of an RGB sample grabber that calls
    /// `FrameBufferCB24Still`, ending in a null renderer. If there is no source filter or no still
    /// pin, it returns with nothing added.
    /// </summary>
    private void AddVideoSampleGrabberStill()
    {
        this.TrackFeature("AddVideoSampleGrabber.Still", "Main");

        if (this.videoCaptureSource == null || this.videoCaptureSource.dsVideoIn == null || this.videoCaptureSource.dsVideoIn.Filter == null)
        {
            return;
        }

        this._sampleGrabberStill = new VisioForge.MediaFramework.Classes.DSSampleGrabber(logger);
        this._sampleGrabberStill.Init(this.filterGraph);
        this._sampleGrabberStill.GrabberMediaType = VisioForge.Types.VFSampleGrabberMediaType.RGB;
        this._sampleGrabberStill.Width = 0;
        this._sampleGrabberStill.Height = 0;
        this._sampleGrabberStill.BufferCB = true;
        this._sampleGrabberStill.BufferSamples = false;
        this._sampleGrabberStill.SetMediaType(null);
        // Removing the handler before adding it means a repeated call leaves one subscription, not
        // two.
        this._sampleGrabberStill.OnBufferCB -= this.FrameBufferCB24Still;
        this._sampleGrabberStill.OnBufferCB += this.FrameBufferCB24Still;
        this._sampleGrabberStill.MethodToCall = 1;
        this._sampleGrabberStill.MediaTypeFilled = false;
        this._sampleGrabberStill.SourceStream = VisioForge.Types.VFVideoStreamType.Still;

        // Only the first still pin (index 0) is used; many devices have none, which is logged and
        // ends setup.
        this._pinStill = DsFindPin.ByCategory(this.videoCaptureSource.dsVideoIn.Filter, DirectShowLib.PinCategory.Still, 0);
        if (this._pinStill == null)
        {
            this.logger?.Error("Unable to find still pin.");
            return;
        }

        // `as` leaves `videoControl` null when the source filter does not expose
        // `IAMVideoControl`.
        this.videoControl = this.videoCaptureSource.dsVideoIn.Filter as DirectShowLib.IAMVideoControl;

        // `ConnectIn` returns an HRESULT, so any non-zero value counts as failure.
        if (this._sampleGrabberStill.ConnectIn(this.filterGraph, this._pinStill, false, false, (ICaptureGraphBuilder2)null) != 0)
        {
            this.logger?.Error("Unable to connect video sample grabber (still).");
            return;
        }

        IPin pinSampleGrabber;
        this._sampleGrabberStill.GetOut(out pinSampleGrabber);
        // The media type can only be read once the input is connected, which is why these calls
        // come after `ConnectIn`.
        this._sampleGrabberStill.GetConnectedMediaType();
        this._sampleGrabberStill.FillMediaType();

        // The null renderer ends the grabber's output, so the branch is fully connected and frames
        // flow through the grabber.
        _gcb24Still = new VisioForge.MediaFramework.Classes.DSNullRenderer(logger);
        _gcb24Still.Init(filterGraph);

        var hr = _gcb24Still.ConnectIn(filterGraph,
            pinSampleGrabber,
            false, false, (ICaptureGraphBuilder2)null);

        if (hr != 0)
        {
            var _log = logger;
            _log?.Error("Unable to connect video sample grabber (still).");
            return;
        }

        // The grabber's output pin is released once the renderer is connected; the graph keeps its
        // own connection.
        if (pinSampleGrabber != null)
        {
            Marshal.ReleaseComObject(pinSampleGrabber);
        }
    }

    /// <summary>
    /// Add audio VU meter.
    /// </summary>
    private void AddAudioVUMeter()
    {
        TrackFeature("AddAudioVUMeter", "Main");

        try
        {
            // An existing meter is reused; only its format and handler are refreshed.
            if (vuMeter == null)
            {
                vuMeter = new VisioForge.MediaFramework.Classes.DSVUMeter();
            }

            // The meter's audio format comes from `mediaInfoOutput`, so this must run after that
            // is filled; a zero sample rate or channel count also makes `AudioFrameCB1` drop every
            // buffer.
            vuMeter.SampleRate = mediaInfoOutput.SampleRate;
            vuMeter.Channels = mediaInfoOutput.Channels;
            vuMeter.BytesPerSecond = mediaInfoOutput.BytesPerSecond;
            vuMeter.BitsPerSample = mediaInfoOutput.BitsPerSample;
            vuMeter.BlockAlign = mediaInfoOutput.BlockAlign;
            vuMeter.OnAudioVUMeter -= this.VU_OnAudioVUMeter;

            this.vuMeter.OnAudioVUMeter += this.VU_OnAudioVUMeter;

            this.vuMeter.Start();
        }
        catch (Exception ex)
        {
            // Setup errors are logged and not thrown, so a meter failure does not stop graph
            // building.
            logger?.Error(ex.Message, ex);
        }
    }

    /// <summary>
    /// Sets up the meter that gets its buffers through `NewBuffer` in `AudioFrameCB1`; unlike
    /// `AddAudioVUMeter`, it calls no `Start`. Its gain comes from `NAO_Volume`.
    /// </summary>
    private void AddNAVUMeter()
    {
        TrackFeature("AddNAVUMeter", "Main");

        try
        {
            if (vuMeterProcessor == null)
            {
                vuMeterProcessor = new VUMeterProcessor(logger);
            }

            vuMeterProcessor.SampleRate = mediaInfoOutput.SampleRate;
            vuMeterProcessor.Channels = mediaInfoOutput.Channels;

            vuMeterProcessor.BitsPerSample = mediaInfoOutput.BitsPerSample;
            vuMeterProcessor.Volume = NAO_Volume;

            // Each handler is removed before it is added, so repeated setup never doubles the
            // events.
            vuMeterProcessor.OnAudioVolume -= this.NA_audioVisualizer_OnAudioVolume;
            vuMeterProcessor.OnAudioVolume += this.NA_audioVisualizer_OnAudioVolume;

            vuMeterProcessor.OnFFTCalculated -= this.NA_audioVisualizer_OnFFTCalculated;
            vuMeterProcessor.OnFFTCalculated += this.NA_audioVisualizer_OnFFTCalculated;
            vuMeterProcessor.OnMaximumCalculated -= this.NA_audio_processor_OnMaximumCalculated;
            vuMeterProcessor.OnMaximumCalculated += this.NA_audio_processor_OnMaximumCalculated;
        }
        catch (Exception ex)
        {
            logger?.Error(ex.Message, ex);
        }
    }

    /// <summary>
    /// Add and initialize video effects.
    /// </summary>
    private void AddVideoEffects()
    {
        var _log = this.logger;

        this.TrackFeature("AddVideoEffects", "Main");

        _log?.Debug("Adding video effects...");

        this.videoEffects = new VisioForge.MediaFramework.Classes.DSVideoEffectsPro(logger);
        this.videoEffects.SourceStream = VisioForge.Types.VFVideoStreamType.Capture;

        this._video_effects_processor = new MFPVideoEffectsProcessor(logger);

        // If Init fails, videoPin is left unchanged and the graph goes on without effects.
        if (!this.videoEffects.Init(this.filterGraph))
        {
            _log?.Error("Unable to add Video Effects filter. Usually that means that SDK is not deployed correctly. Please check Help file, Deployment aticle.");
        }
        else
        {
            // On success the chain end moves to the effects output: the old `videoPin` is released
            // and replaced by `GetOut`. If the connection fails, `videoPin` stays as it was and
            // later filters connect to the unprocessed stream.
            if (this.videoEffects.ConnectIn(this.filterGraph, this.videoPin, false, false, (ICaptureGraphBuilder2)null) == 0)
            {
                if (this.videoPin != null)
                {
                    Marshal.ReleaseComObject(this.videoPin);
                    this.videoPin = null;
                }

                this.videoEffects.GetOut(out this.videoPin);
            }
            else
            {
                _log?.Error(Resources.Resources.Unable_to_connect_video_effects_filter);
            }

            if ((this.Video_Renderer != null && this.Video_Renderer.VideoRendererInternal == VFVideoRendererInternal.EVR) || this._videoFilters.Count() > 0)
            {
                this.videoEffects.SetEnabled(true, false, false, true, true);
                this.videoEffects.OnBufferEvent24 += this.VideoFrameBufferCB24;
            }
            else
            {
                this.videoEffects.SetEnabled(true, false, false, true, true);
                this.videoEffects.OnBufferEvent24 += this.VideoFrameBufferCB24;
            }
        }

        _log?.Debug("Adding video effects...Done.");
    }

    /// <summary>
    /// Add 3rd party filters.
    /// </summary>
    /// <param name="before">Insert filter to the start or to end.</param>
    private void AddVideoFilters(bool before)
    {
        this.TrackFeature("AddVideoFilters", "Main");

        IBaseFilter newFilter = null;
        System.Guid outputMediaSubType = System.Guid.Empty;

        for (int i = 0; i < this._videoFilters.Count; i++)
        {
            if (this._videoFilters[i].BeforeEffects != before)
            {
                continue;
            }

            // A set CLSID is used to create the filter directly; otherwise the name is matched,
            // ignoring case, against the enumerated filter devices and the filter is created from
            // that device's moniker.
            if (this._videoFilters[i].CLSID != System.Guid.Empty)
            {
                // `outputMediaSubType` holds the CLSID of the added filter and is passed on in the
                // `FilterAdded` event.
                outputMediaSubType = this._videoFilters[i].CLSID;
                newFilter = FilterGraphTools.AddFilterFromClsid(this.filterGraph, outputMediaSubType, "Custom: " + this._videoFilters[i].Name);
            }
            else
            {
                // search
                newFilter = null;
                DsDevice[] devices = this._videoFilterDevices;

                for (int j = 0; j < devices.Length; j++)
                {
                    DsDevice device = devices[j];

                    if (device == null)
                    {
                        continue;
                    }

                    if (device.Name.ToLowerInvariant() != this._videoFilters[i].Name?.ToLowerInvariant())
                    {
                        continue;
                    }

                    this.filterGraph.AddSourceFilterForMoniker(device.Mon, null, "Custom: " + this._videoFilters[i].Name, out newFilter);

                    if (newFilter == null)
                    {
                        var _log = logger;
                        if (_log != null)
                        {
                            _log.Error(Resources.Resources.Unable_to_add_3rd_party_DirectShow_filter);
                        }

                        break;
                    }

                    outputMediaSubType = device.CLSID;
                }
            }

            // A name that matched no device leaves `newFilter` null, and that entry is skipped
            // quietly.
            if (newFilter == null)
            {
                continue;
            }

            // Subscribers get the new filter before it is connected.
            if (this.FilterAdded != null)
            {
                this.FilterAdded(this, new VisioForge.MediaFramework.Classes.FilterEventArgs(this._videoFilters[i].Name, newFilter, outputMediaSubType));
            }

            IPin input_pin = (IPin)DsFindPin.ByDirection(newFilter, PinDirection.Input, 0);

            if (input_pin == null)
            {
                var _log = logger;
                if (_log != null)
                {
                    _log.Error(Resources.Resources.Unable_to_get_3rd_party_DirectShow_filter_input_pin);
                }

                // A missing input pin or a failed connection returns at once, so the remaining
                // filters in the list are not added.
                return;
            }

            if (this.filterGraph.Connect(this.videoPin,
                input_pin) != 0)
            {
                var _log = logger;
                if (_log != null)
                {
                    _log.Error(Resources.Resources.Unable_to_connect_3rd_party_DirectShow_filter);
                }

                return;
            }

            // As with the effects filter, the old chain end is released and the new filter's
            // output pin becomes `videoPin`.
            if (this.videoPin != null)
            {
                Marshal.ReleaseComObject(this.videoPin);
                this.videoPin = null;
            }

            Marshal.ReleaseComObject(input_pin);

            this.videoPin = (IPin)DsFindPin.ByDirection(newFilter, PinDirection.Output, 0);
            // A filter with no output pin is logged, but the loop goes on with a null `videoPin`.
            if (this.videoPin == null)
            {
                var _log = logger;
                if (_log != null)
                {
                    _log.Error(Resources.Resources.Unable_to_get_3rd_party_DirectShow_filter_output_pin);
                }
            }
        }
    }

    /// <summary>
    /// The processor is set up on first use with the format of the first buffer it receives.
    /// `SampleTime` is in seconds, so 2.5 becomes a timestamp of 00:00:02.5.
    /// </summary>
    private void ProcessAudio(
        ref AudioProcessor processor,
        VisioForge.MediaFramework.Classes.SampleGrabberBufferCBEventArgs e)
    {
        if (!processor.Initiated)
        {
            processor.InitEffects(e.AudioFormat, e.SampleRate, (byte)e.Channels);
        }

        processor.Process(e.Buffer, e.BufferLen, TimeSpan.FromSeconds(e.SampleTime));
    }

    /// <summary>
    /// Audio sample grabber callback. It drops buffers with no data, or while the output format has
    /// no sample rate or channel count yet.
    /// </summary>
    void AudioFrameCB1(object sender, VisioForge.MediaFramework.Classes.SampleGrabberBufferCBEventArgs e)
    {
        try
        {
            if (e.Buffer == System.IntPtr.Zero)
            {
                return;
            }

            if (mediaInfoOutput.SampleRate == 0)
            {
                return;
            }

            if (mediaInfoOutput.Channels == 0)
            {
                return;
            }

            // Effects run before the meters and the `OnAudioFrameBuffer` event, so those see the
            // buffer after the effects processor has had it.
            if (this.Audio_Effects_Enabled)
            {
                ProcessAudio(ref _effects, e);
            }

            if (this.Audio_VUMeter_Enabled)
            {
                if (vuMeter != null)
                {
                    vuMeter.ComputeFFT(e.Buffer, e.BufferLen);
                }
            }

            if (this.Audio_VUMeter_Pro_Enabled)
            {
                if (vuMeterProcessor != null)
                {
                    vuMeterProcessor.NewBuffer(new AudioFrameBufferEventArgs(e.Buffer, e.BufferLen, mediaInfoOutput.SampleRate, mediaInfoOutput.Channels, mediaInfoOutput.BitsPerSample, 1, e.SampleTime, e.AudioFormat));
                }
            }

            if (OnAudioFrameBuffer != null)
            {
                OnAudioFrameBuffer(this, new AudioFrameBufferEventArgs(e.Buffer, e.BufferLen, mediaInfoOutput.SampleRate, mediaInfoOutput.Channels, mediaInfoOutput.BitsPerSample, 1, e.SampleTime, e.AudioFormat));
            }
        }
        catch
        {
            // do nothing
        }
    }

    /// <summary>
    /// Adds AForge.NET-based motion detector to the filtergraph.
    /// </summary>
    private void AddAForgeMotionDetector()
    {
        this.TrackFeature("AddMotionDetector", "AForge");

        // Any earlier detector is cleaned and dropped, so each call starts with the current
        // `Motion_DetectionEx` settings; with null settings no detector remains.
        if (this.afMotionDetector != null)
        {
            this.afMotionDetector.Clean();
            this.afMotionDetector = null;
        }

        if (this.Motion_DetectionEx == null)
        {
            return;
        }

        if (this.afMotionDetector == null)
        {
            this.afMotionDetector = new AFMotionDetector();
            this.afMotionDetector.SetSettings(this.Motion_DetectionEx);

            this.afMotionDetector.OnMotionDetection -= this.AForge_MotionDetection;
            this.afMotionDetector.OnMotionDetection += this.AForge_MotionDetection;
            this.afMotionDetector.Init();
        }
    }

    /// <summary>
    /// Frames are dropped unless both a detector and its settings are present.
    /// </summary>
    private void OnAForgeData(IntPtr data, int width, int height, PixelFormat pixelFormat)
    {
        if (this.afMotionDetector == null)
        {
            return;
        }

        if (this.Motion_DetectionEx != null)
        {
            this.afMotionDetector.ProcessFrame(data, width, height, pixelFormat);
        }
    }

    /// <summary>
    /// Generating file name for separate capture.
    /// </summary>
    /// <returns>File name.</returns>
    private string GenerateSeparateCaptureFilename()
    {
        // The name is the output folder plus the current time formatted with the mask. The
        // date-formatted mask is placed next to the output file's folder.
        string result = System.IO.Path.GetDirectoryName(this.Output_Filename) + @"\" + VisioForge.Shared.TextUtils.ToStringWithMask(DateTime.Now, this.SeparateCapture_Filename_Mask);

        // Only ".%ext" is replaced, by the output file's extension including its dot: a mask
        // giving "clip.%ext" with output "D:\v\a.mp4" yields "D:\v\clip.mp4". A "%ext" with no dot
        // before it is left as it is.
        if (result.Contains("%ext"))
        {
            result = result.Replace(".%ext", System.IO.Path.GetExtension(this.Output_Filename));
        }

        // GetDirectoryName keeps the trailing backslash for a root folder, so "C:\a.mp4" gives
        // "C:\" and the join yields "C:\\clip". This collapses that doubled separator and every
        // other doubled backslash in the name after its first character, so the leading "\\" of a
        // network path ("\\server\share\a.mp4") stays.
        result = result.Substring(0, 1) + result.Substring(1).Replace(@"\\", @"\");

        return result;
    }
}
