using Teigha.Runtime;

namespace Teigha.Geometry
{
    /// <summary>
    /// ExternalEntityUndefined is last, with value 3.
    /// </summary>
    public enum ExternalEntityKind
    {
        AcisEntity,     // AcisEntity Kind
        Ge3dCurveEntity, // Ge3dCurveEntity Kind
        Ge3dSurfaceEntity,// Ge3dSurfaceEntity Kind
        ExternalEntityUndefined  // Undefined Kind
    }
}
