/*
 * Turns one DirectShow media type into a video, audio or subtitle stream record and appends it to
 * the reader's stream lists. The record's format comes from the media type's format block, and its
 * duration and frame rate come from the optional MediaDet. A video call that gets a stream length
 * stores it in the shared streamDuration fields and durationSeconds, and an audio call stores it
 * in durationString and durationMilliseconds. A later call of the same kind that gets no usable
 * length falls back to these stored values, so call order decides which stream lends its duration.
 * EvalFourCC turns the compression code into a display name for the video records.
 */
namespace VisioForge.MediaFramework.MediaInfo
{
    using System;
    using System.Runtime.InteropServices;

    using DirectShowLib;
    using VisioForge.Shared.Helpers;
    using VisioForge.Shared.SerilogAdds;

    /// <summary>
    /// Class VFMediaInfoReader wraps MediaDet interface and simplifies media info reading.
    /// </summary>
    public partial class VFMediaInfoReader : SimpleLogger
    {
        /// <summary>
        /// Read media type
        /// </summary>
        /// <param name="mt">Media type</param>
        /// <param name="mediaDet">MediaDet object</param>
        protected void AddMediaType(AMMediaType mt, DirectShowLib.DES.IMediaDet mediaDet)
        {
            // A null media type adds nothing to any list.
            if (mt == null)
            {
                return;
            }

            // Any exception from COM calls or marshalling is only logged at debug level, so a bad
            // media type adds no record instead of failing the caller.
            try
            {
                // t holds the stream length in seconds and stays 0 when there is no MediaDet or
                // get_StreamLength fails, which later triggers the fallback to stored durations.
                double t = 0;
                double FrameRate = 0;

                // A video type whose format is not one of the four handled headers adds no record.
                if (mt.majorType == MediaType.Video)
                {
                    if (mt.formatType == FormatType.VideoInfo)
                    {
                        VFVideoStreamInfo _info = new VFVideoStreamInfo();

                        // A zero HRESULT means success. The frame rate is only asked for when the
                        // length call succeeded.
                        if (mediaDet != null && mediaDet.get_StreamLength(out t) == 0)
                        {
                            // Convert.ToInt32 rounds to the nearest whole second, with halves
                            // going to even, so 2.5 s is shown as 2 seconds. DurationRef is in 100
                            // ns units: for t = 2.5, DurationMSec is 2500 and DurationRef is
                            // 25,000,000.
                            _info.Duration = SecondsToString(Convert.ToInt32(t));
                            _info.DurationMSec = (long)(t * 1000);
                            _info.DurationRef = (long)(t * 1000.0 * 10000.0);

                            if (mediaDet.get_FrameRate(out FrameRate) == 0)
                            {
                                _info.FrameRate = FrameRate;
                            }

                            // Stores this length so a later video stream with no length of its own
                            // can reuse it.
                            streamDurationString = _info.Duration;
                            streamDurationMilliseconds = _info.DurationMSec;
                            durationSeconds = t;
                        }

                        // The header is only read when a format block is present. Without one, the
                        // record is added with just the duration and frame rate.
                        if ((mt.formatSize > 0) && (mt.formatPtr != IntPtr.Zero))
                        {
                            VideoInfoHeader header =
                                (VideoInfoHeader)Marshal.PtrToStructure(mt.formatPtr, typeof(VideoInfoHeader));

                            _info.Width = header.BmiHeader.Width;
                            _info.Height = header.BmiHeader.Height;
                            // The FOURCC is kept raw in FourCC, and its display name from
                            // EvalFourCC goes in Codec.
                            _info.FourCC = MediaTypeHelper.GetFOURCC(header.BmiHeader.Compression);
                            _info.Codec = EvalFourCC(MediaTypeHelper.GetFOURCC(header.BmiHeader.Compression));
                            _info.Bitrate = header.BitRate;
                            // The plain pixel ratio width/height is stored as a number, while the
                            // string and AspectW/AspectH come from GetAspectFromResolution.
                            var AspectRatio = (header.BmiHeader.Width / (double)header.BmiHeader.Height);

                            float w, h;
                            _info.AspectRatioStr = GetAspectFromResolution(header.BmiHeader.Width, header.BmiHeader.Height, out w, out h);
                            _info.AspectW = w;
                            _info.AspectH = h;
                            _info.AspectRatio = AspectRatio;

                            // A length under 0.01 s counts as unknown. The values from the last
                            // video stream that had a length are used instead, or defaults if
                            // there was none. DurationRef is rebuilt from milliseconds: 2500 ms
                            // becomes 25,000,000.
                            if (t < 0.01)
                            {
                                _info.Duration = streamDurationString;
                                _info.DurationMSec = streamDurationMilliseconds;
                                _info.DurationRef = streamDurationMilliseconds * 10000;
                                t = durationSeconds;
                            }

                            // AvgTimePerFrame is in 100 ns units, so 400,000 gives 10,000,000 /
                            // 400,000 = 25 fps, and 333,667 gives about 29.97 fps. The header
                            // value is used only when MediaDet gave no rate.
                            if (_info.FrameRate < 0.01 && header.AvgTimePerFrame > 0)
                            {
                                _info.FrameRate = 10000000.0 / header.AvgTimePerFrame;
                            }

                            // The frame count is length times rate, truncated: 10 s at 25 fps
                            // gives 250. With no rate it is 0.
                            _info.FramesCount = (int)(t * _info.FrameRate);
                        }

                        // The record is added even if the format block was missing.
                        videoStreamList.Add(_info);
                    }
                    else if (mt.formatType == FormatType.VideoInfo2)
                    {
                        // Same flow as the VideoInfo branch, but VideoInfoHeader2 carries its own
                        // picture aspect ratio.
                        VFVideoStreamInfo _info = new VFVideoStreamInfo();

                        if (mediaDet != null && mediaDet.get_StreamLength(out t) == 0)
                        {
                            _info.Duration = SecondsToString(Convert.ToInt32(t));
                            _info.DurationMSec = (long)(t * 1000);
                            _info.DurationRef = (long)(t * 1000.0 * 10000.0);

                            if (mediaDet.get_FrameRate(out FrameRate) == 0)
                            {
                                _info.FrameRate = FrameRate;
                            }

                            streamDurationString = _info.Duration;
                            streamDurationMilliseconds = _info.DurationMSec;
                            durationSeconds = t;
                        }

                        if ((mt.formatSize > 0) && (mt.formatPtr != IntPtr.Zero))
                        {
                            VideoInfoHeader2 header =
                                (VideoInfoHeader2)Marshal.PtrToStructure(mt.formatPtr, typeof(VideoInfoHeader2));
                            _info.Width = header.BmiHeader.Width;
                            _info.Height = header.BmiHeader.Height;
                            _info.FourCC = MediaTypeHelper.GetFOURCC(header.BmiHeader.Compression);
                            _info.Codec = EvalFourCC(MediaTypeHelper.GetFOURCC(header.BmiHeader.Compression));
                            _info.Bitrate = header.BitRate;
                            // The header's picture aspect fields are taken first and replaced
                            // below if they only repeat the frame size.
                            _info.AspectW = header.PictAspectRatioX;
                            _info.AspectH = header.PictAspectRatioY;

                            // When the picture aspect equals the pixel size within 0.1, for
                            // example 1920 and 1080, it carries no extra ratio. The ratio is then
                            // worked out from the resolution instead.
                            if (Math.Abs(_info.AspectW - _info.Width) < 0.1 && Math.Abs(_info.AspectH - _info.Height) < 0.1)
                            {
                                float w, h;
                                _info.AspectRatioStr = GetAspectFromResolution(header.BmiHeader.Width, header.BmiHeader.Height, out w, out h);
                                _info.AspectW = w;
                                _info.AspectH = h;
                            }
                            else
                            {
                                // A real picture aspect is kept as given, for example 16 and 9
                                // become "16:9".
                                _info.AspectRatioStr = header.PictAspectRatioX + ":" + header.PictAspectRatioY;
                            }

                            try
                            {
                                // The numeric ratio comes from AspectW/AspectH, whichever branch
                                // set them, so 16:9 gives about 1.778.
                                _info.AspectRatio = (double)_info.AspectW / (double)_info.AspectH;
                            }
                            catch
                            {
                                _info.AspectRatio = 0;
                            }

                            // Same duration fallback as the VideoInfo branch, using the length
                            // stored by an earlier video stream.
                            if (t < 0.01)
                            {
                                _info.Duration = streamDurationString;
                                _info.DurationMSec = streamDurationMilliseconds;
                                _info.DurationRef = streamDurationMilliseconds * 10000;
                                t = durationSeconds;
                            }

                            // Header frame rate in 100 ns units, used only when MediaDet gave
                            // none.
                            if (_info.FrameRate < 0.01 && header.AvgTimePerFrame > 0)
                            {
                                _info.FrameRate = 10000000.0 / header.AvgTimePerFrame;
                            }

                            _info.FramesCount = (int)(t * _info.FrameRate);
                        }

                        videoStreamList.Add(_info);
                    }
                    else if (mt.formatType == FormatType.MpegVideo)
                    {
                        // MPEG-1 video wraps a VideoInfoHeader in hdr, so it is handled like the
                        // VideoInfo branch through that field.
                        VFVideoStreamInfo _info = new VFVideoStreamInfo();

                        if (mediaDet != null && mediaDet.get_StreamLength(out t) == 0)
                        {
                            _info.Duration = SecondsToString(Convert.ToInt32(t));
                            _info.DurationMSec = (long)(t * 1000);
                            _info.DurationRef = (long)(t * 1000.0 * 10000.0);

                            if (mediaDet.get_FrameRate(out FrameRate) == 0)
                            {
                                _info.FrameRate = FrameRate;
                            }

                            streamDurationString = _info.Duration;
                            streamDurationMilliseconds = _info.DurationMSec;
                            durationSeconds = t;
                        }

                        if ((mt.formatSize > 0) && (mt.formatPtr != IntPtr.Zero))
                        {
                            MPEG1VideoInfo info = (MPEG1VideoInfo)Marshal.PtrToStructure(mt.formatPtr, typeof(MPEG1VideoInfo));

                            _info.Width = info.hdr.BmiHeader.Width;
                            _info.Height = info.hdr.BmiHeader.Height;
                            _info.FourCC = MediaTypeHelper.GetFOURCC(info.hdr.BmiHeader.Compression);
                            _info.Codec = EvalFourCC(MediaTypeHelper.GetFOURCC(info.hdr.BmiHeader.Compression));
                            _info.Bitrate = info.hdr.BitRate;
                            // As in the VideoInfo branch, the numeric ratio is the raw pixel
                            // ratio, not the reduced one.
                            var AspectRatio = (info.hdr.BmiHeader.Width / (double)info.hdr.BmiHeader.Height);

                            float w1, h1;
                            _info.AspectRatioStr = GetAspectFromResolution(info.hdr.BmiHeader.Width, info.hdr.BmiHeader.Height, out w1, out h1);
                            _info.AspectW = w1;
                            _info.AspectH = h1;
                            _info.AspectRatio = AspectRatio;

                            if (t < 0.01)
                            {
                                _info.Duration = streamDurationString;
                                _info.DurationMSec = streamDurationMilliseconds;
                                _info.DurationRef = streamDurationMilliseconds * 10000;
                                t = durationSeconds;
                            }

                            if (_info.FrameRate < 0.01 && info.hdr.AvgTimePerFrame > 0)
                            {
                                _info.FrameRate = 10000000.0 / info.hdr.AvgTimePerFrame;
                            }

                            _info.FramesCount = (int)(t * _info.FrameRate);
                        }

                        videoStreamList.Add(_info);
                    }
                    else if (mt.formatType == FormatType.Mpeg2Video)
                    {
                        // MPEG-2 video wraps a VideoInfoHeader2 in HDR, so the picture aspect
                        // logic of the VideoInfo2 branch applies.
                        VFVideoStreamInfo _info = new VFVideoStreamInfo();

                        if (mediaDet != null && mediaDet.get_StreamLength(out t) == 0)
                        {
                            _info.Duration = SecondsToString(Convert.ToInt32(t));
                            _info.DurationMSec = (long)(t * 1000);
                            _info.DurationRef = (long)(t * 1000.0 * 10000.0);

                            if (mediaDet.get_FrameRate(out FrameRate) == 0)
                            {
                                _info.FrameRate = FrameRate;
                            }

                            streamDurationString = _info.Duration;
                            streamDurationMilliseconds = _info.DurationMSec;
                            durationSeconds = t;
                        }

                        if ((mt.formatSize > 0) && (mt.formatPtr != IntPtr.Zero))
                        {
                            var info = (DirectShowLib.MPEG2VideoInfo)Marshal.PtrToStructure(mt.formatPtr, typeof(DirectShowLib.MPEG2VideoInfo));

                            _info.Width = info.HDR.BmiHeader.Width;
                            _info.Height = info.HDR.BmiHeader.Height;
                            _info.FourCC = MediaTypeHelper.GetFOURCC(info.HDR.BmiHeader.Compression);
                            _info.Codec = EvalFourCC(MediaTypeHelper.GetFOURCC(info.HDR.BmiHeader.Compression));
                            _info.Bitrate = info.HDR.BitRate;
                            _info.AspectW = info.HDR.PictAspectRatioX;
                            _info.AspectH = info.HDR.PictAspectRatioY;

                            // Same test as the VideoInfo2 branch: a picture aspect equal to the
                            // frame size is replaced by a ratio from the resolution.
                            if (Math.Abs(_info.AspectW - _info.Width) < 0.1 && Math.Abs(_info.AspectH - _info.Height) < 0.1)
                            {
                                float w, h;
                                _info.AspectRatioStr = GetAspectFromResolution(info.HDR.BmiHeader.Width, info.HDR.BmiHeader.Height, out w, out h);
                                _info.AspectW = w;
                                _info.AspectH = h;
                            }
                            else
                            {
                                _info.AspectRatioStr = info.HDR.PictAspectRatioX + ":" + info.HDR.PictAspectRatioY;
                            }

                            try
                            {
                                _info.AspectRatio = (double)_info.AspectW / (double)_info.AspectH;
                            }
                            catch
                            {
                                _info.AspectRatio = 0;
                            }

                            // Same duration fallback from the stored video stream length.
                            if (t < 0.01)
                            {
                                _info.Duration = streamDurationString;
                                _info.DurationMSec = streamDurationMilliseconds;
                                _info.DurationRef = streamDurationMilliseconds * 10000;
                                t = durationSeconds;
                            }

                            // AvgTimePerFrame of the inner header, in 100 ns units, used when
                            // MediaDet gave no rate.
                            if (_info.FrameRate < 0.01 && info.HDR.AvgTimePerFrame > 0)
                            {
                                _info.FrameRate = 10000000.0 / info.HDR.AvgTimePerFrame;
                            }

                            _info.FramesCount = (int)(t * _info.FrameRate);
                        }

                        videoStreamList.Add(_info);
                    }
                }
                else if (mt.majorType == MediaType.Audio)
                {
                    // An audio record is added for every audio type. Only a WaveEx format with a
                    // format block gets its fields filled.
                    VFAudioStreamInfo _info = new VFAudioStreamInfo();
                    if (mt.formatType == FormatType.WaveEx && (mt.formatSize > 0) && (mt.formatPtr != IntPtr.Zero))
                    {
                        if (mediaDet != null && mediaDet.get_StreamLength(out t) == 0)
                        {
                            _info.Duration = SecondsToString(Convert.ToInt32(t));
                            _info.DurationMSec = (long)(t * 1000);
                            _info.DurationRef = (long)(t * 1000.0 * 10000.0);

                            // Audio keeps its own stored duration, separate from the video one, so
                            // audio and video fallbacks do not mix.
                            durationString = _info.Duration;
                            durationMilliseconds = _info.DurationMSec;
                        }

                        WaveFormatEx wf =
                            (WaveFormatEx)Marshal.PtrToStructure(mt.formatPtr, typeof(WaveFormatEx));

                        // wFormatTag names the wave format, and EvalAudioCodec maps it to the
                        // codec text.
                        _info.Codec = EvalAudioCodec((ushort)wf.wFormatTag);

                        // Falls back to the last stored audio duration. Unlike the video branches,
                        // t is not reset here, since nothing later uses it.
                        if (t < 0.01)
                        {
                            _info.Duration = durationString;
                            _info.DurationMSec = durationMilliseconds;
                            _info.DurationRef = durationMilliseconds * 10000;
                        }

                        _info.SampleRate = wf.nSamplesPerSec;
                        // This is the nAvgBytesPerSec value from the wave header, converted
                        // to bits per second.
                        _info.Bitrate = wf.nAvgBytesPerSec * 8;
                        // Bits per sample and channel count are narrowed to byte, so only their
                        // low 8 bits are kept.
                        _info.BPS = (byte)wf.wBitsPerSample;
                        _info.Channels = (byte)wf.nChannels;
                    }

                    audioStreamList.Add(_info);
                }
                else if (mt.majorType == subtitleMediaType)
                {
                    var textInfo = new VFTextStreamInfo();

                    // The codec name comes from the subtype. An unknown subtype leaves Codec unset
                    // but the record is still added.
                    if (mt.subType == SubtitleUtf8)
                    {
                        textInfo.Codec = "UTF8";
                    }
                    else if (mt.subType == SubtitleSsa)
                    {
                        textInfo.Codec = "SSA";
                    }
                    else if (mt.subType == subtitleAss)
                    {
                        textInfo.Codec = "ASS";
                    }
                    else if (mt.subType == subtitleAss2)
                    {
                        textInfo.Codec = "ASS2";
                    }
                    else if (mt.subType == subtitleUsf)
                    {
                        textInfo.Codec = "USF";
                    }
                    else if (mt.subType == subtitleVobSub)
                    {
                        textInfo.Codec = "VOBSUB";
                    }

                    // Language and name are only read when the format is the subtitle info format
                    // and a block is present.
                    if (mt.formatType == subtitleInfoFormat && mt.formatSize > 0 && mt.formatPtr != IntPtr.Zero)
                    {
                        try
                        {
                            // The struct is only read when the block size matches SUBTITLE_INFO
                            // exactly, so a block of another layout or size is never read as this
                            // struct.
                            if (Marshal.SizeOf(typeof(SUBTITLE_INFO)) == mt.formatSize)
                            {
                                var si = (SUBTITLE_INFO)Marshal.PtrToStructure(mt.formatPtr, typeof(SUBTITLE_INFO));
                                // Only the first three characters of IsoLang are kept as the
                                // language. The track name is read as native UTF-16 text.
                                textInfo.Language = StringHelper.SubstringFromTo(si.IsoLang, 0, 3);
                                textInfo.Name = StringHelper.StringFromNativeUTF16(si.TrackName);
                            }
                        }
                        catch (Exception e)
                        {
                            // A failure here is logged and the record is still added without
                            // language or name.
                            this.LogDebug(e);
                        }
                    }

                    textStreamList.Add(textInfo);
                }
            }
            catch (Exception e)
            {
                // Logged at debug level only; any record not yet added for this media type is
                // dropped.
                this.LogDebug(e);
            }
        }
    
        // The stream lists and subtitle type ids of VFMediaInfoReader.cs under the names these
        // pieces use.
        private System.Collections.Generic.List<VFVideoStreamInfo> videoStreamList => _videoStreams;

        private System.Collections.Generic.List<VFAudioStreamInfo> audioStreamList => _audioStreams;

        private System.Collections.Generic.List<VFTextStreamInfo> textStreamList => _textStreams;

        private System.Guid subtitleInfoFormat => _subtitleInfoFormat;

        private System.Guid subtitleVobSub => _subtitleVobSub;

        private System.Guid subtitleUsf => _subtitleUsf;

        private System.Guid subtitleAss2 => _subtitleAss2;

        private System.Guid subtitleAss => _subtitleAss;

        /// <summary>
        /// Unlike the other aliases, the SSA and UTF-8 subtitle ids are public.
        /// </summary>
        public System.Guid SubtitleSsa => _subtitleSsa;

        public System.Guid SubtitleUtf8 => _subtitleUtf8;

        private System.Guid subtitleMediaType => _subtitleMediaType;

        /// <summary>
        /// Last audio duration in milliseconds from a successful MediaDet length, reused by later
        /// audio streams that have none.
        /// </summary>
        private long durationMilliseconds;

        /// <summary>
        /// Display form of that audio duration, reused in the same fallback.
        /// </summary>
        private string durationString;

        /// <summary>
        /// Display name of a video FOURCC; an unknown code is shown as the code itself.
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public string EvalFourCC(string fourCC)
        {
            // Null becomes an empty code. NUL bytes and spaces padding the four characters are
            // trimmed, so a code of "RGB " matches "RGB".
            string code = (fourCC ?? string.Empty).Trim('\0', ' ');
            // The match ignores case, but the returned text uses the trimmed code as given, so
            // "yv12" gives "Uncompressed yv12".
            switch (code.ToUpperInvariant())
            {
                case "H264":
                case "X264":
                case "AVC1":
                    return "H.264 / AVC";
                case "HEVC":
                case "H265":
                case "HVC1":
                case "HEV1":
                    return "H.265 / HEVC";
                case "MJPG":
                    return "Motion JPEG";
                case "XVID":
                    return "XviD MPEG-4";
                case "DIVX":
                case "DX50":
                    return "DivX MPEG-4";
                case "MP4V":
                case "FMP4":
                    return "MPEG-4 Visual";
                case "MPG2":
                    return "MPEG-2 Video";
                case "WMV1":
                case "WMV2":
                case "WMV3":
                    // The fourth character is the version digit: "WMV3" gives "Windows Media Video
                    // 3".
                    return "Windows Media Video " + code.Substring(3);
                case "WVC1":
                    return "VC-1";
                case "VP80":
                    return "VP8";
                case "VP90":
                    return "VP9";
                case "YUY2":
                case "UYVY":
                case "NV12":
                case "I420":
                case "YV12":
                    return "Uncompressed " + code;
                case "RGB":
                    return "Uncompressed RGB";
                default:
                    // Unknown codes are returned trimmed, in their original case.
                    return code;
            }
        }

        /// <summary>
        /// Last video stream length in seconds, used to rebuild t for the frame count when a later
        /// video stream has no length.
        /// </summary>
        private double durationSeconds;

        /// <summary>
        /// Video stream length in milliseconds, reused by later video streams and scaled by 10,000
        /// into 100 ns units for DurationRef.
        /// </summary>
        private long streamDurationMilliseconds;

        /// <summary>
        /// Display form of that video length, reused in the same fallback.
        /// </summary>
        private string streamDurationString;
}
}
