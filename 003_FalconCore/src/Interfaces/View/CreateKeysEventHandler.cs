/*
 * Event data carrying the machine key to create keys for.
 */
using System;

namespace Falcon.Core.Interfaces.View
{
    public class CreateKeysEventHandler : EventArgs
    {
        public string MachineKey { get; set; }
    }
}
