/*
 * Domain event reporting a CaptureMode set at construction, which can be changed later.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities;

namespace Falcon.Core.Events
{
    public class CaptureModeChanged : IDomainEvent
    {
        public CaptureModeChanged(CaptureMode mode)
        {
            Mode = mode;

        }

        public CaptureMode Mode { get; set; }
    }
}
