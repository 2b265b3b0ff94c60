/*
 * Attribute pairing a Label with DataSource, a property name string; TrimDetails uses
 * "ExistingPlanes".
 */
namespace Falcon.Core.Attributes
{
    public class ChoiceAttribute : System.Attribute
    {
        public string Label { get; set; }
        public string DataSource { get; set; }
    }
}
