/*
 * Handles a ConnectToLaser request in two steps. First it starts an empty user operation, then it
 * opens the connection route for the configured laser type. With no type set, the options view
 * opens on the device category with ShowControl as its callback, so the route is chosen after the
 * user picks one. Otherwise ShowControl runs at once. Disto3D connects directly through a serial
 * port. Each other type launches its own connection view with the request's parameters.
 */
using System;
using System.IO.Ports;
using System.Linq;
using Falcon.Core.Activities;
using Falcon.Core.Device.Disto3D;
using Falcon.Core.Diagnostics;
using Falcon.Core.Entities.Enums;
using Falcon.Core.Entities.Settings;
using Falcon.Core.Events;
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using Falcon.Core.Presenters;

namespace Falcon.Core.Actions
{
    public class ConnectToLaserAction : Handles<ConnectToLaser> 
    {
        readonly IUserSettingManager _userSettingManager;
        readonly IProvideDevice _deviceProvider;
        private IDiagnosticsLogger _logger;
        readonly IViewLauncher _viewLauncher;
        /// <summary>
        /// Kept from Handle so that ShowControl can still pass the request's Parameters to the
        /// connection views when it runs later as the options callback.
        /// </summary>
        private ConnectToLaser _args;

        public ConnectToLaserAction(IUserSettingManager userSettingManager, IProvideDevice deviceProvider, IDiagnosticsLogger logger, IViewLauncher viewLauncher)
        {
            _userSettingManager = userSettingManager;
            _deviceProvider = deviceProvider;
            _logger = logger;
            _viewLauncher = viewLauncher;
        }

        public void Handle(ConnectToLaser args)
        {
            DomainEvents.Raise(StartUserOperation.CreateEmpty());
            _args = args;

            if (_userSettingManager.Settings.LaserConnection == LaserConnectionType.None)
            {
                _viewLauncher.LaunchView<IUserOptionsView>(new ShowOptionsThenCallBack {Category = SettingsCategory.Common.Device, Callback=ShowControl});
            }
            else
                ShowControl(this);

        }

        /// <summary>
        /// The argument is ignored. The connection type is read again from the settings, so a
        /// choice just made in the options view takes effect. If the type is still None, no branch
        /// matches and nothing happens.
        /// </summary>
        void ShowControl(object obj)
        {
            if (_userSettingManager.Settings.LaserConnection == LaserConnectionType.LeicaDisto3D)
            {
                _logger.WriteLog("Attempting to connect to Disto3D");
                try
                {
                    // The Disto3D device is only created when a port named COM70 exists. If
                    // Instantiate throws, the exception is logged and SetDevice is never reached.
                    if (SerialPort.GetPortNames().Contains("COM70"))
                    {
                        _logger.WriteLog("Found COM70");
                        var device = new Disto3DDevice();
                        device.Instantiate();
                        _deviceProvider.SetDevice(device);
                        _logger.WriteLog("Set device");
                    }
                    else
                    {
                        _logger.WriteLog("Did not find COM70");
                    }
                }
                catch (Exception e)
                {
                    _logger.WriteException(e);
                }
            }
            else if (_userSettingManager.Settings.LaserConnection == LaserConnectionType.LT2D3D)
            {
                _viewLauncher.LaunchView<IConnectToLT3DLaserView>(_args.Parameters);
            }
            else if (_userSettingManager.Settings.LaserConnection == LaserConnectionType.LT2D3DLowEnergy)
            {
                _viewLauncher.LaunchView<IConnectToLT3DLELaserView>(_args.Parameters);
            }
            else if (_userSettingManager.Settings.LaserConnection == LaserConnectionType.LeicaDisto3DDirect)
            {
                _viewLauncher.LaunchView<IConnectToDirectDisto3DLaserView>(_args.Parameters);
            }
            else if (_userSettingManager.Settings.LaserConnection == LaserConnectionType.LeicaS910Direct)
            {
                _viewLauncher.LaunchView<IConnectToS910LaserView>(_args.Parameters);
            }
        }
    }
}
