using VisioForge.MediaFramework.MediaInfo;

namespace VisioForge.Tools.MediaInfo
{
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
