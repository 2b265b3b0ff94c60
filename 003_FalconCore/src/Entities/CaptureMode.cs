/*
 * Capture modes, ranging from single points to shapes, planes and laser repositioning.
 */
namespace Falcon.Core.Entities
{
    public enum CaptureMode
    {
        Point,
        Line,
        Arc,
        ThreePointCircle,
        EstablishPlane,
        RepositioningLaser
    }
}
