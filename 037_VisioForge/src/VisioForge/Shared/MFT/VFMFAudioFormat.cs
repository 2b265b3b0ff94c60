namespace VisioForge.Shared.MFT
{
    /// <summary>
    /// VFMFAudioFormat
    /// </summary>
    public enum VFMFAudioFormat
    {
        /// <summary>
        /// PCM 8-bits
        /// </summary>
        PCM8,

        /// <summary>
        /// PCM 16-bits
        /// </summary>
        PCM16,

        /// <summary>
        /// PCM 24-bits
        /// </summary>
        PCM24,

        /// <summary>
        /// PCM 32-bits
        /// </summary>
        PCM32,

        /// <summary>
        /// IEEE 32-bits
        /// </summary>
        IEEE32,
    
        F32LE,

        Int16,

        Float,
}
}
