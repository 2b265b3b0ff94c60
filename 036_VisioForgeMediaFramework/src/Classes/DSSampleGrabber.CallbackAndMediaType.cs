namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// The capture core's names for the grabber's callback choice and for reading the connected media type.
    /// </summary>
    public partial class DSSampleGrabber
    {
        /// <summary>Frames come through the buffer callback (<see cref="MethodToCall"/> 1), not the sample one (0).</summary>
        public bool BufferCB
        {
            get => this.MethodToCall == 1;
            set => this.MethodToCall = value ? 1 : 0;
        }

        /// <summary>Reads the media type the grabber was connected with, as <see cref="FillMediaType"/>.</summary>
        public void GetConnectedMediaType() => this.FillMediaType();
    }
}
