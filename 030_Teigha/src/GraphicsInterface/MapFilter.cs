/*
 * Default is 0 and None is 1, so an unset value reads as Default.
 */
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    [Wrapper("OdGiMaterialMap::Filter")]
    public enum MapFilter
    {
        Default,
        None
    }
}
