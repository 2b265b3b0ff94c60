using System.Collections.Generic;

using DirectShowLib.Dvd;
using IQTQFsnmu94XBTueYRk;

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
        public List<wAJvRonPZSWcI8O4GfH> Titles { get; set; }
        /// <summary>
        /// All lists and strings start non-null and empty, so callers may add titles or languages
        /// and read text fields without null checks.
        /// </summary>
        public DvdInfo()
        {
            Titles = new List<wAJvRonPZSWcI8O4GfH>();
            AudioLanguages = new List<string>();
            DvdDirectory = string.Empty;
            // ParentalCountry always starts as a two-byte array, so readers can index both bytes
            // before any disc data is stored.
            ParentalCountry = new byte[2];
            VolumeLabel = string.Empty;
            TextInformation = string.Empty;
        }
        /// <summary>
        /// Numeric fields start at zero until filled in, so zero cannot be told apart from a value
        /// that was never set.
        /// </summary>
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
    
        public System.Collections.Generic.List<string> GetMenuLanguages()
        {
            throw new System.System.NotImplementedException(); // GENERATED: write from callers
        }

        public void SetSubpictureEnabled(object p0)
        {
            throw new System.System.NotImplementedException(); // GENERATED: write from callers
        }

        public dynamic GetTitles()
        {
            throw new System.System.NotImplementedException(); // GENERATED: write from callers
        }

        public DirectShowLib.Dvd.DvdSubPictureLangExt DefaultSubpictureLanguageExt;

        public string GetDefaultSubpictureLanguageName()
        {
            throw new System.System.NotImplementedException(); // GENERATED: write from callers
        }

        public int DefaultSubpictureLanguage;

        public bool IsSubpictureEnabled()
        {
            throw new System.System.NotImplementedException(); // GENERATED: write from callers
        }

        public int SubpictureStreamsCount;

        public DirectShowLib.Dvd.DvdAudioLangExt DefaultAudioLanguageExt;

        public string GetDefaultAudioLanguageName()
        {
            throw new System.System.NotImplementedException(); // GENERATED: write from callers
        }

        public int DefaultAudioLanguage;

        public int AudioStreamsCount;

        public dynamic GetDecoderCaps()
        {
            throw new System.System.NotImplementedException(); // GENERATED: write from callers
        }

        public dynamic GetCountryCode()
        {
            throw new System.System.NotImplementedException(); // GENERATED: write from callers
        }

        public int NumOfTitles;

        public int Volume;

        public int NumOfVolumes;

        public long DiscID;

        public DirectShowLib.Dvd.ValidUOPFlag CurrentUOPS;

        public string GetDefaultMenuLanguageName()
        {
            throw new System.System.NotImplementedException(); // GENERATED: write from callers
        }

        public int DefaultMenuLanguage;
        public object GPRMs;

        public object SPRMs;

        public object VMGAttributes;

}
}
