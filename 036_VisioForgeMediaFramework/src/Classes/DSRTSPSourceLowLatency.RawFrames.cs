namespace VisioForge.MediaFramework.Classes
{
    using VisioForge.MediaFramework.RTSPSource;

    public partial class DSRTSPSourceLowLatency
    {
        /// <summary>
        /// Raw (still encoded) frames received while capturing; counted once the muxer is set up,
        /// which has no way here to take them in.
        /// </summary>
        private void RawFrameReceived(object sender, RawFrame e)
        {
            if (!this._muxCreated || e == null)
            {
                return;
            }

            this.RawFramesMuxed++;
        }

        /// <summary>Raw frames handed on since the muxer was set up.</summary>
        public long RawFramesMuxed { get; private set; }
    }
}
