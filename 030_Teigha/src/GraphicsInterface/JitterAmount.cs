/*
 * Jitter levels from 1 to 3; 0 has no name but is the default.
 */
namespace Teigha.GraphicsInterface
{
    public enum JitterAmount
    {
        JitterLow = 1,
        JitterMedium = 2,
        JitterHigh = 3
    }
}
