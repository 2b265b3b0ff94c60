namespace VisioForge.MediaFramework.Classes
{
    using VisioForge.Types;

    /// <summary>
    /// What the editor's Slave calls on its video sample grabber: the video media type chosen at once, a horizontal
    /// flip setting it keeps, and Apply, which reads the format the connection settled.
    /// </summary>
    public partial class DSSampleGrabber
    {
        public bool FlipHorizontal { get; set; }

        /// <summary>Chooses the video media type the grabber accepts and hands it to the filter.</summary>
        public void InitVideo(VFSampleGrabberMediaType grabberMediaType)
        {
            this.SetMediaType(grabberMediaType);
            this.SetMediaType(null);
        }

        /// <summary>After connecting: the frame size and format of the connection, for the buffers handed on.</summary>
        public void Apply() => this.FillMediaType();
    }
}
