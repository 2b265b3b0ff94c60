/*
 * InheritAutoTransform is 0, None 1 and TransformObject 2; Model jumps to 4, and 3 has no name.
 */
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    [Wrapper("OdGiMapper::AutoTransform")]
    public enum AutoTransform
    {
        InheritAutoTransform,
        None,
        TransformObject,
        Model = 4
    }
}
