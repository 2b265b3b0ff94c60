/*
 * Four lighting models numbered 0 to 3, with Invisible as 0.
 */
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    public enum LightingModel
    {
        Invisible,
        Constant,
        Phong,
        Gooch
    }
}
