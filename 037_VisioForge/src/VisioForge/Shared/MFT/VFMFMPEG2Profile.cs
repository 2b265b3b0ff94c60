namespace VisioForge.Shared.MFT
{
    /// <summary>
    /// Specifies the profile of an MPEG-2 stream.
    /// </summary>
    public enum VFMFMPEG2Profile
    {
        /// <summary>
        /// Simple.
        /// </summary>
        VFMFMPEG2Profile_Simple = 1,

        /// <summary>
        /// Main.
        /// </summary>
        VFMFMPEG2Profile_Main = 2,

        /// <summary>
        /// SNR scalable.
        /// </summary>
        VFMFMPEG2Profile_SNRScalable = 3,

        /// <summary>
        /// Spatially scalable.
        /// </summary>
        VFMFMPEG2Profile_SpatiallyScalable = 4,

        /// <summary>
        /// High.
        /// </summary>
        VFMFMPEG2Profile_High = 5
    }
}
