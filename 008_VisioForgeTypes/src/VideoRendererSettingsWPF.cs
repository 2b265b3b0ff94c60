namespace VisioForge.Types
{
    /// <summary>
    /// The renderer settings of a WPF edit control (033's VideoEdit, as 031 sets them): the renderer is chosen by its
    /// WPF name, and the choice goes to <see cref="VideoRendererSettingsBase.VideoRendererInternal"/>, which the edit
    /// core (032) reads.
    /// </summary>
    public class VideoRendererSettingsWPF : VideoRendererSettingsBase
    {
        private VFVideoRendererWPF renderer;

        public new VFVideoRendererWPF Video_Renderer
        {
            get => this.renderer;
            set
            {
                this.renderer = value;
                this.VideoRendererInternal = value == VFVideoRendererWPF.None ? VFVideoRendererInternal.None : value == VFVideoRendererWPF.EVR ? VFVideoRendererInternal.EVR : VFVideoRendererInternal.WPFInternalUsage;
            }
        }
    }
}
