/*
 * Two lifetimes for registrations: Transient = 0, which is the default, and Singleton = 1.
 */
namespace Falcon.Core.IOC
{
    public enum DependencyLifecycle
    {
        Transient,
        Singleton
    }
}
