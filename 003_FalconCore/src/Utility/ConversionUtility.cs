namespace Falcon.Core.Utility
{
    /// <summary>
    /// Converts between millimetres and the common unit (inches) that all math is done in.
    /// </summary>
    public static class ConversionUtility
    {
        public const decimal MillimetersPerInch = 25.4m;

        public static decimal MMToCommon(decimal millimeters)
        {
            return millimeters / MillimetersPerInch;
        }

        public static decimal CommonToMilimeters(decimal common)
        {
            return common * MillimetersPerInch;
        }
    }
}
