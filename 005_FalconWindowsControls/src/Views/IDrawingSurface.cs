using devDept.Eyeshot;
using Falcon.Core.Entities;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// The drawing area of the main window: the viewport, the user's display settings and the view.
    /// </summary>
    public interface IDrawingSurface
    {
        ViewportLayout BaseViewPort { get; }
        void ApplyUserSettings(UserSettings settings);
        void SetView(ViewType viewType);
    }
}
