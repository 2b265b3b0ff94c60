namespace VisioForge.Types
{
    /// <summary>
    /// Supported devices type.
    /// </summary>
    public enum VFDeviceType
    {
        /// <summary>
        /// Unknown is 255, well beyond the other values, so it can be added to without renumbering.
        /// </summary>
        Standard = 0,
        StandardAndMPEG2 = 1,
        MPEG2Only = 2,
        DV = 3,
        MPEG2HDV = 4,
        StandardAndH264 = 5,
        H264Only = 6,
        Decklink = 7,
        Unknown = 255,

        CableCardBDA = 8,

        SatelliteCardBDA = 9,

        TerrestrialCardBDA = 10,

        Video = 11,

        Screen = 12,

        HDV = 13,

        VFIN3_LITE = 14,

        QT_DV = 15,

        AVCHD = 16,

        VCR = 17,

        MPEGDeviceType = 18,

        WdmDeviceType = 19,

        HybridDeviceType = 20,

        DVDeviceType = 21,

        DVMPEGDeviceType = 22,

        Auto = 23,

        Analog_Crossbar = 24,

        DXV = 25,

        AV = 26,

        AVI = 27,

        // Values only the capture code uses
        UVC_H264,
        Video_Compression_Driver
}

    /// <summary>
    /// Special device subtypes.
    /// </summary>
    public enum VFDeviceSubtype
    {
        Default = 0,
        FaceVision = 1,
        Sensoray2253 = 2,
    
        SamsungPCTV1,

        MPEGEncoder,

        Decklink,

        None,

        Sensoray_2253,

        FV_TouchCam,

        FacevisionFR1802,

        // Values only the capture code uses
        MS_x264_Encoder_Filter,

        // The capture code's names for members above
        Sensoray = Sensoray2253
}

    public enum VFVideoCaptureStatus
    {
        /// <summary>
        /// Video capture device is working.
        /// </summary>
        Work = 0,

        /// <summary>
        /// Video capture device is free.
        /// </summary>
        Free = 1,

        // The capture code's names for members above
        OK = Work,
        Run = Work,
        Start = Work,
        Captured = Work,
        Preview = Work,
        VideoCaptureStarted = Work,
        vcsStarted = Work,
        Idle = Free,
        Stopped = Free
    }
}
