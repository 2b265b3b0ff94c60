namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Windows.Forms;

    using DirectShowLib;

    using VisioForge.Types;

    /// <summary>
    /// What the editor (VideoEditCore/VideoEditSlave, the FFMPEG runs) and the encryption graphs call on the event
    /// worker: progress posted from timer and worker threads (BeginInvoke of the two progress methods) comes back as
    /// OnProgress/OnProgressFF on the worker's thread; the end of the graph's run (EC_COMPLETE, or the graph stopped
    /// by an abort) as OnComplete; the display messages the video window has to hear as OnVideoWindowNotify.
    /// </summary>
    public partial class VFEventWorker
    {
        private const int WM_SYSCOLORCHANGE = 0x15, WM_DISPLAYCHANGE = 0x7E, WM_QUERYNEWPALETTE = 0x30F,
            WM_PALETTEISCHANGING = 0x310, WM_PALETTECHANGED = 0x311;

        private EventHandler<EventArgs> onComplete;

        public event EventHandler<EventArgs> OnProgress;

        public event EventHandler<ProgressEventArgs> OnProgressFF;

        public event EventHandler<MessageEventArgs> OnVideoWindowNotify;

        public event EventHandler<EventArgs> OnComplete
        {
            add
            {
                this.OnDSEventCode -= this.CheckComplete;
                this.OnDSEventCode += this.CheckComplete;
                this.onComplete += value;
            }

            remove => this.onComplete -= value;
        }

        /// <summary>Raises OnProgress; callers on other threads post it with BeginInvoke.</summary>
        public void ProgressDelegateMethod()
        {
            this.OnProgress?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Raises OnProgressFF with the percent done (0 to 100); callers on other threads post it with BeginInvoke.</summary>
        public void ProgressDelegateMethodFF(int progress)
        {
            this.OnProgressFF?.Invoke(this, new ProgressEventArgs(progress));
        }

        protected override void DefWndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_SYSCOLORCHANGE:
                case WM_DISPLAYCHANGE:
                case WM_QUERYNEWPALETTE:
                case WM_PALETTEISCHANGING:
                case WM_PALETTECHANGED:
                    this.OnVideoWindowNotify?.Invoke(this, new MessageEventArgs(m));
                    break;
            }

            base.DefWndProc(ref m);
        }

        private void CheckComplete(object sender, DSEventCodeEventArgs e)
        {
            if (e.EventCode == EventCode.Complete || e.EventCode == EventCode.UserAbort || e.EventCode == EventCode.ErrorAbort)
            {
                this.onComplete?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
