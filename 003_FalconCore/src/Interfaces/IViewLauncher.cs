/*
 * Launches a view chosen by type T, with optional parameters.
 */
namespace Falcon.Core.Interfaces
{
    public interface IViewLauncher
    {
        void LaunchView<T>();
        void LaunchView<T>(object parameters);
    }
}
