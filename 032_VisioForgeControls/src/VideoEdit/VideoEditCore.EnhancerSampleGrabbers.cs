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
            // Each of the four blocks below is independent. A null pin skips only its own stream,
            // and a failure on one stream does not stop the others.
            if (this.coreLogger != null)
            {
                this.coreLogger.Debug("Adding audio enhancer...");
            }

            // Stream 1. Its settings are read from index 0 of each per-stream array. Streams 2 to
            // 4 use indexes 1 to 3, so those arrays need at least four entries.
            if (this.ldy3aGbYD3 != null)
            {
                this.JAh3VUrtNJ = new DSAudioEnhancer(this.coreLogger);
                if (this.JAh3VUrtNJ.Init(this.dsGraph))
                {
                    if (this.JAh3VUrtNJ.InitIntf())
                    {
                        // Settings are applied after InitIntf succeeds and before the filter joins
                        // the graph.
                        this.JAh3VUrtNJ.Normalize = this.bURKFP3JRV[0];
                        this.JAh3VUrtNJ.AutoGain = this.DcLKt5S098[0];
                        this.JAh3VUrtNJ.InputGains = this.fGHK5GQLwu[0];
                        this.JAh3VUrtNJ.OutputGains = this.TPUKbr3DEE[0];
                        this.JAh3VUrtNJ.Timeshift = this.GAAK8O5eCB[0];

                        // A return value of 0 means the enhancer is now downstream of the current
                        // stream pin.
                        if (((DSSimpleBaseFilter)this.JAh3VUrtNJ).ConnectIn(this.dsGraph, this.ldy3aGbYD3, false, false, (ICaptureGraphBuilder2)null) == 0)
                        {
                            // The field is about to be overwritten with the enhancer's output pin.
                            // Releasing the old pin first avoids holding a stale reference. Later
                            // stages, such as the sample grabbers, then attach after the enhancer.
                            Marshal.ReleaseComObject(this.ldy3aGbYD3);
                            ((DSSimpleBaseFilter)this.JAh3VUrtNJ).GetOut(out this.ldy3aGbYD3);
                        }
                        else
                        {
                            // On failure the stream pin is left untouched, so later stages connect
                            // directly to the original upstream pin.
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

            // Stream 2 uses array index 1 and follows the same steps as stream 1.
            if (this.WFB3M9DWCC != null)
            {
                this.HL13Z0rMRI = new DSAudioEnhancer(this.coreLogger);
                if (this.HL13Z0rMRI.Init(this.dsGraph))
                {
                    if (this.HL13Z0rMRI.InitIntf())
                    {
                        this.HL13Z0rMRI.Normalize = this.bURKFP3JRV[1];
                        this.HL13Z0rMRI.AutoGain = this.DcLKt5S098[1];
                        this.HL13Z0rMRI.InputGains = this.fGHK5GQLwu[1];
                        this.HL13Z0rMRI.OutputGains = this.TPUKbr3DEE[1];
                        this.HL13Z0rMRI.Timeshift = this.GAAK8O5eCB[1];

                        if (((DSSimpleBaseFilter)this.HL13Z0rMRI).ConnectIn(this.dsGraph, this.WFB3M9DWCC, false, false, (ICaptureGraphBuilder2)null) == 0)
                        {
                            Marshal.ReleaseComObject(this.WFB3M9DWCC);
                            ((DSSimpleBaseFilter)this.HL13Z0rMRI).GetOut(out this.WFB3M9DWCC);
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

            // Stream 3 uses array index 2.
            if (this.gTV3H7k2Ss != null)
            {
                this.yD23yV9OfN = new DSAudioEnhancer(this.coreLogger);
                if (this.yD23yV9OfN.Init(this.dsGraph))
                {
                    if (this.yD23yV9OfN.InitIntf())
                    {
                        this.yD23yV9OfN.Normalize = this.bURKFP3JRV[2];
                        this.yD23yV9OfN.AutoGain = this.DcLKt5S098[2];
                        this.yD23yV9OfN.InputGains = this.fGHK5GQLwu[2];
                        this.yD23yV9OfN.OutputGains = this.TPUKbr3DEE[2];
                        this.yD23yV9OfN.Timeshift = this.GAAK8O5eCB[2];

                        if (((DSSimpleBaseFilter)this.yD23yV9OfN).ConnectIn(this.dsGraph, this.gTV3H7k2Ss, false, false, (ICaptureGraphBuilder2)null) == 0)
                        {
                            Marshal.ReleaseComObject(this.gTV3H7k2Ss);
                            ((DSSimpleBaseFilter)this.yD23yV9OfN).GetOut(out this.gTV3H7k2Ss);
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

            // Stream 4 uses array index 3.
            if (this.WnA39mU4hf != null)
            {
                this.jEQ3xuhZ5H = new DSAudioEnhancer(this.coreLogger);
                if (this.jEQ3xuhZ5H.Init(this.dsGraph))
                {
                    if (this.jEQ3xuhZ5H.InitIntf())
                    {
                        this.jEQ3xuhZ5H.Normalize = this.bURKFP3JRV[3];
                        this.jEQ3xuhZ5H.AutoGain = this.DcLKt5S098[3];
                        this.jEQ3xuhZ5H.InputGains = this.fGHK5GQLwu[3];
                        this.jEQ3xuhZ5H.OutputGains = this.TPUKbr3DEE[3];
                        this.jEQ3xuhZ5H.Timeshift = this.GAAK8O5eCB[3];

                        if (((DSSimpleBaseFilter)this.jEQ3xuhZ5H).ConnectIn(this.dsGraph, this.WnA39mU4hf, false, false, (ICaptureGraphBuilder2)null) == 0)
                        {
                            Marshal.ReleaseComObject(this.WnA39mU4hf);
                            ((DSSimpleBaseFilter)this.jEQ3xuhZ5H).GetOut(out this.WnA39mU4hf);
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
            // Any previous detector is cleaned and dropped on every call. The graph therefore
            // never keeps two detectors, and a null Motion_DetectionEx leaves detection off.
            if (this.B1yPjErhu != null)
            {
                this.B1yPjErhu.Clean();
                this.B1yPjErhu = null;
            }

            if (this.Motion_DetectionEx != null)
            {
                if (this.B1yPjErhu == null)
                {
                    // Settings are read from Motion_DetectionEx at this moment, while the graph is
                    // being built.
                    this.B1yPjErhu = new AFMotionDetector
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

                    // Removing the handler before adding it ensures it is attached at most once.
                    this.B1yPjErhu.OnMotionDetection -= this.S9DcMJAcD;
                    this.B1yPjErhu.OnMotionDetection += this.S9DcMJAcD;
                    this.B1yPjErhu.Init();
                }
            }
        }

        /// <summary>
        /// Adding audio sample grabber.
        /// </summary>
        private void AddAudioSampleGrabbers()
        {
            // Grabbers are added in stream order and stop at the first null pin. This differs from
            // the enhancer, which skips only the missing stream. A null first pin means no grabber
            // is added for any stream.
            if (this.ldy3aGbYD3 == null)
            {
                return;
            }

            this.sLCKIRiFoZ = new DSSampleGrabber(this.coreLogger);
            this.sLCKIRiFoZ.Init(this.dsGraph);
            this.sLCKIRiFoZ.GrabberMediaType = VFSampleGrabberMediaType.Audio;
            // OneShot is false so the grabber keeps delivering every buffer instead of stopping
            // after the first one.
            this.sLCKIRiFoZ.OneShot = false;
            CGSYQbckx5KqyjGDGV2(this.sLCKIRiFoZ, true);
            this.sLCKIRiFoZ.SetMediaType((string)null);
            // Each grabber raises a distinct callback, AudioFrameCB1 to AudioFrameCB4, so buffers
            // from each stream stay separate. Unsubscribing first keeps a single subscription.
            this.sLCKIRiFoZ.OnBufferCB -= this.AudioFrameCB1;
            this.sLCKIRiFoZ.OnBufferCB += this.AudioFrameCB1;
            this.sLCKIRiFoZ.MethodToCall = 1;
            // MediaTypeFilled is cleared before connecting. FillMediaType runs only after the
            // connection attempt, once a format can have been negotiated.
            this.sLCKIRiFoZ.MediaTypeFilled = false;

            // As with the enhancer, a successful connect makes the grabber's output the new end of
            // this stream.
            if (((DSSimpleBaseFilter)this.sLCKIRiFoZ).ConnectIn(this.dsGraph, this.ldy3aGbYD3, false, false, (ICaptureGraphBuilder2)null) == 0)
            {
                if (this.ldy3aGbYD3 != null)
                {
                    // The pin is released and nulled before GetOut replaces it. If GetOut yields
                    // nothing, the field is left null rather than pointing at a released object.
                    Marshal.ReleaseComObject(this.ldy3aGbYD3);
                    this.ldy3aGbYD3 = null;
                }

                ((DSSimpleBaseFilter)this.sLCKIRiFoZ).GetOut(out this.ldy3aGbYD3);
            }
            else
            {
                if (this.coreLogger != null)
                {
                    this.coreLogger.Error((string)LXJjCvcoX4FsKTPhmi9());
                }
            }

            // These two calls run whether or not the connection succeeded.
            this.sLCKIRiFoZ.ApplyParameters();
            this.sLCKIRiFoZ.FillMediaType();

            // Stream 2. It is reached only if stream 1 had a pin.
            if (this.WFB3M9DWCC == null)
            {
                return;
            }

            this.fpPKTrsa8V = new DSSampleGrabber(this.coreLogger);
            this.fpPKTrsa8V.Init(this.dsGraph);
            this.fpPKTrsa8V.GrabberMediaType = VFSampleGrabberMediaType.Audio;
            this.fpPKTrsa8V.OneShot = false;
            CGSYQbckx5KqyjGDGV2(this.fpPKTrsa8V, true);
            this.fpPKTrsa8V.SetMediaType((string)null);
            this.fpPKTrsa8V.OnBufferCB -= this.AudioFrameCB2;
            this.fpPKTrsa8V.OnBufferCB += this.AudioFrameCB2;
            this.fpPKTrsa8V.MethodToCall = 1;
            this.fpPKTrsa8V.MediaTypeFilled = false;

            if (((DSSimpleBaseFilter)this.fpPKTrsa8V).ConnectIn(this.dsGraph, this.WFB3M9DWCC, false, false, (ICaptureGraphBuilder2)null) == 0)
            {
                if (this.WFB3M9DWCC != null)
                {
                    Marshal.ReleaseComObject(this.WFB3M9DWCC);
                    this.WFB3M9DWCC = null;
                }

                ((DSSimpleBaseFilter)this.fpPKTrsa8V).GetOut(out this.WFB3M9DWCC);
            }
            else
            {
                if (this.coreLogger != null)
                {
                    this.coreLogger.Error(Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.Unable_to_connect_audio_sample_grabber);
                }
            }

            this.fpPKTrsa8V.ApplyParameters();
            this.fpPKTrsa8V.FillMediaType();

            // Stream 3. It is reached only if streams 1 and 2 had pins.
            if (this.gTV3H7k2Ss == null)
            {
                return;
            }

            this.BewKD0k0rx = new DSSampleGrabber(this.coreLogger);
            this.BewKD0k0rx.Init(this.dsGraph);
            this.BewKD0k0rx.GrabberMediaType = VFSampleGrabberMediaType.Audio;
            this.BewKD0k0rx.OneShot = false;
            CGSYQbckx5KqyjGDGV2(this.BewKD0k0rx, true);
            this.BewKD0k0rx.SetMediaType((string)null);
            this.BewKD0k0rx.OnBufferCB -= this.AudioFrameCB3;
            this.BewKD0k0rx.OnBufferCB += this.AudioFrameCB3;
            this.BewKD0k0rx.MethodToCall = 1;
            this.BewKD0k0rx.MediaTypeFilled = false;

            if (((DSSimpleBaseFilter)this.BewKD0k0rx).ConnectIn(this.dsGraph, this.gTV3H7k2Ss, false, false, (ICaptureGraphBuilder2)null) == 0)
            {
                if (this.gTV3H7k2Ss != null)
                {
                    Marshal.ReleaseComObject(this.gTV3H7k2Ss);
                    this.gTV3H7k2Ss = null;
                }

                ((DSSimpleBaseFilter)this.BewKD0k0rx).GetOut(out this.gTV3H7k2Ss);
            }
            else
            {
                if (this.coreLogger != null)
                {
                    this.coreLogger.Error((string)LXJjCvcoX4FsKTPhmi9());
                }
            }

            this.BewKD0k0rx.ApplyParameters();
            this.BewKD0k0rx.FillMediaType();

            // Stream 4. It is reached only if streams 1 to 3 had pins.
            if (this.WnA39mU4hf == null)
            {
                return;
            }

            this.QHKKqPH5Oq = new DSSampleGrabber(this.coreLogger);
            this.QHKKqPH5Oq.Init(this.dsGraph);
            this.QHKKqPH5Oq.GrabberMediaType = VFSampleGrabberMediaType.Audio;
            this.QHKKqPH5Oq.OneShot = false;
            CGSYQbckx5KqyjGDGV2(this.QHKKqPH5Oq, true);
            this.QHKKqPH5Oq.SetMediaType((string)null);
            this.QHKKqPH5Oq.OnBufferCB -= this.AudioFrameCB4;
            this.QHKKqPH5Oq.OnBufferCB += this.AudioFrameCB4;
            this.QHKKqPH5Oq.MethodToCall = 1;
            this.QHKKqPH5Oq.MediaTypeFilled = false;

            if (((DSSimpleBaseFilter)this.QHKKqPH5Oq).ConnectIn(this.dsGraph, this.WnA39mU4hf, false, false, (ICaptureGraphBuilder2)null) == 0)
            {
                if (this.WnA39mU4hf != null)
                {
                    Marshal.ReleaseComObject(this.WnA39mU4hf);
                    this.WnA39mU4hf = null;
                }

                ((DSSimpleBaseFilter)this.QHKKqPH5Oq).GetOut(out this.WnA39mU4hf);
            }
            else
            {
                if (this.coreLogger != null)
                {
                    this.coreLogger.Error(Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.Unable_to_connect_audio_sample_grabber);
                }
            }

            this.QHKKqPH5Oq.ApplyParameters();
            this.QHKKqPH5Oq.FillMediaType();
        }

        /// <summary>
        /// Processes audio with the audio processor.
        /// </summary>
        /// <param name="processor">The audio processor</param>
        /// <param name="e">The BufferCB event arguments</param>
        private void ProcessAudio(ref AudioProcessor processor, SampleGrabberBufferCBEventArgs e)
        {
            // Effects are initialised once, using the format of the first buffer that reaches this
            // processor. Later buffers are processed with that format, even if their own values
            // differ.
            if (!processor.Initiated)
            {
                processor.InitEffects(NqpEkhcjHIFC5GGaFuT(e), e.SampleRate, (byte)IDBVMMcF6lPRZY0qkqe(e));
            }

            // Every buffer, including the first, is passed on along with its length and sample
            // time.
            suKTY3cKOaN8RCL8rEc(processor, KtuZtWc5hnxOTGFkRRU(e), e.BufferLen, e.SampleTime);
        }
    }
}
