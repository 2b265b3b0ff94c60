/*
 * Registers the pool user operations and the shared liner plane with the container, and subscribes
 * the liner plane handler to measured-item events.
 */
using Falcon.Core.Device;
using Falcon.Core.Engine;
using Falcon.Core.IOC;

namespace Falcon.Core.Pool
{
    public class PoolInstaller : IContainerHostInstaller
    {
        public void Install(IContainerHostRegistry registry)
        {
            registry.Register<IPoolPointUserOperation, PoolPointUserOperation>();
            registry.Register<IPoolLinePlaneOperation, PoolLinerPlaneOperation>();
            // Singleton so the operation that sets the plane and the handler that reads it see one
            // shared instance.
            registry.Register<IPoolLinerPlane, PoolLinerPlane>(DependencyLifecycle.Singleton);
            registry.RegisterHandler<Handles<MeasuredItemAddedEvent>, PoolLinerPlaneHandler>();
        }
    }
}
