/*
 * Three intersection kinds numbered 0 to 2, with Transverse as 0.
 */
using Teigha.Runtime;

namespace Teigha.Geometry
{
    [Wrapper("OdGe::ssiType")]
    public enum SurfaceSurfaceIntersectorType
    {
        Transverse,
        Tangent,
        AntiTangent
    }
}
