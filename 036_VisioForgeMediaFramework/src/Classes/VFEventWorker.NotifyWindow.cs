namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Threading;

    using DirectShowLib;

    /// <summary>
    /// What the capture core (032) calls on the event worker: the window handle kept for calls from
    /// other threads, the graph's notification target, and its release.
    /// </summary>
    public partial class VFEventWorker
    {
        private IntPtr savedHandle;

        private Thread pollThread;

        private volatile bool polling;

        /// <summary>
        /// Keeps the window handle, so that the graph can be pointed at it from a thread that may
        /// not touch the control. The handle must have been created (CreateControl) first.
        /// </summary>
        public void SaveHandle()
        {
            this.savedHandle = this.Handle;
        }

        /// <summary>
        /// Has the graph post its event notice to this window. With <paramref name="useThread"/>
        /// (the async API, where the caller's thread pumps no messages) the events are taken from
        /// MediaEventEx by a background thread instead, and OnDSEventCode is raised there.
        /// </summary>
        public int SetNotifyWindow(IntPtr instanceData, bool useThread)
        {
            var mediaEvent = this.MediaEventEx;
            if (mediaEvent == null)
            {
                return -1;
            }

            if (!useThread)
            {
                return mediaEvent.SetNotifyWindow(this.savedHandle, WM_GRAPHNOTIFY, instanceData);
            }

            this.StopPolling();
            this.polling = true;
            this.pollThread = new Thread(() => this.Poll(mediaEvent)) { IsBackground = true, Name = "Graph events" };
            this.pollThread.Start();
            return 0;
        }

        /// <summary>
        /// Detaches the worker from the graph: no more notices, no polling thread.
        /// </summary>
        public void Clear()
        {
            this.StopPolling();

            try
            {
                this.MediaEventEx?.SetNotifyWindow(IntPtr.Zero, WM_GRAPHNOTIFY, IntPtr.Zero);
            }
            catch
            {
                // The graph may be gone already.
            }

            this.MediaEventEx = null;
        }

        private void Poll(IMediaEventEx mediaEvent)
        {
            while (this.polling)
            {
                if (mediaEvent.GetEvent(out EventCode code, out IntPtr param1, out IntPtr param2, 100) != 0)
                {
                    continue;
                }

                this.OnDSEventCode?.Invoke(this, new DSEventCodeEventArgs(code, param1, param2));
                mediaEvent.FreeEventParams(code, param1, param2);
            }
        }

        private void StopPolling()
        {
            this.polling = false;
            if (this.pollThread != null && this.pollThread != Thread.CurrentThread)
            {
                this.pollThread.Join(1000);
            }

            this.pollThread = null;
        }
    }
}
