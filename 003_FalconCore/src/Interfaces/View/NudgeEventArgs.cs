/*
 * Carries the direction of a nudge as a NudgeDirection value. The constructor sets it and the
 * public setter lets handlers change it.
 */
using System.Windows.Forms;
using Falcon.Core.Device;
using Falcon.Core.Entities.Enums;
using Falcon.Core.Utility;

namespace Falcon.Core.Interfaces.View
{
    public class NudgeEventArgs
    {
        public NudgeDirection Direction { get; set; }

        public NudgeEventArgs(NudgeDirection direction)
        {
            Direction = direction;
        }
    }
}
