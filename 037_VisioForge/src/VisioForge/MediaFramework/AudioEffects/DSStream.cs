namespace VisioForge.MediaFramework.AudioEffects
{
    /// <summary>
    /// Digital input audio stream.
    /// </summary>
    public struct DSStream
    {
        /// <summary>
        /// Buffer size.
        /// </summary>
        public int Size;

        /// <summary>
        /// Audio frequency.
        /// </summary>
        public int Frequency;

        /// <summary>
        /// Audio channels count.
        /// </summary>
        public int Channels;

        /// <summary>
        /// Audio bits.
        /// </summary>
        public int Bits;

        /// <summary>
        /// Audio is float (true/false).
        /// </summary>
        public bool Float;

        /// <summary>
        /// Is SPDIF (true/false).
        /// </summary>
        public bool SPDIF;

        /// <summary>
        /// Is DTS (true/false).
        /// </summary>
        public bool DTS;
    }
}
