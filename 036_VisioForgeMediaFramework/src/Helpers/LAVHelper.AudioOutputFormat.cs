namespace VisioForge.MediaFramework.Helpers
{
    using DirectShowLib;

    using VisioForge.MediaFramework.Interfaces.LAV;

    /// <summary>
    /// The LAV audio decoder's output format as the player core (032) sets it.
    /// </summary>
    public static partial class LAVHelper
    {
        /// <summary>Has the LAV audio decoder output 16-bit samples only; other filters are left alone.</summary>
        public static void AudioSet16BitOnly(IBaseFilter filter)
        {
            if (!(filter is ILAVAudioSettings settings))
            {
                return;
            }

            settings.SetRuntimeConfig(true);
            foreach (LAVAudioSampleFormat format in System.Enum.GetValues(typeof(LAVAudioSampleFormat)))
            {
                settings.SetSampleFormat(format, format == LAVAudioSampleFormat.SampleFormat_16);
            }
        }
    }
}
