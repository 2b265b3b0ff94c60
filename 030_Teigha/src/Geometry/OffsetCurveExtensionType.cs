/*
 * Three extension types: Fillet 0, Chamfer 1, Extend 2.
 */
namespace Teigha.Geometry
{
    public enum OffsetCurveExtensionType
    {
        Fillet,
        Chamfer,
        Extend
    };
}
