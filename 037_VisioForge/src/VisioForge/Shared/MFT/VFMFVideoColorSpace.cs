namespace VisioForge.Shared.MFT
{
    /// <summary>
    /// MF_ColorSpace
    /// </summary>
    public enum VFMFVideoColorSpace
    {
        /// <summary>
        /// RGB24
        /// </summary>
        RGB = 0,

        /// <summary>
        /// BGR24
        /// </summary>
        BGR = 1,

        /// <summary>
        /// RGB32
        /// </summary>
        RGBA = 2,

        /// <summary>
        /// NV12
        /// </summary>
        NV12 = 3,
    
        BGRA,
}
}
