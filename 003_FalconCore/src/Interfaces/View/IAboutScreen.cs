/*
 * About screen with a single ShowView call.
 */
namespace Falcon.Core.Interfaces.View
{
    public interface IAboutScreen
    {
        void ShowView();
    }
}
