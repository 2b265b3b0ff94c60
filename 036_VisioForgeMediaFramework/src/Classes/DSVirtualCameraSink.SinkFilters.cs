namespace VisioForge.MediaFramework.Classes
{
    using DirectShowLib;

    /// <summary>
    /// The sink filters the player core (032) renders its streams into.
    /// </summary>
    public partial class DSVirtualCameraSink
    {
        public IBaseFilter GetVideoFilter() => this.videoSink?.Filter;

        public IBaseFilter GetAudioFilter() => this.audioSink?.Filter;
    }
}
