/*
 * Domain event whose only payload is a Parameters string, null unless assigned.
 */
using Falcon.Core.Engine;
using System;

namespace Falcon.Core.Events
{
    public class ConnectToLaser:IDomainEvent
    {
        public String Parameters { get; set; } 
    }
}
