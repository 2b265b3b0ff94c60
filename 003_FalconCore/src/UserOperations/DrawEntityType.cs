/*
 * Names the three entity kinds it lists: line, arc and circle.
 */
namespace Falcon.Core.UserOperations
{
    public enum DrawEntityType
    {
        Line,
        Arc,
        Circle
    }
}
