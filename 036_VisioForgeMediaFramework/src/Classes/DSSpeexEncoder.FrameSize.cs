namespace VisioForge.MediaFramework.Classes
{
    public partial class DSSpeexEncoder
    {
        /// <summary>Frames per packet, as the editor's Speex output sets it.</summary>
        public int FrameSize { get; set; }
    }
}
