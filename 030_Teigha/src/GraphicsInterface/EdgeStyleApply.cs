/*
 * ApplyToDefault is 0 and the default; ApplyToAll is 1.
 */
namespace Teigha.GraphicsInterface
{
    public enum EdgeStyleApply
    {
        ApplyToDefault,
        ApplyToAll
    }
}
