namespace Encoding
{
    /// <summary>
    /// Defines the <see cref="EncodingProfile" />
    /// </summary>
    internal class EncodingProfile
    {
        /// <summary>
        /// Defines the frameRate
        /// </summary>
        private double frameRate;

        /// <summary>
        /// Defines the duration
        /// </summary>
        private long duration;

        /// <summary>
        /// Defines the startOffset
        /// </summary>
        private long startOffset;

        /// <summary>
        /// Defines the videoCodec
        /// </summary>
        private string videoCodec;

        /// <summary>
        /// Defines the container
        /// </summary>
        private string container;

        /// <summary>
        /// Defines the audioCodec
        /// </summary>
        private string audioCodec;

        /// <summary>
        /// Defines the preset
        /// </summary>
        private string preset;

        /// <summary>
        /// Defines the description
        /// </summary>
        private string description;

        /// <summary>
        /// Defines the threadCount
        /// </summary>
        private int threadCount;

        /// <summary>
        /// Defines the Quality
        /// </summary>
        public float Quality;

        /// <summary>
        /// Defines the Saturation
        /// </summary>
        public float Saturation;

        /// <summary>
        /// Initializes a new instance of the <see cref="EncodingProfile"/> class.
        /// </summary>
        public EncodingProfile()
        {
            // Every string field starts empty instead of null, so string operations work on a new
            // profile before anything is set.
            this.SetVideoCodec(string.Empty);
            this.SetContainer(string.Empty);
            this.SetAudioCodec(string.Empty);
            this.SetPreset(string.Empty);
            this.SetDescription(string.Empty);
        }

        /// <summary>
        /// Gets or sets the Bitrate
        /// </summary>
        public double Bitrate { get; set; }

        /// <summary>
        /// Gets or sets the AspectRatio
        /// </summary>
        public double AspectRatio { get; set; } = 0;

        /// <summary>
        /// Gets or sets the Width
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets the Height
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Gets the frame rate
        /// </summary>
        /// <returns>The <see cref="double"/></returns>
        public double GetFrameRate()
        {
            // Frame rate, duration, start offset and thread count are never assigned in the
            // constructor and start at zero.
            return this.frameRate;
        }

        /// <summary>
        /// Sets the frame rate
        /// </summary>
        /// <param name="value">The value<see cref="double"/></param>
        public void SetFrameRate(double value)
        {
            // No range check is made, so zero, negative or non-finite rates are stored as given.
            this.frameRate = value;
        }

        /// <summary>
        /// Gets the duration
        /// </summary>
        /// <returns>The <see cref="long"/></returns>
        public long GetDuration()
        {
            return this.duration;
        }

        /// <summary>
        /// Sets the duration
        /// </summary>
        /// <param name="value">The value<see cref="long"/></param>
        public void SetDuration(long value)
        {
            // Duration and start offset are longs with no unit fixed here; both must use the same
            // unit for an offset inside the duration to make sense.
            this.duration = value;
        }

        /// <summary>
        /// Gets the start offset
        /// </summary>
        /// <returns>The <see cref="long"/></returns>
        public long GetStartOffset()
        {
            return this.startOffset;
        }

        /// <summary>
        /// Sets the start offset
        /// </summary>
        /// <param name="value">The value<see cref="long"/></param>
        public void SetStartOffset(long value)
        {
            // Nothing checks that the start offset is non-negative or lies within the duration.
            this.startOffset = value;
        }

        /// <summary>
        /// Gets the video codec
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        public string GetVideoCodec()
        {
            return this.videoCodec;
        }

        /// <summary>
        /// Sets the video codec
        /// </summary>
        /// <param name="value">The value<see cref="string"/></param>
        public void SetVideoCodec(string value)
        {
            // Unlike the constructor, the setters accept null, which undoes the empty-string
            // default for later readers.
            this.videoCodec = value;
        }

        /// <summary>
        /// Gets the container
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        public string GetContainer()
        {
            return this.container;
        }

        /// <summary>
        /// Sets the container
        /// </summary>
        /// <param name="value">The value<see cref="string"/></param>
        public void SetContainer(string value)
        {
            this.container = value;
        }

        /// <summary>
        /// Gets the audio codec
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        public string GetAudioCodec()
        {
            return this.audioCodec;
        }

        /// <summary>
        /// Sets the audio codec
        /// </summary>
        /// <param name="value">The value<see cref="string"/></param>
        public void SetAudioCodec(string value)
        {
            this.audioCodec = value;
        }

        /// <summary>
        /// Gets the preset
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        public string GetPreset()
        {
            return this.preset;
        }

        /// <summary>
        /// Sets the preset
        /// </summary>
        /// <param name="value">The value<see cref="string"/></param>
        public void SetPreset(string value)
        {
            this.preset = value;
        }

        /// <summary>
        /// Gets the description
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        public string GetDescription()
        {
            return this.description;
        }

        /// <summary>
        /// Sets the description
        /// </summary>
        /// <param name="value">The value<see cref="string"/></param>
        public void SetDescription(string value)
        {
            this.description = value;
        }

        /// <summary>
        /// Gets the thread count
        /// </summary>
        /// <returns>The <see cref="int"/></returns>
        public int GetThreadCount()
        {
            // Zero is both the initial value and a value a caller can set; this class gives it no
            // special meaning.
            return this.threadCount;
        }

        /// <summary>
        /// Sets the thread count
        /// </summary>
        /// <param name="value">The value<see cref="int"/></param>
        public void SetThreadCount(int value)
        {
            // Negative counts are stored unchanged.
            this.threadCount = value;
        }
    }
}
