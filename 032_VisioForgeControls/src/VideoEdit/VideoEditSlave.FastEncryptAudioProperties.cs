/*
 * Holds a group of read/write settings on VideoEditSlave, plus four FastEncrypt entry points that
 * hand their work to the fastEncryptor object. FastEncrypt_Start attaches this instance's
 * completion handler and the onProgressHandlers delegate to fastEncryptor, then forwards all five
 * arguments to it and returns its result. Stop and Resume call fastEncryptor directly, while Pause
 * goes through PauseFastEncrypt. Every property reads and writes one private field with no
 * validation. The exceptions are Debug_Dir and Debug_Mode, whose setters also call NLogInit after
 * storing the value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using VisioForge.Types;
namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Starts an encryption run by forwarding the arguments unchanged to fastEncryptor.Start,
        /// and returns whatever that call returns. Nothing here checks sourceFiles, outputFile or
        /// password for null or emptiness, so any such handling is left to fastEncryptor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool FastEncrypt_Start(
          List<string> sourceFiles,
          string outputFile,
          string password,
          bool consoleUsage,
          string debugDir)
        {
            // Removing the handler before adding it keeps repeated Start calls from attaching
            // FastEncrypt_OnComplete more than once. With delegate-based events, removing a
            // handler that was never added has no effect, so the first call is also fine. Without
            // the removal, three Start calls would run the handler three times per completion.
            this.fastEncryptor.OnComplete -= this.FastEncrypt_OnComplete;
            this.fastEncryptor.OnComplete += this.FastEncrypt_OnComplete;
            // The same remove-then-add pattern is used for onProgressHandlers, which is passed as
            // a whole delegate value. Whatever that field holds at the moment of each call is what
            // gets removed and re-added.
            this.fastEncryptor.OnProgress -= this.onProgressHandlers;
            this.fastEncryptor.OnProgress += this.onProgressHandlers;
            // Both subscriptions happen before Start, so any completion or progress raised while
            // Start is still running already reaches this instance.
            return this.fastEncryptor.Start(sourceFiles, outputFile, password, consoleUsage, debugDir);
        }

        /// <summary>
        /// Stops the current run by calling fastEncryptor.Stop directly. The handlers attached in
        /// FastEncrypt_Start are not detached here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FastEncrypt_Stop() => this.fastEncryptor.Stop();

        /// <summary>
        /// Pausing is routed through PauseFastEncrypt with the encryptor passed in, rather than
        /// calling a member of fastEncryptor the way Stop and Resume do.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FastEncrypt_Pause() => PauseFastEncrypt(this.fastEncryptor);

        /// <summary>
        /// Resume calls fastEncryptor.Resume directly. Nothing here checks that Pause was called
        /// first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FastEncrypt_Resume() => this.fastEncryptor.Resume();

        /// <summary>
        /// The value is stored as given, with no range or sign check, so zero or negative values
        /// are kept.
        /// </summary>
        public int Audio_Codec_BPS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioCodecBps;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioCodecBps = value;
        }

        public int Audio_Codec_Channels
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioCodecChannels;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioCodecChannels = value;
        }

        /// <summary>
        /// Localizable(false) tells the Windows Forms designer not to move this string into
        /// localized resources. The codec name therefore stays a literal value and is not swapped
        /// per language. Null is accepted.
        /// </summary>
        [Localizable(false)]
        public string Audio_Codec_Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioCodecNameSetting;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioCodecNameSetting = value;
        }

        /// <summary>
        /// The value is stored unchecked, for example 0 or 44100 alike.
        /// </summary>
        public int Audio_Codec_SampleRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioCodecSampleRate;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioCodecSampleRate = value;
        }

        /// <summary>
        /// A plain flag; setting it does nothing else at that moment.
        /// </summary>
        public bool Audio_Effects_Enabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioEffectsEnabledSetting;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioEffectsEnabledSetting = value;
        }

        /// <summary>
        /// The bitrate is stored as an int with no check against any list of allowed values.
        /// </summary>
        public int Audio_LAME_CBR_Bitrate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioLameCbrBitrate;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioLameCbrBitrate = value;
        }

        /// <summary>
        /// C# enums do not validate on assignment, so any integer cast to VFLameChannelsMode is
        /// stored here even if it matches no named member.
        /// </summary>
        public VFLameChannelsMode Audio_LAME_Channels_Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioLameChannelsMode;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioLameChannelsMode = value;
        }

        public bool Audio_LAME_Copyright
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioLameCopyright;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioLameCopyright = value;
        }

        public bool Audio_LAME_CRC_Protected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioLameCrcProtected;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioLameCrcProtected = value;
        }

        public bool Audio_LAME_Disable_Short_Blocks
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioLameDisableShortBlocks;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioLameDisableShortBlocks = value;
        }

        public bool Audio_LAME_Enable_Xing_VBR_Tag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioLameEnableXingVbrTag;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioLameEnableXingVbrTag = value;
        }

        /// <summary>
        /// There is no clamp, so a value such as -1 or 100 is kept exactly as set.
        /// </summary>
        public int Audio_LAME_Encoding_Quality
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioLameEncodingQuality;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioLameEncodingQuality = value;
        }

        public bool Audio_LAME_Force_Mono
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioLameForceMono;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioLameForceMono = value;
        }

        public bool Audio_LAME_Keep_All_Frequencies
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioLameKeepAllFrequencies;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioLameKeepAllFrequencies = value;
        }

        public bool Audio_LAME_Mode_Fixed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioLameModeFixed;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioLameModeFixed = value;
        }

        public bool Audio_LAME_Original
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioLameOriginal;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioLameOriginal = value;
        }

        /// <summary>
        /// This is separate from Audio_Codec_SampleRate. Each property has its own field, and
        /// setting one does not change the other.
        /// </summary>
        public int Audio_LAME_Sample_Rate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioLameSampleRate;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioLameSampleRate = value;
        }

        public bool Audio_LAME_Strictly_Enforce_VBR_Min_Bitrate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioLameStrictlyEnforceVbrMinBitrate;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioLameStrictlyEnforceVbrMinBitrate = value;
        }

        public bool Audio_LAME_Strict_ISO_Compliance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioLameStrictIsoCompliance;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioLameStrictIsoCompliance = value;
        }

        public bool Audio_LAME_UseInAVI
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioLameUseInAVI;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioLameUseInAVI = value;
        }

        /// <summary>
        /// Nothing here ties this to Audio_LAME_VBR_Min_Bitrate. Setting Min to 320 and Max to 128
        /// stores both values as given.
        /// </summary>
        public int Audio_LAME_VBR_Max_Bitrate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioLameVbrMaxBitrate;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioLameVbrMaxBitrate = value;
        }

        /// <summary>
        /// This is the lower bound paired with Audio_LAME_VBR_Max_Bitrate. The order between the
        /// two is not enforced here.
        /// </summary>
        public int Audio_LAME_VBR_Min_Bitrate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioLameVbrMinBitrate;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioLameVbrMinBitrate = value;
        }

        public bool Audio_LAME_VBR_Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioLameVbrMode;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioLameVbrMode = value;
        }

        /// <summary>
        /// The quality is stored without a range check.
        /// </summary>
        public int Audio_LAME_VBR_Quality
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioLameVbrQuality;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioLameVbrQuality = value;
        }

        public bool Audio_LAME_Voice_Encoding_Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioLameVoiceEncodingMode;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioLameVoiceEncodingMode = value;
        }

        /// <summary>
        /// The average, maximum and minimum Ogg Vorbis bitrates are three independent fields.
        /// Nothing here keeps Min ≤ Avg ≤ Max.
        /// </summary>
        public int Audio_OggVorbis_AvgBitRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioOggVorbisAvgBitRate;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioOggVorbisAvgBitRate = value;
        }

        public int Audio_OggVorbis_MaxBitRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioOggVorbisMaxBitRate;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioOggVorbisMaxBitRate = value;
        }

        public int Audio_OggVorbis_MinBitRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioOggVorbisMinBitRate;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioOggVorbisMinBitRate = value;
        }

        /// <summary>
        /// As with the LAME channel mode, an out-of-range cast value of VFVorbisMode is accepted
        /// and stored.
        /// </summary>
        public VFVorbisMode Audio_OggVorbis_Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioOggVorbisMode;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioOggVorbisMode = value;
        }

        public int Audio_OggVorbis_Quality
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioOggVorbisQuality;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioOggVorbisQuality = value;
        }

        /// <summary>
        /// A plain flag with no side effect when it is set.
        /// </summary>
        public bool Audio_Preview_Enabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioPreviewEnabled;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioPreviewEnabled = value;
        }

        /// <summary>
        /// A plain flag that is separate from the codec-name and custom-codec settings around it.
        /// </summary>
        public bool Audio_Use_Compression
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.audioUseCompression;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.audioUseCompression = value;
        }

        /// <summary>
        /// This string is kept out of localization like the other filter and codec names. Null and
        /// empty values are stored unchanged.
        /// </summary>
        [Localizable(false)]
        public string Custom_Output_Audio_Codec
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.customOutputAudioCodec;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.customOutputAudioCodec = value;
        }

        /// <summary>
        /// This flag is kept in its own field, independent of the video-side equivalent.
        /// </summary>
        public bool Custom_Output_Audio_Codec_Use_Filters_Category
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.customOutputAudioCodecUseFiltersCategory;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.customOutputAudioCodecUseFiltersCategory = value;
        }

        /// <summary>
        /// A plain flag; setting it does not touch Custom_Output_Mux_Filter_Name.
        /// </summary>
        public bool Custom_Output_Mux_Filter_Is_Encoder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.customOutputMuxFilterIsEncoder;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.customOutputMuxFilterIsEncoder = value;
        }

        [Localizable(false)]
        public string Custom_Output_Mux_Filter_Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.customOutputMuxFilterName;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.customOutputMuxFilterName = value;
        }

        /// <summary>
        /// This string has no Localizable attribute, so the designer applies its default
        /// localizability to it.
        /// </summary>
        public string Custom_Output_Special_FileWriter_Filter_Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.customOutputSpecialFileWriterFilterName;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.customOutputSpecialFileWriterFilterName = value;
        }

        /// <summary>
        /// This flag is independent of Custom_Output_Special_FileWriter_Filter_Name. Setting one
        /// leaves the other as it was.
        /// </summary>
        public bool Custom_Output_Special_FileWriter_Needed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.customOutputSpecialFileWriterNeeded;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.customOutputSpecialFileWriterNeeded = value;
        }

        [Localizable(false)]
        public string Custom_Output_Video_Codec
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.customOutputVideoCodec;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.customOutputVideoCodec = value;
        }

        public bool Custom_Output_Video_Codec_Use_Filters_Category
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.customOutputVideoCodecUseFiltersCategory;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.customOutputVideoCodecUseFiltersCategory = value;
        }

        /// <summary>
        /// The path is stored first and NLogInit is called second, so that call runs with the new
        /// value already in place. Assigning the same path again still calls NLogInit.
        /// </summary>
        [Localizable(false)]
        public string Debug_Dir
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.debugDirSetting;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.debugDirSetting = value;
                this.NLogInit();
            }
        }

        /// <summary>
        /// Like Debug_Dir, the setter stores the flag and then calls NLogInit, on every assignment,
        /// including true→true and false→false.
        /// </summary>
        public bool Debug_Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.debugModeEnabled;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.debugModeEnabled = value;
                this.NLogInit();
            }
        }

        /// <summary>
        /// This DV capture value is stored without validation and is separate from the audio codec
        /// channel setting.
        /// </summary>
        public int DV_Capture_Audio_Channels
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.dvCaptureAudioChannels;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.dvCaptureAudioChannels = value;
        }

        /// <summary>
        /// The sample rate is kept unchecked, so any int is accepted.
        /// </summary>
        public int DV_Capture_Audio_SampleRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.dvCaptureAudioSampleRate;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.dvCaptureAudioSampleRate = value;
        }

        /// <summary>
        /// A plain flag with no side effect when it is set.
        /// </summary>
        public bool DV_Capture_Type2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.dvCaptureType2;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.dvCaptureType2 = value;
        }

        /// <summary>
        /// Any cast integer value of VFDVVideoFormat is accepted, since enum assignment is not
        /// checked.
        /// </summary>
        public VFDVVideoFormat DV_Capture_Video_Format
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.dvCaptureVideoFormat;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.dvCaptureVideoFormat = value;
        }

        /// <summary>
        /// Reads and writes the field pRs4kM2Lhw directly, with no check on the enum value.
        /// </summary>
        public VFVideoEditMode Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.pRs4kM2Lhw;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.pRs4kM2Lhw = value;
        }

        /// <summary>
        /// Null or an empty string is stored as given; no path checks are made here.
        /// </summary>
        [Localizable(false)]
        public string Output_Filename
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.outputFilenameSetting;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.outputFilenameSetting = value;
        }

        /// <summary>
        /// Backed by the field mR94MijZFS. Assignment stores the value without any other action.
        /// </summary>
        public VFVideoEditOutputFormat Output_Format
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.mR94MijZFS;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.mR94MijZFS = value;
        }

        /// <summary>
        /// This override flag and the X and Y values below are three independent fields. Setting X
        /// or Y does not turn the override on.
        /// </summary>
        public bool Video_Renderer_Aspect_Ratio_Override
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.videoRendererAspectRatioOverride;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.videoRendererAspectRatioOverride = value;
        }

        /// <summary>
        /// No check for zero or negative values; X = 0 is stored as is.
        /// </summary>
        public int Video_Renderer_Aspect_Ratio_X
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.videoRendererAspectRatioX;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.videoRendererAspectRatioX = value;
        }

        /// <summary>
        /// Y = 0 is stored too. Nothing here guards against a zero denominator.
        /// </summary>
        public int Video_Renderer_Aspect_Ratio_Y
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.videoRendererAspectRatioY;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.videoRendererAspectRatioY = value;
        }

        /// <summary>
        /// Color is a struct, so the field holds its own copy of the value assigned.
        /// </summary>
        public Color Video_Renderer_BackgroundColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.videoRendererBackgroundColor;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.videoRendererBackgroundColor = value;
        }

        /// <summary>
        /// Horizontal and vertical flips are separate flags. Both may be true at once.
        /// </summary>
        public bool Video_Renderer_Flip_Horizontal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.videoRendererFlipHorizontal;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.videoRendererFlipHorizontal = value;
        }

        /// <summary>
        /// A plain flag with no side effect when it is set.
        /// </summary>
        public bool Video_Renderer_Flip_Vertical
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.videoRendererFlipVertical;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.videoRendererFlipVertical = value;
        }
    }
}
