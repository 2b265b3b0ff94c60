/*
 * Five filters numbered 0 to 4, with Box as 0.
 */
namespace Teigha.GraphicsInterface
{
    public enum Filter
    {
        Box,
        Triangle,
        Gauss,
        Mitchell,
        Lanczos
    }
}
