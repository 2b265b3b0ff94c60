namespace VisioForge.Types.OutputFormat
{
    /// <summary>
    /// MP4 Muxer
    /// </summary>
    public enum VFDirectCaptureMP4Muxer
    {
        /// <summary>
        /// VisioForge MP4 Muxer
        /// </summary>
        VisioForge,

        /// <summary>
        /// GDCL MP4 Muxer
        /// </summary>
        GDCL,

        /// <summary>
        /// Monogram MP4 Muxer
        /// </summary>
        Monogram
    }
}
