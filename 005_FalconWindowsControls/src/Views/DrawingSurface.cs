/*
 * Wraps an Eyeshot viewport in a control that fills itself with a ViewPortWrapper and exposes the
 * wrapper's SelectableViewportLayout as both ViewPort and BaseViewPort. The constructor builds the
 * wrapper and switches off three lights, and ApplyUserSettings and SetView then act on that same
 * viewport.
 */
using System.Drawing;
using System.Windows.Forms;
using Falcon.Core.Entities;
using Falcon.Windows.Controls.Views.Controls;
using devDept.Eyeshot;

namespace Falcon.Windows.Controls.Views
{
    public class DrawingSurface : UserControl, IDrawingSurface
    {
        private ViewPortWrapper wrappedViewPort;
        private System.ComponentModel.IContainer components = null;

        public DrawingSurface()
        {
            // Must come first because ViewPort reads wrappedViewPort, which stays null until
            // InitializeComponent creates it.
            this.InitializeComponent();
            ViewPort.Light1.Active = false;
            ViewPort.Light2.Active = false;
            ViewPort.Light3.Active = false;
        }

        public SelectableViewportLayout ViewPort
        {
            get { return this.wrappedViewPort.ViewPort; }
        }

        public void ApplyUserSettings(UserSettings settings)
        {
            // UserSetting leaves the background as it is, while Black, White and Blue replace only
            // the top color; any other value falls through the switch unchanged.
            if (settings.SurfaceOptions.BackgroundColorOverride != BackgroundColor.UserSetting)
            {
                switch (settings.SurfaceOptions.BackgroundColorOverride)
                {
                    case BackgroundColor.Black:
                        ViewPort.Background.TopColor = Color.Black;
                        break;
                    case BackgroundColor.White:
                        ViewPort.Background.TopColor = Color.White;
                        break;
                    case BackgroundColor.Blue:
                        ViewPort.Background.TopColor = Color.Blue;
                        break;
                }
            }

            ViewPort.Shaded.ShadowMode = shadowType.None;
            ViewPort.Rendered.ShadowMode = shadowType.None;
            ViewPort.Wireframe.SilhouettesDrawingMode = silhouettesDrawingType.None;
            // The base size of 120 is scaled by the override's multiplier and truncated by the
            // cast, so a multiplier of 1.5 gives 180 and one of 1.33 gives 159.
            ViewPort.ViewCubeIcon.Size = (int) (120*ViewBoxSizeEx.Multiplier(settings.SurfaceOptions.ViewBoxSizeOverride));
        }

        public ViewportLayout BaseViewPort
        {
            get { return ViewPort; }
        }

        public void SetView(ViewType viewType)
        {
            // Refresh follows so that the new view is drawn at once.
            ViewPort.SetView(viewType, true, false);
            ViewPort.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.wrappedViewPort = new ViewPortWrapper();
            this.SuspendLayout();

            this.wrappedViewPort.Name = "wrappedViewPort";
            this.wrappedViewPort.Dock = DockStyle.Fill;
            this.wrappedViewPort.Location = new Point(0, 0);
            this.wrappedViewPort.Size = new Size(520, 375);
            this.wrappedViewPort.TabIndex = 1;

            this.Name = "DrawingSurface";
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Size = new Size(520, 375);
            this.Controls.Add(this.wrappedViewPort);
            this.ResumeLayout(false);
        }
    }
}
