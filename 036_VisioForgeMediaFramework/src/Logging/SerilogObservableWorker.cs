// The observable sink part stands in for the Serilog.Sinks.Observable package (not served here): the
// WriteTo.Observers extension and the sink that hands each event to the observers subscribed. The
// capture engine's worker subscribes as an observer and raises OnErrorX for each event.
namespace Serilog
{
    using System;

    using Serilog.Configuration;
    using Serilog.Events;
    using Serilog.Sinks.Observable;

    public static class LoggerConfigurationObservableExtensions
    {
        /// <summary>
        /// Writes events to the observers that <paramref name="configureObservers"/> subscribes.
        /// </summary>
        public static LoggerConfiguration Observers(this LoggerSinkConfiguration sinkConfiguration, Action<IObservable<LogEvent>> configureObservers, LogEventLevel restrictedToMinimumLevel = LevelAlias.Minimum)
        {
            var sink = new ObservableSink();
            configureObservers(sink);
            return sinkConfiguration.Sink(sink, restrictedToMinimumLevel);
        }
    }
}

namespace Serilog.Sinks.Observable
{
    using System;
    using System.Collections.Generic;

    using Serilog.Core;
    using Serilog.Events;

    /// <summary>
    /// A sink that is an observable of its events.
    /// </summary>
    public sealed class ObservableSink : ILogEventSink, IObservable<LogEvent>
    {
        private readonly List<IObserver<LogEvent>> observers = new List<IObserver<LogEvent>>();

        public void Emit(LogEvent logEvent)
        {
            IObserver<LogEvent>[] current;
            lock (this.observers)
            {
                current = this.observers.ToArray();
            }

            foreach (var observer in current)
            {
                observer.OnNext(logEvent);
            }
        }

        public IDisposable Subscribe(IObserver<LogEvent> observer)
        {
            lock (this.observers)
            {
                this.observers.Add(observer);
            }

            return new Unsubscriber(this.observers, observer);
        }

        private sealed class Unsubscriber : IDisposable
        {
            private readonly List<IObserver<LogEvent>> observers;

            private readonly IObserver<LogEvent> observer;

            public Unsubscriber(List<IObserver<LogEvent>> observers, IObserver<LogEvent> observer)
            {
                this.observers = observers;
                this.observer = observer;
            }

            public void Dispose()
            {
                lock (this.observers)
                {
                    this.observers.Remove(this.observer);
                }
            }
        }
    }

    /// <summary>
    /// Observer of the capture engine's log events: raises OnErrorX with each event it gets.
    /// </summary>
    public partial class SerilogObservableWorker : IObserver<LogEvent>
    {
        public event EventHandler<LogEvent> OnErrorX;

        public void OnNext(LogEvent value)
        {
            this.OnErrorX?.Invoke(this, value);
        }

        public void OnError(Exception error)
        {
        }

        public void OnCompleted()
        {
        }
    }
}
