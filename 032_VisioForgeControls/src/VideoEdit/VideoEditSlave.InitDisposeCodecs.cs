/*
 * This part of VideoEditSlave measures stream lengths in a media file with the DirectShow Editing
 * Services MediaDet object, checks for and opens video compressor property pages, and gives a new
 * instance its default settings and collections. The three static helpers need no instance.
 * VideoEditSlaveInit allocates the codec, device, transition and fade lists that Audio_Codecs and
 * the fade methods read. Almost every method catches all exceptions and falls back to zeros, false
 * or an empty list instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Net.Security;
using System.Net.Sockets;
using System.Net.Mail;
using System.Drawing.Drawing2D;
using System.IO.Compression;

using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.MFP;
using VisioForge.Tools;
using VisioForge.Tools.Encryption;
using VisioForge.Types;

using DirectShowLib;
using DirectShowLib.DMO;
using DirectShowLib.DES;
using DirectShowLib.Dvd;
using DirectShowLib.SBE;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Loads the file into a MediaDet, visits each output stream and records lengths in
        /// milliseconds: the stream length in seconds is multiplied by 1000 and truncated, so
        /// 12.3456 s becomes 12345. Video streams go to video. Audio streams go to the first of
        /// audio1..audio5 that is still zero. Other stream types are ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetFileLength(string fileName, out int video, out int audio1, out int audio2, out int audio3, out int audio4, out int audio5)
        {
            // Every out parameter is assigned before the try, as C# requires. Values for streams
            // that are absent, or not reached because probing threw, stay 0.
            video = 0;
            audio1 = 0;
            audio2 = 0;
            audio3 = 0;
            audio4 = 0;
            audio5 = 0;

            try
            {
                IMediaDet det = new MediaDet() as IMediaDet;
                double length = 0;
                int streamCount;

                // The file must be loaded before the stream count is read, because every later
                // query describes this file's streams.
                det.put_Filename(fileName);
                det.get_OutputStreams(out streamCount);

                for (int i = 0; i < streamCount; i++)
                {
                    // Selecting stream i makes the following get_StreamType and get_StreamLength
                    // calls report on that stream.
                    det.put_CurrentStream(i);

                    Guid guid;
                    det.get_StreamType(out guid);

                    if (guid == MediaType.Video)
                    {
                        // Each video stream overwrites video, so when a file has several video
                        // streams the last one's length is kept.
                        det.get_StreamLength(out length);
                        video = (int)(length * 1000.0);
                    }
                    else if (guid == MediaType.Audio)
                    {
                        det.get_StreamLength(out length);

                        // This chain fills the slots in stream order. A stream whose length
                        // truncates to 0 ms (under 1 ms) leaves its slot at 0, so the next audio
                        // stream lands in the same slot. Any audio stream found after all five
                        // slots are filled is dropped.
                        if (audio1 == 0)
                        {
                            audio1 = (int)(length * 1000.0);
                        }
                        else if (audio2 == 0)
                        {
                            audio2 = (int)(length * 1000.0);
                        }
                        else if (audio3 == 0)
                        {
                            audio3 = (int)(length * 1000.0);
                        }
                        else if (audio4 == 0)
                        {
                            audio4 = (int)(length * 1000.0);
                        }
                        else if (audio5 == 0)
                        {
                            audio5 = (int)(length * 1000.0);
                        }
                    }
                }

                // Releases the runtime callable wrapper's reference to the COM MediaDet once all
                // streams have been read.
                Marshal.ReleaseComObject(det);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Looks the codec up by name in the video compressor category and asks
        /// HaveFilterPropertyPage whether it has the requested page type. Any exception yields
        /// false, so false covers both "no such page" and "lookup failed".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Video_Codec_Has_Dialog(String name, VFPropertyPage pageType)
        {
            try
            {
                return HaveFilterPropertyPage(name, DirectShowLib.FilterCategory.VideoCompressorCategory, pageType);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Opens the named video compressor's property page with parent as owner window. Any
        /// exception is swallowed, so a failed lookup simply shows nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Video_Codec_Show_Dialog(IntPtr parent, String name, VFPropertyPage pageType)
        {
            try
            {
                ShowFilterPropertyPage(parent, name, DirectShowLib.FilterCategory.VideoCompressorCategory, pageType);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Works in two phases. The assignments before the try run first and reset every setting to
        /// zero, false or empty. The try block then allocates collections, enumerates DirectShow
        /// devices and overwrites many of those settings with working defaults. If any step in the
        /// try throws, the remaining steps are skipped silently. Settings then keep their
        /// first-phase values, and collections not yet reached are left unassigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        public void VideoEditSlaveInit()
        {
            NLogInit();
            Input_Images_NewEngine = true;

            MP4_CUDA_Video_RateControl = VFCUDAH264RateControl.VBR;
            MP4_CUDA_Audio_AAC_Object = VFAACObject.LC;
            MP4_CUDA_Video_Encoder = VFCUDAVideoEncoder.H264_HP_MA;
            MP4_CUDA_Video_FieldEncoding = VFCUDAH264FieldEncoding.Adaptive;
            MP4_CUDA_Video_ForceGPU_ID = -1;
            MP4_CUDA_Video_Peak_Bitrate = 6000;
            MP4_CUDA_Video_Bitrate = 2000;
            MP4_CUDA_Video_Deblocking = true;
            MP4_CUDA_Video_Deinterlace = false;
            MP4_CUDA_Video_ForceIDR = false;
            MP4_CUDA_Video_ForceIntra = false;
            MP4_CUDA_Video_MBEncoding = VFCUDAH264MBEncoding.AUTO;
            MP4_CUDA_Video_QPLevel_InterB = 28;
            MP4_CUDA_Video_QPLevel_InterP = 28;
            MP4_CUDA_Video_QPLevel_Intra = 28;
            MP4_CUDA_Video_MultiGPU = true;
            MP4_LegacyCodecs = true;

            WMV_V8_Profile_Name = String.Empty;
            WMV_Mode = VFWMVMode.InternalProfile;
            WMV_Internal_Profile_Name = String.Empty;
            WMV_External_Profile_File_Name = String.Empty;
            WMV_Custom_Video_Width = 0;
            WMV_Custom_Video_TVSystem = VFWMVTVSystem.Undefinded;
            WMV_Custom_Video_StreamPresent = false;
            WMV_Custom_Video_Smoothness = 0;
            WMV_Custom_Video_SizeSameAsInput = false;
            WMV_Custom_Video_Quality = 0;
            WMV_Custom_Video_PeakBufferSizeSeconds = 0;
            WMV_Custom_Video_PeakBitRate = 0;
            WMV_Custom_Video_Mode = VFWMVStreamMode.Unconstrained;
            WMV_Custom_Video_KeyFrameInterval = 0;
            WMV_Custom_Video_Height = 0;
            WMV_Custom_Video_FrameRate = 0.0;
            WMV_Custom_Video_Codec = String.Empty;
            WMV_Custom_Video_Buffer_UseDefault = false;
            WMV_Custom_Video_Buffer_Size = 0;
            WMV_Custom_Video_Bitrate = 0;
            WMV_Custom_Profile_Name = String.Empty;
            WMV_Custom_Profile_Language = String.Empty;
            WMV_Custom_Profile_Description = String.Empty;
            WMV_Custom_Audio_StreamPresent = false;
            WMV_Custom_Audio_LanguageID = String.Empty;
            WMV_Custom_Audio_PeakBufferSize = 0;
            WMV_Custom_Audio_PeakBitrate = 0;
            WMV_Custom_Audio_Mode = VFWMVStreamMode.Unconstrained;
            WMV_Custom_Audio_Format = String.Empty;
            WMV_Custom_Audio_Codec = String.Empty;

            Video_Effects_Enabled = false;
            Video_Use_Compression_DecodeUncompressedToRGB = false;
            Video_Use_Compression = false;
            Video_Resize_Width = 0;
            Video_Resize_Height = 0;
            Video_Resize = false;
            Video_Renderer_Deinterlace_UseDefault = false;
            Video_Renderer_Deinterlace_Mode = String.Empty;
            Video_Preview_Enabled = false;
            Video_Codec = String.Empty;
            Video_AVI_10_Compatibility = false;
            Video_Renderer_Stretch = false;
            Video_Renderer_Flip_Vertical = false;
            Video_Renderer_Flip_Horizontal = false;
            Video_Renderer_Aspect_Ratio_Y = 0;
            Video_Renderer_Aspect_Ratio_X = 0;
            Video_Renderer_Aspect_Ratio_Override = false;

            Output_Filename = String.Empty;
            DV_Capture_Type2 = false;
            DV_Capture_Audio_SampleRate = 0;
            DV_Capture_Audio_Channels = 0;
            Debug_Mode = false;
            Debug_Dir = String.Empty;

            Custom_Output_Video_Codec_Use_Filters_Category = false;
            Custom_Output_Video_Codec = String.Empty;
            Custom_Output_Special_FileWriter_Needed = false;
            Custom_Output_Special_FileWriter_Filter_Name = String.Empty;
            Custom_Output_Mux_Filter_Name = String.Empty;
            Custom_Output_Mux_Filter_Is_Encoder = false;
            Custom_Output_Audio_Codec_Use_Filters_Category = false;
            Custom_Output_Audio_Codec = String.Empty;

            Audio_Use_Compression = false;
            Audio_Preview_Enabled = false;
            Audio_OggVorbis_Quality = 0;
            Audio_OggVorbis_MinBitRate = 0;
            Audio_OggVorbis_MaxBitRate = 0;
            Audio_OggVorbis_AvgBitRate = 0;
            Audio_LAME_Voice_Encoding_Mode = false;
            Audio_LAME_VBR_Quality = 0;
            Audio_LAME_VBR_Mode = false;
            Audio_LAME_VBR_Min_Bitrate = 0;
            Audio_LAME_VBR_Max_Bitrate = 0;
            Audio_LAME_UseInAVI = false;
            Audio_LAME_Strict_ISO_Compliance = false;
            Audio_LAME_Strictly_Enforce_VBR_Min_Bitrate = false;
            Audio_LAME_Sample_Rate = 0;
            Audio_LAME_Original = false;
            Audio_LAME_Mode_Fixed = false;
            Audio_LAME_Keep_All_Frequencies = false;
            Audio_LAME_Force_Mono = false;
            Audio_LAME_Encoding_Quality = 0;
            Audio_LAME_Enable_Xing_VBR_Tag = false;
            Audio_LAME_Disable_Short_Blocks = false;
            Audio_LAME_CRC_Protected = false;
            Audio_LAME_Copyright = false;
            Audio_LAME_CBR_Bitrate = 0;

            Audio_Effects_Enabled = false;
            Audio_Codec_Name = String.Empty;
            Audio_Codec_Channels = 0;
            Audio_Codec_BPS = 0;

            // From here on, a failure part-way leaves the instance only partly initialised, with
            // no exception reaching the caller.
            try
            {
                // All collections are allocated before any of the fill calls below (RefreshLists,
                // FillTransitionNames, LoadWMProfiles and the others) run.
                audioCodecNames = new List<string>();

                videoCodecNames = new List<string>();
                directShowFilterNames = new List<string>();
                DFo9nx7GU6 = new List<VFMFPVideoEffect>();
                JKE9yk27PX = new List<VFMFPVideoEffect>();
                inputStreamList = new List<VFStream>();
                transitionList = new List<VFTransition>();
                transitionNameList = new List<string>();
                desTrackList = new List<VFDESTrack>();
                problemFilterNames = new List<string>();
                k4fqY0dVFa = new List<string>();

                eventWatcherFilterNames = new ArrayList();
                audioFadeList = new List<VFAudioFade>();
                deinterlaceModes = new List<String>();
                // Debug_Dir and Debug_Mode repeat the earlier resets. Video_Preview_Enabled was
                // set false above and is switched on here, so it stays false only if an earlier
                // step in the try throws.
                Debug_Dir = String.Empty;
                Debug_Mode = false;
                Video_Preview_Enabled = true;

                customWmvProfile = new DSWMVCustomProfile();
                wmvInternalProfileNames = new List<string>();
                wmv8ProfileList = new List<DSWMV8Profile>();
                graphEventWorker = new VFEventWorker();
                videoFilterNames = new List<string>();

                WLqJJYSgvc = GetTVMatrix();
                audioCompressorDevices = DsDevice.GetDevicesOfCat(FilterCategory.AudioCompressorCategory, true);
                videoCompressorDevices = DsDevice.GetDevicesOfCat(FilterCategory.VideoCompressorCategory, true);
                // The legacy filter device list enumerated here is also handed to VFMeritManager
                // at the end of this method.
                directShowFilterDevices = DsDevice.GetDevicesOfCat(FilterCategory.LegacyAmFilterCategory, true);

                Bv9JHJlWTR = new DSAudioEffects();
                audioStreamEffects1 = new DSAudioEffects();
                audioStreamEffects2 = new DSAudioEffects();
                audioStreamEffects3 = new DSAudioEffects();
                audioStreamEffects4 = new DSAudioEffects();
                audioStreamEffects5 = new DSAudioEffects();
                audioStreamEffects6 = new DSAudioEffects();
                audioStreamEffects7 = new DSAudioEffects();

                filterGraphCallbacks = new VFGraphCallbacks();
                dsMainScreen = new DSScreen();
                fastEncryptor = new FastEncrypt();

                // Runs after the three device arrays above are enumerated and the name lists are
                // allocated.
                RefreshLists(true, true);

                // These compression flags were reset to false in the first phase. The working
                // defaults are true, and the false values survive only if a step between the try
                // and this line threw.
                Video_Use_Compression = true;
                Audio_Use_Compression = true;
                Video_Use_Compression_DecodeUncompressedToRGB = true;
                // transitionNameList is passed by ref, so FillTransitionNames may fill the list in
                // place or replace it outright.
                FillTransitionNames(ref transitionNameList);
                // Default output: an AVI file written with the MJPEG video codec, PCM audio (2
                // channels, 16 bits, 44100 Hz) and the AVI Mux filter for custom output.
                Output_Filename = "c:\\output.avi";

                Video_Codec = "MJPEG Compressor";
                Video_FrameRate = 25.0;
                Video_Resize = false;
                Video_Resize_Width = 640;
                Video_Resize_Height = 480;
                Video_Effects_Enabled = false;
                Video_AVI_10_Compatibility = false;

                Audio_Codec_Name = "PCM";
                Audio_Codec_Channels = 2;
                Audio_Codec_BPS = 16;
                Audio_Codec_SampleRate = 44100;

                Custom_Output_Audio_Codec = "PCM";
                Custom_Output_Audio_Codec_Use_Filters_Category = false;
                Custom_Output_Video_Codec = "MJPEG Compressor";
                Custom_Output_Video_Codec_Use_Filters_Category = false;
                Custom_Output_Mux_Filter_Name = "AVI Mux";

                // The Ogg Vorbis defaults keep min ≤ avg ≤ max (64 ≤ 128 ≤ 192) in variable mode.
                Audio_OggVorbis_MinBitRate = 64;
                Audio_OggVorbis_AvgBitRate = 128;
                Audio_OggVorbis_MaxBitRate = 192;
                Audio_OggVorbis_Quality = 80;
                Audio_OggVorbis_Mode = VFVorbisMode.Variable;

                // The LAME defaults use VBR mode with a 96–192 range; the CBR value of 192 sits at
                // the top of that range.
                Audio_LAME_CBR_Bitrate = 192;
                Audio_LAME_VBR_Min_Bitrate = 96;
                Audio_LAME_VBR_Max_Bitrate = 192;
                Audio_LAME_VBR_Quality = 6;
                Audio_LAME_Encoding_Quality = 6;
                Audio_LAME_Sample_Rate = 44100;
                Audio_LAME_Channels_Mode = VFLameChannelsMode.Stereo;
                Audio_LAME_VBR_Mode = true;

                // A fresh instance starts Idle with AVI as the output format.
                Status = VFVideoEditStatus.Idle;
                Output_Format = VFVideoEditOutputFormat.AVI;
                Video_Renderer_Aspect_Ratio_Override = false;
                // These 16:9 aspect values apply only once Video_Renderer_Aspect_Ratio_Override is
                // set true; the default leaves it false.
                Video_Renderer_Aspect_Ratio_X = 16;
                Video_Renderer_Aspect_Ratio_Y = 9;

                videoRendererZoomRatio = 0;
                videoRendererZoomShiftX = 0;
                videoRendererZoomShiftY = 0;
                // wmvInternalProfileData is allocated just before LoadWMProfiles, the first call
                // that follows it here.
                wmvInternalProfileData = new List<string>();

                LoadWMProfiles();
                WMV8Profile_Init();
                Video_Renderer_Deinterlace_Modes_Fill();

                // Built last, so it receives the legacy filter devices enumerated earlier in the
                // try. If that enumeration or any later step threw, this line is never reached.
                filterMeritManager = new VFMeritManager(directShowFilterDevices);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Follows the standard dispose pattern: cleanup runs through DisposeInternal(true), then
        /// finalization is suppressed so the finalizer does not run it again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            DisposeInternal(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Retrieves the list of available audio codecs on system.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> Audio_Codecs()
        {
            // Returns the same list instance held in audioCodecNames, not a copy, so changes the
            // caller makes to it show up inside this object.
            try
            {
                return audioCodecNames;
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Retrieves the list of available audio output devices.
        /// </summary>
        /// <returns>List of audio output devices.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> Audio_OutputDevices()
        {
            try
            {
                var devices = new List<string>();
                // Enumerates the audio renderer category afresh on each call and returns device
                // friendly names in enumeration order. Any failure yields an empty list rather
                // than an exception.
                var devs = DsDevice.GetDevicesOfCat(FilterCategory.AudioRendererCategory, false);
                foreach (var dev in devs)
                {
                    devices.Add(dev.FriendlyName);
                }
                return devices;
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Add fade in/out elemenmt.
        /// </summary>
        /// <param name="streamIndex">For multi-audio files</param>
        /// <param name="startTime">Where the fade will be starts</param>
        /// <param name="stopTime">Where the fade will be stops</param>
        /// <param name="startValue">The value at the start of the fade</param>
        /// <param name="stopValue">The value at the end of the fade</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Fades_Add(int streamIndex, int startTime, int stopTime, int startValue, int stopValue)
        {
            // The values are stored as given, with no range or order check, so a stop time earlier
            // than the start time is accepted. Entries are appended in call order, and duplicates
            // are kept.
            VFAudioFade t;

            t = new VFAudioFade();
            t.StartTime = startTime;
            t.StopTime = stopTime;
            t.StreamIndex = streamIndex;

            t.StartValue = startValue;
            t.StopValue = stopValue;

            audioFadeList.Add(t);
        }

        /// <summary>
        /// Clear fade in/out elemenmt.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Fades_Clear()
        {
            // Removes every fade for every stream index at once; there is no per-stream removal
            // here.
            audioFadeList.Clear();
        }
    }
}
