namespace VisioForge.Types
{
    /// <summary>
    /// The aspect ratio override the player core (032) hands its renderer: with Aspect_Ratio_Override on, the
    /// picture takes the shape Aspect_Ratio_X:Aspect_Ratio_Y instead of the source's.
    /// </summary>
    public partial class VideoRendererSettingsBase
    {
        public bool Aspect_Ratio_Override { get; set; }

        public int Aspect_Ratio_X { get; set; }

        public int Aspect_Ratio_Y { get; set; }
    }
}
