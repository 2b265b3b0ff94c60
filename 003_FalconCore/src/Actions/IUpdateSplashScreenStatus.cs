/*
 * Contract for splash screen feedback: set the presenter, then post status text or show messages.
 */
using Falcon.Core.Interfaces;

namespace Falcon.Core.Actions
{
    public interface IUpdateSplashScreenStatus
    {
        void Update(string description);
        void SetSplashScreen(ISplashScreenPresenter splashScreenPresenter);
        void DisplayMessage(string message);
    }
}
