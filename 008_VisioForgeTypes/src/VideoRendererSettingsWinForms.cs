namespace VisioForge.Types
{
    /// <summary>
    /// The renderer settings of a WinForms player control: the renderer is chosen by its public name, and the choice
    /// goes to <see cref="VideoRendererSettingsBase.VideoRendererInternal"/>, which the player core (032) builds.
    /// </summary>
    public class VideoRendererSettingsWinForms : VideoRendererSettingsBase
    {
        private VFVideoRenderer renderer;

        public new VFVideoRenderer Video_Renderer
        {
            get => this.renderer;
            set
            {
                this.renderer = value;
                this.VideoRendererInternal = value == VFVideoRenderer.MadVR ? VFVideoRendererInternal.MadVR : (VFVideoRendererInternal)value;
            }
        }
    }
}
