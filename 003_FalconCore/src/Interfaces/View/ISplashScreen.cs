/*
 * Splash screen that can display, close and update its status text.
 */
namespace Falcon.Core.Interfaces.View
{
    public interface ISplashScreen
    {
        void Display();
        void CloseSplashScreen();
        void UpdateStatus(string description);
    }
}
