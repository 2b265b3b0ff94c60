/*
 * NoOrientation is 0, Clockwise 1 and CounterClockwise -1, so the sign gives the direction.
 */
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    [Wrapper("OdGiOrientationType")]
    public enum OrientationType
    {
        NoOrientation,
        Clockwise,
        CounterClockwise = -1
    }
}
