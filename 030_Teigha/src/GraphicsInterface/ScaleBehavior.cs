/*
 * Five scale behaviors numbered 0 to 4, with World as 0.
 */
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    [Wrapper("ScaleTransformBehavior")]
    public enum ScaleBehavior
    {
        World,
        Viewport,
        Screen,
        ViewportLocalOrigin,
        ScreenLocalOrigin
    }
}
