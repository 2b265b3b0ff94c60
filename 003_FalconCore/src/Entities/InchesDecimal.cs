/*
 * Decimal-inch unit: conversions to and from the common value return the number unchanged, and
 * display formats the inch distance to four decimal places with an inch mark.
 */
namespace Falcon.Core.Entities
{
    public class InchesDecimal : UnitOfMeasure
    {
        public InchesDecimal(string id, string name)
            : base(id, name)
        { }

        public override string GetLinearMesurement(double inchesDistance)
        {
            // F4 rounds to four places, so 1.23456 gives 1.2346".
            return string.Format("{0:F4}\"", inchesDistance);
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
