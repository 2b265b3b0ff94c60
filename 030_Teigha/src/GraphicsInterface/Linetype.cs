/*
 * Eleven line patterns, numbered from Solid 1 up to SparseDot 11; the default value 0 has no name.
 */
namespace Teigha.GraphicsInterface
{
    public enum Linetype
    {
        Solid = 1,
        Dashed,
        Dotted,
        ShortDash,
        MediumDash,
        LongDash,
        DoubleShortDash,
        DoubleMediumDash,
        DoubleLongDash,
        MediumLongDash,
        SparseDot
    }
}
