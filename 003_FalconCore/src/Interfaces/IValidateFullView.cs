/*
 * A single ValidateView check returning bool, without the IHostedView title.
 */
namespace Falcon.Core.Interfaces
{
    public interface IValidateFullView
    {
        bool ValidateView();
    }
}
