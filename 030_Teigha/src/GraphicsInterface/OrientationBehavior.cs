/*
 * Three orientation behaviors: World 0, Screen 1, ZAxis 2.
 */
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    [Wrapper("OrientationTransformBehavior")]
    public enum OrientationBehavior
    {
        World,
        Screen,
        ZAxis
    }
}
