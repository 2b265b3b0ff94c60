/*
 * Five projections numbered 0 to 4, with InheritProjection as 0.
 */
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    [Wrapper("OdGiMapper::Projection")]
    public enum Projection
    {
        InheritProjection,
        Planar,
        Box,
        Cylinder,
        Sphere
    }
}
