using System.ComponentModel;

namespace VisioForge.Tools.MediaInfo
{
    /// <summary>
    /// Audio stream info.
    /// </summary>
    public class VFAudioStreamInfo
    {
        /// <summary>
        /// Bitrate.
        /// </summary>
        public int Bitrate { get; set; }

        /// <summary>
        /// Channel number.
        /// </summary>
        public int Channels { get; set; }

        /// <summary>
        /// Sample rate.
        /// </summary>
        public int SampleRate { get; set; }

        /// <summary>
        /// Bits per sample.
        /// </summary>
        public int BPS { get; set; }

        /// <summary>
        /// Stream codec.
        /// </summary>
        public string Codec { get; set; }

        /// <summary>
        /// Codec info.
        /// </summary>
        public string CodecInfo { get; set; }

        /// <summary>
        /// Stream duration in string format (hh:mm:ss).
        /// </summary>
        public string Duration { get; set; }

        /// <summary>
        /// Stream duration in milliseconds.
        /// </summary>
        public long DurationMSec { get; set; }
    }

    /// <summary>
    /// Text stream info.
    /// </summary>
    public class VFTextStreamInfo
    {
        /// <summary>
        /// Codec.
        /// </summary>
        [Localizable(false)]
        public string Codec { get; set; }

        /// <summary>
        /// Stream name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Stream language.
        /// </summary>
        public string Language { get; set; }
    }

    /// <summary>
    /// Stream info.
    /// </summary>
    public class VFVideoStreamInfo
    {
        /// <summary>
        /// Aspect width.
        /// </summary>
        public int AspectW;

        /// <summary>
        /// Aspect height.
        /// </summary>
        public int AspectH;

        /// <summary>
        /// Bitrate.
        /// </summary>
        public double Bitrate { get; set; }
        
        /// <summary>
        /// Framerate.
        /// </summary>
        public double FrameRate { get; set; }
        
        /// <summary>
        /// Aspect ratio.
        /// </summary>
        public double AspectRatio { get; set; }

        /// <summary>
        /// Stream codec.
        /// </summary>
        public string Codec { get; set; }       
        
        /// <summary>
        /// Stream duration in string format (hh:mm:ss).
        /// </summary>
        public string Duration { get; set; }

        /// <summary>
        /// Duration in milliseconds.
        /// </summary>
        public long DurationMSec { get; set; }
        
        /// <summary>
        /// FourCC.
        /// </summary>
        public string FourCC { get; set; }
        
        /// <summary>
        /// Mpeg Audio Tag.
        /// </summary>
        public string MpegAudioTag { get; set; }
       
        /// <summary>
        /// Aspect Ratio string.
        /// </summary>
        public string AspectRatioStr { get; set; }
        
        /// <summary>
        /// Width.
        /// </summary>
        public int Width { get; set; }
        
        /// <summary>
        /// Height.
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Num of frames.
        /// </summary>
        public int FramesCount { get; set; }
    }

    /// <summary>
    /// DVD video stream info.
    /// </summary>
    public class VFDVDVideoStream
    {
        /// <summary>
        /// Available angles.
        /// </summary>
        public ulong AnglesAvailable { get; set; }

        /// <summary>
        /// Video attries
        /// </summary>
        public DirectShowLib.Dvd.DvdVideoAttributes Attributes { get; set; }

        /// <summary>
        /// Current angle.
        /// </summary>
        public ulong CurrentAngle { get; set; }
    }

    /// <summary>
    /// DVD audio stream.
    /// </summary>
    public class VFDVDAudioStream
    {
        /// <summary>
        /// DVD audio attributes.
        /// </summary>
        public DirectShowLib.Dvd.DvdAudioAttributes Attributes { get; set; }

        /// <summary>
        /// Enabled flag.
        /// </summary>
        public bool IsAudioStreamEnabled { get; set; }

        /// <summary>
        /// Karaoke attributes.
        /// </summary>
        public DirectShowLib.Dvd.DvdKaraokeAttributes KaraokeAttributes { get; set; }

        /// <summary>
        /// Language id.
        /// </summary>
        public int Language { get; set; }
    }

    /// <summary>
    /// DVD subpicture stream.
    /// </summary>
    public class VFDVDSubpictureStream
    {
        /// <summary>
        /// DVD subpicture attribues.
        /// </summary>
        public DirectShowLib.Dvd.DvdSubpictureAttributes Attributes { get; set; }

        /// <summary>
        /// Enablef flag.
        /// </summary>
        public bool IsSubpictureStreamEnabled { get; set; }

        /// <summary>
        /// Language id.
        /// </summary>
        public int Language { get; set; }
    }

    /// <summary>
    /// DVD title info.
    /// </summary>
    public class VFDVDTitleInfo
    {
        /// <summary>
        /// DVD title attributes.
        /// </summary>
        public DirectShowLib.Dvd.DvdTitleAttributes MainAttributes;

        /// <summary>
        /// DVD menu attributes.
        /// </summary>
        public DirectShowLib.Dvd.DvdMenuAttributes MenuAttributes;

        /// <summary>
        /// Num of chapters.
        /// </summary>
        public int NumberOfChapters;

        /// <summary>
        /// Parental level.
        /// </summary>
        public DirectShowLib.Dvd.DvdParentalLevel ParentalLevel;

        /// <summary>
        /// Time code flags.
        /// </summary>
        public ulong TimeCodeFlags { get; set; }
    }

    /// <summary>
    /// DVD info.    
    /// </summary>
    public class VFDVDInfo
    {
        /// <summary>
        /// Titles.
        /// </summary>
        public System.Collections.Generic.List<VFDVDTitleInfo> Titles { get; set; }

        /// <summary>
        /// Decoder capubilities.
        /// </summary>
        public DirectShowLib.Dvd.DvdDecoderCaps DecoderCaps { get; set; }

        
        /// <summary>
        /// Country Code.
        /// </summary>
        public byte[] Disc_CountryCode { get; set; }


        /// <summary>
        /// Default language.
        /// </summary>
        public string Menu_DefaultLanguageS { get; set; }

        /// <summary>
        /// List of langauges.
        /// </summary>
        public System.Collections.Generic.List<string> Menu_Languages { get; set; }


        /// <summary>
        /// Default language.
        /// </summary>
        public string Subpicture_DefaultLanguageS { get; set; }

        /// <summary>
        /// Default audio language.
        /// </summary>
        public string Audio_DefaultAudioLanguageS { get; set; }

        /// <summary>
        /// Enabled flag.
        /// </summary>
        public bool Subpicture_Enabled { get; set; }

        /// <summary>
        /// Current stream.
        /// </summary>
        public int Audio_CurrentStream;

        /// <summary>
        /// Default language.
        /// </summary>
        public int Audio_DefaultAudioLanguage;

        /// <summary>
        /// Default language extension.
        /// </summary>
        public DirectShowLib.Dvd.DvdAudioLangExt Audio_DefaultAudioLanguageExt;

        /// <summary>
        /// Num of streams.
        /// </summary>
        public int Audio_StreamsCount;

        /// <summary>
        /// Current UOPs.
        /// </summary>
        public DirectShowLib.Dvd.ValidUOPFlag Disc_CurrentUOPS;

        /// <summary>
        /// DVD side.
        /// </summary>
        public DirectShowLib.Dvd.DvdDiscSide Disc_DVD_Side;

        /// <summary>
        /// GPRMs.
        /// </summary>
        public DirectShowLib.Dvd.GPRMArray Disc_GPRMs;

        /// <summary>
        /// Disc ID.
        /// </summary>
        public long Disc_ID;

        /// <summary>
        /// Number of titles.
        /// </summary>
        public int Disc_NumOfTitles;

        /// <summary>
        /// Num of volumes.
        /// </summary>
        public int Disc_NumOfVolumes;

        /// <summary>
        /// SPRMS.
        /// </summary>
        public DirectShowLib.Dvd.SPRMArray Disc_SPRMs;

        /// <summary>
        /// VOLUME.
        /// </summary>
        public int Disc_Volume;

        /// <summary>
        /// Menu language.
        /// </summary>
        public int Menu_DefaultLanguage;

        /// <summary>
        /// VMG menu attributes.
        /// </summary>
        public DirectShowLib.Dvd.DvdMenuAttributes Menu_VMG_Attributes;

        /// <summary>
        /// Parental level.
        /// </summary>
        public int ParentalLevel;

        /// <summary>
        /// Current stream.
        /// </summary>
        public int Subpicture_CurrentStream;

        /// <summary>
        /// Default language.
        /// </summary>
        public int Subpicture_DefaultLanguage;

        /// <summary>
        /// Default language extension.
        /// </summary>
        public DirectShowLib.Dvd.DvdSubPictureLangExt Subpicture_DefaultLanguageExt;

        /// <summary>
        /// Num of subpictures.
        /// </summary>
        public int Subpicture_StreamsCount;

        /// <summary>
        /// Initializes a new instance of the <see cref="VFDVDInfo"/> class.
        /// </summary>
        public VFDVDInfo()
        {
            // Lists are created here so callers can Add to them at once, without null checks. The
            // setters are public, so a caller can still replace them, including with null. Titles
            // starts empty. Disc_NumOfTitles is a separate field and is not updated from this
            // list.
            Titles = new System.Collections.Generic.List<VFDVDTitleInfo>();
            // Starts empty. Menu_DefaultLanguage and Menu_DefaultLanguageS are separate members
            // and are not derived from this list.
            Menu_Languages = new System.Collections.Generic.List<string>();
            // Two bytes are allocated up front, so code that writes index 0 and 1 needs no
            // allocation of its own. Both elements start at zero until written. The setter accepts
            // an array of any length or null, so readers should not assume a length of two after a
            // replacement.
            Disc_CountryCode = new byte[2];
        }
    }

    /// <summary>
    /// Subtitle track info.
    /// </summary>
    public struct VFSubtitleInfo
    {
        /// <summary>
        /// Offset.
        /// </summary>
        public int Offset;

        /// <summary>
        /// Iso langauge.
        /// </summary>
        public char[] IsoLang;

        /// <summary>
        /// Track name.
        /// </summary>
        public string TrackName;
    }
}
