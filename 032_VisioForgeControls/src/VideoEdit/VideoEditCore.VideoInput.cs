// Members of VideoEditCore that 033's WPF VideoEdit control forwards 031's calls to and no piece declares: a video
// file on the timeline (as Input_AddAudioFile puts an audio file there) and clearing the inputs.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using DirectShowLib;
using DirectShowLib.DES;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditCore
    {
        /// <summary>
        /// Adds the video file to the end of the video track.
        /// </summary>
        /// <param name="filename">The filename.</param>
        public bool Input_AddVideoFile(string filename)
        {
            if (!File.Exists(filename))
            {
                coreLogger?.Error("Source file does not exists: " + filename);
                return false;
            }

            try
            {
                this.AddTimeline();
                IAMTimeline timeline = this.defaultTimeline.Timeline;

                long duration = GetVideoInfo(filename, out int width, out int height);
                if (duration <= 0)
                {
                    this.logger?.Error("No video stream in " + filename);
                    return false;
                }

                // One video group (RGB32 at the size set, else the first file's) and track.
                if (!this.tracks.Any(t => t.StreamType != VFVideoEditStreamType.Audio))
                {
                    this.AddGroupTrack(timeline, CreateVideoMediaType(this.videoWidth > 0 ? this.videoWidth : width, this.videoHeight > 0 ? this.videoHeight : height), VFVideoEditStreamType.Video);
                }

                VFDESTrack track = this.tracks.First(t => t.StreamType != VFVideoEditStreamType.Audio);

                timeline.CreateEmptyNode(out IAMTimelineObj clip, TimelineMajorType.Source);
                ((IAMTimelineSrc)clip).SetMediaName(filename);
                ((IAMTimelineSrc)clip).SetMediaTimes(0, duration);
                clip.SetStartStop(track.StopTime, track.StopTime + duration);
                ((IAMTimelineTrack)track.Track).SrcAdd(clip);
                track.StopTime += duration;
                return true;
            }
            catch (Exception ex)
            {
                this.logger?.Error(ex.Message, ex);
                return false;
            }
        }

        /// <summary>
        /// Removes every input from the timeline.
        /// </summary>
        public void Input_Clear_List()
        {
            this.ClearTimelineAndGroups();
        }

        /// <summary>The length of the file's first video stream in 100 ns units (0 without one) and its frame size.</summary>
        private static long GetVideoInfo(string filename, out int width, out int height)
        {
            width = 0;
            height = 0;
            var mediaDet = OpenStream(filename, MediaType.Video);
            if (mediaDet == null)
            {
                return 0;
            }

            var mediaType = new AMMediaType();
            if (mediaDet.get_StreamMediaType(mediaType) == 0 && mediaType.formatType == FormatType.VideoInfo && mediaType.formatPtr != IntPtr.Zero)
            {
                var info = (VideoInfoHeader)Marshal.PtrToStructure(mediaType.formatPtr, typeof(VideoInfoHeader));
                width = info.BmiHeader.Width;
                height = Math.Abs(info.BmiHeader.Height);
            }

            DsUtils.FreeAMMediaType(mediaType);
            mediaDet.get_StreamLength(out double length);
            return (long)(length * 10000000.0);
        }

        private static AMMediaType CreateVideoMediaType(int width, int height)
        {
            var info = new VideoInfoHeader { BmiHeader = new BitmapInfoHeader { Size = Marshal.SizeOf(typeof(BitmapInfoHeader)), Width = width, Height = height, Planes = 1, BitCount = 32, ImageSize = width * height * 4 } };
            var mediaType = new AMMediaType
            {
                majorType = MediaType.Video,
                subType = MediaSubType.RGB32,
                formatType = FormatType.VideoInfo,
                formatSize = Marshal.SizeOf(typeof(VideoInfoHeader)),
                formatPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(VideoInfoHeader))),
            };
            Marshal.StructureToPtr(info, mediaType.formatPtr, false);
            return mediaType;
        }
    }
}
