using Teigha.Runtime;

namespace Teigha.Geometry
{
    /// <summary>
    /// Unknown is 0, so an uncomputed result is the default.
    /// </summary>
    [Wrapper("OdGe::ssiConfig")]
    public enum SurfaceSurfaceIntersectorConfiguration
    {
        Unknown,  //!< Coincident type could not be computed
        Out,      //!< Solutions were not found outside define region
        In,       //!< Solutions were found inside define region
        Coincident//!< First surface is coincident with second
    }
}
