namespace VisioForge.Types
{
    /// <summary>
    /// Video capture mode.
    /// </summary>
    public enum VFVideoCaptureMode
    {
        /// <summary>
        /// Implicit values pair each capture mode, even, with its preview, next odd: VideoCapture =
        /// 0, VideoPreview = 1, DecklinkSourcePreview = 17.
        /// </summary>
        VideoCapture,
        VideoPreview,
        AudioCapture,
        AudioPreview,
        ScreenCapture,
        ScreenPreview,
        IPCapture,
        IPPreview,
        BDACapture,
        BDAPreview,
        KinectCapture,
        KinectPreview,
        CustomCapture,
        CustomPreview,
        PushSourceCapture,
        PushSourcePreview,
        DecklinkSourceCapture,
        DecklinkSourcePreview
    }
}
