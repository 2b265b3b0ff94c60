using System;
using System.Threading.Tasks;

namespace Sentry.Internal
{
    // Just to allow decoupling from current domain
    internal interface IAppDomain
    {
        event UnhandledExceptionEventHandler UnhandledException;
        event EventHandler ProcessExit;
        /// <summary>
        /// Has TaskScheduler.UnobservedTaskException's signature; AppDomain itself has no such
        /// event.
        /// </summary>
        event EventHandler<UnobservedTaskExceptionEventArgs> UnobservedTaskException;
    }
}
