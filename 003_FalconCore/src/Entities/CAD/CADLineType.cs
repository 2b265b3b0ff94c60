/*
 * Two-value choice with ByLayer = 0 and ByEntity = 1, so default(CADLineType) is ByLayer.
 */
namespace Falcon.Core.Entities.CAD
{
    public enum CADLineType
    {
        ByLayer,
        ByEntity
    }
}
