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
    public abstract class DSVideoRendererBase
    {
        protected DSVideoRendererBase(global::Serilog.ILogger logger)
        {
            Logger = logger;
        }

        protected global::Serilog.ILogger Logger { get; }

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
