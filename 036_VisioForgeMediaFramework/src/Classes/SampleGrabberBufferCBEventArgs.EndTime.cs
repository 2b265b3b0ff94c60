namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// The sample's end time, which the editor's Slave reads beside its start: the grabber's buffer callback gives
    /// only the start, so it is the sample time (the Slave adds one frame's length itself).
    /// </summary>
    public partial class SampleGrabberBufferCBEventArgs
    {
        public double MediaSampleEndTime => this.SampleTime;
    }
}
