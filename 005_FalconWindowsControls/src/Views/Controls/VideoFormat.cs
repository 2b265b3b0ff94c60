namespace Falcon.Windows.Controls.Views.Controls
{
    /// <summary>
    /// A capture format as the camera lists it: resolution, type and bits, split on spaces.
    /// </summary>
    public class VideoFormat
    {
        public string Format { get; set; }

        public string Resolution { get; set; }

        public string Type { get; set; }

        public string Bits { get; set; }
    }
}
