namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    using DirectShowLib;

    using Serilog;

    using VisioForge.MediaFramework.Interfaces;
    using VisioForge.Types;

    /// <summary>
    /// Picture-in-picture source: the mixer filter that draws its inputs as layers into one output
    /// frame. Input pin 1 carries the main video (layer 0); source n connects to pin n + 1.
    /// </summary>
    public partial class DSPIPSource : DSBaseFilter
    {
        private static readonly DSFilterInitInfo PIPMixer = new DSFilterInitInfo { Name = "VisioForge PIP", CLSID = new Guid("9685b753-c98f-3a0b-ae2b-beed8e5eb307") };

        private bool disposed;

        public DSPIPSource()
        {
            this.Name = "VisioForge PIP";
        }

        public DSPIPSource(ILogger logger)
            : base(logger)
        {
            this.Name = "VisioForge PIP";
        }

        /// <summary>
        /// The mixer's settings interface; null until InitIntf finds it.
        /// </summary>
        public IVFPIPMixer Intf { get; private set; }

        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                this.Clear(null);
                this.disposed = true;
            }

            base.Dispose(disposing);
        }

        public new void Clear(List<IntPtr> dllCache)
        {
            this.Intf = null;
            base.Clear(dllCache);
        }

        public bool Init(IFilterGraph2 filterGraph)
        {
            return this.InitCLSID(filterGraph, PIPMixer);
        }

        public bool InitIntf()
        {
            this.Intf = this.Filter as IVFPIPMixer;
            return this.Intf != null;
        }

        public bool SetLayerSettings(int index, int transparency, bool enabled, bool flipX, bool flipY)
        {
            return this.Intf != null && this.Intf.SetLayerSettings(index, transparency, enabled, flipX, flipY, true) == 0;
        }

        public bool SetLayerSettings(int index, int transparency, bool enabled, bool stretch)
        {
            return this.Intf != null && this.Intf.SetLayerSettings(index, transparency, enabled, false, false, stretch) == 0;
        }

        public bool SetLayerPosition(int index, int left, int top, int width, int height)
        {
            return this.Intf != null && this.Intf.SetLayerPosition(index, left, top, width, height) == 0;
        }

        public bool SetOutputSettings(int width, int height, Color backgroundColor, string backgroundImage, double frameRate, VFPIPResizeQuality quality)
        {
            return this.Intf != null && this.Intf.SetOutputSettings(width, height, ColorTranslator.ToWin32(backgroundColor), backgroundImage ?? string.Empty, frameRate, (int)quality) == 0;
        }

        public bool SetOutputSettings(int width, int height, Color backgroundColor, string backgroundImage, double frameRate)
        {
            return this.Intf != null && this.Intf.SetOutputSettings(width, height, ColorTranslator.ToWin32(backgroundColor), backgroundImage ?? string.Empty, frameRate, 0) == 0;
        }

        public bool SetChroma(bool enabled, Color color, int tolerance1, int tolerance2)
        {
            return this.Intf != null && this.Intf.SetChromaKey(enabled, ColorTranslator.ToWin32(color), tolerance1, tolerance2) == 0;
        }

        /// <summary>
        /// Has the mixer draw each input as it arrives.
        /// </summary>
        public bool SetRenderingMode()
        {
            return this.Intf != null && this.Intf.SetRenderingMode(1) == 0;
        }

        /// <summary>
        /// Connects a source to its mixer input (pin <paramref name="index"/>).
        /// </summary>
        public int ConnectSource(IFilterGraph2 filterGraph, int index, IPin outputPin)
        {
            return this.ConnectInX(filterGraph, index, outputPin);
        }
    }
}
