/*
 * Shows a hosted view and returns a bool result.
 */
namespace Falcon.Core.Interfaces
{
    public interface IHostView
    {
        bool ShowView(IHostedView view);
    }
}
