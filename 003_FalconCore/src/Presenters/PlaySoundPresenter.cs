/*
 * Plays the measurement or camera sound from the application's directory. When called from another
 * thread, it first moves onto the UI thread through an open form. A missing sound file is only
 * logged.
 */
using System.IO;
using System.Windows.Forms;
using Falcon.Core.Interfaces;
using Falcon.Core.Diagnostics;

namespace Falcon.Core.Presenters
{
    public class PlaySoundPresenter : IPlaySound
    {
        private readonly IProvideVersionInformation _versionInformation;
        private readonly IDiagnosticsLogger _logger;
        private class SoundInternals
        {
            public static void PlaySound(string fileName)
            {
                if (!File.Exists(fileName))
                {
                    var logr = new DiagnosticsLogger();
                    logr.WriteLog($"Playing sound, cannot find file {fileName}");
                }
                else
                {
                    // SoundPlayer.Play loads and plays the sound on its own thread, so this call
                    // does not wait for the sound to finish.
                    System.Media.SoundPlayer player = new System.Media.SoundPlayer(fileName);
                    player.Play();
                }
            }
        }

        public PlaySoundPresenter(IProvideVersionInformation versionInformation, IDiagnosticsLogger logger)
        {
            _versionInformation = versionInformation;
            _logger = logger;
        }

        public void PlaySound(SoundType soundType)
        {
            // At least one form must be open; the active form is preferred for marshalling when
            // there is one.
            Form form = Application.OpenForms[0];
            if (Form.ActiveForm != null)
            {
                _logger.WriteLog("Playing Sound - Found Active Form");
                form = Form.ActiveForm;
            }
            if (form.InvokeRequired)
            {
                _logger.WriteLog("In Play Sound, getting to main thread");
                // Invoke runs this same method on the form's thread and waits for it. There
                // InvokeRequired is false, so the switch below runs.
                form.Invoke(new MethodInvoker(() => PlaySound(soundType)));
                return;
            }

            // Sound types other than these two play nothing.
            switch (soundType)
            {
                case SoundType.Measurement:
                    _logger.WriteLog("Playing Measurement Sound");
                    SoundInternals.PlaySound(Path.Combine(_versionInformation.CurrentDirectory, "measurement.wav"));
                    break;
                case SoundType.Camera:
                    _logger.WriteLog("Playing Camera Sound");
                    SoundInternals.PlaySound(Path.Combine(_versionInformation.CurrentDirectory, "camera.wav"));
                    break;
            }
        }
    }

}
