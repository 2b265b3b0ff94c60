/*
 * Each value v names an FFT size of 2^(v+1): Fts2 is 0 and Fts1024 is 9.
 */
namespace VisioForge.Types
{
    public enum VFFFTSize
    {
        Fts2 = 0,
        Fts4 = 1,
        Fts8 = 2,
        Fts16 = 3,
        Fts32 = 4,
        Fts64 = 5,
        Fts128 = 6,
        Fts256 = 7,
        Fts512 = 8,
        Fts1024 = 9,
        Fts2048 = 10,
        Fts4096 = 11,
        Fts8192 = 12
    }
}
