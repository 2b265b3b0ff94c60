namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// The WebM muxer, which the editor's Slave reads for the written position.
    /// </summary>
    public partial class DSWebMEncoder
    {
        public DSBaseFilter dsMuxer => this.muxer;
    }
}
