/*
 * Event data carrying the key text the user entered.
 */
using System;

namespace Falcon.Core.Interfaces.View
{
    public class EnterKeyEventHandler : EventArgs
    {
        public string Key { get; set; }
    }
}
