using System.Windows.Forms;
using Falcon.Core.Communication;

namespace Falcon.Core.Interfaces.View
{
    public class AvailableSocket
    {
        public string Name { get; set; }
        public string Id { get; set; }
    }
}
