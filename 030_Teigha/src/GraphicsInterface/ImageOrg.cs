/*
 * Nine image organizations numbered 0 to 8, with Bitonal as 0.
 */
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    public enum ImageOrg
    {
        Bitonal,
        Palette,
        Gray,
        RGBA,
        BGRA,
        ARGB,
        ABGR,
        BGR,
        RGB
    }
}
