/*
 * Opens views by resolving their presenter through the engine singleton, which registers it for
 * domain events. The second overload sets Parameters before calling ShowView.
 */
using Falcon.Core.Interfaces;

namespace Falcon.Core.Engine
{
    internal class ViewLauncher : IViewLauncher
    {
        private readonly ICoreEngine _coreEngine;

        public ViewLauncher()
        {
            _coreEngine = CoreEngine.Instance;
        }

        public void LaunchView<T>()
        {
            var presenter = _coreEngine.ResolveView<T>();

            presenter.ShowView();
        }

        public void LaunchView<T>(object parameters)
        {
            var presenter = _coreEngine.ResolveView<T>();
            presenter.Parameters = parameters;
            presenter.ShowView();
        }
    }
}
