/*
 * Maps three capture modes to labels with spaces or shorter words, and falls back to the enum
 * member's name for every other mode.
 */
namespace Falcon.Core.Entities
{
    public static class CaptureModeExtensionMethods
    {
        public static string DisplayName(this CaptureMode captureMode)
        {
            // ThreePointCircle is shown as just Circle.
            if (captureMode == CaptureMode.ThreePointCircle)
                return "Circle";
            if (captureMode == CaptureMode.EstablishPlane)
                return "Establish Plane";
            if (captureMode == CaptureMode.RepositioningLaser)
                return "Repositioning Laser";
            return captureMode.ToString();
        }
    }
}
