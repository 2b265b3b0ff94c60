/*
 * Contract for a device with a camera feed. Live images are switched on or off and reported
 * through ImageChanged. The device is steered by nudges, fast moves, image clicks and angle
 * settings.
 */
using System;
using System.Drawing;

namespace Falcon.Core.Device.Disto3DDirect
{
    public interface IPhotoEnabledDevice
    {
        void EnableLiveImages();
        void DisableLiveImages();
        event EventHandler<ImageChangedArgs> ImageChanged;
        void Nudge(NudgeDirection direction, int jogLevel);
        void GoToImagePoint(Point clickedPoint);
        void SetZoomLevel(int level);
        void FastMove(NudgeDirection direction);
        void ReLevel();
        void CancelLevel();
        void SetImageBrightness(int level);
        DeviceAngles GetDeviceAngles();
        void SetDeviceAngles(DeviceAxis axis, DeviceAngles angles);
    }
}
