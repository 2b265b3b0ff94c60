/*
 * Unit kinds as distinct single bits, Distance 1 up to Percentage 32 plus AngleNotTransformed
 * 65536, so they can be ORed; Unitless is 0.
 */
namespace Teigha.DatabaseServices
{
    public enum UnitType
    {
        Unitless = 0,
        Distance = 1,
        Angle = 2,
        Area = 4,
        Volume = 8,
        Currency = 16,
        Percentage = 32,
        AngleNotTransformed = 65536
    }
}
