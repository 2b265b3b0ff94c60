/*
 * Disposable audio source that reports its NAudio WaveFormat, a length, a settable position, and
 * whether it can seek.
 */
using System;
using global::NAudio.Wave;

namespace VisioForge.MediaFramework.DSP.Equalizer
{
    /// <summary>
    /// Audio source.
    /// </summary>
    public interface IAudioSource : IDisposable
    {
        bool CanSeek { get; }

        WaveFormat WaveFormat { get; }

        long Position { get; set; }

        long Length { get; }
    }
}
