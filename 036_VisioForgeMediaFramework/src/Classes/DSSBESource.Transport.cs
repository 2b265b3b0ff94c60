namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// The time-shift player's transport as the capture slave calls it: start from the beginning, pause, run, and
    /// the position in seconds.
    /// </summary>
    public partial class DSSBESource
    {
        /// <summary>Plays from the start of the time-shift file; the graph's HRESULT (-1 without a graph).</summary>
        public int Start()
        {
            if (this.mediaControl == null)
            {
                return -1;
            }

            this.SetPosition(0);
            int hr = this.mediaControl.Run();
            return hr < 0 ? hr : 0;
        }

        public bool Pause() => this.mediaControl != null && this.mediaControl.Pause() >= 0;

        public bool Run() => this.mediaControl != null && this.mediaControl.Run() >= 0;

        public int GetPosition()
        {
            if (this.mediaSeeking == null || this.mediaSeeking.GetCurrentPosition(out long position) < 0)
            {
                return 0;
            }

            return (int)(position / 10000000);
        }
    }
}
