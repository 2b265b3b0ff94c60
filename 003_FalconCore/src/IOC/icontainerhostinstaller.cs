/*
 * Contract for a module that adds its registrations to a given IContainerHostRegistry.
 */
namespace Falcon.Core.IOC
{
    public interface IContainerHostInstaller
    {
        void Install(IContainerHostRegistry registry);
    }
}
