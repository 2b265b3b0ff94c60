/*
 * Holds a display name paired with a socket identifier.
 */
using System.Windows.Forms;

namespace Falcon.Core.Interfaces.View
{
    public class AvailableSocket
    {
        public string Name { get; set; }
        public string Id { get; set; }
    }
}
