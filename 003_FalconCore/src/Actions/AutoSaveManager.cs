/*
 * Saves the current job in the background while the main view is open. StartUp calls Start on
 * MainViewLoaded. Start removes expired autosave files on a new thread and starts a timer.
 * Teardown calls Exit on ApplicationExit, and Exit disposes that timer. Each tick starts its own
 * thread, which saves the job only when it is dirty and logs any exception.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Falcon.Core.Diagnostics;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Actions
{
    public class AutoSaveManager : IAutoSaveManager
    {
        readonly IDiagnosticsLogger _logger;
        readonly IPersistJobData _persistJobData;
        readonly IProvideJobData _jobDataProvider;
        readonly IUserSettingManager _userSettings;
        /// <summary>
        /// Null until Start runs, which is why Exit checks it before disposing.
        /// </summary>
        Timer _timer;

        public class Teardown : Handles<ApplicationExit>
        {
            private readonly IAutoSaveManager _manager;
            public Teardown(IAutoSaveManager manager)
            {
                _manager = manager;
            }

            public void Handle(ApplicationExit args)
            {
                _manager.Exit();
            }
        }
        public class StartUp : Handles<MainViewLoaded>
        {
            private readonly IAutoSaveManager _manager;
            public StartUp(IAutoSaveManager manager)
            {
                _manager = manager;
            }

            public void Handle(MainViewLoaded args)
            {
                _manager.Start();
            }
        }

        public AutoSaveManager(IDiagnosticsLogger logger, IPersistJobData persistJobData, IProvideJobData jobDataProvider, IUserSettingManager userSettings)
        {
            _logger = logger;
            _persistJobData = persistJobData;
            _jobDataProvider = jobDataProvider;
            _userSettings = userSettings;
        }

        public void Start()
        {
            var thread = new Thread(_persistJobData.RemoveExpiredAutoSavedFiles);
            thread.Start();

            // A due time of zero fires the first tick at once. The period is read from the
            // settings only here, so a running timer ignores later changes to AutoSaveMinutes.
            // With 0 minutes the period is zero, and the timer fires only once.
            _timer = new Timer(Timer_Tick, null, new TimeSpan(0), new TimeSpan(0, _userSettings.Settings.AutoSaveMinutes, 0));
        }

        void Timer_Tick(object state)
        {
            // Each tick saves on a new thread, so the timer callback returns at once. Saves can
            // overlap if one takes longer than the period.
            var thread = new Thread(AutoSave);
            thread.Start();
        }


        void AutoSave()
        {
            Stopwatch watch = new Stopwatch();
            watch.Start();
            try
            {
                if (_jobDataProvider.GetJobData().IsDirty)
                {
                    _persistJobData.SaveAutoSaveJob(_jobDataProvider.GetJobData());
                }
            }
            catch (Exception exception)
            {
                _logger.WriteException(exception);
            }
            watch.Stop();
            Console.WriteLine("watch.ElapsedMilliseconds = {0}", watch.ElapsedMilliseconds);
        }

        public void Exit()
        {
            if (_timer != null)
                _timer.Dispose();
        }
    }
}
