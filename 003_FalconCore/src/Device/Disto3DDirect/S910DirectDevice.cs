/*
 * Drives a Disto S910 over a direct connection on top of BaseDirectDistoDevice, adding only
 * device-specific behaviour. During instantiation it asks the user to calibrate, runs the base
 * setup, and then hooks remote-control key events. It also fixes the device name, the SSID prefix
 * and the turn-on-after-measure setting. GetLiveImage pulls a low-resolution snapshot from the
 * sensor and writes it to disk.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Falcon.Core.Activities;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;

using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.SystemInterface;

namespace Falcon.Core.Device.Disto3DDirect
{
    public class S910DirectDevice : BaseDirectDistoDevice
    {
        public S910DirectDevice(DirectConnectionType connectionType, IProvideJobData jobData, IDisplayUserMessage userMessage) : base(connectionType, jobData, userMessage)
        {
        }

        protected override void AdditionalInstantiation(SensorInterface sensor)
        {
            _userMessage.DisplayStandardMessage("Calibrate Unit",
                "Please perform the calibration procedure on the S910 and press OK when finished.",
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            // Base setup runs only after the calibration prompt, and the remote-key handler is
            // attached after both.
            base.AdditionalInstantiation(sensor);

            // Set remote control event handler of the sensor
            sensor.RemoteControlKeyPressed += OnRemoteKeyPress;
        }

        // Event handler to receive remote control keys

        private bool OnRemoteKeyPress(SensorInterface p_sensor, ISensorEvent p_event)
        {
            Console.Out.WriteLine("p_event = {0}", p_event);
            // Each key event is only logged, and the handler returns true for every key.
            return true;
        }

        public override bool TurnOnAfterMeasure
        {
            get { return true; }
        }

        protected override string GetSSIDStart()
        {
            return "DISTO";
        }

        public override string DeviceName
        {
            get { return "Disto S910"; }
        }

        /// <summary>
        /// Left empty, so tilt sensitivity requests have no effect on this device.
        /// </summary>
        public override void SetTiltSensitivity(DistoTiltSensitivity tiltSensitivity)
        {
            
        }

        public void GetLiveImage()
        {
            SyncObject<Response> snapshotResp = _sensor.Snapshot(ImageResolution.Low);
            // Waits on the snapshot request with a timeout of 3000 before the result is read and
            // cast straight to SnapshotImage.
            snapshotResp.Synchronize(3000);
            SnapshotImage snapshotImage = (SnapshotImage)snapshotResp.Result.Result;

            using (var ms = new System.IO.MemoryStream(snapshotImage.Data))
            {
                using (var image = System.Drawing.Image.FromStream(ms))
                {
                    // The decoded bytes are saved under the relative name snapshot.jpg, which
                    // resolves against the current working directory.
                    image.Save("snapshot.jpg");
                }
            }
            
        }


    }
}
