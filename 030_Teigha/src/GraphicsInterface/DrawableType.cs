using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    /// <summary>
    /// The values follow declaration order from 0 to 11, so a new type must go at the end to keep
    /// existing numbers.
    /// </summary>
    [Wrapper("DrawableType")]
    public enum DrawableType
    {
        Geometry,                // OdGiDrawable
        DistantLight,            // OdGiDistantLight
        PointLight,              // OdGiPointLight
        SpotLight,               // OdGiSpotLight
        /// <summary>
        /// AmbientLight keeps its position at 4, so later members keep their values.
        /// </summary>
        AmbientLight,            // OdGiAmbientLight reversed for compatibility
        SolidBackground,         // OdGiSolidBackground
        GradientBackground,      // OdGiGradientBackground
        ImageBackground,         // OdGiImageBackground
        GroundPlaneBackground,   // OdGiGroundPlaneBackground
        Viewport,                // OdGiViewport
        WebLight,                // OdGiWebLight
        SkyBackground            // OdGiSkyBackground
    }
}
