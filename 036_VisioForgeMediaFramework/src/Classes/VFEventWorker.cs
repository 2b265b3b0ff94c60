namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Windows.Forms;

    using DirectShowLib;

    /// <summary>
    /// A graph event (EC_* code and its two parameters).
    /// </summary>
    public class DSEventCodeEventArgs : EventArgs
    {
        public DSEventCodeEventArgs(EventCode eventCode, IntPtr param1, IntPtr param2)
        {
            EventCode = eventCode;
            Param1 = param1;
            Param2 = param2;
        }

        public EventCode EventCode { get; }

        public IntPtr Param1 { get; }

        public IntPtr Param2 { get; }
    }

    /// <summary>
    /// A hidden window the filter graph notifies (SetNotifyWindow) when events are queued: on that
    /// message it takes every queued event from MediaEventEx and raises OnDSEventCode on its own thread.
    /// </summary>
    public partial class VFEventWorker : Control
    {
        /// <summary>
        /// The message the player passes to SetNotifyWindow (WM_APP + 0x81).
        /// </summary>
        private const int WM_GRAPHNOTIFY = 0x8081;

        public IMediaEventEx MediaEventEx { get; set; }

        public event EventHandler<DSEventCodeEventArgs> OnDSEventCode;

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_GRAPHNOTIFY && this.MediaEventEx != null)
            {
                while (this.MediaEventEx != null && this.MediaEventEx.GetEvent(out EventCode code, out IntPtr param1, out IntPtr param2, 0) == 0)
                {
                    this.OnDSEventCode?.Invoke(this, new DSEventCodeEventArgs(code, param1, param2));
                    this.MediaEventEx?.FreeEventParams(code, param1, param2);
                }

                return;
            }

            base.WndProc(ref m);
        }
    }
}
