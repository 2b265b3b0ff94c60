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
    
        CableCardBDA,

        SatelliteCardBDA,

        TerrestrialCardBDA,

        Video,

        Screen,

        HDV,

        VFIN3_LITE,

        QT_DV,

        AVCHD,

        VCR,

        MPEGDeviceType,

        WdmDeviceType,

        HybridDeviceType,

        DVDeviceType,

        DVMPEGDeviceType,

        Auto,

        Analog_Crossbar,

        DXV,

        AV,

        AVI,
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
        Free = 1
    }
}
