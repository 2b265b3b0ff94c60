/*
 * Attribute carrying a Label; TrimDetails puts it on its ClearPending action.
 */
namespace Falcon.Core.Attributes
{
    public class ButtonAttribute : System.Attribute
    {
        public string Label { get; set; }
    }
}
