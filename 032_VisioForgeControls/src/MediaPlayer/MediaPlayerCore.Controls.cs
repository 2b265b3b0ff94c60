// Members the WinForms player control (034's MediaPlayer) forwards to and no piece of the Core declared: each written
// from the control's callers (041) and done through the Core's own state. A setting no state of this Core holds is
// kept in a property of its own (the README lists them).
using System;
using System.Linq;
using DirectShowLib;
using VisioForge.Types.VideoEffects;

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore
    {
        /// <summary>
        /// Adds a video effect; the frames get it while Video_Effects_Enabled is on.
        /// </summary>
        public void Video_Effects_Add(IVFVideoEffect effect)
        {
            lock (videoEffectsLock)
            {
                addedVideoEffects.Add(effect);
            }
        }

        /// <summary>
        /// Gets the video effect of that name, or null.
        /// </summary>
        public IVFVideoEffect Video_Effects_Get(string name)
        {
            lock (videoEffectsLock)
            {
                return addedVideoEffects.FirstOrDefault(e => e.Name == name);
            }
        }

        /// <summary>
        /// Sets the volume (0 silent to 100 full) of the audio output of that index (0 to 3) of the playing graph,
        /// on the same linear decibel scale as the Slave's. As there, a volume set while no such output exists is
        /// dropped.
        /// </summary>
        public void Audio_OutputDevice_Volume_Set(int index, int volume)
        {
            IBasicAudio[] outputs = { audioVolume1, audioVolume2, audioVolume3, audioVolume4 };
            if (index < 0 || index >= outputs.Length || outputs[index] == null)
            {
                return;
            }

            outputs[index].put_Volume((Math.Max(0, Math.Min(100, volume)) - 100) * 100);
        }

        /// <summary>
        /// Reads the information of the file the next Play opens (else the current one) into the reader the file
        /// source uses, so that Play takes it as read; a key given opens it as an encrypted file with the
        /// Encryption_KeyType. False when the file can't be read.
        /// </summary>
        public bool Info_Read(object encryptionKey, bool allowLibMediaInfoUsage)
        {
            try
            {
                sourceFileInfo.Filename = FilenamesOrURL?.Count > 0 ? FilenamesOrURL[0] : currentFilenameOrURL;
                sourceFileInfo.ReadFileInfo(encryptionKey != null, encryptionKey, Encryption_KeyType, allowLibMediaInfoUsage);
                return true;
            }
            catch (Exception ex)
            {
                Logger?.Error("Info_Read: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Whether the Enhanced Video Renderer can be made on this system.
        /// </summary>
        public static bool Filter_Supported_EVR() => MediaPlayerSlave.Filter_Supported_EVR();

        /// <summary>
        /// Whether the Video Mixing Renderer 9 can be made on this system.
        /// </summary>
        public static bool Filter_Supported_VMR9() => MediaPlayerSlave.Filter_Supported_VMR9();

        /// <summary>
        /// The volume the VU meter Pro measures against (the value the meter is given when it starts).
        /// </summary>
        public int Audio_VUMeter_Pro_Volume
        {
            get => vuMeterProVolume;
            set => vuMeterProVolume = value;
        }

        /// <summary>
        /// Kept only: this Core has one set of audio effects and no legacy ones to switch to.
        /// </summary>
        public bool Audio_Effects_UseLegacyEffects { get; set; }

        /// <summary>
        /// Kept only: this Core's teardown has no deeper clean-up to switch on.
        /// </summary>
        public bool Debug_DeepCleanUp { get; set; }
    }
}
