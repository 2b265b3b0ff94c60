using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using DirectShowLib;
using Microsoft.Win32;
using VisioForge.MediaPlayer.Resources;
using VisioForge.Shared.DirectShowLib;
using VisioForge.Shared.DirectShowLib.Grf;
using VisioForge.Types;
using VisioForge.Types.Events;
using VisioForge.Types.VideoEffects;

namespace VisioForge.MediaPlayer
{
    /// <summary>
    /// Class MediaPlayerSlave.
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Handles the Paint event of the ParentControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PaintEventArgs" /> instance containing the event data.</param>
        private void ParentControl_Paint(object sender, PaintEventArgs e)
        {
            // The HDC stays borrowed from the Graphics until ReleaseHdc; while it is held, the
            // Graphics object must not be used for drawing, so nothing else may run between these
            // calls.
            var hdc = e.Graphics.GetHdc();

            // In windowless mode the renderer owns no window, so it only redraws when the host
            // forwards its own paint; skipping this leaves stale or blank video after the window
            // is uncovered.
            _vmrWindowlessCtl9.RepaintVideo(_parentControl.Handle, hdc);

            e.Graphics.ReleaseHdc(hdc);
        }

        /// <summary>
        /// Handles the Resize event of the _parentControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void _parentControl_Resize(object sender, EventArgs e)
        {
            // Passing null as the source rectangle keeps the whole video frame, while the
            // destination is the full client area, so the picture is re-fitted to the new size.
            _vmrWindowlessCtl9.SetVideoPosition(null, DsRect.FromRectangle(_parentControl.ClientRectangle));
        }

        /// <summary>
        /// Handles the Move event of the _parentControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _parentControl_Move(object sender, EventArgs e)
        {
            // A move can change where the client area sits on screen without a resize, so the
            // renderer is given the same full-client destination again.
            _vmrWindowlessCtl9.SetVideoPosition(null, DsRect.FromRectangle(_parentControl.ClientRectangle));
        }

        /// <summary>
        /// Handles the DisplaySettingsChanged event of the SystemEvents control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            // The renderer draws straight to the display, so it must be told when the mode changes
            // to re-create its drawing surfaces.
            _vmrWindowlessCtl9.DisplayModeChanged();
        }

        /// <summary>
        /// Delegate for error events.
        /// </summary>
        /// <param name="args">The <see cref="ErrorsEventArgs" /> instance containing the event data.</param>
        private delegate void ErrorEventDelegate(ErrorsEventArgs args);
    }
}
