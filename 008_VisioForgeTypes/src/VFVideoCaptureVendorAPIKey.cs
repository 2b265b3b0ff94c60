namespace VisioForge.Types
{
    /// <summary>
    /// Vendor-specific code
    /// </summary>
    public enum VFVideoCaptureVendorAPIKey
    {
        /// <summary>
        /// Logitech version
        /// </summary>
        Logitech_Version,

        /// <summary>
        /// Logitech Face Tracking
        /// </summary>
        Logitech_FaceTracking,

        /// <summary>
        /// Logitech Led
        /// </summary>
        Logitech_LED,

        /// <summary>
        /// Logitech Find Face 
        /// </summary>
        Logitech_FindFace,

        /// <summary>
        /// Logitech Zoom
        /// </summary>
        Logitech_Zoom,

        /// <summary>
        /// Logitech Pan
        /// </summary>
        Logitech_Pan,

        /// <summary>
        /// Logitech Tilt
        /// </summary>
        Logitech_Tilt,

        // The capture code's names for members above
        LogitechVersion = Logitech_Version,
        LogitechFaceTracking = Logitech_FaceTracking,
        LogitechLED = Logitech_LED,
        LogitechFindFace = Logitech_FindFace,
        LogitechDigitalZoom = Logitech_Zoom,
        LogitechDigitalPan = Logitech_Pan,
        LogitechDigitalTilt = Logitech_Tilt
    }
}
