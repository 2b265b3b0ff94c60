/*
 * Display setting bits 1, 2, 4 and 8 that combine with OR; None is 0.
 */
namespace Teigha.GraphicsInterface
{
    public enum DisplaySettings
    {
        None = 0,
        Backgrounds = 1,
        Lighting = 1 << 1,
        Materials = 1 << 2,
        Textures = 1 << 3
    }
}
