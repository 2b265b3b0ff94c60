namespace VisioForge.Types
{
    /// <summary>
    /// One step of a tuner channel scan: the channel, its frequency, whether a signal was found and the scan's progress.
    /// </summary>
    public class VFTVChannel
    {
        public int Channel { get; set; }

        public int Frequency { get; set; }

        public bool SignalPresent { get; set; }

        public int Progress { get; set; }
    }
}
