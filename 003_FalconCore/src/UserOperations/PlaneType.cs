/*
 * Enumerates two plane kinds, ThreePoint and OnePoint, for user operations.
 */
namespace Falcon.Core.UserOperations
{
    public enum PlaneType
    {
        ThreePoint,
        OnePoint
    }
}
