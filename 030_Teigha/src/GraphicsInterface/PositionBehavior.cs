/*
 * Five position behaviors numbered 0 to 4, with World as 0 and the default.
 */
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    [Wrapper("PositionTransformBehavior")]
    public enum PositionBehavior
    {
        World,
        Viewport,
        Screen,
        ScreenLocalOrigin,
        WorldWithScreenOffset
    }
}
