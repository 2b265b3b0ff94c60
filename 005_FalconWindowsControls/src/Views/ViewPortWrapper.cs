using System.Windows.Forms;
using devDept.Eyeshot;
using Falcon.Core.Entities;
using Falcon.Windows.Controls.Views.Controls;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// Holds the selectable viewport, filling the wrapper.
    /// </summary>
    public class ViewPortWrapper : UserControl
    {
        public ViewPortWrapper()
        {
            ViewPort = new SelectableViewportLayout { Dock = DockStyle.Fill, Name = "ViewPort", Selectable = true, AllowCrossing = true, AllowEnclosed = true };
            Controls.Add(ViewPort);
        }

        public SelectableViewportLayout ViewPort { get; private set; }
    }

    public static class ViewportExtensions
    {
        /// <summary>
        /// Turns the viewport to one of the standard views; the view cube positions show the nearest
        /// standard view.
        /// </summary>
        public static void SetView(this ViewportLayout viewport, ViewType viewType, bool zoomFit, bool animate)
        {
            var standard = viewType <= ViewType.Trimetric ? (devDept.Eyeshot.viewType)(int)viewType : viewType.ToString().Contains("Top") ? devDept.Eyeshot.viewType.Top : devDept.Eyeshot.viewType.Isometric;
            viewport.SetView(standard, zoomFit, animate);
        }
    }
}
