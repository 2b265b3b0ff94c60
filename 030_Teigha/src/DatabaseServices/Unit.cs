/*
 * Raster image units from 0 to 20. Values 1 to 10 mean other units than in UnitsValue, e.g. 5 is
 * Inch here but Centimeters there; from 11 to 20 both enums agree.
 */
using Teigha.Runtime;

namespace Teigha.DatabaseServices
{
    [Wrapper("OdGiRasterImage::Units")]
    public enum Unit
    {
        None = 0,
        Millimeter = 1,
        Centimeter = 2,
        Meter = 3,
        Kilometer = 4,
        Inch = 5,
        Foot = 6,
        Yard = 7,
        Mile = 8,
        Microinches = 9,
        Mils = 10,
        Angstroms = 11,
        Nanometers = 12,
        Microns = 13,
        Decimeters = 14,
        Dekameters = 15,
        Hectometers = 16,
        GigaMeters = 17,
        Astronomical = 18,
        LightYears = 19,
        Parsecs = 20
    }
}
