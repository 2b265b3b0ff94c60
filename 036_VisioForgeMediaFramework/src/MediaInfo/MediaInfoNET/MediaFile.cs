using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace VisioForge.MediaFramework.MediaInfo.MediaInfoNET
{
    /// <summary>
    /// Reads a media file's streams through the MediaInfo library (MediaInfo.dll).
    /// </summary>
    public class MediaFile
    {
        private enum StreamKind : uint
        {
            General = 0,
            Video = 1,
            Audio = 2,
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaFile"/> class and reads the file's streams.
        /// When the library is missing or cannot open the file, InfoAvailable stays false.
        /// </summary>
        public MediaFile(string fileName)
        {
            General = new MediaInfo_Stream_General();

            IntPtr handle;
            try
            {
                handle = NativeMethods.MediaInfo_New();
            }
            catch (DllNotFoundException)
            {
                return;
            }
            catch (EntryPointNotFoundException)
            {
                return;
            }

            try
            {
                if (NativeMethods.MediaInfo_Open(handle, fileName) == UIntPtr.Zero)
                {
                    return;
                }

                Read(handle, StreamKind.General, 0, General);

                int count = (int)NativeMethods.MediaInfo_Count_Get(handle, (UIntPtr)StreamKind.Video, (IntPtr)(-1));
                for (int i = 0; i < count; i++)
                {
                    var stream = new MediaInfo_Stream_Video();
                    Read(handle, StreamKind.Video, i, stream);
                    Video.Add(stream);
                }

                count = (int)NativeMethods.MediaInfo_Count_Get(handle, (UIntPtr)StreamKind.Audio, (IntPtr)(-1));
                for (int i = 0; i < count; i++)
                {
                    var stream = new MediaInfo_Stream_Audio();
                    Read(handle, StreamKind.Audio, i, stream);
                    Audio.Add(stream);
                }

                InfoAvailable = Video.Count > 0 || Audio.Count > 0;
                NativeMethods.MediaInfo_Close(handle);
            }
            finally
            {
                NativeMethods.MediaInfo_Delete(handle);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the library read any stream.
        /// </summary>
        public bool InfoAvailable { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the file has streams (same as InfoAvailable).
        /// </summary>
        public bool HasStreams => InfoAvailable;

        /// <summary>
        /// Gets the general (container) information.
        /// </summary>
        public MediaInfo_Stream_General General { get; private set; }

        /// <summary>
        /// Gets the video streams.
        /// </summary>
        public List<MediaInfo_Stream_Video> Video { get; } = new List<MediaInfo_Stream_Video>();

        /// <summary>
        /// Gets the audio streams.
        /// </summary>
        public List<MediaInfo_Stream_Audio> Audio { get; } = new List<MediaInfo_Stream_Audio>();

        private static void Read(IntPtr handle, StreamKind kind, int number, MediaInfo_Stream stream)
        {
            int parameters = (int)NativeMethods.MediaInfo_Count_Get(handle, (UIntPtr)kind, (IntPtr)number);
            for (int p = 0; p < parameters; p++)
            {
                string name = Marshal.PtrToStringUni(NativeMethods.MediaInfo_GetI(handle, (UIntPtr)kind, (UIntPtr)number, (UIntPtr)p, (UIntPtr)InfoKind.Name));
                string text = Marshal.PtrToStringUni(NativeMethods.MediaInfo_GetI(handle, (UIntPtr)kind, (UIntPtr)number, (UIntPtr)p, (UIntPtr)InfoKind.Text));
                if (!string.IsNullOrEmpty(name) && !stream.Properties.ContainsKey(name))
                {
                    stream.Properties[name] = text ?? string.Empty;
                }
            }
        }

        private static class NativeMethods
        {
            [DllImport("MediaInfo.dll")]
            public static extern IntPtr MediaInfo_New();

            [DllImport("MediaInfo.dll")]
            public static extern void MediaInfo_Delete(IntPtr handle);

            [DllImport("MediaInfo.dll", CharSet = CharSet.Unicode)]
            public static extern UIntPtr MediaInfo_Open(IntPtr handle, string fileName);

            [DllImport("MediaInfo.dll")]
            public static extern void MediaInfo_Close(IntPtr handle);

            [DllImport("MediaInfo.dll")]
            public static extern UIntPtr MediaInfo_Count_Get(IntPtr handle, UIntPtr streamKind, IntPtr streamNumber);

            [DllImport("MediaInfo.dll")]
            public static extern IntPtr MediaInfo_GetI(IntPtr handle, UIntPtr streamKind, UIntPtr streamNumber, UIntPtr parameter, UIntPtr kindOfInfo);
        }
    }
}
