/*
 * Face modifier bits Opacity 1 and Specular 2; None is 0.
 */
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    public enum FaceModifiers
    {
        None = 0x00,
        Opacity = 0x01,
        Specular = 0x02
    }
}
