namespace VisioForge.Types
{
    using global::VisioForge.MediaFramework.NAudio.VisioForge;

    /// <summary>
    /// The spectrum of a block of audio, as the VU meter's FFT gives it.
    /// </summary>
    public class VUMeterFFTEventArgs : FftEventArgs
    {
        public VUMeterFFTEventArgs(DSPComplex[] result)
            : base(result)
        {
        }
    }

    /// <summary>
    /// The lowest and highest sample of a block of audio (-1..1), as the VU meter gives them.
    /// </summary>
    public class VUMeterMaxSampleEventArgs : MaxSampleEventArgs
    {
        public VUMeterMaxSampleEventArgs(float minValue, float maxValue)
            : base(minValue, maxValue)
        {
        }
    }
}
