/*
 * Splash screen presenter that adds Display, Close, status text updates and a GetView method.
 */
using Falcon.Core.Interfaces.View;

namespace Falcon.Core.Interfaces
{
    public interface ISplashScreenPresenter : IPresenter<ISplashScreen>
    {
        void Display();
        void Close();
        void UpdateSplashScreen(string description);

        ISplashScreen GetView();
    }
}
