/*
 * On ApplicationExit, disposes the device the device provider currently holds, releasing it as the
 * application closes.
 */
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Actions
{
    public class DisposeOfDeviceAction : Handles<ApplicationExit> 
    {
        private readonly IProvideDevice _deviceProvider;

        public DisposeOfDeviceAction(IProvideDevice deviceProvider)
        {
            _deviceProvider = deviceProvider;
        }

        public void Handle(ApplicationExit args)
        {
            _deviceProvider.GetDevice().Dispose();
        }
    }
}
