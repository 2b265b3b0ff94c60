namespace VisioForge.MediaFramework.Classes
{
    using System.Collections.Generic;

    using DirectShowLib;

    using VisioForge.Types;

    /// <summary>
    /// What the editor's Slave sets and calls on the H.264 MP4 writer: audio streams 2-8 (each with an audio encoder
    /// of its own, connected straight to the muxer), LAME audio in place of AAC, and the names it gives the settings.
    /// </summary>
    public partial class DSH264Encoder
    {
        private readonly List<DSBaseFilter> extraAudioEncoders = new List<DSBaseFilter>();

        public bool Audio_Enabled { get => this.AudioEnabled; set => this.AudioEnabled = value; }

        public VFH264PictureType Video_PictureType { get => this.Video_Picture_Type; set => this.Video_Picture_Type = value; }

        public string DRMPassword { get => this.Encryption_Password; set => this.Encryption_Password = value; }

        /// <summary>The muxer (the MP4 writer, encryptor or streaming sink), which the Slave reads for the written position.</summary>
        public DSBaseFilter dsMux => this.muxer;

        public bool AudioStreamEnabled2 { get; set; }

        public bool AudioStreamEnabled3 { get; set; }

        public bool AudioStreamEnabled4 { get; set; }

        public bool AudioStreamEnabled5 { get; set; }

        public bool AudioStreamEnabled6 { get; set; }

        public bool AudioStreamEnabled7 { get; set; }

        public bool AudioStreamEnabled8 { get; set; }

        /// <summary>Encodes the audio with LAME (MP3) instead of AAC; <see cref="Configure"/> puts it in.</summary>
        public bool Audio_Use_LAME { get; set; }

        public int LAME_CBRBitrate { get; set; }

        public VFLameChannelsMode LAME_ChannelsMode { get; set; }

        public bool LAME_Copyright { get; set; }

        public bool LAME_CRC_Protected { get; set; }

        public bool LAME_DisableShortBlocks { get; set; }

        public bool LAME_EnableXingVBRTag { get; set; }

        public int LAME_EncodingQuality { get; set; }

        public bool LAME_ForceMono { get; set; }

        public bool LAME_KeepAllFrequencies { get; set; }

        public bool LAME_ModeFixed { get; set; }

        public bool LAME_Original { get; set; }

        public int LAME_SampleRate { get; set; }

        public bool LAME_StrictISOCompliance { get; set; }

        public bool LAME_StrictlyEnforceVBRMinBitrate { get; set; }

        public int LAME_VBR_Max_Bitrate { get; set; }

        public int LAME_VBRMinBitrate { get; set; }

        public bool LAME_VBR_Mode { get; set; }

        public int LAME_VBR_Quality { get; set; }

        public bool LAME_VoiceEncodingMode { get; set; }

        /// <summary>
        /// After Init, in place of InitIntf: takes the settings interface and, with <see cref="Audio_Use_LAME"/>, puts a
        /// LAME encoder in place of the first stream's AAC encoder.
        /// </summary>
        public void Configure()
        {
            this.InitIntf();
            if (!this.Audio_Use_LAME || this.audioEncoder == null)
            {
                return;
            }

            EncoderGraphHelper.Remove(this.graph, this.audioEncoder);
            this.audioEncoder = this.NewAudioEncoder(0);
        }

        /// <summary>
        /// Connects the pin to the audio encoder of stream <paramref name="index"/> (0 is the first stream); the
        /// encoders of the other streams are added here and connected to the muxer at once.
        /// </summary>
        public int ConnectAudioInX(IFilterGraph2 filterGraph, int index, IPin outputPin)
        {
            if (index <= 0)
            {
                return this.ConnectAudioIn(filterGraph, outputPin);
            }

            if (filterGraph == null || this.muxer == null || !this.AudioStreamEnabledX(index))
            {
                return -1;
            }

            var encoder = this.NewAudioEncoder(index);
            if (encoder == null)
            {
                return -1;
            }

            this.extraAudioEncoders.Add(encoder);
            int hr = encoder.ConnectIn(filterGraph, outputPin);
            if (hr == 0 && this.muxer.ConnectIn(filterGraph, encoder) != 0)
            {
                Logger?.Error("H264: Unable to connect audio encoder " + (index + 1) + " to muxer.");
                return -1;
            }

            return hr;
        }

        private bool AudioStreamEnabledX(int index)
        {
            bool[] enabled = { this.AudioStreamEnabled1, this.AudioStreamEnabled2, this.AudioStreamEnabled3, this.AudioStreamEnabled4, this.AudioStreamEnabled5, this.AudioStreamEnabled6, this.AudioStreamEnabled7, this.AudioStreamEnabled8 };
            return this.AudioEnabled && index < enabled.Length && enabled[index];
        }

        private DSBaseFilter NewAudioEncoder(int index)
        {
            if (!this.Audio_Use_LAME)
            {
                var aac = new DSBaseFilter(this.Logger);
                if (aac.InitCLSID(this.graph, this.LegacyCodecs ? Interfaces.DSFilterInitInfoConsts.VFAACEncoderLegacy : Interfaces.DSFilterInitInfoConsts.VFAACEncoderV10))
                {
                    return aac;
                }

                Logger?.Error("H264: Unable to add AAC encoder " + (index + 1) + ".");
                return null;
            }

            var lame = new DSLameEncoder(this.Logger)
            {
                Name = "LAME encoder " + (index + 1),
                CBRBitrate = this.LAME_CBRBitrate,
                ChannelsMode = this.LAME_ChannelsMode,
                Copyright = this.LAME_Copyright,
                CrcProtected = this.LAME_CRC_Protected,
                DisableShortBlocks = this.LAME_DisableShortBlocks,
                EnableXingVBRTag = this.LAME_EnableXingVBRTag,
                EncodingQuality = this.LAME_EncodingQuality,
                ForceMono = this.LAME_ForceMono,
                KeepAllFrequencies = this.LAME_KeepAllFrequencies,
                ModeFixed = this.LAME_ModeFixed,
                Original = this.LAME_Original,
                SampleRate = this.LAME_SampleRate,
                StrictIsoCompliance = this.LAME_StrictISOCompliance,
                StrictlyEnforceVBRMinBitrate = this.LAME_StrictlyEnforceVBRMinBitrate,
                VBRMaxBitrate = this.LAME_VBR_Max_Bitrate,
                VBRMinBitrate = this.LAME_VBRMinBitrate,
                VBRMode = this.LAME_VBR_Mode,
                VBRQuality = this.LAME_VBR_Quality,
                VoiceEncodingMode = this.LAME_VoiceEncodingMode
            };

            if (lame.Init(this.graph))
            {
                lame.Apply();
                return lame;
            }

            Logger?.Error("H264: Unable to add LAME encoder " + (index + 1) + ".");
            return null;
        }
    }
}
