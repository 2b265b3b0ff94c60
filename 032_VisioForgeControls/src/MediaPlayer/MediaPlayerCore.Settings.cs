// Public settings of MediaPlayerCore that its pieces read and write and no piece declared; where a piece keeps the value
// in a private field of its own, the property reads and writes that field.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Serilog;
using Serilog.Sinks.Observable;
using Accord.Vision.Detection;
using Accord.Vision.Tracking;
using DirectShowLib;
using DirectShowLib.DirectX;
using DirectShowLib.Dvd;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.AForge;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DXVideoEffects;
using VisioForge.MediaFramework.MediaInfo;
using VisioForge.Shared.MFP;
using VisioForge.Shared.NAudio.VisioForge;
using VisioForge.Types;
using VisioForge.Types.GPUVideoEffects;
using VisioForge.Types.OutputFormat;
using VisioForge.Types.VideoEffects;

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore
    {
        public AudioChannelMapperSettings Audio_Channel_Mapper { get => this._audioChannelMapperSettings; set => this._audioChannelMapperSettings = value; }
        public bool Audio_Effects_Enabled { get; set; }
        public bool Audio_Enhancer_Enabled { get; set; }
        public string Audio_OutputDevice { get; set; }
        public bool Audio_PlayAudio { get; set; }
        public bool Audio_Sample_Grabber_Enabled { get; set; }
        public bool Audio_VUMeter_Enabled { get; set; }
        public bool Audio_VUMeter_Pro_Enabled { get; set; }
        public bool Barcode_Reader_Enabled { get; set; }
        public VFBarcodeType Barcode_Reader_Type { get; set; }
        public ChromaKeySettings ChromaKey { get => this._chromaKeySettings; set => this._chromaKeySettings = value; }
        public string Custom_Audio_Decoder { get; set; }
        public string Custom_Splitter { get; set; }
        public string Custom_Video_Decoder { get; set; }
        public bool CustomRedist_Enabled { get; set; }
        public string CustomRedist_Path { get; set; }
        public object Encryption_Key { get; set; }
        public VFEncryptionKeyType Encryption_KeyType { get => this._encryptionKeyType; set => this._encryptionKeyType = value; }
        public FaceTrackingSettings Face_Tracking { get => this._fdSettings; set => this._fdSettings = value; }
        public List<string> FilenamesOrURL { get; set; }
        public bool Info_UseLibMediaInfo { get; set; }
        public bool Loop { get; set; }
        public bool Loop_DoNotSeekToBeginning { get; set; }
        public bool MaximalSpeedPlayback { get; set; }
        public string MIDI_Renderer { get; set; }
        public MotionDetectionSettings Motion_Detection { get => this._motionDetectionSettings; set => this._motionDetectionSettings = value; }
        public MotionDetectionExSettings Motion_DetectionEx { get => this._mdSettings; set => this._mdSettings = value; }
        public bool MultiScreen_Enabled { get; set; }
        public VFNDIOutput NDI_Output { get => this._ndiOutput; set => this._ndiOutput = value; }
        public bool OSD_Enabled { get; set; }
        public bool Play_DelayEnabled { get; set; }
        public bool Play_PauseAtFirstFrame { get; set; }
        public int ReversePlayback_CacheSize { get; set; }
        public bool ReversePlayback_Enabled { get => this.reversePlaybackEnabled; set => this.reversePlaybackEnabled = value; }
        public string SDK_State { get; set; }
        public Version SDK_Version { get; set; }
        public bool Selection_Active { get; set; }
        public int Selection_Start { get; set; }
        public int Selection_Stop { get; set; }
        public string Source_Custom_CLSID { get; set; }
        public VFMediaPlayerSourceGPUDecoder Source_GPU_Mode { get; set; }
        public VFMediaPlayerSource Source_Mode { get; set; }
        public System.Runtime.InteropServices.ComTypes.IStream Source_Stream { get; set; }
        public bool Source_Stream_AudioPresent { get; set; }
        public long Source_Stream_Size { get; set; }
        public bool Source_Stream_VideoPresent { get; set; }
        public VFMediaPlayerStatus Status { get => this._playerStatus; set => this._playerStatus = value; }
        public bool Video_Effects_Enabled { get; set; }
        public bool Video_Effects_GPU_Enabled { get; set; }
        public VideoRendererSettingsBase Video_Renderer { get => this._videoRendererSettings; set => this._videoRendererSettings = value; }
        public bool Video_Sample_Grabber_UseForVideoEffects { get; set; }
        public int Video_Stream_Index { get; set; }
        public bool Virtual_Camera_Output_Enabled { get; set; }
        public string Virtual_Camera_Output_LicenseKey { get; set; }
    }
}
