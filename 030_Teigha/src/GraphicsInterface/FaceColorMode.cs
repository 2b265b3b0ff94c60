/*
 * Six face color modes, from None 0 through Desaturate 5.
 */
namespace Teigha.GraphicsInterface
{
    public enum FaceColorMode
    {
        None = 0,
        ObjectColor = 1,
        BackgroundColor = 2,
        Mono = 3,
        Tint = 4,
        Desaturate = 5
    }
}
