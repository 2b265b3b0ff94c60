using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using DirectShowLib;
using VisioForge.Shared.MFP;
using VisioForge.Shared.SerilogAdds;

namespace VisioForge.MediaFramework.MediaInfo
{
    /// <summary>
    /// Represents the media info reader.
    /// </summary>
    public partial class VFMediaInfoReader : SimpleLogger
    {
        private void ReadInfoDeep()
        {
            IFilterGraph2 m_pGraph = null;
            ICaptureGraphBuilder2 pBuild = null;
            IBasicVideo VideoWindow;

            int hr;
            long StreamDuration = 0;
            bool bRender = false;
            m_pGraph = (IFilterGraph2)new FilterGraph();
            pBuild = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();

            int Width = 0, Height = 0;
            VFVideoStreamInfo vFVideoStreamInfo = null;

            IMediaSeeking mediaSeek = null;

            try
            {
                pBuild.SetFiltergraph(m_pGraph);

                hr = m_pGraph.RenderFile(Filename, null);
                // Partial renders still count as success, so a file whose audio or video branch
                // could not be rendered is still measured. Any other code, including other success
                // codes, skips the measurement.
                switch (hr)
                {
                    case 0: // S_OK
                    case 0x00040242: // VFW_S_PARTIAL_RENDER
                    case 0x00040257: // VFW_S_VIDEO_NOT_RENDERED
                    case 0x00040258: // VFW_S_AUDIO_NOT_RENDERED
                        bRender = true;
                        break;
                    default:
                        bRender = false;
                        break;
                }

                if (bRender)
                {
                    VideoWindow = m_pGraph as IBasicVideo;
                    mediaSeek = m_pGraph as IMediaSeeking;

                    if (mediaSeek != null)
                    {
                        mediaSeek.GetDuration(out StreamDuration);

                        if (VideoWindow != null)
                        {
                            VideoWindow.GetVideoSize(out Width, out Height);
                        }
                    }

                    // Results are kept only when a positive frame size was read, so an audio-only
                    // file adds nothing here.
                    if (Width > 0 && Height > 0)
                    {
                        // An existing first video stream gets only its duration from the graph.
                        // Its width and height are left unchanged.
                        if (videoStreamList.Count > 0)
                        {
                            // The graph reports duration in 100-nanosecond units, so dividing by
                            // 10,000 gives milliseconds; 1,234,560,000 units is 123,456 ms, and a
                            // further division by 1,000 gives 123 whole seconds for the display
                            // string.
                            videoStreamList[0].DurationMSec = (long)(StreamDuration / 10000.0);
                            videoStreamList[0].DurationRef = StreamDuration;
                            videoStreamList[0].Duration = SecondsToString((int)(StreamDuration / 10000 / 1000));
                        }
                        else
                        {
                            vFVideoStreamInfo = new VFVideoStreamInfo
                            {
                                DurationMSec = (long)(StreamDuration / 10000), DurationRef = StreamDuration, Width = Width, Height = Height
                            };

                            vFVideoStreamInfo.Duration = SecondsToString((int)(vFVideoStreamInfo.DurationRef / 1000 / 10000));
                            videoStreamList.Add(vFVideoStreamInfo);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                WriteError(e);
            }
            finally
            {
                // All filters are removed from the graph before the graph and the builder are
                // released, and this runs even after an exception.
                if (m_pGraph != null)
                {
                    MFP.DSRemoveAllFilters(m_pGraph);
                }
                if (pBuild != null)
                {
                    VisioForge.Shared.ComHelper.ReleaseComObject(pBuild);
                    pBuild = null;
                }
                if (m_pGraph != null)
                {
                    VisioForge.Shared.ComHelper.ReleaseComObject(m_pGraph);
                    m_pGraph = null;
                }
            }
        }

        /// <summary>
        /// Reads the media information.
        /// </summary>
        protected bool ReadInfoMain()
        {
            var result = false;

            try
            {
                // A path that is neither an existing file nor an http or rtsp address returns
                // false before anything is read.
                if (!File.Exists(Filename) &&
                    Filename.IndexOf("http://", StringComparison.Ordinal) == -1 &&
                    Filename.IndexOf("rtsp://", StringComparison.Ordinal) == -1)
                {
                    return result;
                }

                FillFileFormat();

                ReadFullFileInfoEx();

                if (audioStreamList.Count == 0 && videoStreamList.Count == 0 &&
                    Filename.IndexOf("http://", StringComparison.Ordinal) == -1 &&
                    Filename.IndexOf("rtsp://", StringComparison.Ordinal) == -1)
                {
                    ReadInfoDeep();
                }

                bool durationsFound = true;

                int j;
                for (j = 0; j < videoStreamList.Count; j++)
                {
                    if (videoStreamList[j].DurationMSec == 0)
                    {
                        durationsFound = false;
                        break;
                    }
                }

                long duration = 0;

                String str_duration = string.Empty;

                // If any video stream lacks a duration, the longest audio duration is copied into
                // every video stream that has none. With no audio streams, the duration stays 0
                // and the string stays empty.
                if (!durationsFound)
                {
                    for (j = 0; j < audioStreamList.Count; j++)
                    {
                        if (audioStreamList[j].DurationMSec > duration)
                        {
                            duration = audioStreamList[j].DurationMSec;
                            str_duration = audioStreamList[j].Duration;
                        }
                    }

                    int i;

                    for (i = 0; i < videoStreamList.Count; i++)
                    {
                        if (videoStreamList[i].DurationMSec == 0)
                        {
                            videoStreamList[i].DurationMSec = duration;
                            videoStreamList[i].DurationRef = duration * 10000;
                            videoStreamList[i].Duration = str_duration;
                            // The frame count is derived from the borrowed duration; 90,000 ms at
                            // 25 fps gives 2,250 frames.
                            videoStreamList[i].FramesCount = (int)((duration / 1000.0) * videoStreamList[i].FrameRate);
                        }
                    }
                }

                // Fix bitrates
                FixBitrates();

                // When a local file yields nothing at all, one empty audio stream and one empty
                // video stream are added, so callers see a count of 1 rather than 0.
                if (audioStreamList.Count == 0 && videoStreamList.Count == 0 &&
                    Filename.IndexOf("http://", StringComparison.Ordinal) == -1 &&
                    Filename.IndexOf("rtsp://", StringComparison.Ordinal) == -1)
                {
                    audioStreamList.Add(new VFAudioStreamInfo());
                    videoStreamList.Add(new VFVideoStreamInfo());
                }

                result = true;
            }
            catch (Exception e)
            {
                // Any exception is logged and the method returns false, leaving whatever streams
                // were already collected.
                WriteError(e);
            }

            return result;
        }

        /// <summary>
        /// Reads the installed filters and devices.
        /// </summary>
        public void ReadFilters()
        {
            DsDevice[] captureDevices;

            try
            {
                // The lists are cleared first so that repeated calls do not duplicate names. An
                // exception partway through leaves the later lists empty.
                AudioCodecNames.Clear();
                VideoCodecNames.Clear();
                DirectShowFilterNames.Clear();
                AudioCaptureDeviceNames.Clear();
                AudioOutputDeviceNames.Clear();
                TVTunerNames.Clear();
                VideoCaptureDeviceNames.Clear();

                // audio compressors

                captureDevices = DsDevice.GetDevicesOfCat(FilterCategory.AudioCompressorCategory, true);

                for (var i = 0; i < captureDevices.Length; i++)
                {
                    DsDevice device = captureDevices[i];
                    AudioCodecNames.Add(device.FriendlyName);
                }

                // Each list is sorted by friendly name, so its order does not follow enumeration
                // order.
                AudioCodecNames.Sort();

                // video compressors

                captureDevices = DsDevice.GetDevicesOfCat(FilterCategory.VideoCompressorCategory, true);

                for (var i = 0; i < captureDevices.Length; i++)
                {
                    DsDevice device = captureDevices[i];
                    VideoCodecNames.Add(device.FriendlyName);
                }

                VideoCodecNames.Sort();

                // legacy filters

                captureDevices = DsDevice.GetDevicesOfCat(FilterCategory.LegacyAmFilterCategory, true);

                for (var i = 0; i < captureDevices.Length; i++)
                {
                    DsDevice device = captureDevices[i];
                    DirectShowFilterNames.Add(device.FriendlyName);
                }

                DirectShowFilterNames.Sort();

                // audio inputs

                captureDevices = DsDevice.GetDevicesOfCat(FilterCategory.AudioInputDevice, true);

                for (var i = 0; i < captureDevices.Length; i++)
                {
                    DsDevice device = captureDevices[i];
                    AudioCaptureDeviceNames.Add(device.FriendlyName);
                }

                AudioCaptureDeviceNames.Sort();

                // audio renderers

                captureDevices = DsDevice.GetDevicesOfCat(FilterCategory.AudioRendererCategory, true);

                for (var i = 0; i < captureDevices.Length; i++)
                {
                    DsDevice device = captureDevices[i];
                    AudioOutputDeviceNames.Add(device.FriendlyName);
                }

                AudioOutputDeviceNames.Sort();

                // video inputs

                captureDevices = DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice, true);

                for (var i = 0; i < captureDevices.Length; i++)
                {
                    DsDevice device = captureDevices[i];
                    VideoCaptureDeviceNames.Add(device.FriendlyName);
                }

                VideoCaptureDeviceNames.Sort();
            }
            catch (Exception ee)
            {
                WriteError(ee);
            }
        }

        /// <summary>
        /// Converts seconds to a time string.
        /// </summary>
        /// <param name="seconds">The seconds.</param>
        /// <returns>Seconds string.</returns>
        [Localizable(false)]
        protected static string SecondsToString(int seconds)
        {
            string result;

            try
            {
                // r holds whole minutes and r2 the remaining seconds.
                var r = (int)(seconds / 60.0d);
                var r2 = (int)(seconds - (r * 60.0d)); // seconds

                // This test is true for any duration of one minute or more, so 123 seconds becomes
                // "00:02:03".
                if (r / 60.0d > 0)
                {
                    result = ((int)(r / 60.0d)).ToString("00") + ":" + ((int)(r % 60.0d)).ToString("00") + ":" + r2.ToString("00");
                }
                else
                {
                    result = r.ToString("00:" + r2.ToString("00"));
                }
            }
            catch
            {
                // A formatting failure yields an empty string instead of an exception.
                result = string.Empty;
            }

            return result;
        }

        /// <summary>
        /// Returns the text streams count.
        /// </summary>
        /// <returns>Streams count.</returns>
        public int Text_Streams_Count()
        {
            // The Text_ accessors do no bounds check, so an index out of range throws.
            return textStreamList.Count;
        }

        /// <summary>
        /// Returns a text stream codec.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <returns>Text stream codec.</returns>
        public string Text_Codec(int streamIndex)
        {
            return textStreamList[streamIndex].Codec;
        }

        /// <summary>
        /// Returns a text language.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <returns>Text stream language.</returns>
        public string Text_Language(int streamIndex)
        {
            return textStreamList[streamIndex].Language;
        }

        /// <summary>
        /// Returns the text stream name.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <returns>Text stream name.</returns>
        public string Text_Name(int streamIndex)
        {
            return textStreamList[streamIndex].Name;
        }

        /// <summary>
        /// Returns the streams count.
        /// </summary>
        /// <returns>Streams count.</returns>
        public int Video_Streams_Count()
        {
            return videoStreamList.Count;
        }

        /// <summary>
        /// Returns the video stream info for the given video stream of the source.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <returns><c>VFVideoStreamInfo</c> instance.</returns>
        public VFVideoStreamInfo Video_Stream(int streamIndex)
        {
            // Only the upper bound is checked. A negative index throws instead of returning null.
            if (streamIndex < videoStreamList.Count)
            {
                return videoStreamList[streamIndex];
            }

            return null;
        }

        /// <summary>
        /// Returns the aspect H value.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <returns>Aspect H.</returns>
        public float Video_AspectH(int streamIndex)
        {
            // The Video_ accessors below return 0 or an empty string for an index past the end,
            // and throw for a negative index.
            if (streamIndex < videoStreamList.Count)
            {
                return videoStreamList[streamIndex].AspectH;
            }
            return 0;
        }

        /// <summary>
        /// Returns the video aspect ratio.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <returns>Video aspect ratio.</returns>
        public double Video_AspectRatio(int streamIndex)
        {
            if (streamIndex < videoStreamList.Count)
            {
                return videoStreamList[streamIndex].AspectRatio;
            }
            return 0;
        }

        /// <summary>
        /// Returns the aspect ratio string.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <returns>Aspect ratio string.</returns>
        public string Video_AspectRatioStr(int streamIndex)
        {
            if (streamIndex < Video_Streams_Count())
            {
                return videoStreamList[streamIndex].AspectRatioStr;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the aspect W value.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <returns>Aspect W value.</returns>
        public float Video_AspectW(int streamIndex)
        {
            if (streamIndex < videoStreamList.Count)
            {
                return videoStreamList[streamIndex].AspectW;
            }

            return 0;
        }

        /// <summary>
        /// Returns the video stream bitrate.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <returns>Bitrate.</returns>
        public double Video_Bitrate(int streamIndex)
        {
            if (streamIndex < videoStreamList.Count)
            {
                return videoStreamList[streamIndex].Bitrate;
            }
            return 0;
        }

        /// <summary>
        /// Returns the video codec.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <returns>Codec.</returns>
        public string Video_Codec(int streamIndex)
        {
            if (streamIndex < videoStreamList.Count)
            {
                return videoStreamList[streamIndex].Codec;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the video stream duration.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <returns>Duration (in the string format).</returns>
        public string Video_Duration(int streamIndex)
        {
            if (streamIndex < videoStreamList.Count)
            {
                return videoStreamList[streamIndex].Duration;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the video stream duration.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <returns>Duration (in 100-nanosecond units).</returns>
        public long Video_DurationRef(int streamIndex)
        {
            if (streamIndex < videoStreamList.Count)
            {
                return videoStreamList[streamIndex].DurationRef;
            }

            return 0;
        }

        /// <summary>
        /// Returns the video stream duration.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <returns>Duration (TimeSpan).</returns>
        public TimeSpan Video_DurationTS(int streamIndex)
        {
            // The reference duration is in 100-nanosecond units, and an index out of range gives
            // TimeSpan.Zero.
            return TimeSpan.FromMilliseconds(Video_DurationRef(streamIndex) / 10000.0);
        }

        /// <summary>
        /// Returns a video stream duration.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <returns>Duration (in milliseconds).</returns>
        public long Video_DurationMSec(int streamIndex)
        {
            if (streamIndex < videoStreamList.Count)
            {
                return videoStreamList[streamIndex].DurationMSec;
            }

            return 0;
        }

        /// <summary>
        /// Returns a FourCC.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <returns>FourCC string.</returns>
        public string Video_FourCC(int streamIndex)
        {
            if (streamIndex < videoStreamList.Count)
            {
                return videoStreamList[streamIndex].FourCC;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns a video frame rate.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <returns>Frame rate.</returns>
        public double Video_FrameRate(int streamIndex)
        {
            if (streamIndex < videoStreamList.Count)
            {
                return videoStreamList[streamIndex].FrameRate;
            }

            return 0;
        }

        /// <summary>
        /// Returns the video frames count.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <returns>Frames count.</returns>
        public int Video_FramesCount(int streamIndex)
        {
            if (streamIndex < videoStreamList.Count)
            {
                return videoStreamList[streamIndex].FramesCount;
            }
            return 0;
        }

        /// <summary>
        /// Returns the height of the video.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <returns>Height.</returns>
        public int Video_Height(int streamIndex)
        {
            if (streamIndex < videoStreamList.Count)
            {
                return videoStreamList[streamIndex].Height;
            }

            return 0;
        }

        /// <summary>
        /// Returns the MPEG audio tag.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <returns>MPEG audio tag.</returns>
        public string Video_MPEGAudioTag(int streamIndex)
        {
            if (streamIndex < videoStreamList.Count)
            {
                return videoStreamList[streamIndex].MpegAudioTag;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the width of the video.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <returns>Width.</returns>
        public int Video_Width(int streamIndex)
        {
            if (streamIndex < videoStreamList.Count)
            {
                return videoStreamList[streamIndex].Width;
            }

            return 0;
        }

        /// <summary>
        /// Returns the width and height with the aspect.
        /// </summary>
        /// <param name="streamIndex">Index of the stream.</param>
        /// <param name="notOriginal">True, if the aspect changed the original size.</param>
        /// <returns>Aspected size.</returns>
        public Size Video_ResolutionWithAspect(int streamIndex, out bool notOriginal)
        {
            // notOriginal stays false unless the aspect calculation changes the width or height.
            notOriginal = false;

            if (streamIndex >= Video_Streams_Count())
            {
                return new Size(0, 0);
            }

            // A missing or non-positive aspect component means the stored frame size is returned
            // unchanged.
            if (videoStreamList[streamIndex].AspectH <= 0 || videoStreamList[streamIndex].AspectW <= 0)
            {
                return new Size(videoStreamList[streamIndex].Width, videoStreamList[streamIndex].Height);
            }

            int Width = videoStreamList[streamIndex].Width;
            int Height = videoStreamList[streamIndex].Height;
            float AspectW = videoStreamList[streamIndex].AspectW;
            float AspectH = videoStreamList[streamIndex].AspectH;

            var size = Calc.GetAspectResolution(Width,
                Height,
                AspectW,
                AspectH);

            if (size.Width != Width || size.Height != Height)
            {
                notOriginal = true;
            }

            return size;
        }

        public void WriteError(System.Exception e)
        {
            Logger?.Error("Media info: " + e.Message);
        }
}
}
