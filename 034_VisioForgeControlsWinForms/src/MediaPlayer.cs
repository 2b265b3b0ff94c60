using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using VisioForge.Controls.MediaPlayer;
using VisioForge.Types;
using VisioForge.Types.GPUVideoEffects;
using VisioForge.Types.VideoEffects;

namespace VisioForge.Controls.UI.WinForms
{
    /// <summary>
    /// Media player panel: the video is drawn in it, and every setting, call and event goes to the player core made
    /// for it.
    /// </summary>
    public class MediaPlayer : Panel
    {
        /// <summary>
        /// The player core, made with this panel as its host and kept for the panel's life.
        /// </summary>
        private readonly MediaPlayerCore Core;

        /// <summary>
        /// The renderer settings in their WinForms form; the Core reads them as its own.
        /// </summary>
        private VideoRendererSettingsWinForms videoRenderer;

        public MediaPlayer()
        {
            this.Core = new MediaPlayerCore(this);

            // Starts with the renderer the Core picked (EVR or VMR-9, the same values in both enums).
            this.Video_Renderer = new VideoRendererSettingsWinForms { Video_Renderer = (VFVideoRenderer)this.Core.Video_Renderer.VideoRendererInternal };

            // The Core's stop notice carries the position as a time; this panel's callers take milliseconds.
            this.Core.OnStop += (sender, e) => this.OnStop?.Invoke(this, new StopEventArgs((int)e.Position.TotalMilliseconds));
        }

        #region Events

        public event EventHandler<ErrorsEventArgs> OnError
        {
            add { this.Core.OnError += value; }
            remove { this.Core.OnError -= value; }
        }

        public event EventHandler<EventArgs> OnStart
        {
            add { this.Core.OnStart += value; }
            remove { this.Core.OnStart -= value; }
        }

        /// <summary>
        /// Raised when playback has stopped, with the position in milliseconds.
        /// </summary>
        public event EventHandler<StopEventArgs> OnStop;

        /// <summary>
        /// Raised for each video frame of the sample grabber or effects chain, with its buffer.
        /// </summary>
        public event EventHandler<VideoFrameBufferEventArgs> OnVideoFrameBuffer
        {
            add { this.Core.OnVideoFrameBuffer += value; }
            remove { this.Core.OnVideoFrameBuffer -= value; }
        }

        /// <summary>
        /// Raised for each video frame of the sample grabber or effects chain, as a bitmap.
        /// </summary>
        public event EventHandler<VideoFrameBitmapEventArgs> OnVideoFrameBitmap
        {
            add { this.Core.OnVideoFrameBitmap += value; }
            remove { this.Core.OnVideoFrameBitmap -= value; }
        }

        #endregion

        #region Main

        /// <summary>
        /// Hands the licence key to the Core, which checks it when playback starts.
        /// </summary>
        public void SetLicenseKey(string licenseKey, string userName, string email)
        {
            Core.SetLicenseKey(licenseKey, userName, email);
        }

        [Category("Main")]
        public bool Debug_Mode { get { return Core.Debug_Mode; } set { Core.Debug_Mode = value; } }

        [Category("Main")]
        public string Debug_Dir { get { return Core.Debug_Dir; } set { Core.Debug_Dir = value; } }

        [Category("Main")]
        public bool Debug_DeepCleanUp { get { return Core.Debug_DeepCleanUp; } set { Core.Debug_DeepCleanUp = value; } }

        [Category("Main")]
        public List<string> FilenamesOrURL { get { return Core.FilenamesOrURL; } set { Core.FilenamesOrURL = value; } }

        [Category("Main")]
        public bool Loop { get { return Core.Loop; } set { Core.Loop = value; } }

        [Category("Main")]
        public bool MaximalSpeedPlayback { get { return Core.MaximalSpeedPlayback; } set { Core.MaximalSpeedPlayback = value; } }

        [Category("Main")]
        public bool Start_DelayEnabled { get { return Core.Play_DelayEnabled; } set { Core.Play_DelayEnabled = value; } }

        [Browsable(false)]
        public VFMediaPlayerStatus Status => Core.Status;

        /// <summary>
        /// Starts playback of the next file of FilenamesOrURL, or resumes a paused player.
        /// </summary>
        public bool Play()
        {
            return Core.Play();
        }

        public void Pause()
        {
            Core.Pause();
        }

        public void Stop()
        {
            Core.Stop();
        }

        /// <summary>
        /// Gets the playback position in milliseconds.
        /// </summary>
        public long Position_Get_Time()
        {
            return (long)Core.Position_Get_Time().TotalMilliseconds;
        }

        /// <summary>
        /// Gets the length of what plays in milliseconds (0 when nothing plays).
        /// </summary>
        public long Duration_Time()
        {
            return (long)Core.Duration_Time().TotalMilliseconds;
        }

        /// <summary>
        /// Moves playback to the position in milliseconds.
        /// </summary>
        public bool Position_Set_Time(long milliseconds)
        {
            return Core.Position_Set_Time(TimeSpan.FromMilliseconds(milliseconds));
        }

        /// <summary>
        /// Reads the information of the file to play (see the Core's Info_Read).
        /// </summary>
        public bool Info_Read(object encryptionKey, bool allowLibMediaInfoUsage)
        {
            return Core.Info_Read(encryptionKey, allowLibMediaInfoUsage);
        }

        [Category("Main")]
        public bool Info_UseLibMediaInfo { get { return Core.Info_UseLibMediaInfo; } set { Core.Info_UseLibMediaInfo = value; } }

        [Category("Selection")]
        public bool Selection_Active { get { return Core.Selection_Active; } set { Core.Selection_Active = value; } }

        [Category("Selection")]
        public int Selection_Start { get { return Core.Selection_Start; } set { Core.Selection_Start = value; } }

        [Category("Selection")]
        public int Selection_Stop { get { return Core.Selection_Stop; } set { Core.Selection_Stop = value; } }

        [Category("Reverse playback")]
        public bool ReversePlayback_Enabled { get { return Core.ReversePlayback_Enabled; } set { Core.ReversePlayback_Enabled = value; } }

        [Category("Reverse playback")]
        public int ReversePlayback_CacheSize { get { return Core.ReversePlayback_CacheSize; } set { Core.ReversePlayback_CacheSize = value; } }

        #endregion

        #region Source

        [Category("Source")]
        public VFMediaPlayerSource Source_Mode { get { return Core.Source_Mode; } set { Core.Source_Mode = value; } }

        [Category("Source")]
        public string Source_Custom_CLSID { get { return Core.Source_Custom_CLSID; } set { Core.Source_Custom_CLSID = value; } }

        [Category("Source")]
        public IStream Source_Stream { get { return Core.Source_Stream; } set { Core.Source_Stream = value; } }

        [Category("Source")]
        public long Source_Stream_Size { get { return Core.Source_Stream_Size; } set { Core.Source_Stream_Size = value; } }

        [Category("Source")]
        public bool Source_Stream_AudioPresent { get { return Core.Source_Stream_AudioPresent; } set { Core.Source_Stream_AudioPresent = value; } }

        [Category("Source")]
        public bool Source_Stream_VideoPresent { get { return Core.Source_Stream_VideoPresent; } set { Core.Source_Stream_VideoPresent = value; } }

        [Category("Source")]
        public string Custom_Splitter { get { return Core.Custom_Splitter; } set { Core.Custom_Splitter = value; } }

        [Category("Source")]
        public string Custom_Video_Decoder { get { return Core.Custom_Video_Decoder; } set { Core.Custom_Video_Decoder = value; } }

        [Category("Source")]
        public string Custom_Audio_Decoder { get { return Core.Custom_Audio_Decoder; } set { Core.Custom_Audio_Decoder = value; } }

        [Category("Source")]
        public object Encryption_Key { get { return Core.Encryption_Key; } set { Core.Encryption_Key = value; } }

        [Category("Source")]
        public VFEncryptionKeyType Encryption_KeyType { get { return Core.Encryption_KeyType; } set { Core.Encryption_KeyType = value; } }

        #endregion

        #region Video

        /// <summary>
        /// The renderer settings; a new object replaces the Core's.
        /// </summary>
        [Category("Video")]
        public VideoRendererSettingsWinForms Video_Renderer
        {
            get { return this.videoRenderer; }
            set { this.videoRenderer = value; Core.Video_Renderer = value; }
        }

        /// <summary>
        /// Whether EVR can be made here (the renderer to prefer).
        /// </summary>
        public bool Filter_Supported_EVR()
        {
            return MediaPlayerCore.Filter_Supported_EVR();
        }

        /// <summary>
        /// Whether VMR-9 can be made here.
        /// </summary>
        public bool Filter_Supported_VMR9()
        {
            return MediaPlayerCore.Filter_Supported_VMR9();
        }

        [Category("Video")]
        public int Video_Stream_Index { get { return Core.Video_Stream_Index; } set { Core.Video_Stream_Index = value; } }

        [Category("Video")]
        public bool Video_Sample_Grabber_UseForVideoEffects { get { return Core.Video_Sample_Grabber_UseForVideoEffects; } set { Core.Video_Sample_Grabber_UseForVideoEffects = value; } }

        [Category("Video")]
        public bool MultiScreen_Enabled { get { return Core.MultiScreen_Enabled; } set { Core.MultiScreen_Enabled = value; } }

        [Category("Video effects")]
        public bool Video_Effects_Enabled { get { return Core.Video_Effects_Enabled; } set { Core.Video_Effects_Enabled = value; } }

        public void Video_Effects_Add(IVFVideoEffect effect)
        {
            Core.Video_Effects_Add(effect);
        }

        public IVFVideoEffect Video_Effects_Get(string name)
        {
            return Core.Video_Effects_Get(name);
        }

        public void Video_Effects_Clear()
        {
            Core.Video_Effects_Clear();
        }

        [Category("Video effects")]
        public ChromaKeySettings ChromaKey { get { return Core.ChromaKey; } set { Core.ChromaKey = value; } }

        [Category("Detection")]
        public MotionDetectionSettings Motion_Detection { get { return Core.Motion_Detection; } set { Core.Motion_Detection = value; } }

        [Category("Detection")]
        public MotionDetectionExSettings Motion_DetectionEx { get { return Core.Motion_DetectionEx; } set { Core.Motion_DetectionEx = value; } }

        [Category("Detection")]
        public FaceTrackingSettings Face_Tracking { get { return Core.Face_Tracking; } set { Core.Face_Tracking = value; } }

        [Category("Detection")]
        public bool Barcode_Reader_Enabled { get { return Core.Barcode_Reader_Enabled; } set { Core.Barcode_Reader_Enabled = value; } }

        [Category("Detection")]
        public VFBarcodeType Barcode_Reader_Type { get { return Core.Barcode_Reader_Type; } set { Core.Barcode_Reader_Type = value; } }

        #endregion

        #region Audio

        [Category("Audio output")]
        public bool Audio_PlayAudio { get { return Core.Audio_PlayAudio; } set { Core.Audio_PlayAudio = value; } }

        [Category("Audio output")]
        public string Audio_OutputDevice { get { return Core.Audio_OutputDevice; } set { Core.Audio_OutputDevice = value; } }

        /// <summary>
        /// Sets the volume (0 to 100) of an audio output of the playing file.
        /// </summary>
        public void Audio_OutputDevice_Volume_Set(int index, int volume)
        {
            Core.Audio_OutputDevice_Volume_Set(index, volume);
        }

        [Category("Audio output")]
        public AudioChannelMapperSettings Audio_Channel_Mapper { get { return Core.Audio_Channel_Mapper; } set { Core.Audio_Channel_Mapper = value; } }

        [Category("Audio effects")]
        public bool Audio_Effects_Enabled { get { return Core.Audio_Effects_Enabled; } set { Core.Audio_Effects_Enabled = value; } }

        [Category("Audio effects")]
        public bool Audio_Effects_UseLegacyEffects { get { return Core.Audio_Effects_UseLegacyEffects; } set { Core.Audio_Effects_UseLegacyEffects = value; } }

        [Category("Audio effects")]
        public bool Audio_Enhancer_Enabled { get { return Core.Audio_Enhancer_Enabled; } set { Core.Audio_Enhancer_Enabled = value; } }

        [Category("Audio")]
        public bool Audio_Sample_Grabber_Enabled { get { return Core.Audio_Sample_Grabber_Enabled; } set { Core.Audio_Sample_Grabber_Enabled = value; } }

        [Category("Audio")]
        public bool Audio_VUMeter_Enabled { get { return Core.Audio_VUMeter_Enabled; } set { Core.Audio_VUMeter_Enabled = value; } }

        [Category("Audio")]
        public bool Audio_VUMeter_Pro_Enabled { get { return Core.Audio_VUMeter_Pro_Enabled; } set { Core.Audio_VUMeter_Pro_Enabled = value; } }

        [Category("Audio")]
        public int Audio_VUMeter_Pro_Volume { get { return Core.Audio_VUMeter_Pro_Volume; } set { Core.Audio_VUMeter_Pro_Volume = value; } }

        #endregion

        /// <summary>
        /// Stops playback and releases the core, then the panel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Core.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
