/*
 * FFT size choices where ordinal n names 2^(n+1) points, so fts2 is 0 and fts1024 is 9.
 */
namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Enum of FFT sizes
    /// </summary>
    public enum TDCFFTSize
    {
        fts2,

        fts4,

        fts8,

        fts16,

        fts32,

        fts64,

        fts128,

        fts256,

        fts512,

        fts1024,

        fts2048,

        fts4096,

        fts8192
    }
}
