/*
 * Exposes the attributes of a DVD title as flat read-only properties in two groups, one for the
 * main title and one for the menu, which mirror each other for audio and video. Each property is a
 * thin pass-through: the getter returns a backing field, and the private setter lets only code in
 * this class, across all its partial parts, store a value. No property converts, validates or
 * computes anything, so callers read back exactly what was written. The using directive brings in
 * the DirectShowLib DVD namespace, which supplies the DvdMultichannelAudioAttributes type used by
 * one property.
 */
using DirectShowLib.Dvd;

namespace VisioForge.Controls.MediaInfo
{
	public partial class MediaInfoNV
	{
		/// <summary>
		/// Start of the main-title audio properties, which read main* fields only and are
		/// independent of the matching menu* fields, so filling one group leaves the other
		/// untouched.
		/// </summary>
		public string DVD_Title_MainAttributes_AudioAttributes_AudioFormat
		{
			get { return mainAudioFormat; }
			private set { mainAudioFormat = value; }
		}

		public int DVD_Title_MainAttributes_AudioAttributes_Frequency
		{
			get { return mainAudioFrequency; }
			private set { mainAudioFrequency = value; }
		}

		public bool DVD_Title_MainAttributes_AudioAttributes_HasMultichannelInfo
		{
			get { return mainAudioHasMultichannelInfo; }
			private set { mainAudioHasMultichannelInfo = value; }
		}

		/// <summary>
		/// The int Language and the string LanguageS below come from separate fields, so nothing
		/// here keeps them in step, and code that sets one must also set the other.
		/// </summary>
		public int DVD_Title_MainAttributes_AudioAttributes_Language
		{
			get { return mainAudioLanguage; }
			private set { mainAudioLanguage = value; }
		}

		public string DVD_Title_MainAttributes_AudioAttributes_LanguageS
		{
			get { return mainAudioLanguageS; }
			private set { mainAudioLanguageS = value; }
		}

		public string DVD_Title_MainAttributes_AudioAttributes_LanguageExtension
		{
			get { return mainAudioLanguageExtension; }
			private set { mainAudioLanguageExtension = value; }
		}

		/// <summary>
		/// NumberOfChannels, like Quantization below, is a byte, which limits the stored value to
		/// 0–255.
		/// </summary>
		public byte DVD_Title_MainAttributes_AudioAttributes_NumberOfChannels
		{
			get { return mainAudioNumberOfChannels; }
			private set { mainAudioNumberOfChannels = value; }
		}

		public byte DVD_Title_MainAttributes_AudioAttributes_Quantization
		{
			get { return mainAudioQuantization; }
			private set { mainAudioQuantization = value; }
		}

		/// <summary>
		/// Uses the DirectShowLib.Dvd type and returns the stored object as is, with no copy made
		/// in this getter.
		/// </summary>
		public DvdMultichannelAudioAttributes DVD_Title_MainAttributes_MultichannelAudioAttributes
		{
			get { return mainMultichannelAudioAttributes; }
			private set { mainMultichannelAudioAttributes = value; }
		}

		/// <summary>
		/// The stream counts are plain ints with no range check, so a count of zero or a negative
		/// value is stored and returned unchanged.
		/// </summary>
		public int DVD_Title_MainAttributes_NumberOfAudioStreams
		{
			get { return mainNumberOfAudioStreams; }
			private set { mainNumberOfAudioStreams = value; }
		}

		public int DVD_Title_MainAttributes_NumberOfSubpictureStreams
		{
			get { return mainNumberOfSubpictureStreams; }
			private set { mainNumberOfSubpictureStreams = value; }
		}

		public string DVD_Title_MainAttributes_SubpictureAttributes_CodingMode
		{
			get { return mainSubpictureCodingMode; }
			private set { mainSubpictureCodingMode = value; }
		}

		public int DVD_Title_MainAttributes_SubpictureAttributes_Language
		{
			get { return mainSubpictureLanguage; }
			private set { mainSubpictureLanguage = value; }
		}

		public string DVD_Title_MainAttributes_SubpictureAttributes_LanguageS
		{
			get { return mainSubpictureLanguageS; }
			private set { mainSubpictureLanguageS = value; }
		}

		public string DVD_Title_MainAttributes_SubpictureAttributes_LanguageExtension
		{
			get { return mainSubpictureLanguageExtension; }
			private set { mainSubpictureLanguageExtension = value; }
		}

		public string DVD_Title_MainAttributes_SubpictureAttributes_Type
		{
			get { return mainSubpictureType; }
			private set { mainSubpictureType = value; }
		}

		/// <summary>
		/// Reads and writes the field a2nhunKx59, while AspectY below uses mainVideoAspectY, so a
		/// rename of either field must keep both accessors on the right one.
		/// </summary>
		public int DVD_Title_MainAttributes_VideoAttributes_AspectX
		{
			get { return a2nhunKx59; }
			private set { a2nhunKx59 = value; }
		}

		public int DVD_Title_MainAttributes_VideoAttributes_AspectY
		{
			get { return mainVideoAspectY; }
			private set { mainVideoAspectY = value; }
		}

		public string DVD_Title_MainAttributes_VideoAttributes_Compression
		{
			get { return mainVideoCompression; }
			private set { mainVideoCompression = value; }
		}

		public int DVD_Title_MainAttributes_VideoAttributes_FrameHeight
		{
			get { return mainVideoFrameHeight; }
			private set { mainVideoFrameHeight = value; }
		}

		public int DVD_Title_MainAttributes_VideoAttributes_FrameRate
		{
			get { return mainVideoFrameRate; }
			private set { mainVideoFrameRate = value; }
		}

		public bool DVD_Title_MainAttributes_VideoAttributes_IsFilmMode
		{
			get { return mainVideoIsFilmMode; }
			private set { mainVideoIsFilmMode = value; }
		}

		public bool DVD_Title_MainAttributes_VideoAttributes_IsSourceLetterboxed
		{
			get { return mainVideoIsSourceLetterboxed; }
			private set { mainVideoIsSourceLetterboxed = value; }
		}

		public bool DVD_Title_MainAttributes_VideoAttributes_LetterboxPermitted
		{
			get { return mainVideoLetterboxPermitted; }
			private set { mainVideoLetterboxPermitted = value; }
		}

		public bool DVD_Title_MainAttributes_VideoAttributes_Line21Field1InGOP
		{
			get { return mainVideoLine21Field1InGop; }
			private set { mainVideoLine21Field1InGop = value; }
		}

		public bool DVD_Title_MainAttributes_VideoAttributes_Line21Field2InGOP
		{
			get { return mainVideoLine21Field2InGop; }
			private set { mainVideoLine21Field2InGop = value; }
		}

		public bool DVD_Title_MainAttributes_VideoAttributes_PanscanPermitted
		{
			get { return mainVideoPanscanPermitted; }
			private set { mainVideoPanscanPermitted = value; }
		}

		/// <summary>
		/// The source resolution pair is stored apart from FrameHeight, and no relation between
		/// these values is enforced here.
		/// </summary>
		public int DVD_Title_MainAttributes_VideoAttributes_SourceResolutionX
		{
			get { return mainVideoSourceResolutionX; }
			private set { mainVideoSourceResolutionX = value; }
		}

		public int DVD_Title_MainAttributes_VideoAttributes_SourceResolutionY
		{
			get { return mainVideoSourceResolutionY; }
			private set { mainVideoSourceResolutionY = value; }
		}

		/// <summary>
		/// The menu group adds AppMode, AppModeData, AudioPresent, CompatibleRegion and
		/// SubpicturePresent, which the main group lacks. It has no stream counts, multichannel
		/// attributes or subpicture detail properties.
		/// </summary>
		public string DVD_Title_Menu_Attributes_AudioAttributes_AppMode
		{
			get { return menuAudioAppMode; }
			private set { menuAudioAppMode = value; }
		}

		public byte DVD_Title_Menu_Attributes_AudioAttributes_AppModeData
		{
			get { return menuAudioAppModeData; }
			private set { menuAudioAppModeData = value; }
		}

		public string DVD_Title_Menu_Attributes_AudioAttributes_AudioFormat
		{
			get { return menuAudioFormat; }
			private set { menuAudioFormat = value; }
		}

		public int DVD_Title_Menu_Attributes_AudioAttributes_Frequency
		{
			get { return menuAudioFrequency; }
			private set { menuAudioFrequency = value; }
		}

		public bool DVD_Title_Menu_Attributes_AudioAttributes_HasMultichannelInfo
		{
			get { return menuAudioHasMultichannelInfo; }
			private set { menuAudioHasMultichannelInfo = value; }
		}

		/// <summary>
		/// Backed by qX1hRJwokE rather than a menuAudio-named field, while LanguageS and
		/// LanguageExtension below each have their own field.
		/// </summary>
		public int DVD_Title_Menu_Attributes_AudioAttributes_Language
		{
			get { return qX1hRJwokE; }
			private set { qX1hRJwokE = value; }
		}

		public string DVD_Title_Menu_Attributes_AudioAttributes_LanguageS
		{
			get { return menuAudioLanguageS; }
			private set { menuAudioLanguageS = value; }
		}

		public string DVD_Title_Menu_Attributes_AudioAttributes_LanguageExtension
		{
			get { return menuAudioLanguageExtension; }
			private set { menuAudioLanguageExtension = value; }
		}

		public byte DVD_Title_Menu_Attributes_AudioAttributes_NumberOfChannels
		{
			get { return menuAudioNumberOfChannels; }
			private set { menuAudioNumberOfChannels = value; }
		}

		public byte DVD_Title_Menu_Attributes_AudioAttributes_Quantization
		{
			get { return menuAudioQuantization; }
			private set { menuAudioQuantization = value; }
		}

		/// <summary>
		/// AudioPresent and SubpicturePresent are stored flags kept apart from the menu attribute
		/// values, and nothing here clears those values when a flag is false.
		/// </summary>
		public bool DVD_Title_Menu_Attributes_AudioPresent
		{
			get { return menuAudioPresent; }
			private set { menuAudioPresent = value; }
		}

		/// <summary>
		/// Returns the stored array reference itself, so a caller can change its elements even
		/// though the setter is private. Neither its length nor the meaning of each element is set
		/// here.
		/// </summary>
		public bool[] DVD_Title_Menu_Attributes_CompatibleRegion
		{
			get { return menuCompatibleRegion; }
			private set { menuCompatibleRegion = value; }
		}

		public bool DVD_Title_Menu_Attributes_SubpicturePresent
		{
			get { return menuSubpicturePresent; }
			private set { menuSubpicturePresent = value; }
		}

		/// <summary>
		/// The menu video properties mirror the main video ones one for one, but read menuVideo*
		/// fields.
		/// </summary>
		public int DVD_Title_Menu_Attributes_VideoAttributes_AspectX
		{
			get { return menuVideoAspectX; }
			private set { menuVideoAspectX = value; }
		}

		public int DVD_Title_Menu_Attributes_VideoAttributes_AspectY
		{
			get { return menuVideoAspectY; }
			private set { menuVideoAspectY = value; }
		}

		public string DVD_Title_Menu_Attributes_VideoAttributes_Compression
		{
			get { return menuVideoCompression; }
			private set { menuVideoCompression = value; }
		}

		public int DVD_Title_Menu_Attributes_VideoAttributes_FrameHeight
		{
			get { return menuVideoFrameHeight; }
			private set { menuVideoFrameHeight = value; }
		}

		public int DVD_Title_Menu_Attributes_VideoAttributes_FrameRate
		{
			get { return menuVideoFrameRate; }
			private set { menuVideoFrameRate = value; }
		}

		public bool DVD_Title_Menu_Attributes_VideoAttributes_IsFilmMode
		{
			get { return menuVideoIsFilmMode; }
			private set { menuVideoIsFilmMode = value; }
		}

		public bool DVD_Title_Menu_Attributes_VideoAttributes_IsSourceLetterboxed
		{
			get { return menuVideoIsSourceLetterboxed; }
			private set { menuVideoIsSourceLetterboxed = value; }
		}

		public bool DVD_Title_Menu_Attributes_VideoAttributes_LetterboxPermitted
		{
			get { return menuVideoLetterboxPermitted; }
			private set { menuVideoLetterboxPermitted = value; }
		}

		public bool DVD_Title_Menu_Attributes_VideoAttributes_Line21Field1InGOP
		{
			get { return menuVideoLine21Field1InGop; }
			private set { menuVideoLine21Field1InGop = value; }
		}

		public bool DVD_Title_Menu_Attributes_VideoAttributes_Line21Field2InGOP
		{
			get { return menuVideoLine21Field2InGop; }
			private set { menuVideoLine21Field2InGop = value; }
		}

		public bool DVD_Title_Menu_Attributes_VideoAttributes_PanscanPermitted
		{
			get { return menuVideoPanscanPermitted; }
			private set { menuVideoPanscanPermitted = value; }
		}

		/// <summary>
		/// As in the main group, the menu resolution values are ints stored with no sign or range
		/// check.
		/// </summary>
		public int DVD_Title_Menu_Attributes_VideoAttributes_SourceResolutionX
		{
			get { return menuVideoSourceResolutionX; }
			private set { menuVideoSourceResolutionX = value; }
		}

		public int DVD_Title_Menu_Attributes_VideoAttributes_SourceResolutionY
		{
			get { return menuVideoSourceResolutionY; }
			private set { menuVideoSourceResolutionY = value; }
		}
	}
}
