namespace VisioForge.MediaFramework.AudioEffects
{
    /// <summary>
    /// Digital output bit rate for effects.
    /// </summary>
    public enum DCBitRate
    {
        /// <summary>
        /// 8 bit integer
        /// </summary>
        Br8BitInteger = 0,

        /// <summary>
        /// 16 bit integer
        /// </summary>
        Br16BitInteger = 1,

        /// <summary>
        /// 24 bit integer
        /// </summary>
        Br24BitInteger = 2,

        /// <summary>
        /// 32 bit integer
        /// </summary>
        Br32BitInteger = 3,

        /// <summary>
        /// 32 bit float
        /// </summary>
        Br32BitFloat = 4
    }
}
