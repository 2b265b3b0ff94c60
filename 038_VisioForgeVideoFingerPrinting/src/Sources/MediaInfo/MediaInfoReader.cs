/*
 * Holds plain data about media streams: audio, text and video stream details, DVD video, audio,
 * subpicture and title details, and a MediaInfoReader that only adds a public parameterless
 * constructor to its base VFMediaInfoReader. None of these classes has logic beyond construction.
 * The stream-info constructors set their string properties to string.Empty so they start non-null,
 * while numeric properties keep their default of zero until a caller fills them. The DVD classes
 * wrap DirectShowLib DVD attribute types together with enable flags and integer Language values.
 * Only MediaInfoReader and VFVideoStreamInfo are public; the other classes are internal to the
 * assembly.
 */
namespace VisioForge.VideoFingerPrinting.Sources.MediaInfo
{
    public class MediaInfoReader : VFMediaInfoReader
    {
        #region Constructors (1) 

        public MediaInfoReader()
        {
        }

        #endregion Constructors 
    }

    internal class VFAudioStreamInfo
    {
        #region Properties (9) 

        public int Bitrate { get; set; }

        public byte Channels { get; set; }

        public int SampleRate { get; set; }

        public byte BPS { get; set; }

        public string Codec { get; set; }

        public string CodecInfo { get; set; }

        public string Duration { get; set; }

        public long DurationMSec { get; set; }

        public long DurationRef { get; set; }

        #endregion Properties 

        #region Constructors (1) 

        /// <summary>
        /// Codec, CodecInfo and Duration start empty rather than null; Bitrate, Channels,
        /// SampleRate, BPS and both long durations stay 0 until set.
        /// </summary>
        public VFAudioStreamInfo()
        {
            Codec = string.Empty;
            CodecInfo = string.Empty;
            Duration = string.Empty;
        }

        #endregion Constructors 
    }

    internal class VFTextStreamInfo
    {
        #region Properties (3) 

        /// <summary>
        /// Tells designer tooling not to localize Codec.
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public string Codec { get; set; }

        public string Name { get; set; }

        public string Language { get; set; }

        #endregion Properties 

        #region Constructors (1) 

        /// <summary>
        /// All three strings start empty, so an unfilled text stream reads as empty rather than
        /// null.
        /// </summary>
        public VFTextStreamInfo()
        {
            Codec = string.Empty;
            Name = string.Empty;
            Language = string.Empty;
        }

        #endregion Constructors 
    }

    public class VFVideoStreamInfo
    {
        #region Properties (16) 

        /// <summary>
        /// Bitrate and FrameRate are double here, unlike the int Bitrate for audio, so a rate such
        /// as 29.97 is kept without rounding.
        /// </summary>
        public double Bitrate { get; set; }

        public double FrameRate { get; set; }

        public double AspectRatio { get; set; }

        public long DurationMSec { get; set; }

        public long DurationRef { get; set; }

        public string Codec { get; set; }

        public string Duration { get; set; }

        public string FourCC { get; set; }

        public string MpegAudioTag { get; set; }

        public string AspectRatioStr { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public int FramesCount { get; set; }

        public int Rotation { get; set; }

        public float AspectW { get; set; }

        public float AspectH { get; set; }

        #endregion Properties 

        #region Constructors (1) 

        /// <summary>
        /// Only the five string properties are set; Width, Height, Rotation, AspectW, AspectH and
        /// the other numbers stay 0.
        /// </summary>
        public VFVideoStreamInfo()
        {
            Codec = string.Empty;
            Duration = string.Empty;
            FourCC = string.Empty;
            MpegAudioTag = string.Empty;
            AspectRatioStr = string.Empty;
        }

        #endregion Constructors 
    }

    /// <summary>
    /// The DVD classes have no constructor, so every member starts at its type's default value.
    /// </summary>
    internal class VFDVDVideoStream
    {
        #region Properties (3) 

        public ulong AnglesAvailable { get; set; }

        public DirectShowLib.Dvd.DvdVideoAttributes Attributes { get; set; }

        public ulong CurrentAngle { get; set; }

        #endregion Properties 
    }

    internal class VFDVDAudioStream
    {
        #region Properties (4) 

        public DirectShowLib.Dvd.DvdAudioAttributes Attributes { get; set; }

        public bool IsAudioStreamEnabled { get; set; }

        public DirectShowLib.Dvd.DvdKaraokeAttributes KaraokeAttributes { get; set; }

        public int Language { get; set; }

        #endregion Properties 
    }

    internal class VFDVDSubpictureStream
    {
        #region Properties (3) 

        public DirectShowLib.Dvd.DvdSubpictureAttributes Attributes { get; set; }

        public bool IsSubpictureStreamEnabled { get; set; }

        public int Language { get; set; }

        #endregion Properties 
    }

    internal class VFDVDTitleInfo
    {
        #region Properties (1) 

        public ulong TimeCodeFlags { get; set; }

        #endregion Properties 

        /// <summary>
        /// Unlike TimeCodeFlags above, these are fields, so they can be passed as ref or out
        /// arguments.
        /// </summary>
        public DirectShowLib.Dvd.DvdTitleAttributes MainAttributes;

        public DirectShowLib.Dvd.DvdMenuAttributes MenuAttributes;

        public int NumberOfChapters;

        public DirectShowLib.Dvd.DvdParentalLevel ParentalLevel;
    }
}
