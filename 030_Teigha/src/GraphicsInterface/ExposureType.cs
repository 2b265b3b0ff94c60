/*
 * Automatic is 0 and the default; Logarithmic is 1.
 */
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    public enum ExposureType
    {
        Automatic,
        Logarithmic
    }
}
