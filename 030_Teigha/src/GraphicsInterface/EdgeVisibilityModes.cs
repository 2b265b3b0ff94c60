/*
 * Edge visibility bits 1, 2, 4 and 8 that can be combined; None is 0.
 */
namespace Teigha.GraphicsInterface
{
    public enum EdgeVisibilityModes
    {
        None = 0x00,
        Visible = 0x01,
        Silhouette = 0x02,
        Obscured = 0x04,
        Intersection = 0x08
    }
}
