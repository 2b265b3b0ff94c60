/*
 * Pairs a hosted view with the host that displays it. ShowView passes the stored view to the host
 * and returns the host's result.
 */
using Falcon.Core.Interfaces;

namespace Falcon.Core.Presenters
{
    public class HostedViewPresenter<T> : IPresentHostedView<T> where T : IHostedView
    {
        private readonly IHostView _hoster;
        public T HostedView { get; set; }

        public HostedViewPresenter(T hostedView, IHostView hoster)
        {
            _hoster = hoster;
            HostedView = hostedView;
        }

        public bool ShowView()
        {
            return _hoster.ShowView(HostedView);
        }
    }
}
