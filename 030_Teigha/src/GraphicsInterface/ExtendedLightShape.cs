/*
 * Five light shapes numbered 0 to 4, with Linear as 0.
 */
namespace Teigha.GraphicsInterface
{
    public enum ExtendedLightShape
    {
        Linear,
        Rectangle,
        Disk,
        Cylinder,
        Sphere
    }
}
