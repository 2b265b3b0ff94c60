/*
 * The kinds of result a 3D device reply can be classified as.
 */
namespace Falcon.Core.Device.Disto3D
{
    public enum Disto3DResultType
    {
        Unknown,
        Error,
        SlopeMeasurement,
        HorizontalMeasurement,
        HorizontalAngle,
        VerticalAngle
    }
}
