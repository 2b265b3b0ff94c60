namespace Audio
{
    /// <summary>
    /// Defines the <see cref="AudioFormat" />
    /// </summary>
    internal class AudioFormat : App.Audio.Formats.AudioFormatBase
    {
        /// <summary>
        /// Defines the sampleRate
        /// </summary>
        private readonly int sampleRate;

        /// <summary>
        /// Defines the bitsPerSample
        /// </summary>
        private readonly int bitsPerSample;

        /// <summary>
        /// Defines the channels
        /// </summary>
        private readonly int channels;

        /// <summary>
        /// Initializes a new instance of the <see cref="AudioFormat"/> class.
        /// </summary>
        /// <param name="sampleRate">The sampleRate<see cref="int"/></param>
        /// <param name="bitsPerSample">The bitsPerSample<see cref="int"/></param>
        /// <param name="channels">The channels<see cref="int"/></param>
        public AudioFormat(int sampleRate, int bitsPerSample, int channels)
        {
            // Stored as given with no range check, so zero or negative rates, sample sizes or
            // channel counts are kept as they are and surface later in whatever reads them.
            this.sampleRate = sampleRate;
            this.bitsPerSample = bitsPerSample;
            this.channels = channels;
        }

        /// <summary>
        /// Gets the SampleRate
        /// </summary>
        public int SampleRate => this.sampleRate;

        /// <summary>
        /// Gets the bits per sample
        /// </summary>
        /// <returns>The <see cref="int"/></returns>
        public int GetBitsPerSample()
        {
            // Exposed as a method rather than a property like SampleRate and Channels; callers
            // must use the call form, though the value is equally fixed after construction.
            return this.bitsPerSample;
        }

        /// <summary>
        /// Gets the Channels
        /// </summary>
        public int Channels => this.channels;
    }
}
