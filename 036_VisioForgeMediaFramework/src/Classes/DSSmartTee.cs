namespace VisioForge.MediaFramework.Classes
{
    using System;

    using DirectShowLib;

    /// <summary>
    /// The DirectShow Smart Tee: output 1 (capture) gets every sample, output 2 (preview) the ones
    /// that can be shown without holding up the capture.
    /// </summary>
    public partial class DSSmartTee : DSBaseFilter
    {
        private static readonly DSFilterInitInfo SmartTee = new DSFilterInitInfo(new Guid("CC58E280-8AA1-11D1-B3F1-00AA003761C5"), "Smart Tee");

        public DSSmartTee()
        {
        }

        public DSSmartTee(Serilog.ILogger logger)
            : base(logger)
        {
        }

        public bool Init(IFilterGraph2 filterGraph)
        {
            return this.InitCLSID(filterGraph, SmartTee);
        }
    }
}
