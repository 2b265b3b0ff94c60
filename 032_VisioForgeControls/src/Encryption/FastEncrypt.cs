// The slave's quick encryption of whole files (FastEncrypt_Start/Stop/Pause/Resume), written from its uses: the
// files are muxed through the encryptor with the password as key, by the encryption muxer beside it.
using System;
using System.Collections.Generic;
using Encryption;
using VisioForge.Types;

namespace VisioForge.Tools.Encryption
{
    internal class FastEncrypt : IDisposable
    {
        private readonly EncryptorMuxer muxer = new EncryptorMuxer(null);

        public event EventHandler<ProgressEventArgs> OnProgress
        {
            add => muxer.OnProgress += value;
            remove => muxer.OnProgress -= value;
        }

        public event EventHandler<VideoEditStopEventArgs> OnComplete
        {
            add => muxer.OnComplete += value;
            remove => muxer.OnComplete -= value;
        }

        public bool Start(List<string> sourceFiles, string outputFile, string password, bool consoleUsage, string debugDir)
        {
            return muxer.Start(sourceFiles, outputFile, VFEncryptionKeyType.Password, password, false, null, consoleUsage, debugDir);
        }

        public void Stop() => muxer.Stop();

        public void Pause() => muxer.Pause();

        public void Resume() => muxer.Resume();

        public void Dispose() => muxer.Dispose();
    }
}
