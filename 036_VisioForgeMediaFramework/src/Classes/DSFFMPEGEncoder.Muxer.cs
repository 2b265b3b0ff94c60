namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// The FFMPEG encoder filter muxes and writes the file itself: the editor's Slave reads it as the muxer for the
    /// written position.
    /// </summary>
    public partial class DSFFMPEGEncoder
    {
        public DSBaseFilter dsMuxer => this;
    }
}
