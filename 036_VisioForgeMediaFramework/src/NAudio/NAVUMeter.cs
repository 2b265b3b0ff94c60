using VisioForge.MediaFramework.Classes;

namespace VisioForge.Shared.NAudio.VisioForge
{
    /// <summary>
    /// The NAudio level meter under the name the capture slave and the player use: the same meter
    /// as <see cref="VUMeterProcessor"/>, tuned by <see cref="NAVUMeterSettings"/>.
    /// </summary>
    public partial class NAVUMeter : VUMeterProcessor
    {
        private NAVUMeterSettings _settings;

        public NAVUMeterSettings Settings
        {
            get => _settings;
            set
            {
                _settings = value;
                if (value != null)
                {
                    FFTLength = value.FFTLength;
                    NotificationCount = value.NotificationCount;
                }
            }
        }
    }

    /// <summary>
    /// How often the NAudio level meter reports.
    /// </summary>
    public class NAVUMeterSettings
    {
        /// <summary>
        /// Samples per FFT, a power of two.
        /// </summary>
        public int FFTLength { get; set; } = 1024;

        /// <summary>
        /// Samples (per channel) between two level reports; 0 means a tenth of a second.
        /// </summary>
        public int NotificationCount { get; set; }
    }
}
