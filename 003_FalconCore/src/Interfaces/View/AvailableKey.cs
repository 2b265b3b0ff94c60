/*
 * Holds a display name paired with its key string.
 */
namespace Falcon.Core.Interfaces.View
{
    public class AvailableKey
    {
        public string Name { get; set; }

        public string Key { get; set; }
    }
}
