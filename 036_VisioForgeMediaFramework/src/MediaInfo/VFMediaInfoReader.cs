/*
 * Keeps the media details read for one file: separate lists for audio, video and text streams,
 * plus file-level values such as format, size, duration and overall bitrate. The constructor first
 * attaches a logger, then stores the filename, then calls Init, which creates every list. The
 * public accessors read from those lists by stream index, so they rely on Init having run. The
 * finalizer empties several lists and logs any exception instead of letting it escape.
 */
using System;
using System.Collections.Generic;

namespace VisioForge.MediaFramework.MediaInfo
{
    public partial class VFMediaInfoReader : VisioForge.Shared.SerilogAdds.SimpleLogger
    {
		/// <summary>
		/// Fixed identifiers used to recognise subtitle stream types; they are readonly, so every
		/// instance holds the same values.
		/// </summary>
		private readonly Guid _subtitleMediaType = new Guid("E487EB08-6B26-4be9-9DD3-993434D313FD");
		private readonly Guid _subtitleUtf8 = new Guid("87C0B230-03A8-4fdf-8010-B27A5848200D");
		private readonly Guid _subtitleSsa = new Guid("3020560F-255A-4ddc-806E-6C5CC6DCD70A");
		private readonly Guid _subtitleAss = new Guid("326444F7-686F-47ff-A4B2-C8C96307B4C2");
		private readonly Guid _subtitleAss2 = new Guid("370689E7-B226-4f67-978D-F10BC1A9C6AE");
		private readonly Guid _subtitleUsf = new Guid("B753B29A-0A96-45be-985F-68351D9CAB90");
		private readonly Guid _subtitleVobSub = new Guid("F7239E31-9599-4e43-8DD5-FBAF75CF37F1");
		private readonly Guid _subtitleInfoFormat = new Guid("A33D2F7D-96BC-4337-B23B-A8B9FBC295E9");
		private List<string> _infoList1;
		private List<string> _infoList2;
		private List<string> _infoList3;
		private List<string> _infoList4;
		private List<string> _infoList5;
		private List<string> _infoList6;
		private List<string> _infoList7;
		private List<VFTextStreamInfo> _textStreams;
		private List<VFVideoStreamInfo> _videoStreams;
		private List<VFAudioStreamInfo> _audioStreams;
		private string _fileFormat = string.Empty;
		private long _fileSize;
		private double _duration;
		private string _formatInfo = string.Empty;
		private long _overallBitrate;
		private bool _debugMode;
		private string _debugDir;
		private bool _infoFlag;
		private string _infoText1;
		private string _infoText2;
		/// <summary>
		/// Plain get/set pair for the debug flag; setting it triggers no other action here.
		/// </summary>
		public bool Debug_Mode
        {
            get { return _debugMode; }
            set => _debugMode = value;
        }

        public string Debug_Dir
        {
            get { return _debugDir; }
            set => _debugDir = value;
        }

        public VFMediaInfoReader(string filename)
            : this(filename, null)
        {
        }

        /// <summary>
        /// The logger is attached before Init runs, so any exception that Init logs goes to this
        /// logger. The one-argument constructor passes null.
        /// </summary>
        public VFMediaInfoReader(string filename, Serilog.ILogger logger)
        {
            Attach(logger);

            Filename = filename;
            Init();
        }
        /// <summary>
        /// Resets the format string and the all-in-one flag, then creates fresh empty lists. Any
        /// exception is logged and not rethrown, so construction still completes.
        /// </summary>
        private void Init()
        {
            FileFormat = string.Empty;
            Audio_Streams_AllInOne = false;
            try
            {
                _audioStreams = new List<VFAudioStreamInfo>();
                _textStreams = new List<VFTextStreamInfo>();
                _videoStreams = new List<VFVideoStreamInfo>();
                _infoList1 = new List<string>();
                _infoList2 = new List<string>();
                _infoList3 = new List<string>();
                _infoList5 = new List<string>();
                _infoList6 = new List<string>();
                _infoList4 = new List<string>();
                _infoList7 = new List<string>();
            }
            catch (Exception ex)
            {
                LogDebug(ex);
            }
        }
        /// <summary>
        /// Exceptions are caught and logged because an exception escaping a finalizer ends the .NET
        /// process.
        /// </summary>
        ~VFMediaInfoReader()
        {
            try
            {
                _audioStreams.Clear();
                _textStreams.Clear();
                _videoStreams.Clear();
                _infoList1.Clear();
                _infoList2.Clear();
                _infoList3.Clear();
            }
            catch (Exception ex)
            {
                LogDebug(ex);
            }
        }
        /// <summary>
        /// These accessors index the list directly, so an index outside 0 to Count-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public int Audio_Streams_Count() => _audioStreams.Count;

        public int Audio_Bitrate(int streamIndex) => _audioStreams[streamIndex].Bitrate;
        public byte Audio_BPS(int streamIndex) => _audioStreams[streamIndex].BPS;
        public byte Audio_Channels(int streamIndex) => _audioStreams[streamIndex].Channels;
        public string Audio_Codec(int streamIndex) => _audioStreams[streamIndex].Codec;
        public string Audio_CodecInfo(int streamIndex) => _audioStreams[streamIndex].CodecInfo;
        public string Audio_Duration(int streamIndex) => _audioStreams[streamIndex].Duration;
        public long Audio_DurationMSec(int streamIndex) => _audioStreams[streamIndex].DurationMSec;
        /// <summary>
        /// The stored reference value is treated as 100-nanosecond units and divided by 10000 to
        /// get milliseconds. For example, 50,000,000 becomes 5000 ms, which is 5 seconds.
        /// </summary>
        public TimeSpan Audio_DurationTS(int streamIndex) => TimeSpan.FromMilliseconds(_audioStreams[streamIndex].DurationRef / 10000.0);
        /// <summary>
        /// Returns 0 for any index at or above Count instead of throwing. A negative index still
        /// throws.
        /// </summary>
        public long Audio_DurationRef(int streamIndex)
        {
            if (streamIndex < _audioStreams.Count)
            {
                return _audioStreams[streamIndex].DurationRef;
            }

            return 0L;
        }
        public int Audio_SampleRate(int streamIndex) => _audioStreams[streamIndex].SampleRate;

        /// <summary>
        /// Sets the logger the reader writes to.
        /// </summary>
        public void Attach(Serilog.ILogger logger)
        {
            Logger = logger;
        }
}
}
