/*
 * Audio effect that processes a raw buffer pointer with its size and a timestamp, and can be
 * flushed.
 */
using System;

namespace VisioForge.MediaFramework.DSP
{
    public interface IBaseAudioEffect
    {
        bool Process(IntPtr buffer, int bufferSize, long currentTime);

        void Flush();
    }
}
