namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Drawing;

    using DirectShowLib;

    using VisioForge.Types;

    /// <summary>
    /// Base of the video renderers: each renderer adds its filter in Init, applies its settings in
    /// Update and removes itself in Clear. The stream, colour-adjustment and frame members are
    /// for renderers that support them; the base has none of that and reports so.
    /// </summary>
    public abstract partial class DSVideoRendererBase
    {
        protected DSVideoRendererBase(global::Serilog.ILogger logger)
        {
            Logger = logger;
        }

        protected global::Serilog.ILogger Logger { get; }

        /// <summary>
        /// The renderer filter in the graph, and the colour space converter added beside it.
        /// </summary>
        public IBaseFilter _videoRenderer;

        public IBaseFilter _colorSpaceConverter;

        /// <summary>
        /// Window the video is drawn into, and its size.
        /// </summary>
        public IntPtr ScreenHandle { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        /// <summary>
        /// Size of the incoming video.
        /// </summary>
        public int VideoInWidth { get => videoInWidth; set => videoInWidth = value; }

        public int VideoInHeight { get => videoInHeight; set => videoInHeight = value; }

        protected int videoInWidth;

        protected int videoInHeight;

        public Color BackgroundColor { get; set; }

        public VFVideoRendererStretchMode Stretch { get; set; }

        public bool Aspect_Ratio_Override { get; set; }

        public int Aspect_Ratio_X { get; set; }

        public int Aspect_Ratio_Y { get; set; }

        public bool FlipHorizontal { get; set; }

        public bool FlipVertical { get; set; }

        public int RotationAngle { get; set; }

        public int ZoomRatio { get; set; }

        public int ZoomShiftX { get; set; }

        public int ZoomShiftY { get; set; }

        /// <summary>
        /// Draw the on-screen display (OSD layers) over the video.
        /// </summary>
        public bool UseOSD { get; set; }

        /// <summary>
        /// True once OSDInit has run on a graph.
        /// </summary>
        public bool OSDInitiated { get; private set; }

        /// <summary>
        /// Prepares the on-screen display before the renderer joins the graph. The OSD layers are
        /// drawn by the player with its own Direct3D device over the screen window, so the graph
        /// gets no filter for them; this only records that the overlay is on.
        /// </summary>
        protected virtual void OSDInit(IFilterGraph2 filterGraph)
        {
            OSDInitiated = filterGraph != null;
        }

        /// <summary>
        /// Centres a rectangle of the aspect aspectX:aspectY (1:1 means the source size) in a
        /// screenWidth x screenHeight area (0 means the renderer size), as large as fits.
        /// </summary>
        public DsRect GetLetterboxRect(int screenWidth, int screenHeight, int aspectX, int aspectY)
        {
            var width = screenWidth == 0 ? Width : screenWidth;
            var height = screenWidth == 0 ? Height : screenHeight;

            var clipWidth = VideoInWidth;
            var clipHeight = VideoInHeight;
            if (aspectX != 1 || aspectY != 1)
            {
                clipWidth = aspectX;
                clipHeight = aspectY;
            }

            var destWidth = 0;
            var destHeight = 0;
            if (width > 0 && height > 0)
            {
                if (clipWidth <= 0 || clipHeight <= 0)
                {
                    return new DsRect(0, 0, width, height);
                }

                if ((double)clipWidth / clipHeight > (double)width / height)
                {
                    destWidth = width;
                    destHeight = (int)Math.Round((double)clipHeight / clipWidth * width);
                }
                else
                {
                    destWidth = (int)Math.Round((double)clipWidth / clipHeight * height);
                    destHeight = height;
                }
            }

            var left = (int)Math.Round(width / 2.0 - destWidth / 2.0);
            var top = (int)Math.Round(height / 2.0 - destHeight / 2.0);
            return new DsRect(left, top, left + destWidth, top + destHeight);
        }

        public abstract void Init(IFilterGraph2 filterGraph, int pipCount);

        public abstract void Update(IFilterGraph2 filterGraph);

        public virtual void Clear()
        {
        }

        public virtual void SetStreamPosition(int stream, Rectangle rect)
        {
        }

        public virtual void SetStreamZOrder(int stream, int order)
        {
        }

        public virtual void SetStreamAlpha(int stream, float alpha)
        {
        }

        public virtual Bitmap GetFrame(out TimeSpan timestamp)
        {
            timestamp = TimeSpan.Zero;
            return null;
        }

        public virtual bool ProcAmp_GetRanges(VFVideoRendererAdjustment adjustment, out float min, out float max, out float @default, out float step)
        {
            min = max = @default = step = 0;
            return false;
        }

        public virtual bool ProcAmp_GetSupported(out bool brightness, out bool contrast, out bool hue, out bool saturation)
        {
            brightness = contrast = hue = saturation = false;
            return false;
        }

        public virtual bool ProcAmp_GetValue(VFVideoRendererAdjustment adjustment, out float value)
        {
            value = 0;
            return false;
        }

        public virtual bool ProcAmp_SetValue(VFVideoRendererAdjustment adjustment, float value)
        {
            return false;
        }
    }
}
