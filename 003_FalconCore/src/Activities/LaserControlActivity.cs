/*
 * Opens, or brings forward, the laser control window and forwards measurement requests to the
 * device. A one-second guard throttles both actions. A camera-capable device gets the camera form
 * and any other device gets the plain control form; the form of the other kind is closed before a
 * new one is launched. Handle and PerformActivity share the _waitTimePassed flag: each accepted
 * call clears it and starts a thread that sleeps for one second and then sets it again, so calls
 * made inside that window are ignored.
 */
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Falcon.Core.Device;
using Falcon.Core.Device.Disto3DDirect;
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using NLog;

namespace Falcon.Core.Activities
{
    public class LaserControlActivity : LaserButtonActivity
    {
        #region member variables
        private readonly IViewLauncher _launcher;
        private readonly IProvideDevice _deviceProvider;
        /// <summary>
        /// Length of the throttle window in milliseconds, set to 1000 in the constructor.
        /// </summary>
        readonly int _milliWaitTime;
        /// <summary>
        /// True when a new command may run. Handle and PerformActivity clear it, and Wait sets it
        /// back on a separate thread.
        /// </summary>
        private bool _waitTimePassed;
        #endregion

        #region public interface
        public LaserControlActivity(IViewLauncher launcher, IProvideDevice deviceProvider)
        {
            _launcher = launcher;
            _deviceProvider = deviceProvider;
            _milliWaitTime = 1000;
            _waitTimePassed = true;
            Perform = PerformActivity;
            Category = ActivityCategory.Common.Laser;
            DisplayInToolBox = true;
            Name = @"Laser Control";
            Weight = 199;
        }

        /// <summary>
        /// Handles TakeMeasurementEvent by sending TakeMeasurement to the current device. Nothing
        /// is sent if a measurement was sent, or the window was opened, within the last second.
        /// </summary>
        public void Handle(TakeMeasurementEvent args)
        {
            if (_waitTimePassed)
            {
                _waitTimePassed = false;
                var waitThread = new Thread(Wait);
                waitThread.Start();
                _deviceProvider.GetDevice().SendCommand(DeviceCommand.TakeMeasurement);
            }
        }
        #endregion

        #region private methods
        private void PerformActivity()
        {
            if (_waitTimePassed)
            {
                _waitTimePassed = false;
                var waitThread = new Thread(Wait);
                waitThread.Start();
                var viewFound = false;

                // The form name to look for depends on whether the current device implements
                // IPhotoEnabledDevice.
                var windowViewName = (_deviceProvider.GetDevice() is IPhotoEnabledDevice) ? "LaserCameraForm" : "LaserControlForm";
                foreach (var openForm in Application.OpenForms)
                {
                    if (windowViewName == ((Form)openForm).Name)
                    {
                        var form = (Form)openForm;
                        // An already open form is sized and centred relative to the first open
                        // form, then brought to the front. For example, a 1600x900 main window
                        // gives a 400x450 form whose top is 225 below the main window's top.
                        var mainWindow = Application.OpenForms[0];
                        form.StartPosition = FormStartPosition.CenterParent;
                        form.Width = mainWindow.Width / 4;
                        form.Height = mainWindow.Height / 2;
                        form.Top = (mainWindow.Height / 2) - (form.Height / 2) + mainWindow.Top;
                        form.Left = (mainWindow.Width / 2) - (form.Width / 2) + mainWindow.Left;
                        form.BringToFront();
                        viewFound = true;
                    }
                }

                // A new view is launched only when no matching form is open; the form of the other
                // kind is closed first.
                if (!viewFound)
                {
                    if (_deviceProvider.GetDevice() is IPhotoEnabledDevice)
                    {
                        var closeControlList = new List<string> { "LaserControlForm" };
                        CloseOtherControls(closeControlList);
                        _launcher.LaunchView<ILaserControlCameraDevice>();
                    }
                    else
                    {
                        var closeControlList = new List<string> { "LaserCameraForm" };
                        CloseOtherControls(closeControlList);
                        _launcher.LaunchView<ILaserControl>();
                    }
                }
            }
        }

        /// <summary>
        /// Closes the first open form whose Name is in the list, then stops, so at most one form is
        /// closed per call.
        /// </summary>
        private static void CloseOtherControls(ICollection<string> otherControlNames)
        {
            foreach (var openForm in Application.OpenForms)
            {
                var form = (Form)openForm;
                if (otherControlNames.Contains(form.Name))
                {
                    form.Close();
                    break;
                }
            }
        }

        /// <summary>
        /// Runs on its own thread so the caller is not blocked, and reopens the guard after
        /// _milliWaitTime.
        /// </summary>
        private void Wait()
        {
            Thread.Sleep(_milliWaitTime);
            _waitTimePassed = true;
        }
        #endregion
    }
}
