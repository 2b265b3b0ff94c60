/*
 * ValueAttribute subtype that adds nothing, so it inherits only Label and Mask.
 */
namespace Falcon.Core.Attributes
{
    public class LayerValueAttribute : ValueAttribute
    {
    }
}
