namespace VisioForge.Types
{
    /// <summary>
    /// VF H264 CUDA Encoder rate control mode.
    /// </summary>
    public enum VFCUDAH264RateControl
    {
        /// <summary>
        /// Variable bitrate.
        /// </summary>
        VBR = 1,

        /// <summary>
        /// Constant bitrate.
        /// </summary>
        CBR = 2,
    
        VBR_MINQP,

        CQP,
}

    /// <summary>
    /// VF H264 CUDA encoder motion block encoding mode.
    /// </summary>
    public enum VFCUDAH264MBEncoding
    {
        /// <summary>
        /// Context adaptive variable length coding.
        /// </summary>
        CAVLC = 0,

        /// <summary>
        /// Context adaptive binary arithmetic coding.
        /// </summary>
        CABAC = 1,
    
        MBAdaptive,

        // The editor's name
        AUTO = MBAdaptive
}

    /// <summary>
    /// VF H264 CUDA encoder profile IDC parameter. Set Auto to autodetect.
    /// </summary>
    public enum VFCUDAH264ProfileIDC
    {
        ProfileAuto = 0,
        ProfileBaseline = 66, // 0x42
        ProfileMain = 77, // 0x4D
        ProfileHigh = 100, // 0x64
    
        H264ProfileIdc_High,

        H264ProfileIdc_Main,

        H264ProfileIdc_Auto,

        H264ProfileIdc_Baseline,
}

    /// <summary>
    /// VF H264 CUDA encoder Level IDC parameter. Set Auto to autodetect.
    /// </summary>
    public enum VFCUDAH264LevelIDC
    {
        /// <summary>
        /// The level number is ten times the version, so for example 4.1 is 41; 0 lets the encoder
        /// choose.
        /// </summary>
        LevelAuto = 0,
        Level1 = 10,
        Level11 = 11,
        Level12 = 12,
        Level13 = 13,
        Level2 = 20,
        Level21 = 21,
        Level22 = 22,
        Level3 = 30,
        Level31 = 31,
        Level32 = 32,
        Level4 = 40,
        Level41 = 41,
        Level42 = 42,
        Level5 = 50,
        Level51 = 51,
    
        H264LevelIdc_5_1,

        H264LevelIdc_5_0,

        H264LevelIdc_4_2,

        H264LevelIdc_4_1,

        H264LevelIdc_4_0,

        H264LevelIdc_3_2,

        H264LevelIdc_3_1,

        H264LevelIdc_3_0,

        H264LevelIdc_2_2,

        H264LevelIdc_2_1,

        H264LevelIdc_2_0,

        H264LevelIdc_1_3,

        H264LevelIdc_1_2,

        H264LevelIdc_1_1,

        H264LevelIdc_1_0,

        H264LevelIdc_Auto,
}
}
