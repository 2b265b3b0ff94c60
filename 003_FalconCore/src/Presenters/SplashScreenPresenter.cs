/*
 * Controls the splash screen. Display records the start time and shows the view, and
 * UpdateSplashScreen forwards status text until Close is called. Close keeps the splash visible
 * for at least three seconds after Display, then closes it and raises SplashScreenClosed. An
 * application exit also closes the view.
 */
using Falcon.Core.Actions;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using System;
using System.Threading;

namespace Falcon.Core.Presenters
{
    public class SplashScreenPresenter : ISplashScreenPresenter, IPresenter<ISplashScreen>, Handles<ApplicationExit>
    {
        bool _closed = false;
        DateTime _startTime;

        public SplashScreenPresenter(ISplashScreen view, IUpdateSplashScreenStatus updateSplashScreenStatus)
        {
            View = view;
            // Hands itself to the status updater, which can then push status text here.
            updateSplashScreenStatus.SetSplashScreen(this);
        }

        public ISplashScreen View { get; private set; }
        public object Parameters { private get; set; }
        public void ShowView()
        {

        }

        public void Handle(ApplicationExit args)
        {
            if (View != null)
                View.CloseSplashScreen();
        }

        public void Display()
        {
            _startTime = DateTime.Now;
            View.Display();
        }

        public void Close()
        {
            // Set first so that status updates arriving during the wait below are dropped.
            _closed = true;

            //don't close falcon until the splash screen has been visible for atleast the min seconds
            while (DateTime.Now.Subtract(_startTime).TotalSeconds < 3)
            {
                // Blocks the calling thread in 100 ms steps; for example, a Close 1.2 s after
                // Display waits about 1.8 s more. If Display never ran, the start time is
                // DateTime.MinValue and no wait occurs.
                View.UpdateStatus("Loading...");
                Thread.Sleep(100);
            }

            View.CloseSplashScreen();

            DomainEvents.Raise(new SplashScreenClosed());
        }

        public void UpdateSplashScreen(string description)
        {
            if (_closed || View == null)
                return;

            View.UpdateStatus(description);
        }

        public ISplashScreen GetView()
        {
            return View;
        }
    }

    public class SplashScreenClosed : IDomainEvent
    {
        public SplashScreenClosed()
        {
        }
    }
}
