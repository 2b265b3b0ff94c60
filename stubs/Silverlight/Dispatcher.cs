// Stands in for Silverlight's UI-thread Dispatcher and DispatcherTimer: a queue of work and a set of
// timers that the host runs on one thread.
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace System.Windows.Threading
{
    public sealed class Dispatcher
    {
        [ThreadStatic]
        static Dispatcher current;

        readonly Queue<Action> queue = new Queue<Action>();
        readonly List<DispatcherTimer> timers = new List<DispatcherTimer>();

        internal static Dispatcher Current
        {
            get { return current ?? (current = new Dispatcher()); }
        }

        internal static Dispatcher StartNew()
        {
            current = new Dispatcher();
            return current;
        }

        internal void BeginInvoke(Action action)
        {
            queue.Enqueue(action);
        }

        internal void AddTimer(DispatcherTimer timer)
        {
            timers.Add(timer);
        }

        internal void RemoveTimer(DispatcherTimer timer)
        {
            timers.Remove(timer);
        }

        // Runs queued work and due timers until done() holds; returns early once nothing is queued
        // and no timer runs, since nothing could happen any more.
        internal void Run(Func<bool> done)
        {
            while (!done())
            {
                if (queue.Count > 0)
                {
                    queue.Dequeue()();
                    continue;
                }
                if (timers.Count == 0)
                {
                    return;
                }
                var next = timers.OrderBy(t => t.Due).First();
                var wait = next.Due - DateTime.UtcNow;
                if (wait > TimeSpan.Zero)
                {
                    Thread.Sleep(wait);
                }
                next.Fire();
            }
        }
    }

    public class DispatcherTimer
    {
        readonly Dispatcher dispatcher = Dispatcher.Current;

        public event EventHandler Tick;

        public TimeSpan Interval { get; set; }

        bool enabled;

        internal DateTime Due { get; private set; }

        public void Start()
        {
            Due = DateTime.UtcNow + Interval;
            if (!enabled)
            {
                enabled = true;
                dispatcher.AddTimer(this);
            }
        }

        public void Stop()
        {
            if (enabled)
            {
                enabled = false;
                dispatcher.RemoveTimer(this);
            }
        }

        internal void Fire()
        {
            Due = DateTime.UtcNow + Interval;
            Tick?.Invoke(this, EventArgs.Empty);
        }
    }
}
