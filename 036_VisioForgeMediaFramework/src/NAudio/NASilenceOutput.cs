using System;

using global::NAudio.Wave;

namespace VisioForge.Shared.NAudio.VisioForge
{
    /// <summary>
    /// Plays silence on the default output device while a capture records what the computer
    /// plays, so the loopback source gets a steady stream even when nothing else plays.
    /// </summary>
    public partial class NASilenceOutput : IDisposable
    {
        private WaveOutEvent _output;

        public void Start()
        {
            Stop();
            _output = new WaveOutEvent();
            _output.Init(new SilenceProvider(new WaveFormat(44100, 16, 2)));
            _output.Play();
        }

        public void Stop()
        {
            if (_output == null)
            {
                return;
            }

            _output.Stop();
            _output.Dispose();
            _output = null;
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
