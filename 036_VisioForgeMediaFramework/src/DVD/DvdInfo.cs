/*
 * Holds what is read about one DVD disc: volume data, decoder capabilities, parental settings,
 * language indices, stream counts, navigation registers and a list of per-title records. The
 * constructor fills the lists and strings so they start empty rather than null. The getters hand
 * back the stored objects themselves, so whatever a caller adds or writes through them lands in
 * this instance. Language names are produced from stored integer indices by
 * VFDVDInfoReader.LanguageFromIndex.
 */
using System.Collections.Generic;

using DirectShowLib.Dvd;

namespace VisioForge.MediaFramework.Dvd
{
    internal class DvdInfo
    {
        public string VolumeLabel { get; set; }
        public DvdDecoderCaps DecoderCaps { get; set; }
        public byte[] ParentalCountry { get; set; }
        public string DvdDirectory { get; set; }
        public List<string> AudioLanguages { get; set; }
        public string TextInformation { get; set; }
        public bool SubpictureDisabled { get; set; }
        public List<DvdTitleInfo> Titles { get; set; }
        /// <summary>
        /// DecoderCaps is not set here and stays null until GetDecoderCaps first creates it.
        /// </summary>
        public DvdInfo()
        {
            Titles = new List<DvdTitleInfo>();
            AudioLanguages = new List<string>();
            DvdDirectory = string.Empty;
            // Two zeroed bytes to start with; GetCountryCode returns this same array, so bytes
            // written into the result change the stored country.
            ParentalCountry = new byte[2];
            VolumeLabel = string.Empty;
            TextInformation = string.Empty;
        }
        public int CurrentTitle;
        public int CurrentChapter;
        public DvdAudioLangExt AudioLanguageExtension;
        public int AudioStreamCount;
        public ValidUOPFlag ValidUOPs;
        public DvdDiscSide DiscSide;
        public GPRMArray GeneralParameters;
        public long DiscId;
        public int NumberOfVolumes;
        public int CurrentVolume;
        public SPRMArray SystemParameters;
        public int ParentalLevel;
        public int TitleCount;
        public DvdMenuAttributes MenuAttributes;
        public int SubpictureStreamCount;
        public int CurrentAudioStream;
        public int CurrentSubpictureStream;
        public DvdSubPictureLangExt SubpictureLanguageExtension;
        public int AngleCount;
    
        /// <summary>
        /// Languages of the disc's menus, filled as the menu languages are read.
        /// </summary>
        public List<string> MenuLanguages { get; } = new List<string>();

        /// <summary>
        /// Returns the property's own list, so languages added by a caller are kept here.
        /// </summary>
        public List<string> GetMenuLanguages()
        {
            return MenuLanguages;
        }

        /// <summary>
        /// The flag is stored negated: SetSubpictureEnabled(false) sets SubpictureDisabled to true,
        /// and IsSubpictureEnabled negates it again to report false.
        /// </summary>
        public void SetSubpictureEnabled(bool enabled)
        {
            SubpictureDisabled = !enabled;
        }

        /// <summary>
        /// Returns the live Titles list, the one the constructor created unless the setter replaced
        /// it.
        /// </summary>
        public List<DvdTitleInfo> GetTitles()
        {
            return Titles;
        }

        public DvdSubPictureLangExt DefaultSubpictureLanguageExt;

        public string GetDefaultSubpictureLanguageName()
        {
            // The stored index is passed on unchecked, so this method does no range checking of
            // its own.
            return VisioForge.MediaFramework.MediaInfo.VFDVDInfoReader.LanguageFromIndex(DefaultSubpictureLanguage);
        }

        public int DefaultSubpictureLanguage;

        public bool IsSubpictureEnabled()
        {
            return !SubpictureDisabled;
        }

        public int SubpictureStreamsCount;

        public DvdAudioLangExt DefaultAudioLanguageExt;

        public string GetDefaultAudioLanguageName()
        {
            return VisioForge.MediaFramework.MediaInfo.VFDVDInfoReader.LanguageFromIndex(DefaultAudioLanguage);
        }

        public int DefaultAudioLanguage;

        public int AudioStreamsCount;

        /// <summary>
        /// The caps object the decoder fills; created on first use, so the filled object is the
        /// one read back later.
        /// </summary>
        public DvdDecoderCaps GetDecoderCaps()
        {
            // Created once and then reused, so an object filled through an earlier call is the one
            // returned later.
            if (DecoderCaps == null)
            {
                DecoderCaps = new DvdDecoderCaps();
            }

            return DecoderCaps;
        }

        public byte[] GetCountryCode()
        {
            // The same array the constructor made, or the one last assigned, not a copy.
            return ParentalCountry;
        }

        public int NumOfTitles;

        public int Volume;

        public int NumOfVolumes;

        public long DiscID;

        public ValidUOPFlag CurrentUOPS;

        public string GetDefaultMenuLanguageName()
        {
            return VisioForge.MediaFramework.MediaInfo.VFDVDInfoReader.LanguageFromIndex(DefaultMenuLanguage);
        }

        public int DefaultMenuLanguage;

        public GPRMArray GPRMs;

        public SPRMArray SPRMs;

        public DvdMenuAttributes VMGAttributes;
    }

    /// <summary>
    /// One title of the disc: its attributes, parental levels and chapter count.
    /// </summary>
    internal class DvdTitleInfo
    {
        public DvdTitleAttributes TitleAttributes;

        public DvdMenuAttributes MenuAttributes;

        public DvdParentalLevel ParentalLevel;

        public int NumberOfChapters;

        public ulong TimeCodeFlags;

        /// <summary>
        /// Returns the stored value as set, with no decoding of its bits.
        /// </summary>
        public ulong GetTimeCodeFlags()
        {
            return TimeCodeFlags;
        }
    }
}
