/*
 * Formats an inch distance as whole inches with an optional fraction and no feet split, and treats
 * user and common values as the same inches.
 */
namespace Falcon.Core.Entities
{
    public class InchesFraction : UnitOfMeasure
    {
        public int Denominator { get; set; }
        public InchesFraction(string id, string name, int denominator)
            : base(id, name)
        {
            Denominator = denominator;
        }

        public override string GetLinearMesurement(double inchesDistance)
        {
            var fractionCalc = new InchFractionCalculator();
            var result = fractionCalc.GetInchesFraction(inchesDistance, Denominator);
            // With no fraction only whole inches print, such as 30"; otherwise 30 inches and 3/8
            // give 30" 3/8, using the result's own denominator rather than the property.
            if (result.Numerator == 0)
            {
                return string.Format("{0}\"", result.Inches);
            }
            return string.Format("{0}\" {1}/{2}", result.Inches, result.Numerator, result.Denominator);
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
