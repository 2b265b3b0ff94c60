namespace VisioForge.Types
{
    /// <summary>
    /// Vendor-specific code value type
    /// </summary>
    public enum VFVideoCaptureVendorAPIValueType
    {
        /// <summary>
        /// Logitech version none
        /// </summary>
        Logitech_Version_None,

        /// <summary>
        /// Logitech Face tracking off
        /// </summary> 
        Logitech_FaceTracking_Off,

        /// <summary>
        /// Logitech Face Tracking single
        /// </summary>
        Logitech_FaceTracking_Single,

        /// <summary>
        /// Logitech Face Tracking multiple
        /// </summary>
        Logitech_FaceTracking_Multiple,

        /// <summary>
        /// Logitech Led - On
        /// </summary>
        Logitech_LED_On,

        /// <summary>
        /// Logitech Led - OFF
        /// </summary>
        Logitech_LED_Off,

        /// <summary>
        /// Logitech Led - Blinking
        /// </summary>
        Logitech_LED_Blinking,

        /// <summary>
        /// Logitech Led - Auto
        /// </summary>
        Logitech_LED_Auto,

        /// <summary>
        /// Logitech Find Face Mode OFF
        /// </summary>
        Logitech_FindFace_Mode_Off,

        /// <summary>
        /// Logitech Find Face Mode ON
        /// </summary>
        Logitech_FindFace_Mode_On,

        /// <summary>
        /// Logitech Find Face Mode - No change
        /// </summary>
        Logitech_FindFace_Mode_NoChange,

        /// <summary>
        /// Logitech Find Face reset mode - none
        /// </summary>
        Logitech_FindFace_Reset_None,

        /// <summary>
        /// Logitech Find Face Reset Mode - default
        /// </summary>
        Logitech_FindFace_Reset_Default,

        /// <summary>
        /// Logitech Find Face Reset Mode - face
        /// </summary>
        Logitech_FindFace_Reset_Face,

        /// <summary>
        /// Logitech zoom level
        /// </summary>
        Logitech_Zoom,

        /// <summary>
        /// Logitech pan level
        /// </summary>
        Logitech_Pan,

        /// <summary>
        /// Logitech tilt level
        /// </summary>
        Logitech_Tilt,

        // Values only the capture code uses
        Enabled,
        EnabledResetDefaults,
        FindFaceOnResetDefaults,
        PanTiltReset,
        Stop,
        Detect,
        Track,
        ResetNow,

        // The capture code's names for members above
        Disabled = Logitech_FaceTracking_Off,
        On = Logitech_LED_On,
        Off = Logitech_LED_Off,
        Auto = Logitech_LED_Auto,
        Blink = Logitech_LED_Blinking,
        BlinkOn = Logitech_LED_Blinking,
        FindFaceOff = Logitech_FindFace_Mode_Off,
        FindFaceOn = Logitech_FindFace_Mode_On,
        PanTiltResetNone = Logitech_FindFace_Reset_None,
        PanTiltResetDefaults = Logitech_FindFace_Reset_Default
    }
}
