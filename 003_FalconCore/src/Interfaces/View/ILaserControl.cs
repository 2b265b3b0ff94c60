/*
 * Laser control panel that raises on, off, measure, new line and close events, with calls to show,
 * set visibility, dispose and disable measuring.
 */
using System;

namespace Falcon.Core.Interfaces.View
{
    public interface ILaserControl
    {
        event EventHandler LaserOn;
        event EventHandler LaserOff;
        event EventHandler TakeMeasurement;
        event EventHandler StartNewLine;
        event EventHandler ViewClose;
        void ShowControl();
        void SetVisibility(bool visible);
        void DisposeOfControl();

        void DisableTakeMeasurement();
    }
}
