namespace VisioForge.MediaFramework.AudioEffects
{
    using VisioForge.Shared;

    public partial class VFDSPFilter
    {
        /// <summary>The DirectSound echo's pan delay (0 or 1), as the capture slave sets it beside DS_Echo_PanDelay_UseMax.</summary>
        public int DS_Echo_Pan_Delay { set => this.EditEcho((ref DSFXEcho p) => p.lPanDelay = value); }
    }
}
