using System;

namespace VisioForge.Types
{
    /// <summary>
    /// Values 0 to 6 are the absolute properties; 10 to 17 are their relative forms.
    /// </summary>
    public enum VFCameraControlProperty
    {
        Pan = 0,
        Tilt = 1,
        Roll = 2,
        Zoom = 3,
        Exposure = 4,
        Iris = 5,
        Focus = 6,
        /// <summary>
        /// S_SCANMODE_INTERLACED = 0
        /// </summary>
        ScanMode = 7,
        /// <summary>
        /// S_PRIVACY_ON = 1, S_PRIVACY_OFF = 0
        /// </summary>
        Privacy = 8,

        /// <summary>
        /// S_VALUE_PELS and S_VALUE_ARCSEC
        /// </summary>
        PanTilt = 9,

        /// <summary>
        /// S_DELTA_PELS
        /// </summary>
        PanRelative = 10,
        /// <summary>
        /// S_DELTA_PELS
        /// </summary>
        TiltRelative = 11,
        /// <summary>
        /// S_DELTA_DEGREES
        /// </summary>
        RollRelative = 12,
        /// <summary>
        /// Relative forms of Zoom, Exposure, Iris and Focus; each is 13 + (absolute value - 3), for
        /// example ZoomRelative = 13.
        /// </summary>
        ZoomRelative = 13,
        ExposureRelative = 14,
        IrisRelative = 15,
        FocusRelative = 16,
        /// <summary>
        /// S_DELTA_DEGREES and S_DELTA_MIL
        /// </summary>
        PanTiltRelative = 17,
        /// <summary>
        /// S_VALUE_MM
        /// </summary>
        FocalLength = 18,
        /// <summary>
        /// VARIANT_BOOL seems to be the accepted representation for S_EXPOSURE_PRIORITY
        ///
        /// Apparently, need to allow copy of other flags as well
        /// Thus, only AUTOEXPOSURE_PRIORITY = -1  and  VFCameraControlFlags.Manual define the enum set
        /// </summary>
        AutoExposurePriority = 19
    }

    /// <summary>
    /// VF Camera Control Flags
    /// </summary>
    [Flags]
    public enum VFCameraControlFlags
    {
        /// <summary>
        /// No flags
        /// </summary>
        None = 0,

        /// <summary>
        /// Auto setting
        /// </summary>
        Auto = 1,

        /// <summary>
        /// Manual setting
        /// </summary>
        Manual = 2,

        /// <summary>
        /// Absolute setting
        /// </summary>
        Absolute = 0,

        /// <summary>
        /// Relative setting
        /// </summary>
        Relative = 16
    };
}
