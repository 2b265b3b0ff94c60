/*
 * Three attenuation types numbered 0 to 2, with None as 0.
 */
namespace Teigha.GraphicsInterface
{
    public enum AttenuationType
    {
        None,
        InverseLinear,
        InverseSquare
    }
}
