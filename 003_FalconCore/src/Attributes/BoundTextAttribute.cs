/*
 * Attribute holding a MultiLine flag and a Lines count, with no checks on either value.
 */
namespace Falcon.Core.Attributes
{
    public class BoundTextAttribute : System.Attribute
    {
        public bool MultiLine { get; set; }
        public int Lines { get; set; }
    }
}
