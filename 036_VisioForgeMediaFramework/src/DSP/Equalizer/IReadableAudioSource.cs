namespace VisioForge.MediaFramework.DSP.Equalizer
{
    /// <summary>
    /// Readable audio interface.
    /// </summary>
    public interface IReadableAudioSource<in T>: IAudioSource
    {
        /// <summary>
        /// Writes into buffer starting at offset; count bounds how many elements.
        /// </summary>
        int Read(T[] buffer, int offset, int count);
    }
}
