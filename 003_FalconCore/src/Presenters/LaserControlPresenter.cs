/*
 * Keeps at most one laser control panel open across all presenter instances by recording the
 * active view in a static field under a static lock. ShowView either disposes the new view, when
 * one is already active, or wires its buttons and claims the slot. The buttons turn the laser on
 * or off, raise a measurement event or clear pending points. The two event handlers change
 * visibility only for the active view, and closing it frees the slot and unregisters the
 * presenter.
 */
using System;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using Falcon.Core.Engine;

namespace Falcon.Core.Presenters
{
    public class LaserControlPresenter : IPresenter<ILaserControl>,
        Handles<FullScreenUserOperationChanged>,
        Handles<DisplayUserMessageEvent>
    {
        private readonly IProvideDevice _device;
        private readonly IManageCurrentPage _currentPageManager;
        /// <summary>
        /// Shared by every instance: it holds the view currently shown, or null when none is open.
        /// </summary>
        private static ILaserControl _oneView;
        private static object _locker = new Object();

        public LaserControlPresenter(ILaserControl view, IProvideDevice device, IManageCurrentPage currentPageManager)
        {
            _device = device;
            _currentPageManager = currentPageManager;
            View = view;
        }

        private void OnViewClose(object sender, EventArgs e)
        {
            lock (_locker)
            {
                _oneView = null;
            }
            DomainEvents.UnregisterPresenter(this);
        }

        private void OnStartNewLine(object sender, EventArgs e)
        {
            _currentPageManager.ClearPendingPoints();
        }

        private void OnTakeMeasurement(object sender, EventArgs e)
        {
            // No measurement is taken here; only a TakeMeasurementEvent is raised for whatever
            // handles it.
            DomainEvents.Raise(new TakeMeasurementEvent());
        }

        private void OnLaserOff(object sender, EventArgs e)
        {
            // Pending points are cleared before the laser is switched off.
            _currentPageManager.ClearPendingPoints();
            _device.GetDevice().TurnLaserOff();
        }

        private void OnLaserOn(object sender, EventArgs e)
        {
            _device.GetDevice().TurnLaserOn();
        }

        public virtual ILaserControl View { get; private set; }
        public virtual object Parameters { private get; set; }

        public virtual void ShowView()
        {
            lock (_locker)
            {
                if (_oneView != null)
                {
                    // A second panel is disposed instead of shown, and its events are never wired.
                    View.DisposeOfControl();
                    return;
                }

                View.LaserOn += OnLaserOn;
                View.LaserOff += OnLaserOff;
                View.TakeMeasurement += OnTakeMeasurement;
                View.StartNewLine += OnStartNewLine;
                View.ViewClose += OnViewClose;

                _oneView = View;
            }
            // Runs outside the lock, after the slot has been claimed.
            View.ShowControl();
        }

        public virtual void Handle(FullScreenUserOperationChanged args)
        {
            // Reference comparison: only the presenter whose view holds the slot reacts.
            if (_oneView != View)
                return;

            // The panel is visible only while no full-screen operation is active.
            if (args.CurrentOperation == null)
                View.SetVisibility(true);
            else
                View.SetVisibility(false);
        }

        public void Handle(DisplayUserMessageEvent args)
        {
            if (_oneView != View)
                return;

            // Hidden while a message is displayed and shown again when it ends.
            if (args.StartMessage == false)
                View.SetVisibility(true);
            else
                View.SetVisibility(false);
        }
    }
}
