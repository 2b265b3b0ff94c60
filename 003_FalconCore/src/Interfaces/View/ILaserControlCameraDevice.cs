/*
 * Laser control with a camera. It raises nudge, fast move, close, save image, zoom, brightness,
 * jog, image click and flip events, and it receives a camera image together with a crosshair
 * Point.
 */
using System;
using System.Drawing;

namespace Falcon.Core.Interfaces.View
{
    public interface ILaserControlCameraDevice
    {
        event EventHandler<NudgeEventArgs> Nudge;
        event EventHandler<NudgeEventArgs> FastMove;
        event EventHandler LaserControlClosed;
        event EventHandler SaveImage;
        /// <summary>
        /// ZoomChanged and JogChanged share the ZoomJogLevelChanged argument type.
        /// </summary>
        event EventHandler<ZoomJogLevelChanged> ZoomChanged;
        event EventHandler<BrightnessLevelChanged> BrightnessChanged;
        event EventHandler<ZoomJogLevelChanged> JogChanged;
        event EventHandler<ImageClicked> ImageClicked;
        event EventHandler<LaserCameraFlipClicked> FlipClicked;
        void SetCameraImage(Image image, Point crosshair);
        void ShowControl();
        void SetVisibility(bool visibility);
        void CloseView();
        void HideView();
        bool Flipped { get; set; }
        void DisableTakeMeasurement();
    }
}
