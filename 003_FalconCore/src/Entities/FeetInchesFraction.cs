/*
 * Formats an inch distance as feet, whole inches and an optional fraction at the configured
 * denominator; user and common values are both inches, so the conversions return their input.
 */
namespace Falcon.Core.Entities
{
    public class FeetInchesFraction : UnitOfMeasure
    {
        public int Denominator { get; set; }
        public FeetInchesFraction(string id, string name, int denominator)
            : base(id, name)
        {
            Denominator = denominator;
        }

        public override string GetLinearMesurement(double inchesDistance)
        {
            var fractionCalc = new InchFractionCalculator();
            var result = fractionCalc.GetInchesFraction(inchesDistance, Denominator);
            // Integer division splits the calculator's whole inches: 30 gives 2 feet and 6 inches,
            // so with 3/8 the text is 2' 6" 3/8.
            int feet = result.Inches / 12;
            int inches = result.Inches - (feet * 12);
            // A zero numerator drops the fraction entirely, giving 2' 6".
            if (result.Numerator == 0)
            {
                return string.Format("{0}' {1}\"",feet, inches);
            }
            return string.Format("{0}' {1}\" {2}/{3}",feet, inches, result.Numerator, result.Denominator);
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
