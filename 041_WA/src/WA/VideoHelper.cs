/*
 * Wraps one shared VisioForge media-info reader for inspecting video files before playback.
 * Setting FileName points the reader at a file, reads its details and logs a summary.
 * FileIsPlayable then checks that same file in order: it must exist, the library must accept it,
 * and it must have at least one video stream; the first failure is shown to the user and logged.
 * InitializeMediaPlayer chooses a player's audio device and the best available video renderer. On
 * its first call only, it also logs the installed video codecs and DirectShow filters. Each dump
 * clears one static debug buffer and then fills it.
 */
using ALROREN.Shared;
using System.Collections.Generic;
using System.IO;
using VisioForge.Controls.UI.WinForms;
using VisioForge.MediaFramework.MediaInfo;
using VisioForge.Tools.MediaInfo;
using VisioForge.Types;

namespace WA
{
    static class VideoHelper
    {
        /// <summary>
        /// Created once in the static constructor and shared by every member, so FileIsPlayable
        /// works on whatever file FileName last set.
        /// </summary>
        public static MediaInfoReader MediaInfo { get; }

        static VideoHelper()
        {
            MediaInfo = new MediaInfoReader();
        }

        private static void ClearDebugList()
        {
            debugInfoList.Clear();
        }

        private static void AddToDebugList(string s)
        {
            debugInfoList.Add(s);
        }

        private static void SendDebugList(string desc)
        {
            LogHelper.LogStringList(desc, debugInfoList);
        }

        /// <summary>
        /// Write-only. Set it before reading FileIsPlayable, which reads the file name back from
        /// MediaInfo.
        /// </summary>
        public static string FileName
        {
            set
            {
                MediaInfo.Filename = value;
                MediaInfo.ReadFileInfo(true);
                DumpFileInformation();
            }
        }

        public static bool FileIsPlayable
        {
            get
            {
                // Existence is tested first, so a missing file never reaches the library check.
                if (!File.Exists(MediaInfo.Filename))
                {
                    string e = "The selected video file does not exist!";
                    e = "This video cannot be played." + "\n" + e;
                    CAMessageBox.DisplayError(e);
                    LogHelper.LogError(e);
                    return false;
                }

                VFFilePlaybackError err;
                string desc;

                bool result = VFMediaInfoReader.IsFilePlayable(MediaInfo.Filename, out err, out desc);
                if (!result)
                {
                    LogHelper.LogError($"VFMediaPlayer error ({err}): {desc}");
                    string s = desc;
                    // Only IncorrectMediaFile replaces the library's description with a fixed
                    // message; every other code keeps desc as returned.
                    switch (err)
                    {
                        case VFFilePlaybackError.NoErrors:
                            break;
                        case VFFilePlaybackError.FileNotFound:
                            break;
                        case VFFilePlaybackError.AudioVideoDecoderNotFound:
                            break;
                        case VFFilePlaybackError.AudioDecoderNotFound:
                            break;
                        case VFFilePlaybackError.VideoDecoderNotFound:
                            break;
                        case VFFilePlaybackError.GraphCreationError:
                            break;
                        case VFFilePlaybackError.MediaRenderingError:
                            break;
                        case VFFilePlaybackError.UnknownError:
                            break;
                        case VFFilePlaybackError.VideoRenderingError:
                            break;
                        case VFFilePlaybackError.AudioRenderingError:
                            break;
                        case VFFilePlaybackError.IncorrectMediaFile:
                            s = "The video file format is not supported on this system.";
                            break;
                        case VFFilePlaybackError.FileIsDRMProtected:
                            break;
                        case VFFilePlaybackError.FileIsEncrypted:
                            break;
                    }
                    // The error code is put into the first line and the description into the
                    // second.
                    s = $"This video cannot be played ({err}).\n{s}";
                    CAMessageBox.DisplayError(s);
                    LogHelper.LogError(s);
                    return false;
                }

                // A file the library can play but with no video stream, such as an audio-only
                // file, is still rejected.
                int nv = MediaInfo.Video_Streams_Count();
                if (nv == 0)
                {
                    string s = "This video is playable but does not contain a video stream.";
                    s = "This video cannot be played." + "\n" + s;
                    CAMessageBox.DisplayError(s);
                    LogHelper.LogError(s);
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Clears the buffer first so the log holds only this file's lines. Size, aspect, length
        /// and codec are listed only when the matching stream count is non-zero.
        /// </summary>
        private static void DumpFileInformation()
        {
            ClearDebugList();
            AddToDebugList("Format: " + MediaInfo.FileFormat);

            int n = MediaInfo.Video_Streams_Count();
            AddToDebugList($"Video Streams: {n}");
            if (n != 0)
            {
                AddToDebugList($"Size: {MediaInfo.Video_Width()} x {MediaInfo.Video_Height()}");
                AddToDebugList($"Aspect Ratio: {MediaInfo.Video_AspectRatio()}");
                AddToDebugList("Video Length: " + MediaInfo.Video_Duration());
                AddToDebugList("Video Codec: " + MediaInfo.Video_Codec());
            }

            n = MediaInfo.Audio_Streams_Count();
            AddToDebugList($"Audio Streams: {n}");
            if (n != 0)
            {
                AddToDebugList("Audio Length: " + MediaInfo.Audio_Duration());
                AddToDebugList("Audio Codec: " + MediaInfo.Audio_Codec());
            }

            SendDebugList("Video File Info");
        }

        private static void DumpExtendedInformation()
        {
            // Filters are read before the codec and filter lists are taken from the reader.
            MediaInfo.ReadFilters();
            ClearDebugList();
            foreach (var v in MediaInfo.List_VideoCodecs())
            {
                AddToDebugList(v);
            }

            SendDebugList("Video Codecs");
            ClearDebugList();
            foreach (var v in MediaInfo.List_DirectShowFilters())
            {
                AddToDebugList(v);
            }

            SendDebugList("Direct Show Filters");
        }

        public static void InitializeMediaPlayer(MediaPlayer mediaPlayer)
        {
            mediaPlayer.SetLicenseKey("YOUR-LICENSE-KEY", "Jordan Sample", "jordan@vendor.example");
            mediaPlayer.Audio_OutputDevice = "Default DirectSound Device";
            // Prefers the EVR renderer, then VMR9, then the plain default renderer, depending on
            // which filter the system supports.
            if (mediaPlayer.Filter_Supported_EVR())
                mediaPlayer.Video_Renderer.Video_Renderer = VFVideoRenderer.EVR;
            else if (mediaPlayer.Filter_Supported_VMR9())
                mediaPlayer.Video_Renderer.Video_Renderer = VFVideoRenderer.VMR9;
            else
                mediaPlayer.Video_Renderer.Video_Renderer = VFVideoRenderer.VideoRenderer;
            mediaPlayer.Info_UseLibMediaInfo = true;
            mediaPlayer.Debug_Mode = false;
            // Player settings are applied on every call, but the codec and filter dump happens
            // once per process.
            if (extendedInfoDisplayed)
                return;
            DumpExtendedInformation();
            extendedInfoDisplayed = true;
        }
        private static bool extendedInfoDisplayed;
        private static readonly List<string> debugInfoList = new List<string>();
    }
}
