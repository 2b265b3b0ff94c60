/*
 * Builds parts of a DirectShow capture graph: a resize/rotate stage and an effects filter, audio,
 * video and still sample grabbers, a null renderer for the still branch, VU meters fed from the
 * audio grabber's format, and a BDA source graph. The fields _ipin and _audioPin hold the current
 * tail output pin of the video and audio chains. Each insert step connects its filter's input to
 * that pin, releases the old reference and stores the filter's output pin, so later steps attach
 * after it. The VU meter methods read audioSampleGrabber's format, so AddAudioSampleGrabber must
 * run before them.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using DirectShowLib;
using VisioForge.Types;
using VisioForge.MediaFramework.Classes;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.BDA;
using VisioForge.Shared.MFP;
using VisioForge.Shared.NAudio.VisioForge;

namespace VisioForge.Controls.VideoCapture
{
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        /// <summary>
        /// Inserts a bilinear DSResize after the video tail to apply Video_Rotation. For example, a
        /// 640x480 input rotated by 90 stores videoRotateWidth 480 and videoRotateHeight 640. It
        /// then adds the effects decoder filter, but only for the internal VideoRenderer.
        /// </summary>
        private void AddVideoRotate()
        {
            LogGraphStep("AddVideoRotate", "Main");

            sdxresize = new DSResize();
            sdxresize.ResizeMode = VFResizeFilterMode.Bilinear;

            if (sdxresize.Init(graphBuilder))
            {
                // The old tail pin is needed as the upstream side of this connection, so it is
                // released only after ConnectIn.
                sdxresize.ConnectIn(graphBuilder, _ipin, false, false, (ICaptureGraphBuilder2)null);
                if (_ipin != null)
                {
                    Marshal.ReleaseComObject(_ipin);
                    _ipin = null;
                }

                // From here on the resizer output is the video tail. If Init fails, _ipin is
                // unchanged and the resizer is bypassed.
                sdxresize.GetOut(out _ipin);

                if (sdxresize.InitIntf())
                {
                    sdxresize.RotateMode = Video_Rotation;
                    sdxresize.Update();

                    // Only the 90 and 270 modes swap the dimensions. Other modes leave
                    // videoRotateWidth and videoRotateHeight as they already were.
                    if (Video_Rotation == VFRotateMode.Angle270 || Video_Rotation == VFRotateMode.Angle90)
                    {
                        int video_in_height = VideoInHeight;
                        videoRotateWidth = video_in_height;
                        videoRotateHeight = VideoInWidth;
                    }
                }
            }

            // Other renderers skip the effects decoder, and the resizer output stays the tail.
            if (Video_Renderer != VFVideoRendererInternal.VideoRenderer)
            {
                return;
            }

            try
            {
                // Any earlier decoder is cleared and disposed first, and a failure there is
                // ignored so the graph build goes on.
                if (dsVideoEffectsDecoder != null)
                {
                    dsVideoEffectsDecoder.Clear();
                    dsVideoEffectsDecoder.Dispose();
                    dsVideoEffectsDecoder = null;
                }
            }
            catch
            {
            }

            dsVideoEffectsDecoder = new DSBaseFilter();
            dsVideoEffectsDecoder.Name = "Video Effects Dec";

            // If the filter cannot be created from this CLSID, the method returns with the tail
            // still at the resizer output, or at the earlier pin.
            if (!dsVideoEffectsDecoder.InitCLSID(graphBuilder, new Guid("1D0523AB-7E41-40e8-9A78-839E93BA9444")))
            {
                return;
            }

            dsVideoEffectsDecoder.ConnectIn(graphBuilder, _ipin, false, false, (ICaptureGraphBuilder2)null);
            if (_ipin != null)
            {
                Marshal.ReleaseComObject(_ipin);
                _ipin = null;
            }

            dsVideoEffectsDecoder.GetOut(out _ipin);
        }

        /// <summary>
        /// Taps the audio chain with a continuous, buffering sample grabber whose buffer callback
        /// is OnSample_BufferCB.
        /// </summary>
        private void AddAudioSampleGrabber()
        {
            LogGraphStep("AddAudioSampleGrabber", "Main");

            // Non-PCM audio gets no grabber and returns early, which leaves audioSampleGrabber
            // unset for the VU meter methods.
            if (!PinHasType(_audioPin, DirectShowLib.MediaType.Audio, DirectShowLib.MediaSubType.PCM, false))
            {
                return;
            }

            audioSampleGrabber = new DSSampleGrabber();
            audioSampleGrabber.Init(graphBuilder);

            if (!audioSampleGrabber.InitIntf())
            {
                return;
            }

            audioSampleGrabber.GrabberMediaType = VFSampleGrabberMediaType.Audio;
            audioSampleGrabber.OneShot = false;
            audioSampleGrabber.BufferSamples = true;
            audioSampleGrabber.SetMediaType();

            // Removing the handler before adding it keeps a single subscription.
            audioSampleGrabber.OnBufferCB -= OnSample_BufferCB;
            audioSampleGrabber.OnBufferCB += OnSample_BufferCB;
            audioSampleGrabber.MethodToCall = 1;
            audioSampleGrabber.MediaTypeFilled = false;

            // ConnectIn returns 0 on success. On failure the error is logged and _audioPin keeps
            // pointing at the upstream pin, so later audio steps connect straight to it.
            if (audioSampleGrabber.ConnectIn(graphBuilder, _audioPin, false, false, (ICaptureGraphBuilder2)null) != 0)
            {
                _logger.Error(ErrorMessages.AudioSampleGrabberConnect());
            }
            else
            {
                if (_audioPin != null)
                {
                    Marshal.ReleaseComObject(_audioPin);
                    _audioPin = null;
                }

                audioSampleGrabber.GetOut(out _audioPin);
            }

            // These run whether or not the connection succeeded.
            audioSampleGrabber.ApplyParameters();
            audioSampleGrabber.FillMediaType();
        }

        /// <summary>
        /// Taps the video tail with a grabber sized to VideoInWidth by VideoInHeight, calling
        /// OnSampleProcessing for each buffer. When the grabber's interface cannot be initialised,
        /// no grabber is connected, but chroma key and motion detection are still added.
        /// </summary>
        private void AddVideoSampleGrabber()
        {
            LogGraphStep("AddVideoSampleGrabber.Video", "Main");

            sampleGrabber = new DSSampleGrabber();
            sampleGrabber.Init(graphBuilder);

            if (Video_Sample_Grabber_UseForVideoEffects)
            {
                // The effects processor is created before, and independently of, the grabber's
                // interface initialisation.
                videoEffectsProcessor = new MFPVideoEffectsProcessor();
            }

            if (sampleGrabber.InitIntf())
            {
                sampleGrabber.GrabberMediaType = VFSampleGrabberMediaType.Video;
                sampleGrabber.Width = VideoInWidth;
                sampleGrabber.Height = VideoInHeight;
                sampleGrabber.OneShot = false;
                sampleGrabber.BufferSamples = true;
                sampleGrabber.SetMediaType();

                sampleGrabber.OnBufferCB -= OnSampleProcessing;
                sampleGrabber.OnBufferCB += OnSampleProcessing;
                sampleGrabber.MethodToCall = 1;
                sampleGrabber.MediaTypeFilled = false;

                // A non-zero result leaves _ipin at the previous tail, so the rest of the chain
                // skips the grabber.
                if (sampleGrabber.ConnectIn(graphBuilder, _ipin, false, false, (ICaptureGraphBuilder2)null) != 0)
                {
                    _logger.Error("Unable to connect video sample grabber");
                }
                else
                {
                    if (_ipin != null)
                    {
                        Marshal.ReleaseComObject(_ipin);
                        _ipin = null;
                    }

                    sampleGrabber.GetOut(out _ipin);
                }

                sampleGrabber.ApplyParameters();
                sampleGrabber.FillMediaType();
            }

            if (ChromaKey_Enabled)
            {
                main_Video_AddChromaKey();
            }

            if (MotionDetection_Enabled)
            {
                main_Video_AddMotionDetection();
            }
        }

        /// <summary>
        /// Builds a separate branch from the capture filter's still pin: a one-shot, non-buffering
        /// grabber that calls source_OnPreviewSampleProvider, ending in a null renderer. The branch
        /// never touches _ipin, so the main video chain is unaffected.
        /// </summary>
        private void AddStillSampleGrabber()
        {
            IPin pin = null;

            LogGraphStep("AddVideoSampleGrabber.Still", "Main");

            if (videoInputDevice == null)
            {
                return;
            }

            // Both the device wrapper and its underlying filter must exist before a still pin can
            // be searched for.
            if (videoInputDevice.dsVideoIn == null || videoInputDevice.dsVideoIn.Filter == null)
            {
                return;
            }

            stillSampleGrabber = new DSSampleGrabber();
            stillSampleGrabber.Init(graphBuilder);

            if (!stillSampleGrabber.InitIntf())
            {
                return;
            }

            stillSampleGrabber.GrabberMediaType = VFSampleGrabberMediaType.Video;
            stillSampleGrabber.Width = 0;
            stillSampleGrabber.Height = 0;
            stillSampleGrabber.OneShot = true;
            stillSampleGrabber.BufferSamples = false;
            stillSampleGrabber.SetMediaType();

            stillSampleGrabber.OnBufferCB -= source_OnPreviewSampleProvider;
            stillSampleGrabber.OnBufferCB += source_OnPreviewSampleProvider;
            stillSampleGrabber.MethodToCall = 1;
            stillSampleGrabber.MediaTypeFilled = false;

            // Index 0 selects the first pin in the Still category. The result is null when the
            // device has none.
            stillPin = DsFindPin.ByCategory(videoInputDevice.dsVideoIn.Filter, PinCategory.Still, 0);
            if (stillPin == null)
            {
                _logger.Error("Unable to find still pin.");
                return;
            }

            // The as-cast leaves videoControl null when the filter does not implement
            // IAMVideoControl.
            videoControl = videoInputDevice.dsVideoIn.Filter as IAMVideoControl;

            if (stillSampleGrabber.ConnectIn(graphBuilder, stillPin, false, false, (ICaptureGraphBuilder2)null) != 0)
            {
                _logger.Error("Unable to connect video sample grabber (still).");
                return;
            }

            // The grabber output goes into the null renderer below, so still frames end inside the
            // graph and are not displayed.
            stillSampleGrabber.GetOut(out pin);
            stillSampleGrabber.ApplyParameters();
            stillSampleGrabber.FillMediaType();

            stillNullRenderer = new DSNullRenderer();
            stillNullRenderer.Init(graphBuilder);

            if (stillNullRenderer.ConnectIn(graphBuilder, pin, false, false, (ICaptureGraphBuilder2)null) != 0)
            {
                _logger.Error("Unable to connect video sample grabber (still).");
                return;
            }

            if (pin != null)
            {
                Marshal.ReleaseComObject(pin);
            }
        }

        /// <summary>
        /// Configures the DSVUMeter with the five format fields of the audio grabber and starts it.
        /// An existing meter instance is reused.
        /// </summary>
        private void AddAudioVUMeter()
        {
            LogGraphStep("AddAudioVUMeter", "Main");

            // Any exception, including a missing audioSampleGrabber, is swallowed, and the meter
            // is then simply not started.
            try
            {
                if (vuMeter == null)
                {
                    vuMeter = new DSVUMeter();
                }

                vuMeter.SampleRate = audioSampleGrabber.SampleRate;
                vuMeter.Channels = audioSampleGrabber.Channels;
                vuMeter.BytesPerSecond = audioSampleGrabber.BytesPerSecond;
                vuMeter.BitsPerSample = audioSampleGrabber.BitsPerSample;
                vuMeter.BlockAlign = audioSampleGrabber.BlockAlign;

                vuMeter.OnAudioVUMeter -= vuMeter_OnAudioVUMeter;
                vuMeter.OnAudioVUMeter += vuMeter_OnAudioVUMeter;

                vuMeter.Start();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Like AddAudioVUMeter, but for the NAVUMeter. It copies rate, channels and bit depth,
        /// applies naVUMeterSettings, wires the volume, FFT and maximum events once each, and calls
        /// Init. Errors are swallowed in the same way.
        /// </summary>
        private void AddNAVUMeter()
        {
            LogGraphStep("AddNAVUMeter", "Main");

            try
            {
                if (naVUMeter == null)
                {
                    naVUMeter = new NAVUMeter();
                }

                naVUMeter.SampleRate = audioSampleGrabber.SampleRate;
                naVUMeter.Channels = audioSampleGrabber.Channels;
                naVUMeter.BitsPerSample = audioSampleGrabber.BitsPerSample;
                naVUMeter.Settings = naVUMeterSettings;

                naVUMeter.OnAudioVolume -= naVUMeter_OnAudioVolume;
                naVUMeter.OnAudioVolume += naVUMeter_OnAudioVolume;
                naVUMeter.OnFFTCalculated -= naVUMeter_OnFFTCalculated;
                naVUMeter.OnFFTCalculated += naVUMeter_OnFFTCalculated;
                naVUMeter.OnMaximumCalculated -= naVUMeter_OnMaximumCalculated;
                naVUMeter.OnMaximumCalculated += naVUMeter_OnMaximumCalculated;

                naVUMeter.Init();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces filterGraph, cur_graphBuilder and mc with a new graph, builds the BDA source
        /// inside it and runs the graph.
        /// </summary>
        private void BDA_InitSource()
        {
            LogGraphStep("BDA", "Sources");

            filterGraph = (IFilterGraph2)new FilterGraph();

            this.cur_graphBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
            this.cur_graphBuilder.SetFiltergraph((IGraphBuilder)this.filterGraph);

            mc = (filterGraph as IMediaControl);

            dsBDASource = new DSBDASource();
            dsBDASource.Name = BDA_Source_Name;
            dsBDASource.DebugDir = Debug_Dir;
            dsBDASource.DebugMode = Debug_Mode;
            // The source renders a preview only in BDAPreview mode, and it streams MPEG directly
            // when the output format is MPEG-TS.
            dsBDASource.RenderPreview = Mode == VFVideoCaptureMode.BDAPreview;
            dsBDASource.DirectStreamMPEG = Output_Format == VFVideoCaptureOutputFormat.MPEGTS;
            dsBDASource.Filename = Output_Filename;
            dsBDASource.MPEGAudioDecoder = MPEG_Audio_Decoder;
            dsBDASource.MPEGVideoDecoder = MPEG_Video_Decoder;
            dsBDASource.TuningParameters = bdaConfiguration;
            dsBDASource.SourceType = this.BDA_SourceType;
            // Audio is enabled whenever it is either played or recorded.
            dsBDASource.PlayAudio = Audio_PlayAudio || Audio_RecordAudio;
            dsBDASource.Receiver_Name = BDA_Receiver_Name;

            dsBDASource.OnChannelFound += dsBDASource_Tuner_OnChannelFound;

            dsBDASource.InitBDA(filterGraph, graphBuilder);

            if (Debug_Mode)
            {
                _logger.Debug(GetBDADebugInfo());
            }

            // The BDA source's output pins become the video and audio tails, so later Add* steps
            // attach after them.
            _ipin = dsBDASource.dsVideoOutputPin;
            _audioPin = dsBDASource.dsAudioOutputPin;

            BDA_SetParameters(bdaConfiguration);
            // The graph is started only after the tuning parameters have been applied.
            mc.Run();
        }
    }
}
