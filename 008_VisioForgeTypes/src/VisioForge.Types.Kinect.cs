namespace VisioForge.Types
{
    /// <summary>
    /// Kinect colour format: size and frame rate.
    /// </summary>
    public enum VFKinectVideoFormat
    {
        RGB640x480_FPS30,
        RGB1280x960_FPS12,
    }

    /// <summary>
    /// Kinect depth format: size at 30 frames per second.
    /// </summary>
    public enum VFKinectDepthFormat
    {
        Depth640x480_FPS30,
        Depth320x240_FPS30,
        Depth80x60_FPS30,
    }

    /// <summary>
    /// The Kinect image that feeds the video: the colour camera, or the depth image in grey.
    /// </summary>
    public enum VFKinectVideoSource
    {
        VideoRGB,
        DepthGrayscale,
    }

    /// <summary>
    /// Kinect depth range (kept by the source's settings; no value of it is named in the code).
    /// </summary>
    public enum VFKinectDepthRange
    {
    }

    /// <summary>
    /// A gesture that the Kinect source recognises.
    /// </summary>
    public enum KinectGestureType
    {
        SwipeLeft,
        SwipeRight,
        SwipeUp,
        SwipeDown,
        Menu,
        WaveRight,
        WaveLeft,
        JoinedHands,
        ZoomIn,
        ZoomOut,
    }
}
