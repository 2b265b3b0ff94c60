/*
 * Four size options with implicit values None = 0, Half = 1, OneAndAHalf = 2 and Double = 3.
 */
namespace Falcon.Core.Entities
{
    public enum ViewBoxSize
    {
        None,
        Half,
        OneAndAHalf,
        Double,
    }
}
