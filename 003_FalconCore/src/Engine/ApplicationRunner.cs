/*
 * Drives the application's lifecycle through the core engine. Run shows a splash screen, raises
 * the two startup domain events in order, closes the splash, then resolves the main view presenter
 * and passes its view to the display action from the constructor. Startup errors are logged and
 * not rethrown, so the main view is shown even after a failed startup. HandleException logs an
 * exception with its whole inner chain, then shows it to the user unless it is a thread abort or
 * object-disposed exception. Dispose raises the three exit events in order.
 */
using Falcon.Core.Diagnostics;
using Falcon.Core.Activities;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using System;
using Falcon.Core.Interfaces.View;

namespace Falcon.Core.Engine
{
    public class ApplicationRunner : IDisposable
    {
        private readonly ICoreEngine _engine;
        private readonly Action<IMainView> _displayMainView;
        private readonly IDiagnosticsLogger _logger;

        public ApplicationRunner(ICoreEngine engine, Action<IMainView> displayMainView)
        {
            _engine = engine;
            _displayMainView = displayMainView;
            // Resolved once here, so the engine must already resolve IDiagnosticsLogger when the
            // runner is constructed.
            _logger = _engine.Resolve<IDiagnosticsLogger>();
        }

        /// <summary>
        /// Run: This is the entry point for the application. The Engine is initialized, and if no
        /// critical errors occur will display the main view.
        /// </summary>
        public void Run()
        {
            try
            {
                
                // The cast needs the resolved presenter to also be an ISplashScreenPresenter;
                // otherwise the InvalidCastException is logged by the catch below.
                var splashScreen = (ISplashScreenPresenter) _engine.ResolveView<ISplashScreen>();
                splashScreen.Display();
       
                _logger.WriteLog("Initial Startup");
                DomainEvents.Raise(new BeforeAplicationStartup());

                _logger.WriteLog("Starting Application");
                DomainEvents.Raise(new ApplicationStartup());

                // Not reached when a startup event throws, because control jumps to the catch.
                splashScreen.Close();
            }
            catch (Exception exc)
            {
                _logger.WriteException(exc);
            }

            // Outside the try, so a failure resolving or displaying the main view propagates to
            // the caller.
            var view = _engine.ResolveView<IMainView>();
            _displayMainView(view.View);
        }

        public void HandleException(Exception exc)
        {
            try
            {
                _logger.WriteException(exc);

                var innerEx = exc.InnerException;

                // Walks the chain until null, e.g. outer, inner, then inner's inner, logging each
                // separately.
                while (innerEx != null)
                {
                    _logger.WriteException(innerEx);
                    innerEx = innerEx.InnerException;
                }

                //attempt to ignore thread abort exceptions. There has to be a better way to handle these.
                if (exc is System.Threading.ThreadAbortException || exc is ObjectDisposedException)
                    return;

                var userMsg = _engine.Resolve<IDisplayUserMessage>();

                userMsg.DisplayMessage(exc.ToString(), DisplayMessageImage.Error, true);
            }
            catch (Exception e2)
            {
                // Errors from logging or displaying go only to the console and are not rethrown.
                Console.WriteLine(e2);
            }
        }


        public void Dispose()
        {
            try
            {
                DomainEvents.Raise(new BeforeApplicationExit());
                _logger.WriteLog("Shutting Down Application");

                DomainEvents.Raise(new ApplicationExit());

                _logger.WriteLog("Finalizing Application");

                DomainEvents.Raise(new ApplicationExitComplete());
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc);
            }
        }
    }
}
