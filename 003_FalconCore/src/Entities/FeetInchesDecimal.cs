/*
 * Formats an inch distance as whole feet plus decimal inches; user and common values are both
 * inches, so the two conversions return their input unchanged.
 */
namespace Falcon.Core.Entities
{
    public class FeetInchesDecimal : UnitOfMeasure
    {
        public int Denominator { get; set; }
        public FeetInchesDecimal(string id, string name)
            : base(id, name)
        {
            // Default precision handed to the fraction calculator; only its whole-inch count is
            // used below.
            Denominator = 512;
        }

        public override string GetLinearMesurement(double inchesDistance)
        {
            var fractionCalc = new InchFractionCalculator();
            var result = fractionCalc.GetInchesFraction(inchesDistance, Denominator);
            int feet = result.Inches / 12;
            // Feet come from the calculator's whole inches, but the remainder comes from the raw
            // distance: for 30.25 with 30 whole inches, feet is 2 and the text is 2' 6.2500".
            double inches = inchesDistance - (feet * 12);            
            return string.Format("{0}' {1:F4}\"", feet, inches);
        }

        public override string GetUnitLabel()
        {
            return "IN";
        }

        public override double GetCommanValue(double value)
        {
            return value;
        }

        public override double GetUserValue(double commonValue)
        {
            return commonValue;
        }
    }
}
