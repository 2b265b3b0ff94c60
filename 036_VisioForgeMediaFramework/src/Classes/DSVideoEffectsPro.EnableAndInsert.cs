namespace VisioForge.MediaFramework.Classes
{
    using System;

    using DirectShowLib;

    using VisioForge.Types;

    /// <summary>
    /// What the capture engine adds to the video effects filter: the logger constructor, which parts
    /// are on, the frame event in sample grabber form, the stream the filter serves, inserting it
    /// after a pin and handing all settings over at once.
    /// </summary>
    public partial class DSVideoEffectsPro
    {
        public DSVideoEffectsPro()
        {
            this.OnBufferEvent24 += this.RaiseSampleGrabberFrame;
        }

        public DSVideoEffectsPro(Serilog.ILogger logger)
            : base(logger)
        {
            this.OnBufferEvent24 += this.RaiseSampleGrabberFrame;
        }

        /// <summary>
        /// Each 24-bit frame, as a sample grabber buffer (sample time in seconds).
        /// </summary>
        public event EventHandler<SampleGrabberBufferCBEventArgs> OnBufferEvent24SG;

        /// <summary>
        /// The effects themselves are applied (the frame events and motion detection work without).
        /// </summary>
        public bool EffectsEnabled { get; set; }

        /// <summary>
        /// The stream this filter works on.
        /// </summary>
        public VFVideoStreamType SourceStream { get; set; }

        /// <summary>
        /// The stream the sample grabber form of the frames reports.
        /// </summary>
        public VFVideoStreamType SampleGrabberStreamType { get; set; }

        /// <summary>
        /// The window the filter posts to; the same setting as <see cref="DSVideoEffectsPro.MotionAppHandle"/>.
        /// </summary>
        public IntPtr Handle
        {
            get => this.MotionAppHandle;
            set => this.MotionAppHandle = value;
        }

        public bool MotionDetectDropFrames
        {
            get => this.MotionDropFrames;
            set => this.MotionDropFrames = value;
        }

        public int MotionDetectDropFramesThreshold
        {
            get => this.MotionDropFramesThreshold;
            set => this.MotionDropFramesThreshold = value;
        }

        /// <summary>
        /// Turns the effects, motion detection, chroma key and the 24- and 32-bit frame events on
        /// or off.
        /// </summary>
        public void SetEnabled(bool effects, bool motion, bool chroma, bool frames24, bool frames32)
        {
            this.EffectsEnabled = effects;
            this.MotionEnabled = motion;
            this.ChromaEnabled = chroma;
            this.Frames24Enabled = frames24;
            this.Frames32Enabled = frames32;
        }

        /// <summary>
        /// Hands the filter the motion detection and chroma key settings.
        /// </summary>
        public void Update()
        {
            this.Motion_Update();
            this.Chroma_Update();
        }

        /// <summary>
        /// Connects the filter after <paramref name="outputPin"/>; returns the HRESULT.
        /// </summary>
        public int Insert(IFilterGraph2 filterGraph, IPin outputPin, bool firstFreePin, bool useCaptureGraphBuilder, ICaptureGraphBuilder2 captureGraph)
        {
            return this.ConnectIn(filterGraph, outputPin, firstFreePin, useCaptureGraphBuilder, captureGraph);
        }

        /// <summary>
        /// Drops every frame and motion handler.
        /// </summary>
        public void ClearCallbacks()
        {
            this.OnBufferEvent24 = this.RaiseSampleGrabberFrame;
            this.OnBufferEvent32 = null;
            this.OnMotionEvent = null;
            this.OnBufferEvent24SG = null;
        }

        private void RaiseSampleGrabberFrame(object sender, VideoFrameBufferEventArgs2 e)
        {
            var handler = this.OnBufferEvent24SG;
            if (handler == null)
            {
                return;
            }

            // Frame times come in 100 ns units.
            handler(this, new SampleGrabberBufferCBEventArgs(e.StartTime / 10000000.0, e.Buffer, e.BufferLen, e.PixelFormat, e.Width, e.Height, this.SampleGrabberStreamType, 0, 0, 0, default(AudioFormat), null));
        }
    }
}
