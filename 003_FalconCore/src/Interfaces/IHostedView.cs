/*
 * Base view contract: a title and a ValidateView check returning bool.
 */
namespace Falcon.Core.Interfaces
{
    public interface IHostedView
    {
        bool ValidateView();
        string Title { get; }
    }
}
