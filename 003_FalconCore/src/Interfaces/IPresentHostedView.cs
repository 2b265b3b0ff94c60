/*
 * Presenter of a hosted view T constrained to IHostedView, with ShowView returning bool.
 */
namespace Falcon.Core.Interfaces
{
    public interface IPresentHostedView<T>
        where T: IHostedView
    {
        T HostedView { get; set; }
        bool ShowView();
    }
}
