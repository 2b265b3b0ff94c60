/*
 * Watches Windows device-change messages sent to this form and turns them into per-device added
 * and removed events for DirectShow video inputs, audio inputs and audio renderers. WndProc
 * catches the message and calls an arrival or removal handler. Each handler enumerates the current
 * devices of each category and compares them by name with the lists held in _mediaDevices; devices
 * found on only one side are reported. Registration builds a device-interface filter and stores
 * the returned handle in a static field, which UnregisterUsbDeviceNotification and Dispose
 * release.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DirectShowLib;
using VisioForge.Types;

namespace VisioForge.MediaFramework
{
    /// <summary>
    /// USB device notifier.
    /// </summary>
    public partial class DeviceNotifier : Form
    {
        /// <summary>
        /// Raised once for each leftover device name after a device-arrival message, with the
        /// category it was found in.
        /// </summary>
        public event EventHandler<DeviceRemovedAddedEventArgs> OnDeviceAdded;
        /// <summary>
        /// Raised once for each device in the _mediaDevices lists whose name no longer shows up
        /// after a remove-complete message.
        /// </summary>
        public event EventHandler<DeviceRemovedAddedEventArgs> OnDeviceRemoved;

        /// <summary>
        /// These two values arrive in WParam of the device-change message and pick which handler
        /// runs; other event codes are ignored.
        /// </summary>
        public const int DbtDevicearrival = 0x8000;
        public const int DbtDeviceremovecomplete = 0x8004;
        public const int WmDevicechange = 0x0219;

        private const int DbtDevtypDeviceinterface = 5;

        /// <summary>
        /// Class GUID placed in the notification filter, so registration asks only for device
        /// interfaces of this class.
        /// </summary>
        private static readonly Guid
            GuidDevinterfaceUSBDevice = new Guid(
                "A5DCBF10-6530-11D2-901F-00C04FB951ED");

        /// <summary>
        /// Static, so every instance shares one handle; a later registration overwrites it and
        /// unregistering releases only the last one stored.
        /// </summary>
        private static IntPtr _deviceNotificationHandle;
        private readonly MediaDevices _mediaDevices;
        private bool _disposed;

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient, IntPtr notificationFilter, int flags);

        [DllImport("user32.dll")]
        private static extern bool UnregisterDeviceNotification(IntPtr handle);

        protected override void Dispose(bool disposing)
        {
            // The flag makes unregistering happen only on the first Dispose call, while
            // base.Dispose still runs each time.
            if (!_disposed)
            {
                UnregisterUsbDeviceNotification();

                _disposed = true;
            }

            base.Dispose(disposing);
        }

        protected override void WndProc(ref Message m)
        {
            // Default processing runs first, so the form keeps normal message behaviour whether or
            // not the message is a device change.
            base.WndProc(ref m);

            int devType;

            if (m.Msg == WmDevicechange)
            {
                devType = (int) m.WParam;

                if (devType == DbtDevicearrival)
                {
                    OnDeviceArrival();
                }
                else
                {
                    if (devType == DbtDeviceremovecomplete)
                    {
                        OnDeviceRemoveComplete();
                    }
                }
            }
        }

        private void OnDeviceArrival()
        {
            // Starts from every video input present now and strikes out each name already listed
            // in _mediaDevices; this method only reads those lists.
            List<DsDevice> videoInDevs = DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice, true).ToList();

            foreach (var cur in _mediaDevices.DSVideoCaptureDevices)
            {
                DsDevice preDevice = cur;
                // Find returns only the first match, or null when the name is absent, and
                // Remove(null) then removes nothing. Example: stored [A, B], current [A, B, C]
                // leaves [C], so one Video event fires for C. With two current "Cam" entries and
                // one stored, one "Cam" is left and reported.
                var find = videoInDevs.Find(ds => ds.Name == preDevice.Name);
                videoInDevs.Remove(find);
            }

            if (videoInDevs.Count > 0)
            {
                foreach (DsDevice curDevice in videoInDevs)
                {
                    if (OnDeviceAdded != null)
                        OnDeviceAdded(this, new DeviceRemovedAddedEventArgs(curDevice.Name, DeviceRemovedAddedType.Video));
                }
            }

            List<DsDevice> audioInDevs = DsDevice.GetDevicesOfCat(FilterCategory.AudioInputDevice, true).ToList();

            foreach (var cur in _mediaDevices.DSAudioCaptureDevices)
            {
                DsDevice preDevice = cur;
                var find = audioInDevs.Find(ds => ds.Name == preDevice.Name);
                audioInDevs.Remove(find);
            }

            if (audioInDevs.Count > 0)
            {
                foreach (DsDevice curDevice in audioInDevs)
                {
                    if (OnDeviceAdded != null)
                        OnDeviceAdded(this, new DeviceRemovedAddedEventArgs(curDevice.Name, DeviceRemovedAddedType.Audio));
                }
            }

            List<DsDevice> audioOutDevs = DsDevice.GetDevicesOfCat(FilterCategory.AudioRendererCategory, true).ToList();

            foreach (var cur in _mediaDevices.DSAudioOutputDevices)
            {
                DsDevice preDevice = cur;
                var find = audioOutDevs.Find(ds => ds.Name == preDevice.Name);
                audioOutDevs.Remove(find);
            }

            if (audioOutDevs.Count > 0)
            {
                foreach (DsDevice curDevice in audioOutDevs)
                {
                    if (OnDeviceAdded != null)
                        OnDeviceAdded(this, new DeviceRemovedAddedEventArgs(curDevice.Name, DeviceRemovedAddedType.AudioOutput));
                }
            }
        }

        private void OnDeviceRemoveComplete()
        {
            // Inverse of the arrival diff: starts from the stored list and strikes out every name
            // still enumerated. Example: stored [A, B], current [A] leaves [B], so one Video
            // removal fires for B.
            List<DsDevice> videoInDevs = _mediaDevices.DSVideoCaptureDevices.ToList();
            DsDevice[] devs = DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice, true);

            for (int i = 0; i < devs.Length; i++)
            {
                DsDevice curDevice = devs[i];

                DsDevice findDevice = videoInDevs.Find(ds => ds.Name == curDevice.Name);
                videoInDevs.Remove(findDevice);
            }

            if (videoInDevs.Count > 0)
            {
                foreach (DsDevice curDevice in videoInDevs)
                {
                    if (OnDeviceRemoved != null)
                        OnDeviceRemoved(this, new DeviceRemovedAddedEventArgs(curDevice.Name, DeviceRemovedAddedType.Video));
                }
            }

            List<DsDevice> audioInDevs = _mediaDevices.DSAudioCaptureDevices.ToList();
            devs = DsDevice.GetDevicesOfCat(FilterCategory.AudioInputDevice, true);

            for (int i = 0; i < devs.Length; i++)
            {
                DsDevice curDevice = devs[i];

                DsDevice findDevice = audioInDevs.Find(ds => ds.Name == curDevice.Name);
                audioInDevs.Remove(findDevice);
            }

            if (audioInDevs.Count > 0)
            {
                foreach (DsDevice curDevice in audioInDevs)
                {
                    if (OnDeviceRemoved != null)
                        OnDeviceRemoved(this, new DeviceRemovedAddedEventArgs(curDevice.Name, DeviceRemovedAddedType.Audio));
                }
            }

            List<DsDevice> audioOutDevs = _mediaDevices.DSAudioOutputDevices.ToList();
            DsDevice[] devs2 = DsDevice.GetDevicesOfCat(FilterCategory.AudioRendererCategory, true);

            for (int i = 0; i < devs2.Length; i++)
            {
                DsDevice curDevice = devs2[i];

                DsDevice findDevice = audioOutDevs.Find(ds => ds.Name == curDevice.Name);
                audioOutDevs.Remove(findDevice);
            }

            if (audioOutDevs.Count > 0)
            {
                foreach (DsDevice curDevice in audioOutDevs)
                {
                    if (OnDeviceRemoved != null)
                        OnDeviceRemoved(this, new DeviceRemovedAddedEventArgs(curDevice.Name, DeviceRemovedAddedType.AudioOutput));
                }
            }
        }

        private void RegisterUsbDeviceNotification(IntPtr windowHandle)
        {
            // DbccName is a placeholder for the variable-length name, so the size taken from
            // Marshal.SizeOf covers the fixed part plus that short.
            DevBroadcastDeviceinterface dbi = new DevBroadcastDeviceinterface
            {
                DbccDeviceType = DbtDevtypDeviceinterface,
                DbccReserved = 0,
                DbccClassguid = GuidDevinterfaceUSBDevice,
                DbccName = 0
            };
            dbi.DbccSize = Marshal.SizeOf(dbi);
            IntPtr buffer = Marshal.AllocHGlobal(dbi.DbccSize);
            Marshal.StructureToPtr(dbi, buffer, true);

            // Flags 0 means notifications are sent as window messages to windowHandle, where
            // WndProc receives them.
            _deviceNotificationHandle = RegisterDeviceNotification(windowHandle, buffer, 0);
        }

        public void UnregisterUsbDeviceNotification()
        {
            UnregisterDeviceNotification(_deviceNotificationHandle);
        }

        /// <summary>
        /// Field order follows the native device-interface broadcast header, because the struct is
        /// copied byte for byte into unmanaged memory.
        /// </summary>
        private struct DevBroadcastDeviceinterface
        {
            internal int DbccSize;
            internal int DbccDeviceType;
            internal int DbccReserved;
            internal Guid DbccClassguid;
            internal short DbccName;
        }
    }
}
