/*
 * Holds a measurement as entered text, a validity flag and a number. CreateStandard builds a valid
 * value from a number, and GetCommonValue passes Value through an IDistanceConverter.
 */
using System.Globalization;
using Falcon.Core.UserOperations;

namespace Falcon.Core.Attributes
{
    public class LinearMeasurementValue
    {
        public string EnteredText { get; set; }
        public bool IsValid { get; set; }
        public double Value { get; set; }

        public static LinearMeasurementValue CreateStandard(double value)
        {
            // The invariant culture keeps a dot as the separator, so 2.5 gives the text "2.5"
            // under any locale.
            var newValue = new LinearMeasurementValue { EnteredText = value.ToString(CultureInfo.InvariantCulture), IsValid = true, Value = value };
            return newValue;
        }

        public double GetCommonValue(IDistanceConverter converter)
        {
            return converter.GetCommanValue(Value);
        }
    }
}
