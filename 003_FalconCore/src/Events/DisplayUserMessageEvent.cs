/*
 * Domain event carrying one StartMessage flag, which its only constructor requires.
 */
using Falcon.Core.Engine;

namespace Falcon.Core.Events
{
    public class DisplayUserMessageEvent : IDomainEvent
    {
        public DisplayUserMessageEvent(bool startMessage)
        {
            StartMessage = startMessage;
        }

        public bool StartMessage { get; set; }
    }
}
