namespace VisioForge.MediaFramework.DSP.Equalizer
{
    /// <summary>
    /// Aggregator audio source interface.
    /// </summary>
    public interface IAggregator<in T, out TAggregator> : IReadableAudioSource<T>
        where TAggregator : IReadableAudioSource<T>
    {
        /// <summary>
        /// The covariant out parameter lets a wrapper expose a more specific source type.
        /// </summary>
        TAggregator BaseSource { get; }
    }
}
