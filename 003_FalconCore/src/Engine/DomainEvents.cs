using Falcon.Core.Diagnostics;
using Falcon.Core.Presenters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Falcon.Core.Engine
{
    /// <summary>
    /// Dispatches events to presenters first, then to container handlers, then to thread-local
    /// callbacks.
    /// </summary>
    public static class DomainEvents
    {
        private static IDiagnosticsLogger _logger = new DiagnosticsLogger();
        /// <summary>
        /// The callbacks are per thread: Register and Raise must run on the same thread for a
        /// callback to fire.
        /// </summary>
        [ThreadStatic]
        static List<Delegate> actions;
        /// <summary>
        /// The presenter list is shared across threads and has no locking.
        /// </summary>
        static List<object> presenters;

        /// <summary>
        /// Registers a publisher that subscribes to DomainEvents.
        /// </summary>
        public static void RegisterPresenter(object presenter)
        {
            if (presenters == null)
                presenters = new List<Object>();

            // Duplicates are not checked, so a presenter registered twice is called twice.
            presenters.Add(presenter);   
        }

        /// <summary>
        /// Removes a presenter whose view has closed, so it is neither called nor kept alive.
        /// </summary>
        public static void UnregisterPresenter(object presenter)
        {
            if (presenters != null)
                presenters.Remove(presenter);
        }

        /// <summary>
        /// Registers a callback to a thread static variable for in process
        /// events.
        /// </summary>
        public static void Register<T>(Action<T> callback) where T : IDomainEvent
        {
            if (actions == null)
                actions = new List<Delegate>();

            actions.Add(callback);
        }

        /// <summary>
        /// clears all of the callbacks.
        /// </summary>
        public static void ClearCallbacks()
        {
            actions = null;
        }

        /// <summary>
        /// Publishes event to the publishers and in process requests.
        /// </summary>
        public static void Raise<T>(T args) where T : IDomainEvent
        {
            //This avoids some double-handling with the registered publishers
            var handletypes = new List<Type>();

            // Records presenter types that handled the event so container handlers of the same
            // type are skipped.
            if (presenters != null)
            {
                // Iterates over a copy, so a handler that registers a presenter while running does
                // not break the loop.
                foreach (var p in presenters.ToList())
                {
                    if (p is Handles<T>)
                    {
                        try
                        {
                            (p as Handles<T>).Handle(args);
                            // The type is recorded only if Handle returns without throwing.
                            if (!handletypes.Contains(p.GetType()))
                            {
                                handletypes.Add(p.GetType());
                            }
                        }
                        catch (Exception exc)
                        {
                            // A handler's exception is logged and dispatch continues with the next
                            // presenter.
                            _logger.WriteException(exc);
                        }
                    }

                    var mvp = p as MainViewPresenter;
                    if(mvp != null)
                    {
                        // The main view presenter gets every event, whether or not it implements
                        // Handles<T>.
                        mvp.HandleInOperation(args);
                    }
                }
            }

            // The first Raise builds the engine through Instance, which initializes the container.
            var handlers = CoreEngine.Instance.ResolveAll<Handles<T>>();

            foreach (var h in handlers)
            {
                try
                {
                    if (handletypes.Contains(h.GetType()))
                    {
                        continue;
                    }

                    h.Handle(args);
                }
                catch (Exception exc)
                {
                    _logger.WriteException(exc);
                }
            }

            // Callback exceptions are not caught and reach the caller of Raise.
            if (actions != null)
                foreach (var a in actions)
                    if (a is Action<T>) (a as Action<T>)(args);

        }
    }
}
