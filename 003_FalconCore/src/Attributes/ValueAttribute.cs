/*
 * Base attribute with a Label and a Mask flag; LinearMeasurementValueAttribute subclasses it
 * without additions.
 */
namespace Falcon.Core.Attributes
{
    public class ValueAttribute : System.Attribute
    {
        public string Label { get; set; }
        public bool Mask { get; set; }
    }

    public class LinearMeasurementValueAttribute : ValueAttribute
    {
    }
}
