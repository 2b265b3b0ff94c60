/*
 * Pairs a stored string value with the text shown for it.
 */
namespace Falcon.Core.Entities
{
    public class ValueDisplayPair
    {
        public string Value { get; set; }
        public string Display { get; set; }
    }
}
