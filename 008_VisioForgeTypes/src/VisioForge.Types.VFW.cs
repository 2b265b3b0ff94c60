namespace VisioForge.Types
{
    /// <summary>
    /// Both formats are MP4 with AAC audio; only the H.264 encoder differs, software or CUDA.
    /// </summary>
    public enum VFEncryptionFormat
    {
        MP4_H264_SW_AAC = 0,
        MP4_H264_CUDA_AAC = 1,

        // The capture code's names for members above
        Format1 = MP4_H264_SW_AAC,
        Format2 = MP4_H264_CUDA_AAC
    }

    /// <summary>
    /// Video Capture SDK VFW Filter property settings page.
    /// </summary>
    public enum VFPropertyPage
    {
        /// <summary>
        /// Default settings page.
        /// </summary>
        Default = 0,

        /// <summary>
        /// VFW capture display settings page.
        /// </summary>
        VFWCapDisplay = 1,

        /// <summary>
        /// VFW capture format settings page.
        /// </summary>
        VFWCapFormat = 2,

        /// <summary>
        /// VFW capture source settings page.
        /// </summary>
        VFWCapSource = 3,

        /// <summary>
        /// VFW compress configuration settings page.
        /// </summary>
        VFWCompConfig = 4,

        /// <summary>
        /// VFW compress about settings page.
        /// </summary>
        VFWCompAbout = 5,
    
        VideoCompressorAbout,

        VideoCompressor,

        VideoCapture,

        VideoFormat,

        VideoDisplay,

        FormatDialog,

        ProcAmpDialog,

        GUID,

        CompressionDialog,

        Capture,

        DynamicsControl,

        vfppCapture,

        vfppCrossbar,

        vfppTVTuner,

        vfppDisplay,

        vfppFormat,

        vfppSource,
}
}
