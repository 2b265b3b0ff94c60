/*
 * Holds a length split into whole inches plus a numerator over a denominator, as the measurement
 * formatters read it back.
 */
namespace Falcon.Core.Entities
{
    public class InchFractionResult
    {
        public int Inches { get; set; }
        public int Numerator { get; set; }
        public int Denominator { get; set; }
        public InchFractionResult(int inches, int numerator, int denominator)
        {
            Inches = inches;
            Numerator = numerator;
            Denominator = denominator;
        }
    }
}
