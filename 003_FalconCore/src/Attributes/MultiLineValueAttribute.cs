/*
 * ValueAttribute subtype with no members; it inherits Label and Mask unchanged.
 */
namespace Falcon.Core.Attributes
{
    public class MultiLineValueAttribute : ValueAttribute
    {
    }
}
