/*
 * Displays an inch distance in meters, centimeters or millimeters. The conversions between user
 * and common values treat the user value as millimeters, whichever unit is chosen.
 * MetricExtensions supplies the unit suffix for the text.
 */
using System;

namespace Falcon.Core.Entities
{
    public class MetricUnitOfMeasure : UnitOfMeasure
    {
        /// <summary>
        /// Each value is the number of units in one meter, so casting it gives the scale factor.
        /// </summary>
        public enum MetricUnit
        {
            Meter = 1,
            Centimeter = 100, 
            Milimeter = 1000
        }

        private const double INCH_TO_METER = 0.0254;
        public MetricUnit Unit { get; set; }

        public MetricUnitOfMeasure(string id, string name, MetricUnit unit)
            : base(id, name)
        {
            Unit = unit;
        }

        public override string GetLinearMesurement(double inchesDistance)
        {
            // For 10 inches in millimeters: 10 × 0.0254 × 1000 = 254, shown as 254.0 mm; the N
            // formats also apply the current culture's separators.
            double value = inchesDistance * INCH_TO_METER * (int)Unit;
            switch (Unit)
            {
                case MetricUnit.Milimeter:
                    return string.Format("{0:N1} {1}", value, Unit.GetLinearUnitString());
                case MetricUnit.Centimeter:
                    return string.Format("{0:N2} {1}", value, Unit.GetLinearUnitString());
                case MetricUnit.Meter:
                    return string.Format("{0:N3} {1}", value, Unit.GetLinearUnitString());
            }
            return string.Format("{0:N6} {1}", value, Unit.GetLinearUnitString());
        }

        public override string GetUnitLabel()
        {
            // The label stays MM for every Unit.
            return "MM";
        }

        public override double GetCommanValue(double value)
        {
           // Use common value for math, APIs, comparing, etc
           // Use user (metric) value for UI/input
            
            return (double)Utility.ConversionUtility.MMToCommon(Convert.ToDecimal(value));            
        }

        public override double GetUserValue(double commonValue)
        {
             return (double)Utility.ConversionUtility.CommonToMilimeters(Convert.ToDecimal(commonValue)); 
        }
    }

    public static class MetricExtensions
    {
        public static string GetLinearUnitString(this MetricUnitOfMeasure.MetricUnit unit)
        {
            switch (unit)
            {
                case MetricUnitOfMeasure.MetricUnit.Meter:
                    return "m";
                case MetricUnitOfMeasure.MetricUnit.Centimeter:
                    return "cm";
                case MetricUnitOfMeasure.MetricUnit.Milimeter:
                    return "mm";
                default:
                    // Any enum value other than the three defined ones throws.
                    throw new System.Exception(string.Format("Unknown MetricUnit - {0}", unit));
            }
        }
    }
}
