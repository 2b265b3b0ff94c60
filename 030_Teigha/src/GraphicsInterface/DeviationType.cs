/*
 * Five deviation kinds numbered 0 to 4, with MaxDevForCircle as 0.
 */
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    [Wrapper("OdGiDeviationType")]
    public enum DeviationType
    {
        MaxDevForCircle,
        MaxDevForCurve,
        MaxDevForBoundary,
        MaxDevForIsoline,
        MaxDevForFacet
    }
}
