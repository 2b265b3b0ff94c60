/*
 * Five diagnostic modes numbered 0 to 4, with Off as 0 and the default.
 */
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    public enum DiagnosticMode
    {
        Off,
        Grid,
        Photon,
        Samples,
        BSP
    }
}
