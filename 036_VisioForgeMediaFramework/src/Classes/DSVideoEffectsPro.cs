namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Drawing.Imaging;

    using DirectShowLib;

    using VisioForge.MediaFramework.Interfaces;

    using VisioForge.Types;

    /// <summary>
    /// The video effects filter: its effect list (EffectsIntf), chroma key and motion detection settings,
    /// and the frames (24 and 32 bit) and motion matrices it hands back.
    /// </summary>
    public partial class DSVideoEffectsPro : DSBaseFilter
    {
        /// <summary>
        /// CLSID made from the filter's name (the vendor filter is not on this machine).
        /// </summary>
        private static readonly DSFilterInitInfo VideoEffectsFilter = new DSFilterInitInfo(new Guid("c2415ba7-d08a-3d5f-bf82-3c82e6c98282"), "VFVideoEffectsPro");

        // Kept so the garbage collector does not take the delegates the filter calls.
        private BufferCBProc frame24;

        private BufferCBProc frame32;

        private MotionCBProc motion;

        public event EventHandler<VideoFrameBufferEventArgs2> OnBufferEvent24;

        public event EventHandler<VideoFrameBufferEventArgs2> OnBufferEvent32;

        public event EventHandler<MotionDetectionInternalEventArgs> OnMotionEvent;

        public IVFEffects45 EffectsIntf { get; private set; }

        public bool IntfAvailable => this.EffectsIntf != null;

        /// <summary>
        /// Whether the 24 and 32 bit frames are handed on (OnBufferEvent24/32).
        /// </summary>
        public bool Frames24Enabled { get; set; }

        public bool Frames32Enabled { get; set; }

        public bool ChromaEnabled { get; set; }

        public VFChromaColor ChromaColor { get; set; }

        public VFChromaColor ChromaColorMode { get => this.ChromaColor; set => this.ChromaColor = value; }

        public int ChromaContrastHigh { get; set; }

        public int ChromaContrastLow { get; set; }

        public int ChromaThresholdHigh { get => this.ChromaContrastHigh; set => this.ChromaContrastHigh = value; }

        public int ChromaThresholdLow { get => this.ChromaContrastLow; set => this.ChromaContrastLow = value; }

        public string ChromaImageFilename { get; set; }

        public IntPtr MotionAppHandle { get; set; }

        public bool MotionEnabled { get; set; }

        public bool MotionRed { get; set; }

        public bool MotionGreen { get; set; }

        public bool MotionBlue { get; set; }

        public bool MotionGrayscale { get; set; }

        public bool MotionCHLEnabled { get; set; }

        public int MotionCHLColor { get; set; }

        public int MotionCHLThreshold { get; set; }

        public int MotionMatrixWidth { get; set; }

        public int MotionMatrixHeight { get; set; }

        public int MotionFrameInterval { get; set; }

        public bool MotionDropFrames { get; set; }

        public int MotionDropFramesThreshold { get; set; }

        /// <summary>
        /// Adds the filter under Name (the filter's own name when none is set); false when it can't be
        /// made here.
        /// </summary>
        public bool Init(IFilterGraph2 filterGraph)
        {
            this.Filter = FilterGraphTools.AddFilterFromClsid(filterGraph, VideoEffectsFilter, this.Name);
            return this.Filter != null;
        }

        /// <summary>
        /// Takes the effect list interface and gives the filter the frame and motion callbacks.
        /// </summary>
        public bool InitIntf()
        {
            this.EffectsIntf = this.Filter as IVFEffects45;
            if (this.EffectsIntf == null)
            {
                return false;
            }

            this.frame24 = (IntPtr handle, uint id, IntPtr buffer, int length, int width, int height, long start, long stop, ref bool update) => this.Frame(this.Frames24Enabled ? this.OnBufferEvent24 : null, buffer, length, width, height, PixelFormat.Format24bppRgb, start, stop, ref update);
            this.frame32 = (IntPtr handle, uint id, IntPtr buffer, int length, int width, int height, long start, long stop, ref bool update) => this.Frame(this.Frames32Enabled ? this.OnBufferEvent32 : null, buffer, length, width, height, PixelFormat.Format32bppRgb, start, stop, ref update);
            this.motion = (handle, buffer, length, similarity) =>
            {
                this.OnMotionEvent?.Invoke(this, new MotionDetectionInternalEventArgs(handle, buffer, length, similarity));
                return 0;
            };
            this.EffectsIntf.set_callbacks(this.frame24, this.frame32, this.motion);
            return true;
        }

        /// <summary>
        /// Hands the filter the motion detection settings, all at once.
        /// </summary>
        public void Motion_Update()
        {
            this.EffectsIntf?.set_motion_detection(
                this.MotionEnabled,
                this.MotionRed,
                this.MotionGreen,
                this.MotionBlue,
                this.MotionGrayscale,
                this.MotionCHLEnabled,
                this.MotionCHLColor,
                this.MotionCHLThreshold,
                this.MotionMatrixWidth,
                this.MotionMatrixHeight,
                this.MotionFrameInterval,
                this.MotionDropFrames,
                this.MotionDropFramesThreshold,
                this.MotionAppHandle);
        }

        /// <summary>
        /// Hands the filter the chroma key settings, all at once.
        /// </summary>
        public void Chroma_Update()
        {
            this.EffectsIntf?.set_chroma_key(this.ChromaEnabled, (int)this.ChromaColor, this.ChromaContrastLow, this.ChromaContrastHigh, this.ChromaImageFilename);
        }

        public override void Clear(System.Collections.Generic.List<IntPtr> dllCache)
        {
            this.EffectsIntf = null;
            base.Clear(dllCache);
        }

        private int Frame(EventHandler<VideoFrameBufferEventArgs2> handler, IntPtr buffer, int length, int width, int height, PixelFormat format, long start, long stop, ref bool update)
        {
            if (handler != null)
            {
                var args = new VideoFrameBufferEventArgs2(buffer, length, width, height, format, start, stop, ref update, this.Name);
                handler(this, args);
                update = args.UpdateData;
            }

            return 0;
        }
    }
}
