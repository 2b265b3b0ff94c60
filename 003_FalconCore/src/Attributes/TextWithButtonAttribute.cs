/*
 * Attribute holding a field Label, a ValueLocation string and a ButtonLabel for a text box paired
 * with a button.
 */
namespace Falcon.Core.Attributes
{
    public class TextWithButtonAttribute : System.Attribute
    {
        public string Label { get; set; }
        public string ValueLocation { get; set; }
        public string ButtonLabel { get; set; }
    }
}
