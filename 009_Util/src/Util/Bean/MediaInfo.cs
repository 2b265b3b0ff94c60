/*
 * Holds the details of one media file as three string-to-string tables (video, audio and general)
 * and turns selected entries into typed properties when they are read. Each getter checks its
 * backing field first. While that field is still at its empty value and the matching table is set,
 * the getter looks up a fixed key through GetDictionalValue, converts number text with
 * Utils.StrToInt or Utils.StrToFloat, and stores the result. The empty value is 0 for numbers,
 * null for text, and at most 0 for the frame rate. Setters write only the field and never touch a
 * table, so a table must be assigned before the first read.
 */
using System.Collections.Generic;

namespace Util.Bean {
    /// <summary>
    /// 多媒体信息
    /// </summary>
    public class MediaInfo {
        /// <summary>
        /// 视频信息
        /// </summary>
        private Dictionary<string, string> _VideoInfo;

        /// <summary>
        /// 音频信息
        /// </summary>
        private Dictionary<string, string> _AudioInfo;

        /// <summary>
        /// 通用信息
        /// </summary>
        private Dictionary<string, string> _GeneralInfo;
        #region 视频参数
        /// <summary>
        /// 视频流数目
        /// </summary>
        private int _VideoStreamCount;
        /// <summary>
        /// 宽度（单位：像素）
        /// </summary>
        private int _VideoWidth;
        /// <summary>
        /// 高度（单位：像素）
        /// </summary>
        private int _VideoHeight;
        /// <summary>
        /// 格式
        /// </summary>
        private string _VideoFormat;
        /// <summary>
        /// 格式特性标识
        /// </summary>
        private string _VideoFormatProfile;
        /// <summary>
        /// 编码ID
        /// </summary>
        private string _VideoCodecId;
        /// <summary>
        /// 视频的存储持续时长，这里单位为：毫秒
        /// </summary>
        private int _VideoDuration;
        /// <summary>
        /// 位速率（单位：KB/S）
        /// </summary>
        private int _VideoBitRate;
        /// <summary>
        /// 显示宽高比
        /// </summary>
        private string _VideoDisplayAspectRatio;
        /// <summary>
        /// 帧速率
        /// </summary>
        private float _VideoFrameRate;
        /// <summary>
        /// 色彩空间
        /// </summary>
        private string _VideoColorSpace;
        /// <summary>
        /// 色彩子采样方式
        /// </summary>
        private string _VideoChromaSubsampling;
        /// <summary>
        /// 位网深（单位：位）
        /// </summary>
        private int _VideoBitDepth;
        /// <summary>
        /// 视频存储大小（单位：字节）
        /// </summary>
        private int _VideoStreamSize;
        /// <summary>
        /// 帧数
        /// </summary>
        private int _VideoFrameCount;
        #endregion

        #region 音频参数
        /// <summary>
        /// 音频流数目
        /// </summary>
        private int _AudioStreamCount;
        /// <summary>
        /// 格式
        /// </summary>
        private string _AudioFormat;
        /// <summary>
        /// 格式版本
        /// </summary>
        private string _AudioFormatVersion;
        /// <summary>
        /// 格式特性标识
        /// </summary>
        private string _AudioFormatProfile;
        /// <summary>
        /// 格式压缩设置模式
        /// </summary>
        private string _AudioFormatSettingsMode;
        /// <summary>
        /// 格式压缩设置模式的扩展模式
        /// </summary>
        private string _AudioFormatSettingsModeExtension;
        /// <summary>
        /// 编码ID
        /// </summary>
        private string _AudioCodecId;
        /// <summary>
        /// 视频的存储持续时长，这里单位为：毫秒
        /// </summary>
        private int _AudioDuration;
        /// <summary>
        /// 位速率（单位：kb/s）
        /// </summary>
        private int _AudioBitRate;
        /// <summary>
        /// 声道数目
        /// </summary>
        private int _AudioChannels;
        /// <summary>
        /// 音频采样率（单位：Hz）
        /// </summary>
        private int _AudioSamplingRate;
        /// <summary>
        /// 采样数
        /// </summary>
        private int _AudioSamplingCount;
        /// <summary>
        /// 音频流存储大小（单位：字节）
        /// </summary>
        private int _AudioStreamSize;
        #endregion

        #region 通用

        /// <summary>
        /// 文件的总格式
        /// </summary>
        private string _GeneralFormat;
        /// <summary>
        /// 文件的总格式的特性描述
        /// </summary>
        private string _GeneralFormatProfile;
        /// <summary>
        /// 文件的编码ID
        /// </summary>
        private string _GeneralCodecId;
        /// <summary>
        /// 文件的总时长
        /// </summary>
        private int _GeneralDuration;
        /// <summary>
        /// 总时长比特率
        /// </summary>
        private int _GeneralOverallBitRate;
        /// <summary>
        /// 视频编码已应用
        /// </summary>
        private string _GeneralEncodedApplication;
        /// <summary>
        /// 视频编码器使用的库名
        /// </summary>
        private string _GeneralEncodedLibrary;
        /// <summary>
        /// 文件包含的视频数量
        /// </summary>
        private int _GeneralVideoCount;
        /// <summary>
        /// 文件包含的音频数量
        /// </summary>
        private int _GeneralAudioCount;
        /// <summary>
        /// 互联网多媒体类型
        /// </summary>
        private string _GeneralInternetMediaType;
        #endregion

        /// <summary>
        /// Looks a key up in one of the three tables and returns null instead of throwing in three
        /// cases: the table is null, Utils.IsNullOrEmpty rejects the key, or the key is absent.
        /// Every getter can therefore treat "no table" and "no entry" alike. Keys match through the
        /// supplied dictionary's own comparer. For example, with an ordinal case-sensitive table
        /// holding Width = "1920", the key "Width" gives "1920" and "width" gives null.
        /// </summary>
        private string GetDictionalValue( Dictionary<string, string> dict, string key ) {
            // The null-table test runs first, so ContainsKey is never called on a null reference.
            // ContainsKey comes before the indexer, so a missing key never reaches the indexer,
            // which would throw KeyNotFoundException.
            if( dict == null || Utils.IsNullOrEmpty( key ) || !dict.ContainsKey( key ) )
                return null;
            // A hit costs two lookups. A value stored as null in the table comes back as null,
            // exactly like a missing key, so text getters treat it as not yet loaded and look it
            // up again on the next read.
            return dict[key];
        }

        #region 属性

        #region 视频

        /// <summary>
        /// 视频信息
        /// </summary>
        public Dictionary<string, string> VideoInfo {
            // Returns the table reference itself, so entries changed through it still reach any
            // property that has not yet cached a value.
            get { return _VideoInfo; }
            // Assigning a new table does not refresh video fields already holding a nonzero or
            // non-null value. Only fields still at 0 or null will read from the new table.
            set { _VideoInfo = value; }
        }

        /// <summary>
        /// 视频流数目
        /// </summary>
        public int VideoStreamCount {
            get {
                // Worked case: with StreamCount = "2" in VideoInfo, the first read finds the field
                // at 0, converts "2" and keeps 2, and later reads return 2 with no lookup. If the
                // entry is missing, null goes to Utils.StrToInt with 0 as its second argument.
                // Whenever the result is 0, the field stays 0 and the lookup repeats on every
                // later read.
                if( _VideoStreamCount == 0 && _VideoInfo != null )
                    _VideoStreamCount = Utils.StrToInt( GetDictionalValue( _VideoInfo, "StreamCount" ), 0 );
                return _VideoStreamCount;
            }
            // A value set here sticks only if it is nonzero. Setting 0 while VideoInfo is non-null
            // makes the next read fetch StreamCount from the table again.
            set { _VideoStreamCount = value; }
        }

        /// <summary>
        /// 宽度（单位：像素）
        /// </summary>
        public int VideoWidth {
            get {
                // Width and Height are cached independently, each on its first nonzero result.
                // Nothing here ties them to VideoDisplayAspectRatio, which is kept as separate
                // text.
                if( _VideoWidth == 0 && _VideoInfo != null )
                    _VideoWidth = Utils.StrToInt( GetDictionalValue( _VideoInfo, "Width" ), 0 );
                return _VideoWidth;
            }
            set { _VideoWidth = value; }
        }

        /// <summary>
        /// 高度（单位：像素）
        /// </summary>
        public int VideoHeight {
            get {
                if( _VideoHeight == 0 && _VideoInfo != null )
                    _VideoHeight = Utils.StrToInt( GetDictionalValue( _VideoInfo, "Height" ), 0 );
                return _VideoHeight;
            }
            set { _VideoHeight = value; }
        }

        /// <summary>
        /// 格式
        /// </summary>
        public string VideoFormat {
            get {
                // For text fields null marks "not loaded". An empty string found in the table is
                // therefore stored and kept, while a missing key leaves the field null and repeats
                // the lookup on each read.
                if( _VideoFormat == null && _VideoInfo != null )
                    _VideoFormat = GetDictionalValue( _VideoInfo, "Format" );
                return _VideoFormat;
            }
            // Setting null here while VideoInfo is set brings the table value back on the next
            // read, so null cannot clear the format as long as the table holds a Format entry.
            set { _VideoFormat = value; }
        }

        /// <summary>
        /// 格式特性标识
        /// </summary>
        public string VideoFormatProfile {
            get {
                if( _VideoFormatProfile == null && _VideoInfo != null )
                    _VideoFormatProfile = GetDictionalValue( _VideoInfo, "Format_Profile" );
                return _VideoFormatProfile;
            }
            set { _VideoFormatProfile = value; }
        }

        /// <summary>
        /// 编码ID
        /// </summary>
        public string VideoCodecId {
            get {
                if( _VideoCodecId == null && _VideoInfo != null )
                    _VideoCodecId = GetDictionalValue( _VideoInfo, "CodecID" );
                return _VideoCodecId;
            }
            set { _VideoCodecId = value; }
        }

        /// <summary>
        /// 视频的存储持续时长，这里单位为：毫秒
        /// </summary>
        public int VideoDuration {
            get {
                // The Duration text goes through Utils.StrToInt and is kept as an int, so the
                // largest duration this can hold is 2,147,483,647 ms, about 24.8 days.
                if( _VideoDuration == 0 && _VideoInfo != null )
                    _VideoDuration = Utils.StrToInt( GetDictionalValue( _VideoInfo, "Duration" ), 0 );
                return _VideoDuration;
            }
            set { _VideoDuration = value; }
        }

        /// <summary>
        /// 位速率（单位：KB/S）
        /// </summary>
        public int VideoBitRate {
            get {
                // Nothing here scales the converted number, so the value is in whatever unit the
                // table's BitRate entry uses.
                if( _VideoBitRate == 0 && _VideoInfo != null )
                    _VideoBitRate = Utils.StrToInt( GetDictionalValue( _VideoInfo, "BitRate" ), 0 );
                return _VideoBitRate;
            }
            set { _VideoBitRate = value; }
        }

        /// <summary>
        /// 显示宽高比
        /// </summary>
        public string VideoDisplayAspectRatio {
            get {
                // The key includes "/String" verbatim, so this reads a different table entry from
                // any plain DisplayAspectRatio one. The text is stored as found, with no parsing
                // into a ratio.
                if( _VideoDisplayAspectRatio == null && _VideoInfo != null )
                    _VideoDisplayAspectRatio = GetDictionalValue( _VideoInfo, "DisplayAspectRatio/String" );
                return _VideoDisplayAspectRatio;
            }
            set { _VideoDisplayAspectRatio = value; }
        }

        /// <summary>
        /// 帧速率
        /// </summary>
        public float VideoFrameRate {
            get {
                // Unlike the int properties, this test is <= 0, so a negative value, whether set
                // or converted, also counts as not loaded. For example, setting -1 while VideoInfo
                // is present makes the next read replace it with the converted FrameRate entry.
                if( _VideoFrameRate <= 0 && _VideoInfo != null )
                    _VideoFrameRate = Utils.StrToFloat( GetDictionalValue( _VideoInfo, "FrameRate" ), 0f );
                return _VideoFrameRate;
            }
            set { _VideoFrameRate = value; }
        }

        /// <summary>
        /// 色彩空间
        /// </summary>
        public string VideoColorSpace {
            get {
                if( _VideoColorSpace == null && _VideoInfo != null )
                    _VideoColorSpace = GetDictionalValue( _VideoInfo, "ColorSpace" );
                return _VideoColorSpace;
            }
            set { _VideoColorSpace = value; }
        }

        /// <summary>
        /// 色彩子采样方式
        /// </summary>
        public string VideoChromaSubsampling {
            get {
                if( _VideoChromaSubsampling == null && _VideoInfo != null )
                    _VideoChromaSubsampling = GetDictionalValue( _VideoInfo, "ChromaSubsampling" );
                return _VideoChromaSubsampling;
            }
            set { _VideoChromaSubsampling = value; }
        }

        /// <summary>
        /// 位网深（单位：位）
        /// </summary>
        public int VideoBitDepth {
            get {
                if( _VideoBitDepth == 0 && _VideoInfo != null )
                    _VideoBitDepth = Utils.StrToInt( GetDictionalValue( _VideoInfo, "BitDepth" ), 0 );
                return _VideoBitDepth;
            }
            set { _VideoBitDepth = value; }
        }

        /// <summary>
        /// 视频存储大小（单位：字节）
        /// </summary>
        public int VideoStreamSize {
            get {
                // The byte count is held in an int, so a stream larger than 2,147,483,647 bytes,
                // just under 2 GiB, cannot be represented in this field.
                if( _VideoStreamSize == 0 && _VideoInfo != null )
                    _VideoStreamSize = Utils.StrToInt( GetDictionalValue( _VideoInfo, "StreamSize" ), 0 );
                return _VideoStreamSize;
            }
            set { _VideoStreamSize = value; }
        }

        /// <summary>
        /// 帧数
        /// </summary>
        public int VideoFrameCount {
            get {
                // FrameCount is read on its own. Nothing here checks it against VideoDuration or
                // VideoFrameRate, so the three can disagree if the table entries do.
                if( _VideoFrameCount == 0 && _VideoInfo != null )
                    _VideoFrameCount = Utils.StrToInt( GetDictionalValue( _VideoInfo, "FrameCount" ), 0 );
                return _VideoFrameCount;
            }
            set { _VideoFrameCount = value; }
        }

        #endregion

        #region 音频

        /// <summary>
        /// 音频信息
        /// </summary>
        public Dictionary<string, string> AudioInfo {
            // Like VideoInfo, this hands out the table reference directly.
            get { return _AudioInfo; }
            // A replacement table only reaches audio fields still at 0 or null. Values already
            // cached from the previous table are kept.
            set { _AudioInfo = value; }
        }

        /// <summary>
        /// 音频流数目
        /// </summary>
        public int AudioStreamCount {
            get {
                // Uses the same key name as the video stream count but reads only the audio table,
                // so each count comes solely from its own table.
                if( _AudioStreamCount == 0 && _AudioInfo != null )
                    _AudioStreamCount = Utils.StrToInt( GetDictionalValue( _AudioInfo, "StreamCount" ), 0 );
                return _AudioStreamCount;
            }
            set { _AudioStreamCount = value; }
        }

        /// <summary>
        /// 格式
        /// </summary>
        public string AudioFormat {
            get {
                if( _AudioFormat == null && _AudioInfo != null )
                    _AudioFormat = GetDictionalValue( _AudioInfo, "Format" );
                return _AudioFormat;
            }
            set { _AudioFormat = value; }
        }

        /// <summary>
        /// 格式版本
        /// </summary>
        public string AudioFormatVersion {
            get {
                if( _AudioFormatVersion == null && _AudioInfo != null )
                    _AudioFormatVersion = GetDictionalValue( _AudioInfo, "Format_Version" );
                return _AudioFormatVersion;
            }
            set { _AudioFormatVersion = value; }
        }

        /// <summary>
        /// 格式特性标识
        /// </summary>
        public string AudioFormatProfile {
            get {
                if( _AudioFormatProfile == null && _AudioInfo != null )
                    _AudioFormatProfile = GetDictionalValue( _AudioInfo, "Format_Profile" );
                return _AudioFormatProfile;
            }
            set { _AudioFormatProfile = value; }
        }

        /// <summary>
        /// 格式压缩设置模式
        /// </summary>
        public string AudioFormatSettingsMode {
            get {
                if( _AudioFormatSettingsMode == null && _AudioInfo != null )
                    _AudioFormatSettingsMode = GetDictionalValue( _AudioInfo, "Format_Settings_Mode" );
                return _AudioFormatSettingsMode;
            }
            set { _AudioFormatSettingsMode = value; }
        }

        /// <summary>
        /// 格式压缩设置模式的扩展模式
        /// </summary>
        public string AudioFormatSettingsModeExtension {
            get {
                // The key is spelled Format_Settings_ModeExtension, with no underscore between
                // Mode and Extension, and must match the table entry exactly.
                if( _AudioFormatSettingsModeExtension == null && _AudioInfo != null )
                    _AudioFormatSettingsModeExtension = GetDictionalValue( _AudioInfo, "Format_Settings_ModeExtension" );
                return _AudioFormatSettingsModeExtension;
            }
            set { _AudioFormatSettingsModeExtension = value; }
        }

        /// <summary>
        /// 编码ID
        /// </summary>
        public string AudioCodecId {
            get {
                if( _AudioCodecId == null && _AudioInfo != null )
                    _AudioCodecId = GetDictionalValue( _AudioInfo, "CodecID" );
                return _AudioCodecId;
            }
            set { _AudioCodecId = value; }
        }

        /// <summary>
        /// 视频的存储持续时长，这里单位为：毫秒
        /// </summary>
        public int AudioDuration {
            get {
                if( _AudioDuration == 0 && _AudioInfo != null )
                    _AudioDuration = Utils.StrToInt( GetDictionalValue( _AudioInfo, "Duration" ), 0 );
                return _AudioDuration;
            }
            set { _AudioDuration = value; }
        }

        /// <summary>
        /// 位速率（单位：kb/s）
        /// </summary>
        public int AudioBitRate {
            get {
                if( _AudioBitRate == 0 && _AudioInfo != null )
                    _AudioBitRate = Utils.StrToInt( GetDictionalValue( _AudioInfo, "BitRate" ), 0 );
                return _AudioBitRate;
            }
            set { _AudioBitRate = value; }
        }

        /// <summary>
        /// 声道数目
        /// </summary>
        public int AudioChannels {
            get {
                // The key is the literal text "Channel(s)" with parentheses. A table filled under
                // a plain "Channels" key would leave this property at 0.
                if( _AudioChannels == 0 && _AudioInfo != null )
                    _AudioChannels = Utils.StrToInt( GetDictionalValue( _AudioInfo, "Channel(s)" ), 0 );
                return _AudioChannels;
            }
            set { _AudioChannels = value; }
        }

        /// <summary>
        /// 音频采样率（单位：Hz）
        /// </summary>
        public int AudioSamplingRate {
            get {
                if( _AudioSamplingRate == 0 && _AudioInfo != null )
                    _AudioSamplingRate = Utils.StrToInt( GetDictionalValue( _AudioInfo, "SamplingRate" ), 0 );
                return _AudioSamplingRate;
            }
            set { _AudioSamplingRate = value; }
        }

        /// <summary>
        /// 采样数
        /// </summary>
        public int AudioSamplingCount {
            get {
                if( _AudioSamplingCount == 0 && _AudioInfo != null )
                    _AudioSamplingCount = Utils.StrToInt( GetDictionalValue( _AudioInfo, "SamplingCount" ), 0 );
                return _AudioSamplingCount;
            }
            set { _AudioSamplingCount = value; }
        }

        /// <summary>
        /// 音频流存储大小（单位：字节）
        /// </summary>
        public int AudioStreamSize {
            get {
                if( _AudioStreamSize == 0 && _AudioInfo != null )
                    _AudioStreamSize = Utils.StrToInt( GetDictionalValue( _AudioInfo, "StreamSize" ), 0 );
                return _AudioStreamSize;
            }
            set { _AudioStreamSize = value; }
        }

        #endregion

        #region 通用

        /// <summary>
        /// 通用信息
        /// </summary>
        public Dictionary<string, string> GeneralInfo {
            get { return _GeneralInfo; }
            set { _GeneralInfo = value; }
        }

        /// <summary>
        /// 文件的总格式
        /// </summary>
        public string GeneralFormat {
            get {
                // Reads Format from the general table. VideoFormat and AudioFormat read the same
                // key name from the stream tables, so the three values are independent.
                if( _GeneralFormat == null && _GeneralInfo != null )
                    _GeneralFormat = GetDictionalValue( _GeneralInfo, "Format" );
                return _GeneralFormat;
            }
            set { _GeneralFormat = value; }
        }

        /// <summary>
        /// 文件的总格式的特性描述
        /// </summary>
        public string GeneralFormatProfile {
            get {
                if( _GeneralFormatProfile == null && _GeneralInfo != null )
                    _GeneralFormatProfile = GetDictionalValue( _GeneralInfo, "Format_Profile" );
                return _GeneralFormatProfile;
            }
            set { _GeneralFormatProfile = value; }
        }

        /// <summary>
        /// 文件的总编码ID
        /// </summary>
        public string GeneralCodecId {
            get {
                if( _GeneralCodecId == null && _GeneralInfo != null )
                    _GeneralCodecId = GetDictionalValue( _GeneralInfo, "CodecID" );
                return _GeneralCodecId;
            }
            set { _GeneralCodecId = value; }
        }

        /// <summary>
        /// 文件的总时长
        /// </summary>
        public int GeneralDuration {
            get {
                // The file-wide Duration is separate from VideoDuration and AudioDuration, which
                // read the same key name from their own tables. None is derived from another.
                if( _GeneralDuration == 0 && _GeneralInfo != null )
                    _GeneralDuration = Utils.StrToInt( GetDictionalValue( _GeneralInfo, "Duration" ), 0 );
                return _GeneralDuration;
            }
            set { _GeneralDuration = value; }
        }

        /// <summary>
        /// 总时长比特率
        /// </summary>
        public int GeneralOverallBitRate {
            get {
                if( _GeneralOverallBitRate == 0 && _GeneralInfo != null )
                    _GeneralOverallBitRate = Utils.StrToInt( GetDictionalValue( _GeneralInfo, "OverallBitRate" ), 0 );
                return _GeneralOverallBitRate;
            }
            set { _GeneralOverallBitRate = value; }
        }

        /// <summary>
        /// 视频编码已应用
        /// </summary>
        public string GeneralEncodedApplication {
            get {
                // Encoded_Application and Encoded_Library are separate keys. Either can be null
                // while the other is set, and neither text is split or trimmed.
                if( _GeneralEncodedApplication == null && _GeneralInfo != null )
                    _GeneralEncodedApplication = GetDictionalValue( _GeneralInfo, "Encoded_Application" );
                return _GeneralEncodedApplication;
            }
            set { _GeneralEncodedApplication = value; }
        }

        /// <summary>
        /// 视频编码器使用的库名
        /// </summary>
        public string GeneralEncodedLibrary {
            get {
                if( _GeneralEncodedLibrary == null && _GeneralInfo != null )
                    _GeneralEncodedLibrary = GetDictionalValue( _GeneralInfo, "Encoded_Library" );
                return _GeneralEncodedLibrary;
            }
            set { _GeneralEncodedLibrary = value; }
        }

        /// <summary>
        /// 文件包含的视频数量
        /// </summary>
        public int GeneralVideoCount {
            get {
                // VideoCount comes from the general table, while VideoStreamCount reads
                // StreamCount from the video table. The two are filled from different entries and
                // are never cross-checked.
                if( _GeneralVideoCount == 0 && _GeneralInfo != null )
                    _GeneralVideoCount = Utils.StrToInt( GetDictionalValue( _GeneralInfo, "VideoCount" ), 0 );
                return _GeneralVideoCount;
            }
            set { _GeneralVideoCount = value; }
        }

        /// <summary>
        /// 文件包含的音频数量
        /// </summary>
        public int GeneralAudioCount {
            get {
                if( _GeneralAudioCount == 0 && _GeneralInfo != null )
                    _GeneralAudioCount = Utils.StrToInt( GetDictionalValue( _GeneralInfo, "AudioCount" ), 0 );
                return _GeneralAudioCount;
            }
            set { _GeneralAudioCount = value; }
        }
        /// <summary>
        /// 互联网多媒体类型
        /// </summary>
        public string GeneralInternetMediaType {
            get {
                // The InternetMediaType text is returned exactly as stored, with no check of its
                // form.
                if( _GeneralInternetMediaType == null && _GeneralInfo != null )
                    _GeneralInternetMediaType = GetDictionalValue( _GeneralInfo, "InternetMediaType" );
                return _GeneralInternetMediaType;
            }
            set { _GeneralInternetMediaType = value; }
        }

        #endregion

        #endregion
    }
}
