namespace VisioForge.Types
{
    /// <summary>
    /// Value of a camera control property and how it is set.
    /// </summary>
    public class VideoCaptureDeviceCameraControlValue
    {
        public int Value { get; set; }

        public VFCameraControlFlags Flags { get; set; }
    }

    /// <summary>
    /// Range of a camera control property.
    /// </summary>
    public class VideoCaptureDeviceCameraControlRanges
    {
        public int Min { get; set; }

        public int Max { get; set; }

        public int Step { get; set; }

        public int Default { get; set; }

        public VFCameraControlFlags Flags { get; set; }
    }
}
