namespace VisioForge.MediaFramework.AudioEffects
{
    /// <summary>
    /// The FFT size to use when calculating the sliding FFT spectrum.
    /// </summary>
    public enum DCFFTSize
    {
        /// <summary>
        /// 2 samples
        /// </summary>
        Fts2 = 0,

        /// <summary>
        /// 4 samples
        /// </summary>
        Fts4 = 1,

        /// <summary>
        /// 8 samples
        /// </summary>
        Fts8 = 2,

        /// <summary>
        /// 16 samples
        /// </summary>
        Fts16 = 3,

        /// <summary>
        /// 32 samples
        /// </summary>
        Fts32 = 4,

        /// <summary>
        /// 64 samples
        /// </summary>
        Fts64 = 5,

        /// <summary>
        /// 128 samples
        /// </summary>
        Fts128 = 6,

        /// <summary>
        /// 256 samples
        /// </summary>
        Fts256 = 7,

        /// <summary>
        /// 512 samples
        /// </summary>
        Fts512 = 8,

        /// <summary>
        /// 1024 samples
        /// </summary>
        Fts1024 = 9,

        /// <summary>
        /// 2048+ samples
        /// </summary>
        Fts2048 = 10,

        /// <summary>
        /// 4096+ samples
        /// </summary>
        Fts4096 = 11,

        /// <summary>
        /// 8192+  samples
        /// </summary>
        Fts8192 = 12
    }
}
