/*
 * Carries a new zoom jog level as a plain integer.
 */
using Falcon.Core.Device;

namespace Falcon.Core.Interfaces.View
{
    public class ZoomJogLevelChanged
    {
        public int Level { get; set; }

        public ZoomJogLevelChanged(int level)
        {
            Level = level;
        }
    }
}
