/*
 * Forwards startup status text to a splash screen presenter set through SetSplashScreen, and shows
 * message boxes owned by that presenter's view.
 */
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using System.Windows.Forms;

namespace Falcon.Core.Actions
{
    public class UpdateSplashScreenStatus : IUpdateSplashScreenStatus
    {
        private ISplashScreenPresenter _splashScreenPresenter;
        public void SetSplashScreen(ISplashScreenPresenter splashScreenPresenter)
        {
            _splashScreenPresenter = splashScreenPresenter;
        }

        public void Update(string description)
        {
            if (_splashScreenPresenter != null)
            {
                // Adds a trailing ellipsis only once: "Loading User Settings" becomes "Loading
                // User Settings...", and text already ending in it is left unchanged.
                if (!description.EndsWith("..."))
                {
                    description += "...";
                }
                _splashScreenPresenter.UpdateSplashScreen(description);
            }

        }

        public void DisplayMessage(string message)
        {
            // Requires SetSplashScreen to have been called first; a non-null view must be an
            // IWin32Window to become the owner.
            var view = _splashScreenPresenter.GetView();
            if (view != null)
            {
                MessageBox.Show((IWin32Window)view, message);
            }
            else
            {
                MessageBox.Show(message);
            }
        }
    }
}
