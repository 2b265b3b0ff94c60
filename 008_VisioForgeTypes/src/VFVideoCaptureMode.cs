/*
 * Lists the capture and preview modes as an enum numbered from 0 in declaration order, with
 * VideoCapture at 0 and VideoCaptureEVRPreview at 32. The last group adds no values, only second
 * names for members above.
 */
namespace VisioForge.Types
{
    /// <summary>
    /// Video capture mode.
    /// </summary>
    public enum VFVideoCaptureMode
    {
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
        DecklinkSourcePreview,

        // Values only the capture code uses
        NDICapture,
        NDIPreview,
        IPVideoCaptureGrab,
        IPVideoCaptureMixed,
        MultiScreenPreview,
        ScreenCaptureStream,
        TVTuner,
        VFVideoCaptureSample,
        VFVideoCaptureVideoCaptured,
        VideoPreviewDV,
        VideoCaptureDVPreview,
        VideoCaptureVWPreview,
        VideoCaptureVMR7Preview,
        VideoCaptureVMR9Preview,
        VideoCaptureEVRPreview,

        // The capture code's names for members above
        IPVideoCapture = IPCapture,
        BDASourceCapture = BDACapture,
        /// <summary>
        /// BDASourceCapture and BDATVCapture both equal BDACapture (8), so a switch can hold only
        /// one of the three as a case label.
        /// </summary>
        BDATVCapture = BDACapture,
        BDATVPreview = BDAPreview,
        CustomSourceCapture = CustomCapture,
        PreviewAudio = AudioPreview
    }
}
