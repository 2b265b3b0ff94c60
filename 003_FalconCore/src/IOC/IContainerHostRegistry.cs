/*
 * Contract for registering services. Register maps a service T, which must be a reference type, to
 * an implementation TR assignable to T. The other members register by handler or scan a whole
 * Assembly.
 */
using System.Reflection;

namespace Falcon.Core.IOC
{
    public interface IContainerHostRegistry
    {
        void Register<T, TR>(DependencyLifecycle lifecycle) where T : class where TR : T;
        void Register<T, TR>() where T : class where TR : T;
        void RegisterHandler<T, TR>() where T : class where TR : T;
        void RegisterActivities(Assembly assembly);
        void RegisterContainSettings(Assembly assembly);
        void RegisterContainJobDetails(Assembly assembly);
    }
}
