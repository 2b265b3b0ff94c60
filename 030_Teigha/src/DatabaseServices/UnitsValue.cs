/*
 * Drawing units from 0 to 20 with Undefined as 0. Values 1 to 10 follow a different order than
 * Unit, e.g. 4 is Millimeters here and Kilometer there, while 11 to 20 match.
 */
namespace Teigha.DatabaseServices
{
    public enum UnitsValue
    {
        Undefined = 0,
        Inches = 1,
        Feet = 2,
        Miles = 3,
        Millimeters = 4,
        Centimeters = 5,
        Meters = 6,
        Kilometers = 7,
        MicroInches = 8,
        Mils = 9,
        Yards = 10,
        Angstroms = 11,
        Nanometers = 12,
        Microns = 13,
        Decimeters = 14,
        Dekameters = 15,
        Hectometers = 16,
        Gigameters = 17,
        Astronomical = 18,
        LightYears = 19,
        Parsecs = 20
    }
}
