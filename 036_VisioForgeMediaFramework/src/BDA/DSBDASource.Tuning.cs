namespace VisioForge.MediaFramework.BDA
{
    using DirectShowLib;

    using VisioForge.Types;

    /// <summary>The tuning calls of the capture slave: apply TuningParameters, read them back.</summary>
    public partial class DSBDASource
    {
        /// <summary>Tunes the built source to TuningParameters, as a scan does; false without a built source.</summary>
        public bool TuneSet(IFilterGraph2 filterGraph) => this.SatScan(this.TuningParameters);

        /// <summary>The tuning the source is on, which it keeps in TuningParameters.</summary>
        public VFBDATuningParameters TuneGet() => this.TuningParameters;
    }
}
