/*
 * Inserts optional audio filters into the DirectShow graph held in dsGraph and prepares motion
 * detection and audio processing helpers. Up to four audio streams are tracked through
 * audioOutputPin0 to audioOutputPin3. The enhancer and sample-grabber routines each connect a new
 * filter to a stream's current output pin, release that pin and store the new filter's output pin
 * in its place, so each stream grows into a chain and anything attached later connects downstream
 * of it. Grabbed buffers reach AudioFrameCB1 to AudioFrameCB4, and ProcessAudio sets up an
 * AudioProcessor from the first buffer it receives.
 */
namespace VisioForge.Controls.VideoEdit
{
    using System;
    using System.Runtime.InteropServices;

    using VisioForge.MediaFramework.AForge;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.MediaFramework.DSP;
    using VisioForge.MediaFramework.Classes;
    using DirectShowLib;
    using VisioForge.Types;

    /// <summary>
    /// VideoEditCore class.
    /// </summary>
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        #region DSAudioEnhancer

        /// <summary>
        /// Initializing the audio enhancer filters.
        /// </summary>
        private void AddAudioEnhancer()
        {
            // The logger is optional, so every log call in this class is guarded by a null check;
            // with no logger, failures pass silently and the method still completes.
            if (this.coreLogger != null)
            {
                this.coreLogger.Debug("Adding audio enhancer...");
            }

            // Each of the four streams is handled on its own: a null pin only skips that stream,
            // so a gap at stream 1 does not prevent enhancers on streams 2 and 3.
            if (this.audioOutputPin0 != null)
            {
                // The enhancer field is assigned before any step can fail, so it may hold a filter
                // that was never configured or connected.
                this.audioEnhancer0 = new DSAudioEnhancer(this.coreLogger);
                // Init receives the graph, and the remaining steps run only when it returns true.
                if (this.audioEnhancer0.Init(this.dsGraph))
                {
                    // InitIntf must succeed before the property setters below are used; on
                    // failure, only an error is logged and the stream's pin is left as it was.
                    if (this.audioEnhancer0.InitIntf())
                    {
                        // Settings are read by stream index, so each enhancer array needs an entry
                        // at index 0 when stream 0 exists, and likewise up to index 3 for stream
                        // 3.
                        this.audioEnhancer0.Normalize = this.enhancerNormalize[0];
                        this.audioEnhancer0.AutoGain = this.enhancerAutoGain[0];
                        this.audioEnhancer0.InputGains = this.enhancerInputGains[0];
                        this.audioEnhancer0.OutputGains = this.enhancerOutputGains[0];
                        this.audioEnhancer0.Timeshift = this.enhancerTimeshift[0];

                        // A return value of zero is taken as success; any other value leaves
                        // audioOutputPin0 untouched, so later filters still attach to the original
                        // upstream pin and bypass the enhancer.
                        if (((DSSimpleBaseFilter)this.audioEnhancer0).ConnectIn(this.dsGraph, this.audioOutputPin0, false, false, (ICaptureGraphBuilder2)null) == 0)
                        {
                            // The field's reference to the upstream pin is released before GetOut
                            // overwrites it with the enhancer's output pin, so the upstream pin is
                            // no longer held once it has been connected.
                            Marshal.ReleaseComObject(this.audioOutputPin0);
                            ((DSSimpleBaseFilter)this.audioEnhancer0).GetOut(out this.audioOutputPin0);
                        }
                        else
                        {
                            if (this.coreLogger != null)
                            {
                                this.coreLogger.Error("Unable to connect audio enhancer filter.");
                            }
                        }
                    }
                    else
                    {
                        if (this.coreLogger != null)
                        {
                            this.coreLogger.Error("Unable to get audio enhancer filter interface.");
                        }
                    }
                }
                else
                {
                    if (this.coreLogger != null)
                    {
                        this.coreLogger.Error("Unable to create audio enhancer filter.");
                    }
                }
            }

            // Stream 1 repeats the stream 0 steps, using index 1 of every settings array and
            // audioEnhancer1.
            if (this.audioOutputPin1 != null)
            {
                this.audioEnhancer1 = new DSAudioEnhancer(this.coreLogger);
                if (this.audioEnhancer1.Init(this.dsGraph))
                {
                    if (this.audioEnhancer1.InitIntf())
                    {
                        this.audioEnhancer1.Normalize = this.enhancerNormalize[1];
                        this.audioEnhancer1.AutoGain = this.enhancerAutoGain[1];
                        this.audioEnhancer1.InputGains = this.enhancerInputGains[1];
                        this.audioEnhancer1.OutputGains = this.enhancerOutputGains[1];
                        this.audioEnhancer1.Timeshift = this.enhancerTimeshift[1];

                        if (((DSSimpleBaseFilter)this.audioEnhancer1).ConnectIn(this.dsGraph, this.audioOutputPin1, false, false, (ICaptureGraphBuilder2)null) == 0)
                        {
                            Marshal.ReleaseComObject(this.audioOutputPin1);
                            ((DSSimpleBaseFilter)this.audioEnhancer1).GetOut(out this.audioOutputPin1);
                        }
                        else
                        {
                            if (this.coreLogger != null)
                            {
                                this.coreLogger.Error("Unable to connect audio enhancer filter.");
                            }
                        }
                    }
                    else
                    {
                        if (this.coreLogger != null)
                        {
                            this.coreLogger.Error("Unable to get audio enhancer filter interface.");
                        }
                    }
                }
                else
                {
                    if (this.coreLogger != null)
                    {
                        this.coreLogger.Error("Unable to create audio enhancer filter.");
                    }
                }
            }

            // Stream 2 repeats the same steps with index 2 and audioEnhancer2.
            if (this.audioOutputPin2 != null)
            {
                this.audioEnhancer2 = new DSAudioEnhancer(this.coreLogger);
                if (this.audioEnhancer2.Init(this.dsGraph))
                {
                    if (this.audioEnhancer2.InitIntf())
                    {
                        this.audioEnhancer2.Normalize = this.enhancerNormalize[2];
                        this.audioEnhancer2.AutoGain = this.enhancerAutoGain[2];
                        this.audioEnhancer2.InputGains = this.enhancerInputGains[2];
                        this.audioEnhancer2.OutputGains = this.enhancerOutputGains[2];
                        this.audioEnhancer2.Timeshift = this.enhancerTimeshift[2];

                        if (((DSSimpleBaseFilter)this.audioEnhancer2).ConnectIn(this.dsGraph, this.audioOutputPin2, false, false, (ICaptureGraphBuilder2)null) == 0)
                        {
                            Marshal.ReleaseComObject(this.audioOutputPin2);
                            ((DSSimpleBaseFilter)this.audioEnhancer2).GetOut(out this.audioOutputPin2);
                        }
                        else
                        {
                            if (this.coreLogger != null)
                            {
                                this.coreLogger.Error("Unable to connect audio enhancer filter.");
                            }
                        }
                    }
                    else
                    {
                        if (this.coreLogger != null)
                        {
                            this.coreLogger.Error("Unable to get audio enhancer filter interface.");
                        }
                    }
                }
                else
                {
                    if (this.coreLogger != null)
                    {
                        this.coreLogger.Error("Unable to create audio enhancer filter.");
                    }
                }
            }

            // Stream 3 repeats the same steps with index 3 and audioEnhancer3, which is the last
            // stream this method handles.
            if (this.audioOutputPin3 != null)
            {
                this.audioEnhancer3 = new DSAudioEnhancer(this.coreLogger);
                if (this.audioEnhancer3.Init(this.dsGraph))
                {
                    if (this.audioEnhancer3.InitIntf())
                    {
                        this.audioEnhancer3.Normalize = this.enhancerNormalize[3];
                        this.audioEnhancer3.AutoGain = this.enhancerAutoGain[3];
                        this.audioEnhancer3.InputGains = this.enhancerInputGains[3];
                        this.audioEnhancer3.OutputGains = this.enhancerOutputGains[3];
                        this.audioEnhancer3.Timeshift = this.enhancerTimeshift[3];

                        if (((DSSimpleBaseFilter)this.audioEnhancer3).ConnectIn(this.dsGraph, this.audioOutputPin3, false, false, (ICaptureGraphBuilder2)null) == 0)
                        {
                            Marshal.ReleaseComObject(this.audioOutputPin3);
                            ((DSSimpleBaseFilter)this.audioEnhancer3).GetOut(out this.audioOutputPin3);
                        }
                        else
                        {
                            if (this.coreLogger != null)
                            {
                                this.coreLogger.Error("Unable to connect audio enhancer filter.");
                            }
                        }
                    }
                    else
                    {
                        if (this.coreLogger != null)
                        {
                            this.coreLogger.Error("Unable to get audio enhancer filter interface.");
                        }
                    }
                }
                else
                {
                    if (this.coreLogger != null)
                    {
                        this.coreLogger.Error("Unable to create audio enhancer filter.");
                    }
                }
            }

            // The completion message is logged even when some or all enhancers failed, because
            // each failure is only logged, never thrown.
            if (this.coreLogger != null)
            {
                this.coreLogger.Debug("Adding audio enhancer... Done.");
            }
        }
        #endregion

        /// <summary>
        /// Initializing the motion detection filter (AForge).
        /// </summary>
        private void AddAForgeMotionDetector()
        {
            // Any existing detector is cleaned and dropped first, so calling this again always
            // rebuilds the detector from current settings instead of reusing stale ones.
            if (this.aforgeDetector != null)
            {
                this.aforgeDetector.Clean();
                this.aforgeDetector = null;
            }

            // When Motion_DetectionEx is null, aforgeDetector stays null after this method, which
            // disables motion detection.
            if (this.Motion_DetectionEx != null)
            {
                if (this.aforgeDetector == null)
                {
                    // Every detector setting is copied once from Motion_DetectionEx at creation,
                    // so later changes to Motion_DetectionEx take effect only after this method
                    // runs again.
                    this.aforgeDetector = new AFMotionDetector
                    {
                        DetectorType = Motion_DetectionEx.DetectorType,
                        DifferenceThreshold = Motion_DetectionEx.DifferenceThreshold,
                        GridHeight = Motion_DetectionEx.GridHeight,
                        GridWidth = Motion_DetectionEx.GridWidth,
                        HighlightColor = Motion_DetectionEx.HighlightColor,
                        HighlightMotionGrid = Motion_DetectionEx.HighlightMotionGrid,
                        HighlightMotionRegions = Motion_DetectionEx.HighlightMotionRegions,
                        KeepObjectsEdges = Motion_DetectionEx.KeepObjectsEdges,
                        MinObjectsHeight = Motion_DetectionEx.MinObjectsHeight,
                        MinObjectsWidth = Motion_DetectionEx.MinObjectsWidth,
                        MotionAmountToHighlight = Motion_DetectionEx.MotionAmountToHighlight,
                        ProcessorType = Motion_DetectionEx.ProcessorType,
                        SuppressNoise = Motion_DetectionEx.SuppressNoise
                    };

                    // Removing the handler before adding it ensures that
                    // AForgeDetector_OnMotionDetection is attached only once.
                    this.aforgeDetector.OnMotionDetection -= this.AForgeDetector_OnMotionDetection;
                    this.aforgeDetector.OnMotionDetection += this.AForgeDetector_OnMotionDetection;
                    // Init runs after the handler is attached, so no detection events can be
                    // raised before a subscriber exists.
                    this.aforgeDetector.Init();
                }
            }
        }

        /// <summary>
        /// Adding audio sample grabber.
        /// </summary>
        private void AddAudioSampleGrabbers()
        {
            // Unlike the enhancer routine, this method stops at the first missing pin: if
            // audioOutputPin1 is null, no grabbers are created for streams 2 and 3 even when their
            // pins exist.
            if (this.audioOutputPin0 == null)
            {
                return;
            }

            // The grabber is set up completely before it is connected: graph, media kind,
            // buffering mode, callback and call mode are all set first.
            this.audioSampleGrabber0 = new DSSampleGrabber(this.coreLogger);
            this.audioSampleGrabber0.Init(this.dsGraph);
            this.audioSampleGrabber0.GrabberMediaType = VFSampleGrabberMediaType.Audio;
            // OneShot is false, so the grabber keeps passing every buffer through instead of
            // stopping after the first one.
            this.audioSampleGrabber0.OneShot = false;
            SetGrabberBufferSamples(this.audioSampleGrabber0, true);
            this.audioSampleGrabber0.SetMediaType(null);
            // The unsubscribe-then-subscribe pair keeps AudioFrameCB1 attached once, even if this
            // grabber object already had the handler.
            this.audioSampleGrabber0.OnBufferCB -= this.AudioFrameCB1;
            this.audioSampleGrabber0.OnBufferCB += this.AudioFrameCB1;
            this.audioSampleGrabber0.MethodToCall = 1;
            // MediaTypeFilled is reset here and is expected to be set again by the FillMediaType
            // call after connection.
            this.audioSampleGrabber0.MediaTypeFilled = false;

            // A zero return is treated as a successful connection, after which the stream's pin
            // becomes the grabber's output.
            if (((DSSimpleBaseFilter)this.audioSampleGrabber0).ConnectIn(this.dsGraph, this.audioOutputPin0, false, false, (ICaptureGraphBuilder2)null) == 0)
            {
                // The pin is released and nulled before GetOut, so the field never refers to the
                // released upstream pin, even briefly.
                if (this.audioOutputPin0 != null)
                {
                    Marshal.ReleaseComObject(this.audioOutputPin0);
                    this.audioOutputPin0 = null;
                }

                ((DSSimpleBaseFilter)this.audioSampleGrabber0).GetOut(out this.audioOutputPin0);
            }
            else
            {
                // On a failed connection, an error is logged and audioOutputPin0 still refers to
                // the upstream pin.
                if (this.coreLogger != null)
                {
                    this.coreLogger.Error((string)LXJjCvcoX4FsKTPhmi9());
                }
            }

            // ApplyParameters and FillMediaType run whether or not the connection succeeded, so
            // the grabber is configured even if it is not in the audio path.
            this.audioSampleGrabber0.ApplyParameters();
            this.audioSampleGrabber0.FillMediaType();

            // Stream 1 is reached only when stream 0 had a pin; the same guard pattern continues
            // for streams 2 and 3.
            if (this.audioOutputPin1 == null)
            {
                return;
            }

            // Stream 1's grabber mirrors stream 0's setup, but routes buffers to AudioFrameCB2.
            this.audioSampleGrabber1 = new DSSampleGrabber(this.coreLogger);
            this.audioSampleGrabber1.Init(this.dsGraph);
            this.audioSampleGrabber1.GrabberMediaType = VFSampleGrabberMediaType.Audio;
            this.audioSampleGrabber1.OneShot = false;
            SetGrabberBufferSamples(this.audioSampleGrabber1, true);
            this.audioSampleGrabber1.SetMediaType(null);
            this.audioSampleGrabber1.OnBufferCB -= this.AudioFrameCB2;
            this.audioSampleGrabber1.OnBufferCB += this.AudioFrameCB2;
            this.audioSampleGrabber1.MethodToCall = 1;
            this.audioSampleGrabber1.MediaTypeFilled = false;

            if (((DSSimpleBaseFilter)this.audioSampleGrabber1).ConnectIn(this.dsGraph, this.audioOutputPin1, false, false, (ICaptureGraphBuilder2)null) == 0)
            {
                if (this.audioOutputPin1 != null)
                {
                    Marshal.ReleaseComObject(this.audioOutputPin1);
                    this.audioOutputPin1 = null;
                }

                ((DSSimpleBaseFilter)this.audioSampleGrabber1).GetOut(out this.audioOutputPin1);
            }
            else
            {
                if (this.coreLogger != null)
                {
                    this.coreLogger.Error(Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.Unable_to_connect_audio_sample_grabber);
                }
            }

            this.audioSampleGrabber1.ApplyParameters();
            this.audioSampleGrabber1.FillMediaType();

            // Stream 2 is handled only when streams 0 and 1 were both present; its buffers go to
            // AudioFrameCB3.
            if (this.audioOutputPin2 == null)
            {
                return;
            }

            this.audioSampleGrabber2 = new DSSampleGrabber(this.coreLogger);
            this.audioSampleGrabber2.Init(this.dsGraph);
            this.audioSampleGrabber2.GrabberMediaType = VFSampleGrabberMediaType.Audio;
            this.audioSampleGrabber2.OneShot = false;
            SetGrabberBufferSamples(this.audioSampleGrabber2, true);
            this.audioSampleGrabber2.SetMediaType(null);
            this.audioSampleGrabber2.OnBufferCB -= this.AudioFrameCB3;
            this.audioSampleGrabber2.OnBufferCB += this.AudioFrameCB3;
            this.audioSampleGrabber2.MethodToCall = 1;
            this.audioSampleGrabber2.MediaTypeFilled = false;

            if (((DSSimpleBaseFilter)this.audioSampleGrabber2).ConnectIn(this.dsGraph, this.audioOutputPin2, false, false, (ICaptureGraphBuilder2)null) == 0)
            {
                if (this.audioOutputPin2 != null)
                {
                    Marshal.ReleaseComObject(this.audioOutputPin2);
                    this.audioOutputPin2 = null;
                }

                ((DSSimpleBaseFilter)this.audioSampleGrabber2).GetOut(out this.audioOutputPin2);
            }
            else
            {
                if (this.coreLogger != null)
                {
                    this.coreLogger.Error((string)LXJjCvcoX4FsKTPhmi9());
                }
            }

            this.audioSampleGrabber2.ApplyParameters();
            this.audioSampleGrabber2.FillMediaType();

            // Stream 3 is handled only when all earlier pins were present; its buffers go to
            // AudioFrameCB4.
            if (this.audioOutputPin3 == null)
            {
                return;
            }

            this.audioSampleGrabber3 = new DSSampleGrabber(this.coreLogger);
            this.audioSampleGrabber3.Init(this.dsGraph);
            this.audioSampleGrabber3.GrabberMediaType = VFSampleGrabberMediaType.Audio;
            this.audioSampleGrabber3.OneShot = false;
            SetGrabberBufferSamples(this.audioSampleGrabber3, true);
            this.audioSampleGrabber3.SetMediaType(null);
            this.audioSampleGrabber3.OnBufferCB -= this.AudioFrameCB4;
            this.audioSampleGrabber3.OnBufferCB += this.AudioFrameCB4;
            this.audioSampleGrabber3.MethodToCall = 1;
            this.audioSampleGrabber3.MediaTypeFilled = false;

            if (((DSSimpleBaseFilter)this.audioSampleGrabber3).ConnectIn(this.dsGraph, this.audioOutputPin3, false, false, (ICaptureGraphBuilder2)null) == 0)
            {
                if (this.audioOutputPin3 != null)
                {
                    Marshal.ReleaseComObject(this.audioOutputPin3);
                    this.audioOutputPin3 = null;
                }

                ((DSSimpleBaseFilter)this.audioSampleGrabber3).GetOut(out this.audioOutputPin3);
            }
            else
            {
                if (this.coreLogger != null)
                {
                    this.coreLogger.Error(Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.Unable_to_connect_audio_sample_grabber);
                }
            }

            // After this call, every grabber that was created has had ApplyParameters and
            // FillMediaType run on it, whether or not it was connected.
            this.audioSampleGrabber3.ApplyParameters();
            this.audioSampleGrabber3.FillMediaType();
        }

        /// <summary>
        /// Processes audio with the audio processor.
        /// </summary>
        /// <param name="processor">The audio processor</param>
        /// <param name="e">The BufferCB event arguments</param>
        private void ProcessAudio(ref AudioProcessor processor, SampleGrabberBufferCBEventArgs e)
        {
            // Initialisation is lazy: the first buffer seen provides the format, and later buffers
            // skip this step while Initiated is true.
            if (!processor.Initiated)
            {
                // The channel count is narrowed to a byte; any count above 255 would wrap, for
                // example 256 channels would become 0.
                processor.InitEffects(GetGrabberAudioFormat(e), e.SampleRate, (byte)GetGrabberChannels(e));
            }

            // Each buffer is passed as a pointer and length with its sample time, so
            // ProcessAudioBuffer works on the grabbed data directly and does not receive a managed
            // copy.
            ProcessAudioBuffer(processor, GetGrabberBufferPtr(e), e.BufferLen, e.SampleTime);
        }
    }
}
