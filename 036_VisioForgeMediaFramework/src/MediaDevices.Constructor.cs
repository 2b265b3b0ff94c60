namespace VisioForge.MediaFramework
{
    using System.Collections.Generic;

    using DirectShowLib;

    using VisioForge.Types;

    public partial class MediaDevices
    {
        /// <summary>
        /// Lists the devices of this machine: video and audio capture, audio outputs, TV tuners, and
        /// fills the device information lists from them.
        /// </summary>
        public MediaDevices()
        {
            this.VideoCaptureDevices = new List<VideoCaptureDeviceInfo>();
            this.AudioCaptureDevices = new List<AudioCaptureDeviceInfo>();
            this.DecklinkDevices = new List<DecklinkDeviceInfo>();

            this.dsVideoCaptureDevices = DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice);
            this.dsAudioCaptureDevices = DsDevice.GetDevicesOfCat(FilterCategory.AudioInputDevice);
            this.dsAudioOutputDevices = DsDevice.GetDevicesOfCat(FilterCategory.AudioRendererCategory);
            this.dsTVTunerList = DsDevice.GetDevicesOfCat(FilterCategory.AMKSTVTuner);

            this.FillDevices();
        }
    }
}
