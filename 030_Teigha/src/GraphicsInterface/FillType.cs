/*
 * FillAlways is 1 and FillNever 2; 0 has no name yet is the default.
 */
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    [Wrapper("OdGiFillType")]
    public enum FillType
    {
        FillAlways = 1,
        FillNever
    }
}
