/*
 * Collects stream, container and DVD details through DirectShow graphs and the MediaFile library,
 * and serves them through indexed getters and flat DVD_* properties. ReadFileInfo empties the
 * stream lists and picks one reader: a decryptor graph for encrypted files, MediaFile for local
 * paths when allowed, or ReadInfoMain. ReadInfoMain runs each IMediaDet stream through
 * FillMediaType, may replace the result with a splitter's IAMStreamSelect table, falls back to a
 * rendered graph, and then repairs durations and bitrate. DVD reading takes two steps: ReadDVDInfo
 * fills the internal VFDVDInfo and the disc-level properties, and DVD_Fill_Title_Info then copies
 * one title's attributes. The stream lists and the fallback-duration fields are shared by these
 * readers, so the order in which they run decides what the getters return.
 */
using DirectShowLib;
using DirectShowLib.DES;
using DirectShowLib.Dvd;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.MediaFramework.Helpers;
using VisioForge.MediaFramework.MediaInfo;
using VisioForge.MediaFramework.MediaInfo.MediaInfoNET;
using VisioForge.Types;

namespace VisioForge.Tools.MediaInfo
{
    /// <summary>
    /// Holds the results of the latest reads for one Filename: three stream lists, seven name
    /// lists, a VFDVDInfo snapshot and the flat DVD_* properties. Each Read* method overwrites only
    /// what it touches. Values from an earlier file or disc can therefore remain in the parts that
    /// a later read does not reach.
    /// </summary>
    public class MediaInfoNV
    {
        #region Constructors and Destructors

        /// <summary>
        /// Starts the string properties at empty text rather than null and creates the lists the
        /// readers append to. Numeric DVD properties, aspect and rate values and the
        /// fallback-duration fields keep their type defaults of zero until a read sets them.
        /// </summary>
        public MediaInfoNV()
        {
            Filename = string.Empty;

            FileFormat = string.Empty;

            // The literal 0 converts implicitly to the DvdParentalLevel enum here and to
            // ValidUOPFlag further down, giving both their zero value as a start.
            DVD_Title_ParentalLevel = 0;
            DVD_Title_Menu_Attributes_VideoAttributes_Compression = string.Empty;
            DVD_Title_Menu_Attributes_AudioAttributes_LanguageExtension = string.Empty;
            DVD_Title_Menu_Attributes_AudioAttributes_LanguageS = string.Empty;
            DVD_Title_Menu_Attributes_AudioAttributes_AudioFormat = string.Empty;
            DVD_Title_Menu_Attributes_AudioAttributes_AppMode = string.Empty;
            DVD_Title_MainAttributes_VideoAttributes_Compression = string.Empty;
            DVD_Title_MainAttributes_SubpictureAttributes_Type = string.Empty;
            DVD_Title_MainAttributes_SubpictureAttributes_LanguageExtension = string.Empty;
            DVD_Title_MainAttributes_SubpictureAttributes_LanguageS = string.Empty;
            DVD_Title_MainAttributes_SubpictureAttributes_CodingMode = string.Empty;
            DVD_Title_MainAttributes_AudioAttributes_LanguageExtension = string.Empty;
            DVD_Title_MainAttributes_AudioAttributes_LanguageS = string.Empty;
            DVD_Title_MainAttributes_AudioAttributes_AudioFormat = string.Empty;
            DVD_Title_MainAttributes_AudioAttributes_AppMode = string.Empty;
            DVD_Title_MainAttributes_AppMode = string.Empty;
            DVD_Subpicture_DefaultLanguageExt = string.Empty;
            DVD_Subpicture_DefaultLanguageS = string.Empty;
            DVD_Menu_VMG_Attributes_VideoAttributes_Compression = string.Empty;
            DVD_Menu_VMG_Attributes_AudioAttributes_LanguageExtension = string.Empty;
            DVD_Menu_VMG_Attributes_AudioAttributes_LanguageS = string.Empty;
            DVD_Menu_VMG_Attributes_AudioAttributes_AudioFormat = string.Empty;
            DVD_Menu_VMG_Attributes_AudioAttributes_AppMode = string.Empty;
            DVD_Menu_DefaultLanguageS = string.Empty;
            DVD_Disc_DVD_Side = string.Empty;
            DVD_Disc_CurrentUOPS = 0;
            DVD_DecoderCaps_AudioCaps = 0;
            DVD_Audio_DefaultAudioLanguageExt = string.Empty;
            DVD_Audio_DefaultAudioLanguageS = string.Empty;

            // ReadFileInfo resets this again before each read; inside this class only
            // ReadAdditionalStreams sets it to true.
            Audio_Streams_AllInOne = false;

            try
            {
                // The stream lists receive entries from FillMediaType, ReadFileInfoUsingMediaLib,
                // ReadInfoMainEncrypted, ReadInfoDeep and the placeholder step of ReadInfoMain.
                // ReadFileInfo and ReadAdditionalStreams empty them.
                FAudioStreams = new List<VFAudioStreamInfo>();
                FSubtitles = new List<VFTextStreamInfo>();
                FVideoStreams = new List<VFVideoStreamInfo>();

                // One VFDVDInfo serves all DVD reads. ReadDVDInfoMain clears its Titles list
                // before each refill but overwrites its other members in place.
                FDVDInfo = new VFDVDInfo();

                // These name lists stay empty until ReadFilters runs. The List_* methods return
                // them as they stand at call time.
                FList_AudioCodecs = new List<string>();
                FList_VideoCodecs = new List<string>();
                FList_DirectShowFilters = new List<string>();
                FList_AudioCaptureDevices = new List<string>();
                FList_AudioRenderers = new List<string>();
                FList_TVTuners = new List<string>();
                FList_VideoCaptureDevices = new List<string>();
            }
            catch
            {
                //empty
            }
        }

        /// <summary>
        /// Clears the stream and filter-name lists when the object is finalized; the try absorbs a
        /// null list left by a failed constructor. The device lists and FDVDInfo are not touched
        /// here.
        /// </summary>
        ~MediaInfoNV()
        {
            try
            {
                FAudioStreams.Clear();
                FSubtitles.Clear();
                FVideoStreams.Clear();

                FList_AudioCodecs.Clear();
                FList_VideoCodecs.Clear();
                FList_DirectShowFilters.Clear();
            }
            catch
            {
                //empty
            }
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Asks DSHelper whether the audio compressor with this friendly name offers the requested
        /// property page type. Any exception becomes false, so false covers both a missing page and
        /// a failed lookup.
        /// </summary>
        public static bool Audio_Codec_HasDialog(string codecName, VFPropertyPage pageType)
        {
            try
            {
                // The dialog helper pairs in this class differ only in the FilterCategory they
                // pass: audio compressors here, the general filter category below, and video
                // compressors further down.
                return DSHelper.HaveFilterPropertyPage(codecName, FilterCategory.AudioCompressorCategory, pageType);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Shows the requested property page of the named audio compressor, owned by the window
        /// handle in parent. Errors are swallowed and nothing is returned, so a caller that needs
        /// to know whether a page exists should ask Audio_Codec_HasDialog first.
        /// </summary>
        public static void Audio_Codec_ShowDialog(IntPtr parent, string codecName, VFPropertyPage pageType)
        {
            try
            {
                DSHelper.ShowFilterPropertyPage(parent, codecName, FilterCategory.AudioCompressorCategory, pageType);
            }
            catch
            {
                //empty
            }
        }

        /// <summary>
        /// Same test as Audio_Codec_HasDialog, but the name is looked up among the filters
        /// registered under LegacyAmFilterCategory.
        /// </summary>
        public static bool DirectShow_Filter_HasDialog(string filterName, VFPropertyPage pageType)
        {
            try
            {
                return DSHelper.HaveFilterPropertyPage(filterName, FilterCategory.LegacyAmFilterCategory, pageType);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Opens a property page of a filter from LegacyAmFilterCategory. Like the other Show
        /// helpers, it reports nothing back and swallows errors.
        /// </summary>
        public static void DirectShow_Filter_ShowDialog(IntPtr parent, string filterName, VFPropertyPage pageType)
        {
            try
            {
                DSHelper.ShowFilterPropertyPage(parent, filterName, FilterCategory.LegacyAmFilterCategory, pageType);
            }
            catch
            {
                //empty
            }
        }

        /// <summary>
        /// Checks playability by letting a new filter graph build a full playback chain for the
        /// file with RenderFile, then classifying the returned status. Four codes return true, and
        /// three of them are partial successes where part of the file stayed unrendered; errorCode
        /// tells these apart from full success. Other codes return false with a VFFilePlaybackError
        /// and a fixed message, and an exception returns false with the exception's message. Both
        /// out values are assigned on every path.
        /// </summary>
        public static bool IsFilePlayable(string fileName, out VFFilePlaybackError errorCode, out string errorText)
        {
            bool result = false;

            try
            {
                // A separate graph per call keeps the test independent of any graph the caller
                // already holds. The graph is only built, never run.
                IFilterGraph2 fg = new FilterGraph() as IFilterGraph2;
                // RenderFile reports failure through its int HRESULT instead of throwing, which is
                // why the result is classified below rather than caught.
                int status = fg.RenderFile(fileName, null);

                // unchecked lets the case labels cast constants with the high bit set, such as
                // 0x80040217, to int. In the default checked constant context that cast would not
                // compile.
                unchecked
                {
                    switch (status)
                    {
                        // Zero is full success: every stream was rendered.
                        case 0x00000000:

                            errorCode = VFFilePlaybackError.NoError;
                            errorText = "Success";
                            result = true;
                            break;

                        // Partial success still counts as playable: result becomes true, and only
                        // errorCode shows that some audio was left unrendered.
                        case 0x00040258:

                            errorCode = VFFilePlaybackError.SomeAudioNotRendered;
                            errorText = "Partial_success__the_audio_was_not_rendered";
                            result = true;
                            break;

                        // The next two codes are handled the same way: the graph was built, result
                        // is true, and errorCode records which streams could not be handled.
                        case 0x00040242:

                            errorCode = VFFilePlaybackError.SomeUnsupportedVideo;
                            errorText = "Some_of_the_streams_in_this_movie_are_in_an_unsupported_format";
                            result = true;
                            break;

                        case 0x00040257:

                            errorCode = VFFilePlaybackError.PartialError;
                            errorText = "Partial_success__some_of_the_streams_in_this_movie_are_in_an_unsupported_format";
                            result = true;
                            break;

                        // These five codes share the generic Unknown code and the text "Failure";
                        // result stays false.
                        case 0x0004022D:
                        case (int)0x80000003:
                        case (int)0x80004003:
                        case (int)0x80004004:
                        case (int)0x80040216:

                            errorCode = VFFilePlaybackError.Unknown;
                            errorText = "Failure";
                            break;

                        // Each remaining listed failure has its own error code and message, and
                        // result stays false for all of them.
                        case (int)0x80040217:
                            errorCode = VFFilePlaybackError.NoMatchingFilters;
                            errorText = "No combination of intermediate filters could be found to make the connection";
                            break;

                        case (int)0x80040241:
                            errorCode = VFFilePlaybackError.NoSourceFilterLoaded;
                            errorText = "The source filter for this file could not be loaded";
                            break;

                        case (int)0x80040218:

                            errorCode = VFFilePlaybackError.NoMatchingIntermediateFilters;
                            errorText = "No combination of filters could be found to render the stream";
                            break;

                        case (int)0x8004022F:

                            errorCode = VFFilePlaybackError.FileFormatInvalid;
                            errorText = "The file format is invalid";
                            break;

                        case (int)0x80040240:

                            errorCode = VFFilePlaybackError.MediaTypeNotRecognized;
                            errorText = "The media type of this file is not recognized";
                            break;

                        case (int)0x80040265:

                            errorCode = VFFilePlaybackError.NotSupportedFormat;
                            errorText = "Cannot play back the file — the format is not supported";
                            break;

                        // Any status not listed above, whether success or failure, gets
                        // UnknownError and returns false.
                        default:

                            errorCode = VFFilePlaybackError.UnknownError;
                            errorText = "Unknown error";
                            break;
                    }
                }
                VisioForge.Shared.ComHelper.ReleaseComObject(fg);
                fg = null;
            }
            catch (Exception ex)
            {
                // Reached when graph creation, the cast or RenderFile throws. result is still
                // false, and the exception text takes the place of the fixed messages.
                errorCode = VFFilePlaybackError.UnknownError;
                errorText = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Reports whether the filter with the class ID in CLSID_EVR can be created and added to a
        /// scratch graph. A non-null filter from AddFilterFromClsid gives true; a null result or
        /// any exception gives false. The filter and graph exist only for this check and are
        /// released on the normal path.
        /// </summary>
        public static bool Filter_Supported_EVR()
        {
            var CLSID_EVR = new Guid(0xFA10746C, 0x9B63, 0x4b6c, 0xBC, 0x49, 0xFC, 0x30, 0x0E, 0xA5, 0xF2, 0x56);

            bool result = false;

            try
            {
                // The scratch graph only hosts the probe filter. Nothing is connected or run in
                // it.
                IFilterGraph2 fg = new FilterGraph() as IFilterGraph2;

                //AddFilter to Graph:

                IBaseFilter evr = FilterGraphTools.AddFilterFromClsid((IGraphBuilder)fg,
                    new DSFilterInitInfo(CLSID_EVR, "EVR"));

                if (evr != null)
                {
                    result = true;

                    // The filter is not needed once it exists, so it is released right away.
                    Marshal.ReleaseComObject(evr);
                }

                Marshal.ReleaseComObject(fg);
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Same probe as Filter_Supported_EVR, for the class ID in CLSID_VMR9. ReadDVDInfoMain
        /// calls it to decide whether to request the VMR9Only flag when it builds the DVD graph.
        /// </summary>
        public static bool Filter_Supported_VMR9()
        {
            var CLSID_VMR9 = new Guid(0x51b4abf3, 0x748f, 0x4e3b, 0xa2, 0x76, 0xc8, 0x28, 0x33, 0x0e, 0x92, 0x6a);

            bool result = false;

            try
            {
                var fg = new FilterGraph() as IFilterGraph2;

                //AddFilter to Graph:

                IBaseFilter VMR9 = FilterGraphTools.AddFilterFromClsid((IGraphBuilder)fg,
                    new DSFilterInitInfo(CLSID_VMR9, "VMR9"));

                if (VMR9 != null)
                {
                    result = true;

                    Marshal.ReleaseComObject(VMR9);
                }

                Marshal.ReleaseComObject(fg);
            }
            catch
            {
                return false;
            }

            return result;
        }

        /// <summary>
        /// Turns a numeric language code from DVD attributes into an English language name. Many
        /// codes share a name: 1033, 2057 and 3081 all give "English", and 2052, 4100 and 5124 all
        /// give "Chinese(Simplified)". A code that is not listed, including 0, returns "[Unknown
        /// language]" instead of throwing, so callers can pass raw disc values directly.
        /// </summary>
        [Localizable(false)]
        public static string LanguageFromIndex(int index)
        {
            switch (index)
            {
                case 1078:
                    return "Afrikaans";
                case 1052:
                    return "Albanian";
                case 1118:
                    return "Amharic(Ethiopic)";
                case 1024:
                case 1025:
                case 2049:
                case 3073:
                case 4097:
                case 5121:
                case 6145:
                case 7169:
                case 8193:
                case 9217:
                case 11265:
                case 12289:
                case 13313:
                case 14337:
                case 15361:
                case 16385:
                    return "Arabic";
                case 1067:
                    return "Armenian";
                case 1101:
                    return "Assamese";
                case 2092:
                    return "Azeri(Cyrillic)";
                case 1068:
                    return "Azeri(Latin)";
                case 1069:
                    return "Basque";
                case 1059:
                    return "Belarusian";
                case 1093:
                case 2117:
                    return "Bengali";
                case 1026:
                    return "Bulgarian";
                case 1109:
                    return "Burmese";
                case 1027:
                    return "Catalan";
                case 1116:
                    return "Cherokee";
                case 1028:
                case 3076:
                    return "Chinese(Traditional)";
                case 2052:
                case 4100:
                case 5124:
                    return "Chinese(Simplified)";
                case 2087:
                    return "Classic Lithuanian";
                case 1050:
                case 4122:
                    return "Croatian";
                case 1029:
                    return "Czech";
                case 1030:
                    return "Danish";
                case 1125:
                    return "Divehi";
                case 1043:
                case 2067:
                    return "Dutch";
                case 2129:
                    return "Dzongkha";
                case 1126:
                    return "Edo";
                case 1033:
                case 2057:
                case 3081:
                case 4105:
                case 5129:
                case 6153:
                case 7177:
                case 8201:
                case 9225:
                case 10249:
                case 11273:
                case 12297:
                case 13321:
                case 14345:
                case 15369:
                case 16393:
                case 17417:
                case 18441:
                    return "English";
                case 1061:
                    return "Estonian";
                case 1080:
                    return "Faeroese";
                case 1065:
                    return "Farsi";
                case 1124:
                    return "Filipino";
                case 1035:
                    return "Finnish";
                case 1036:
                case 2060:
                case 3084:
                case 4108:
                case 5132:
                case 6156:
                case 7180:
                case 8204:
                case 9228:
                case 10252:
                case 11276:
                case 12300:
                case 13324:
                case 14348:
                case 15372:
                case 58380:
                    return "French";
                case 1122:
                    return "Frisian";
                case 1127:
                    return "Fulfulde";
                case 1084:
                case 2108:
                    return "Gaelic";
                case 1110:
                    return "Galician";
                case 1079:
                    return "Georgian";
                case 1031:
                case 2055:
                case 3079:
                case 4103:
                case 5127:
                    return "German";
                case 1032:
                case 8200:
                    return "Greek";
                case 1140:
                    return "Guarani";
                case 1095:
                    return "Gujarati";
                case 1128:
                    return "Hausa";
                case 1141:
                    return "Hawaiian";
                case 1037:
                    return "Hebrew";
                case 1081:
                    return "Hindi";
                case 1038:
                    return "Hungarian";
                case 1129:
                    return "Ibibio";
                case 1039:
                    return "Icelandic";
                case 1136:
                    return "Igbo";
                case 1057:
                    return "Indonesian";
                case 1117:
                    return "Inuktitut";
                case 1040:
                case 2064:
                    return "Italian";
                case 1041:
                    return "Japanese";
                case 1099:
                    return "Kannada";
                case 1137:
                    return "Kanuri";
                case 1087:
                    return "Kazakh";
                case 1107:
                    return "Khmer";
                case 1111:
                    return "Konkani";
                case 1042:
                    return "Korean";
                case 2066:
                    return "Korean(Johab)";
                case 1088:
                    return "Kyrgyz(Cyrillic)";
                case 1108:
                    return "Lao";
                case 1142:
                    return "Latin";
                case 1062:
                    return "Latvian";
                case 1063:
                    return "Lithuanian";
                case 1071:
                    return "Macedonian";
                case 1086:
                case 2110:
                    return "Malay";
                case 1100:
                    return "Malayalam";
                case 1082:
                    return "Maltese";
                case 1112:
                    return "Manipuri";
                case 1102:
                    return "Marathi";
                case 1104:
                    return "Mongolian(Cyrillic)";
                case 128:
                    return "Mongolian(Mongolian)";
                case 1121:
                case 2145:
                    return "Nepali";
                case 1044:
                case 2068:
                    return "Norwegian";
                case 1096:
                    return "Oriya";
                case 1138:
                    return "Oromo";
                case 1145:
                    return "Papiamentu";
                case 1123:
                    return "Pashto";
                case 1045:
                    return "Polish";
                case 1046:
                case 2070:
                    return "Portuguese";
                case 2118:
                    return "Punjabi(Arabic)";
                case 1094:
                    return "Punjabi(Gurmukhi)";
                case 1047:
                    return "Rhaeto";
                case 1048:
                case 2072:
                    return "Romanian";
                case 1049:
                case 2073:
                    return "Russian";
                case 1083:
                    return "Sami";
                case 1103:
                    return "Sanskrit";
                case 3098:
                    return "Serbian(Cyrillic)";
                case 2074:
                    return "Serbian(Latin)";
                case 1113:
                case 2137:
                    return "Sindhi";
                case 1115:
                    return "Sinhalese";
                case 1051:
                    return "Slovak";
                case 1060:
                    return "Slovenian";
                case 1143:
                    return "Somali";
                case 1070:
                    return "Sorbian";
                case 1034:
                case 2058:
                case 3082:
                case 4106:
                case 5130:
                case 6154:
                case 7178:
                case 8202:
                case 9226:
                case 10250:
                case 11274:
                case 12298:
                case 13322:
                case 14346:
                case 15370:
                case 16394:
                case 17418:
                case 18442:
                case 19466:
                case 20490:
                case 21514:
                case 58378:
                    return "Spanish";
                case 1072:
                    return "Sutu";
                case 1089:
                    return "Swahili";
                case 1053:
                case 2077:
                    return "Swedish";
                case 1114:
                    return "Syriac";
                case 1064:
                    return "Tajik";
                case 1119:
                    return "Tamazight(Berber / Arabic)";
                case 2143:
                    return "Tamazight(Latin)";
                case 1097:
                    return "Tamil";
                case 1092:
                    return "Tatar";
                case 1098:
                    return "Telugu";
                case 1054:
                    return "Thai";
                case 1105:
                    return "Tibetan";
                case 1139:
                case 2163:
                    return "Tigrigna";
                case 1073:
                    return "Tsonga";
                case 1074:
                    return "Tswana";
                case 1055:
                    return "Turkish";
                case 1090:
                    return "Turkmen";
                case 1058:
                    return "Ukrainian";
                case 1056:
                case 2080:
                    return "Urdu";
                case 2115:
                    return "Uzbek(Cyrillic)";
                case 1091:
                    return "Uzbek(Latin)";
                case 1075:
                    return "Venda";
                case 1066:
                    return "Vietnamese";
                case 1106:
                    return "Welsh";
                case 1076:
                    return "Xhosa";
                case 1144:
                    return "Yi";
                case 1085:
                    return "Yiddish";
                case 1130:
                    return "Yoruba";
                case 1077:
                    return "Zulu";
                default:
                    return "[Unknown language]";
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// True after ReadAdditionalStreams rebuilt the lists from one IAMStreamSelect source,
        /// where audio, video and subtitle entries all come from the splitter's own stream table.
        /// False after ReadFileInfo, or when the IMediaDet result was kept.
        /// </summary>
        public bool Audio_Streams_AllInOne { get; set; }

        /// <summary>
        /// The DVD_Audio_* values are copied from FDVDInfo by ReadDVDInfo. They reflect what
        /// GetCurrentAudio and GetDefaultAudioLanguage reported when ReadDVDInfoMain last ran.
        /// </summary>
        public int DVD_Audio_CurrentStream { get; private set; }

        public int DVD_Audio_DefaultAudioLanguage { get; private set; }

        /// <summary>
        /// Copied as text from FDVDInfo.Audio_DefaultAudioLanguageS. Unlike the per-stream
        /// LanguageS properties, it does not go through LanguageFromIndex here.
        /// </summary>
        public string DVD_Audio_DefaultAudioLanguageS { get; private set; }

        /// <summary>
        /// Text label of the language extension: "Not specified", "Captions", "Visually impaired",
        /// "Director comments 1" or "Director comments 2", or empty for any other enum value.
        /// </summary>
        public string DVD_Audio_DefaultAudioLanguageExt { get; private set; }

        public int DVD_Audio_StreamsCount { get; private set; }

        /// <summary>
        /// The DVD_DecoderCaps_* values come from the DvdDecoderCaps that GetDecoderCaps returned.
        /// The forward and backward rates are copied unchanged as doubles.
        /// </summary>
        public DvdAudioCaps DVD_DecoderCaps_AudioCaps { get; private set; }

        public double DVD_DecoderCaps_BwdMaxRateAudio { get; private set; }

        public double DVD_DecoderCaps_BwdMaxRateSP { get; private set; }

        public double DVD_DecoderCaps_BwdMaxRateVideo { get; private set; }

        public double DVD_DecoderCaps_FwdMaxRateAudio { get; private set; }

        public double DVD_DecoderCaps_FwdMaxRateSP { get; private set; }

        public double DVD_DecoderCaps_FwdMaxRateVideo { get; private set; }

        /// <summary>
        /// The first two bytes of FDVDInfo.Disc_CountryCode, the array that ReadDVDInfoMain passes
        /// to GetPlayerParentalLevel to receive the country code.
        /// </summary>
        public byte DVD_Disc_CountryCode_Byte0 { get; private set; }

        public byte DVD_Disc_CountryCode_Byte1 { get; private set; }

        /// <summary>
        /// User-operation flags from GetCurrentUOPS as they stood at read time. They change only
        /// when ReadDVDInfo runs again.
        /// </summary>
        public ValidUOPFlag DVD_Disc_CurrentUOPS { get; private set; }

        /// <summary>
        /// "DVD Side A", "DVD Side B", or empty for any other side value.
        /// </summary>
        public string DVD_Disc_DVD_Side { get; private set; }

        /// <summary>
        /// Identifier that GetDiscID returned for the volume path in Filename.
        /// </summary>
        public long DVD_Disc_ID { get; private set; }

        /// <summary>
        /// Title count from GetDVDVolumeInfo. It also bounds the title loop in ReadDVDInfoMain, and
        /// FDVDInfo.Titles can hold fewer entries when some titles fail.
        /// </summary>
        public int DVD_Disc_NumOfTitles { get; private set; }

        public int DVD_Disc_NumOfVolumes { get; private set; }

        public int DVD_Disc_Volume { get; private set; }

        /// <summary>
        /// Raw menu language code from GetDefaultMenuLanguage. DVD_Menu_DefaultLanguageS is copied
        /// from FDVDInfo rather than derived from this code here.
        /// </summary>
        public int DVD_Menu_DefaultLanguage { get; private set; }

        public string DVD_Menu_DefaultLanguageS { get; private set; }

        /// <summary>
        /// The DVD_Menu_VMG_* group mirrors FDVDInfo.Menu_VMG_Attributes as returned by
        /// GetVMGAttributes. ReadDVDInfo turns enum members into text labels and names the audio
        /// language code with LanguageFromIndex; the other members are copied as they are.
        /// </summary>
        public string DVD_Menu_VMG_Attributes_AudioAttributes_AppMode { get; private set; }

        public byte DVD_Menu_VMG_Attributes_AudioAttributes_AppModeData { get; private set; }

        public string DVD_Menu_VMG_Attributes_AudioAttributes_AudioFormat { get; private set; }

        public int DVD_Menu_VMG_Attributes_AudioAttributes_Frequency { get; private set; }

        public bool DVD_Menu_VMG_Attributes_AudioAttributes_HasMultichannelInfo { get; private set; }

        public int DVD_Menu_VMG_Attributes_AudioAttributes_Language { get; private set; }

        public string DVD_Menu_VMG_Attributes_AudioAttributes_LanguageS { get; private set; }

        public string DVD_Menu_VMG_Attributes_AudioAttributes_LanguageExtension { get; private set; }

        public byte DVD_Menu_VMG_Attributes_AudioAttributes_NumberOfChannels { get; private set; }

        public byte DVD_Menu_VMG_Attributes_AudioAttributes_Quantization { get; private set; }
        public bool DVD_Menu_VMG_Attributes_AudioPresent { get; private set; }

        public bool[] DVD_Menu_VMG_Attributes_CompatibleRegion { get; private set; }

        public bool DVD_Menu_VMG_Attributes_SubpicturePresent { get; private set; }

        public int DVD_Menu_VMG_Attributes_VideoAttributes_AspectX { get; private set; }

        public int DVD_Menu_VMG_Attributes_VideoAttributes_AspectY { get; private set; }

        public string DVD_Menu_VMG_Attributes_VideoAttributes_Compression { get; private set; }

        public int DVD_Menu_VMG_Attributes_VideoAttributes_FrameHeight { get; private set; }

        public int DVD_Menu_VMG_Attributes_VideoAttributes_FrameRate { get; private set; }

        public bool DVD_Menu_VMG_Attributes_VideoAttributes_IsFilmMode { get; private set; }

        public bool DVD_Menu_VMG_Attributes_VideoAttributes_IsSourceLetterboxed { get; private set; }

        public bool DVD_Menu_VMG_Attributes_VideoAttributes_LetterboxPermitted { get; private set; }

        public bool DVD_Menu_VMG_Attributes_VideoAttributes_Line21Field1InGOP { get; private set; }

        public bool DVD_Menu_VMG_Attributes_VideoAttributes_Line21Field2InGOP { get; private set; }

        public bool DVD_Menu_VMG_Attributes_VideoAttributes_PanscanPermitted { get; private set; }

        public int DVD_Menu_VMG_Attributes_VideoAttributes_SourceResolutionX { get; private set; }

        public int DVD_Menu_VMG_Attributes_VideoAttributes_SourceResolutionY { get; private set; }

        /// <summary>
        /// Player parental level from GetPlayerParentalLevel. DVD_Title_ParentalLevel, by contrast,
        /// holds the levels reported for one title.
        /// </summary>
        public int DVD_ParentalLevel { get; private set; }

        /// <summary>
        /// The DVD_Subpicture_* values come from GetCurrentSubpicture and
        /// GetDefaultSubpictureLanguage via FDVDInfo.
        /// </summary>
        public int DVD_Subpicture_CurrentStream { get; private set; }

        public int DVD_Subpicture_DefaultLanguage { get; private set; }

        public string DVD_Subpicture_DefaultLanguageS { get; private set; }

        public string DVD_Subpicture_DefaultLanguageExt { get; private set; }

        /// <summary>
        /// True when subpictures were reported as not disabled; ReadDVDInfoMain stores the inverse
        /// of the isDisabled flag it receives.
        /// </summary>
        public bool DVD_Subpicture_Enabled { get; private set; }

        public int DVD_Subpicture_StreamsCount { get; private set; }

        public string DVD_Title_MainAttributes_AppMode { get; private set; }

        /// <summary>
        /// The DVD_Title_MainAttributes_AudioAttributes_* group describes one audio stream of the
        /// selected title. DVD_Fill_Title_Info fills it for stream 0, and DVD_Fill_Title_Audio_Info
        /// fills it for any other stream index of that title.
        /// </summary>
        public string DVD_Title_MainAttributes_AudioAttributes_AppMode { get; private set; }

        public byte DVD_Title_MainAttributes_AudioAttributes_AppModeData { get; private set; }

        public string DVD_Title_MainAttributes_AudioAttributes_AudioFormat { get; private set; }

        public int DVD_Title_MainAttributes_AudioAttributes_Frequency { get; private set; }

        public bool DVD_Title_MainAttributes_AudioAttributes_HasMultichannelInfo { get; private set; }

        public int DVD_Title_MainAttributes_AudioAttributes_Language { get; private set; }

        public string DVD_Title_MainAttributes_AudioAttributes_LanguageS { get; private set; }

        public string DVD_Title_MainAttributes_AudioAttributes_LanguageExtension { get; private set; }

        public byte DVD_Title_MainAttributes_AudioAttributes_NumberOfChannels { get; private set; }

        public byte DVD_Title_MainAttributes_AudioAttributes_Quantization { get; private set; }

        /// <summary>
        /// Taken from the title's MultichannelAudioAttributes at the same stream index as the audio
        /// attributes above.
        /// </summary>
        public DvdMultichannelAudioAttributes DVD_Title_MainAttributes_MultichannelAudioAttributes { get; private set; }

        /// <summary>
        /// Stream counts of the selected title. DVD_Fill_Title_Info reads them to decide whether to
        /// fill stream 0's audio and subpicture details.
        /// </summary>
        public int DVD_Title_MainAttributes_NumberOfAudioStreams { get; private set; }

        public int DVD_Title_MainAttributes_NumberOfSubpictureStreams { get; private set; }

        /// <summary>
        /// The DVD_Title_MainAttributes_SubpictureAttributes_* group holds one subpicture stream
        /// and is filled by DVD_Fill_Title_Subpicture_Info.
        /// </summary>
        public string DVD_Title_MainAttributes_SubpictureAttributes_CodingMode { get; private set; }

        public int DVD_Title_MainAttributes_SubpictureAttributes_Language { get; private set; }

        public string DVD_Title_MainAttributes_SubpictureAttributes_LanguageS { get; private set; }

        public string DVD_Title_MainAttributes_SubpictureAttributes_LanguageExtension { get; private set; }

        public string DVD_Title_MainAttributes_SubpictureAttributes_Type { get; private set; }

        /// <summary>
        /// Video attributes of the selected title's main content. The DVD_Title_Menu_* group below
        /// holds the same fields for that title's menus.
        /// </summary>
        public int DVD_Title_MainAttributes_VideoAttributes_AspectX { get; private set; }

        public int DVD_Title_MainAttributes_VideoAttributes_AspectY { get; private set; }

        public string DVD_Title_MainAttributes_VideoAttributes_Compression { get; private set; }

        public int DVD_Title_MainAttributes_VideoAttributes_FrameHeight { get; private set; }

        public int DVD_Title_MainAttributes_VideoAttributes_FrameRate { get; private set; }

        public bool DVD_Title_MainAttributes_VideoAttributes_IsFilmMode { get; private set; }

        public bool DVD_Title_MainAttributes_VideoAttributes_IsSourceLetterboxed { get; private set; }

        public bool DVD_Title_MainAttributes_VideoAttributes_LetterboxPermitted { get; private set; }

        public bool DVD_Title_MainAttributes_VideoAttributes_Line21Field1InGOP { get; private set; }

        public bool DVD_Title_MainAttributes_VideoAttributes_Line21Field2InGOP { get; private set; }

        public bool DVD_Title_MainAttributes_VideoAttributes_PanscanPermitted { get; private set; }

        public int DVD_Title_MainAttributes_VideoAttributes_SourceResolutionX { get; private set; }

        public int DVD_Title_MainAttributes_VideoAttributes_SourceResolutionY { get; private set; }

        /// <summary>
        /// Menu audio of the selected title: a single attribute set, not indexed by stream.
        /// </summary>
        public string DVD_Title_Menu_Attributes_AudioAttributes_AppMode { get; private set; }

        public byte DVD_Title_Menu_Attributes_AudioAttributes_AppModeData { get; private set; }

        public string DVD_Title_Menu_Attributes_AudioAttributes_AudioFormat { get; private set; }

        public int DVD_Title_Menu_Attributes_AudioAttributes_Frequency { get; private set; }

        public bool DVD_Title_Menu_Attributes_AudioAttributes_HasMultichannelInfo { get; private set; }

        public int DVD_Title_Menu_Attributes_AudioAttributes_Language { get; private set; }

        public string DVD_Title_Menu_Attributes_AudioAttributes_LanguageS { get; private set; }

        public string DVD_Title_Menu_Attributes_AudioAttributes_LanguageExtension { get; private set; }

        public byte DVD_Title_Menu_Attributes_AudioAttributes_NumberOfChannels { get; private set; }

        public byte DVD_Title_Menu_Attributes_AudioAttributes_Quantization { get; private set; }

        public bool DVD_Title_Menu_Attributes_AudioPresent { get; private set; }

        public bool[] DVD_Title_Menu_Attributes_CompatibleRegion { get; private set; }

        public bool DVD_Title_Menu_Attributes_SubpicturePresent { get; private set; }

        public int DVD_Title_Menu_Attributes_VideoAttributes_AspectX { get; private set; }

        public int DVD_Title_Menu_Attributes_VideoAttributes_AspectY { get; private set; }

        public string DVD_Title_Menu_Attributes_VideoAttributes_Compression { get; private set; }

        public int DVD_Title_Menu_Attributes_VideoAttributes_FrameHeight { get; private set; }

        public int DVD_Title_Menu_Attributes_VideoAttributes_FrameRate { get; private set; }

        public bool DVD_Title_Menu_Attributes_VideoAttributes_IsFilmMode { get; private set; }

        public bool DVD_Title_Menu_Attributes_VideoAttributes_IsSourceLetterboxed { get; private set; }

        public bool DVD_Title_Menu_Attributes_VideoAttributes_LetterboxPermitted { get; private set; }

        public bool DVD_Title_Menu_Attributes_VideoAttributes_Line21Field1InGOP { get; private set; }

        public bool DVD_Title_Menu_Attributes_VideoAttributes_Line21Field2InGOP { get; private set; }

        public bool DVD_Title_Menu_Attributes_VideoAttributes_PanscanPermitted { get; private set; }

        public int DVD_Title_Menu_Attributes_VideoAttributes_SourceResolutionX { get; private set; }

        public int DVD_Title_Menu_Attributes_VideoAttributes_SourceResolutionY { get; private set; }

        /// <summary>
        /// Chapter count from GetNumberOfChapters for the selected title.
        /// </summary>
        public int DVD_Title_NumberOfChapters { get; private set; }

        /// <summary>
        /// Parental levels from GetTitleParentalLevels for the selected title, kept as the
        /// DvdParentalLevel enum value.
        /// </summary>
        public DvdParentalLevel DVD_Title_ParentalLevel { get; private set; }

        public ulong DVD_Title_TimeCodeFlags { get; private set; }

        /// <summary>
        /// Readable container name. FillFileFormat sets it from the extension, and
        /// ReadFileInfoUsingMediaLib sets it from the library's general format. ReadFileInfo does
        /// not clear it, so an unmatched extension leaves the previous file's value.
        /// </summary>
        [Localizable(false)]
        public string FileFormat { get; private set; }

        public string Filename { get; set; }

        #endregion

        /// <summary>
        /// Class-wide NLog logger. The library path logs per-stream failures, and ReadFileInfo logs
        /// any exception that escapes a reader.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        #region Fields

        /// <summary>
        /// Friendly names of devices and filters, one list per DirectShow category. ReadFilters
        /// fills them, and the List_* methods return them by reference.
        /// </summary>
        private readonly List<string> FList_AudioCodecs;

        private readonly List<string> FList_VideoCodecs;

        private readonly List<string> FList_DirectShowFilters;

        private readonly List<string> FList_TVTuners;

        private readonly List<string> FList_AudioCaptureDevices;

        private readonly List<string> FList_AudioRenderers;

        private readonly List<string> FList_VideoCaptureDevices;

        /// <summary>
        /// Subtitle entries; only the subtitle branch of FillMediaType adds to this list.
        /// </summary>
        private readonly List<VFTextStreamInfo> FSubtitles;

        /// <summary>
        /// Video entries. FixBitrates and ReadInfoDeep treat index 0 as the main stream.
        /// </summary>
        private readonly List<VFVideoStreamInfo> FVideoStreams;

        /// <summary>
        /// Audio entries. ReadInfoMain also reads them to fill in missing video durations.
        /// </summary>
        private readonly List<VFAudioStreamInfo> FAudioStreams;

        /// <summary>
        /// Raw DVD data from ReadDVDInfoMain. ReadDVDInfo and the DVD_Fill_* methods copy from it
        /// into the public properties.
        /// </summary>
        private readonly VFDVDInfo FDVDInfo;

        /// <summary>
        /// Shared fallback video duration. Each successful IMediaDet length query in FillMediaType
        /// stores its result here, and later video entries with a length under 0.01 s take it over,
        /// including the IAMStreamSelect entries built without IMediaDet. ReadFileInfo does not
        /// reset these fields, so a value from a previous read can still be used.
        /// </summary>
        private long FDefVideoDurationMSec;

        /// <summary>
        /// The same fallback length in seconds, used to compute FramesCount for entries that borrow
        /// it.
        /// </summary>
        private double FDefVideoDurationDouble;

        /// <summary>
        /// Major-type GUID that routes an AMMediaType into the subtitle branch of FillMediaType.
        /// Audio and video use the library's MediaType constants instead.
        /// </summary>
        private readonly Guid MEDIATYPE_Subtitle = new Guid(
            0xe487eb08,
            0x6b26,
            0x4be9,
            0x9d,
            0xd3,
            0x99,
            0x34,
            0x34,
            0xd3,
            0x13,
            0xfd);

        /// <summary>
        /// This subtype GUID and the next five each select one Codec label for a subtitle entry.
        /// Any other subtype leaves Codec at the VFTextStreamInfo default.
        /// </summary>
        private readonly Guid MEDIASUBTYPE_UTF8 = new Guid(
            0x87c0b230,
            0x03a8,
            0x4fdf,
            0x80,
            0x10,
            0xb2,
            0x7a,
            0x58,
            0x48,
            0x20,
            0x0d);

        private readonly Guid MEDIASUBTYPE_SSA = new Guid(
            0x3020560f,
            0x255a,
            0x4ddc,
            0x80,
            0x6e,
            0x6c,
            0x5c,
            0xc6,
            0xdc,
            0xd7,
            0x0a);

        private readonly Guid MEDIASUBTYPE_ASS = new Guid(
            0x326444f7,
            0x686f,
            0x47ff,
            0xa4,
            0xb2,
            0xc8,
            0xc9,
            0x63,
            0x07,
            0xb4,
            0xc2);

        private readonly Guid MEDIASUBTYPE_ASS2 = new Guid(
            0x370689e7,
            0xb226,
            0x4f67,
            0x97,
            0x8d,
            0xf1,
            0x0b,
            0xc1,
            0xa9,
            0xc6,
            0xae);

        private readonly Guid MEDIASUBTYPE_USF = new Guid(
            0xb753b29a,
            0x0a96,
            0x45be,
            0x98,
            0x5f,
            0x68,
            0x35,
            0x1d,
            0x9c,
            0xab,
            0x90);

        private readonly Guid MEDIASUBTYPE_VOBSUB = new Guid(
            0xf7239e31,
            0x9599,
            0x4e43,
            0x8d,
            0xd5,
            0xfb,
            0xaf,
            0x75,
            0xcf,
            0x37,
            0xf1);

        /// <summary>
        /// Format-type GUID telling FillMediaType that formatPtr can be read as a VFSubtitleInfo
        /// holding a language and a track name.
        /// </summary>
        private readonly Guid FORMAT_SubtitleInfo = new Guid(
            0xa33d2f7d,
            0x96bc,
            0x4337,
            0xb2,
            0x3b,
            0xa8,
            0xb9,
            0xfb,
            0xc2,
            0x95,
            0xe9);

        /// <summary>
        /// Text forms of the fallback durations. The audio pair serves audio entries the same way
        /// the video fields serve video entries.
        /// </summary>
        private string FDefVideoDuration = string.Empty;

        private string FDefAudioDuration = string.Empty;

        private long FDefAudioDurationMSec;

        #endregion

        #region Methods

        /// <summary>
        /// Counts all audio entries after the last read. This includes default-valued placeholders
        /// added by ReadInfoMain and one-per-pin entries from ReadInfoMainEncrypted.
        /// </summary>
        public int Audio_Streams_Count()
        {
            return FAudioStreams.Count;
        }

        /// <summary>
        /// The Audio_* getters index the list directly, so an index outside 0..Count-1 throws
        /// ArgumentOutOfRangeException. The Video_* getters instead return a default for indexes at
        /// or past Count.
        /// </summary>
        public int Audio_Bitrate(int streamIndex)
        {
            // Bits per second: nAvgBytesPerSec × 8 on the DirectShow path, or the library's value.
            return FAudioStreams[streamIndex].Bitrate;
        }

        public int Audio_BPS(int streamIndex)
        {
            // Bits per sample from the wave header; entries built on the library path store 0.
            return FAudioStreams[streamIndex].BPS;
        }

        public int Audio_Channels(int streamIndex)
        {
            // Channel count, already narrowed to a byte when the entry was built.
            return FAudioStreams[streamIndex].Channels;
        }

        public string Audio_Codec(int streamIndex)
        {
            // Codec name from EvalAudioCodec on the DirectShow path, or the library's FormatID.
            return FAudioStreams[streamIndex].Codec;
        }

        public string Audio_CodecInfo(int streamIndex)
        {
            return FAudioStreams[streamIndex].CodecInfo;
        }

        /// <summary>
        /// Text from SecondsToString or the library's DurationString, depending on which reader
        /// produced the entry.
        /// </summary>
        public string Audio_Duration(int streamIndex)
        {
            return FAudioStreams[streamIndex].Duration;
        }

        public long Audio_DurationMSec(int streamIndex)
        {
            return FAudioStreams[streamIndex].DurationMSec;
        }

        public int Audio_SampleRate(int streamIndex)
        {
            // Samples per second from the wave header or the library's sampling rate.
            return FAudioStreams[streamIndex].SampleRate;
        }

        /// <summary>
        /// Copies one audio stream of one title from FDVDInfo into the
        /// DVD_Title_MainAttributes_AudioAttributes_* properties. It turns the application mode,
        /// format and language extension into text and names the language with LanguageFromIndex.
        /// titleIndex is a 0-based position in FDVDInfo.Titles, not a disc title number. A bad
        /// index throws inside the try and is swallowed; properties assigned before the failing
        /// access keep their new values, and the rest keep their old ones.
        /// </summary>
        [Localizable(false)]
        public void DVD_Fill_Title_Audio_Info(int titleIndex, int streamIndex)
        {
            string s = string.Empty;
            try
            {
                switch (FDVDInfo.Titles[titleIndex].MainAttributes.AudioAttributes[streamIndex].AppMode)
                {
                    case DvdAudioAppMode.None:
                        s = "None";
                        break;
                    case DvdAudioAppMode.Karaoke:
                        s = "Karaoke";
                        break;
                    case DvdAudioAppMode.Surround:
                        s = "Surround";
                        break;
                    case DvdAudioAppMode.Other:
                        s = "Other";
                        break;
                }

                // The raw AppModeData byte is stored next to the text label, so callers can still
                // read the mode-specific data.
                DVD_Title_MainAttributes_AudioAttributes_AppMode = s;
                DVD_Title_MainAttributes_AudioAttributes_AppModeData =
                    FDVDInfo.Titles[titleIndex].MainAttributes.AudioAttributes[streamIndex].AppModeData;

                switch (FDVDInfo.Titles[titleIndex].MainAttributes.AudioAttributes[streamIndex].AudioFormat)
                {
                    case DvdAudioFormat.AC3:
                        s = "AC3";
                        break;
                    case DvdAudioFormat.MPEG1:
                        s = "MPEG1";
                        break;
                    case DvdAudioFormat.MPEG1_DRC:
                        s = "MPEG1 DRC";
                        break;
                    case DvdAudioFormat.MPEG2:
                        s = "MPEG2";
                        break;
                    case DvdAudioFormat.MPEG2_DRC:
                        s = "MPEG2 DRC";
                        break;
                    case DvdAudioFormat.LPCM:
                        s = "LPCM";
                        break;
                    case DvdAudioFormat.DTS:
                        s = "DTS";
                        break;
                    case DvdAudioFormat.SDDS:
                        s = "SDDS";
                        break;
                    case DvdAudioFormat.Other:
                        s = "Other";
                        break;
                }

                DVD_Title_MainAttributes_AudioAttributes_AudioFormat = s;
                DVD_Title_MainAttributes_AudioAttributes_Language =
                    FDVDInfo.Titles[titleIndex].MainAttributes.AudioAttributes[streamIndex].Language;
                // Language keeps the raw code and LanguageS keeps its name; for example, 1036
                // gives "French".
                DVD_Title_MainAttributes_AudioAttributes_LanguageS =
                    LanguageFromIndex(
                        FDVDInfo.Titles[titleIndex].MainAttributes.AudioAttributes[streamIndex].Language);

                switch (FDVDInfo.Titles[titleIndex].MainAttributes.AudioAttributes[streamIndex].LanguageExtension)
                {
                    case DvdAudioLangExt.NotSpecified:
                        s = "Not specified";
                        break;
                    case DvdAudioLangExt.Captions:
                        s = "Captions";
                        break;
                    case DvdAudioLangExt.VisuallyImpaired:
                        s = "Visually impaired";
                        break;
                    case DvdAudioLangExt.DirectorComments1:
                        s = "Director comments 1";
                        break;
                    case DvdAudioLangExt.DirectorComments2:
                        s = "Director comments 2";
                        break;
                }

                DVD_Title_MainAttributes_AudioAttributes_LanguageExtension = s;

                // The remaining members are copied unchanged: whether multichannel info exists,
                // the frequency, the quantization and the channel count.
                DVD_Title_MainAttributes_AudioAttributes_HasMultichannelInfo =
                    FDVDInfo.Titles[titleIndex].MainAttributes.AudioAttributes[streamIndex].fHasMultichannelInfo;
                DVD_Title_MainAttributes_AudioAttributes_Frequency =
                    FDVDInfo.Titles[titleIndex].MainAttributes.AudioAttributes[streamIndex].dwFrequency;
                DVD_Title_MainAttributes_AudioAttributes_Quantization =
                    FDVDInfo.Titles[titleIndex].MainAttributes.AudioAttributes[streamIndex].bQuantization;
                DVD_Title_MainAttributes_AudioAttributes_NumberOfChannels =
                    FDVDInfo.Titles[titleIndex].MainAttributes.AudioAttributes[streamIndex].bNumberOfChannels;
                // MultichannelAudioAttributes is indexed with the same streamIndex. An index that
                // is valid for AudioAttributes but not here therefore fails last and leaves
                // everything above updated.
                DVD_Title_MainAttributes_MultichannelAudioAttributes =
                    FDVDInfo.Titles[titleIndex].MainAttributes.MultichannelAudioAttributes[streamIndex];
            }
            catch
            {
                //empty
            }
        }

        /// <summary>
        /// Copies one title's menu and main attributes from FDVDInfo into the DVD_Title_*
        /// properties, then fills stream 0's audio and subpicture details when the title has such
        /// streams. Call ReadDVDInfo first: until ReadDVDInfoMain fills FDVDInfo.Titles, the list
        /// is empty, every index returns early, and the properties keep their earlier values.
        /// titleIndex is a 0-based list position.
        /// </summary>
        [Localizable(false)]
        public void DVD_Fill_Title_Info(int titleIndex)
        {
            try
            {
                // An index at or past Count returns quietly. A negative index passes this test,
                // throws on the list access below, and is swallowed by the catch.
                if (FDVDInfo.Titles.Count <= titleIndex)
                {
                    return;
                }

                // Chapter count and menu region flags come straight from the stored title info.
                DVD_Title_NumberOfChapters = FDVDInfo.Titles[titleIndex].NumberOfChapters;
                DVD_Title_Menu_Attributes_CompatibleRegion =
                    FDVDInfo.Titles[titleIndex].MenuAttributes.fCompatibleRegion;
                DVD_Title_Menu_Attributes_AudioPresent = FDVDInfo.Titles[titleIndex].MenuAttributes.fAudioPresent;
                DVD_Title_Menu_Attributes_SubpicturePresent =
                    FDVDInfo.Titles[titleIndex].MenuAttributes.fSubpicturePresent;
                DVD_Title_Menu_Attributes_VideoAttributes_PanscanPermitted =
                    FDVDInfo.Titles[titleIndex].MenuAttributes.VideoAttributes.panscanPermitted;
                DVD_Title_Menu_Attributes_VideoAttributes_LetterboxPermitted =
                    FDVDInfo.Titles[titleIndex].MenuAttributes.VideoAttributes.letterboxPermitted;
                DVD_Title_Menu_Attributes_VideoAttributes_AspectX =
                    FDVDInfo.Titles[titleIndex].MenuAttributes.VideoAttributes.aspectX;
                DVD_Title_Menu_Attributes_VideoAttributes_AspectY =
                    FDVDInfo.Titles[titleIndex].MenuAttributes.VideoAttributes.aspectY;
                DVD_Title_Menu_Attributes_VideoAttributes_FrameRate =
                    FDVDInfo.Titles[titleIndex].MenuAttributes.VideoAttributes.frameRate;
                DVD_Title_Menu_Attributes_VideoAttributes_FrameHeight =
                    FDVDInfo.Titles[titleIndex].MenuAttributes.VideoAttributes.frameHeight;

                // Compression becomes "Other", "MPEG1", "MPEG2", or empty for any other value. The
                // same mapping is applied to the main video further down.
                string s = string.Empty;
                DvdVideoCompression c = FDVDInfo.Titles[titleIndex].MenuAttributes.VideoAttributes.compression;
                if (c == DvdVideoCompression.Other)
                {
                    s = "Other";
                }
                else if (c == DvdVideoCompression.Mpeg1)
                {
                    s = "MPEG1";
                }
                else if (c == DvdVideoCompression.Mpeg2)
                {
                    s = "MPEG2";
                }

                DVD_Title_Menu_Attributes_VideoAttributes_Compression = s;
                DVD_Title_Menu_Attributes_VideoAttributes_Line21Field1InGOP =
                    FDVDInfo.Titles[titleIndex].MenuAttributes.VideoAttributes.line21Field1InGOP;
                DVD_Title_Menu_Attributes_VideoAttributes_Line21Field2InGOP =
                    FDVDInfo.Titles[titleIndex].MenuAttributes.VideoAttributes.line21Field2InGOP;
                DVD_Title_Menu_Attributes_VideoAttributes_SourceResolutionX =
                    FDVDInfo.Titles[titleIndex].MenuAttributes.VideoAttributes.sourceResolutionX;
                DVD_Title_Menu_Attributes_VideoAttributes_SourceResolutionY =
                    FDVDInfo.Titles[titleIndex].MenuAttributes.VideoAttributes.sourceResolutionY;
                DVD_Title_Menu_Attributes_VideoAttributes_IsSourceLetterboxed =
                    FDVDInfo.Titles[titleIndex].MenuAttributes.VideoAttributes.isSourceLetterboxed;
                DVD_Title_Menu_Attributes_VideoAttributes_IsFilmMode =
                    FDVDInfo.Titles[titleIndex].MenuAttributes.VideoAttributes.isFilmMode;

                // s is reset before each switch, so an enum value with no case gives empty text
                // rather than the previous label.
                s = string.Empty;
                switch (FDVDInfo.Titles[titleIndex].MenuAttributes.AudioAttributes.AppMode)
                {
                    case DvdAudioAppMode.None:
                        s = "None";
                        break;
                    case DvdAudioAppMode.Karaoke:
                        s = "Karaoke";
                        break;
                    case DvdAudioAppMode.Surround:
                        s = "Surround";
                        break;
                    case DvdAudioAppMode.Other:
                        s = "Other";
                        break;
                }

                DVD_Title_Menu_Attributes_AudioAttributes_AppMode = s;
                // The raw AppModeData byte is kept next to the text label.
                DVD_Title_Menu_Attributes_AudioAttributes_AppModeData =
                    FDVDInfo.Titles[titleIndex].MenuAttributes.AudioAttributes.AppModeData;

                s = string.Empty;
                switch (FDVDInfo.Titles[titleIndex].MenuAttributes.AudioAttributes.AudioFormat)
                {
                    case DvdAudioFormat.AC3:
                        s = "AC3";
                        break;
                    case DvdAudioFormat.MPEG1:
                        s = "MPEG1";
                        break;
                    case DvdAudioFormat.MPEG1_DRC:
                        s = "MPEG1 DRC";
                        break;
                    case DvdAudioFormat.MPEG2:
                        s = "MPEG2";
                        break;
                    case DvdAudioFormat.MPEG2_DRC:
                        s = "MPEG2 DRC";
                        break;
                    case DvdAudioFormat.LPCM:
                        s = "LPCM";
                        break;
                    case DvdAudioFormat.DTS:
                        s = "DTS";
                        break;
                    case DvdAudioFormat.SDDS:
                        s = "SDDS";
                        break;
                    case DvdAudioFormat.Other:
                        s = "Other";
                        break;
                }

                DVD_Title_Menu_Attributes_AudioAttributes_AudioFormat = s;
                // The raw code plus its name from LanguageFromIndex, as for the main audio
                // streams.
                DVD_Title_Menu_Attributes_AudioAttributes_Language =
                    FDVDInfo.Titles[titleIndex].MenuAttributes.AudioAttributes.Language;
                DVD_Title_Menu_Attributes_AudioAttributes_LanguageS =
                    LanguageFromIndex(FDVDInfo.Titles[titleIndex].MenuAttributes.AudioAttributes.Language);

                s = string.Empty;
                switch (FDVDInfo.Titles[titleIndex].MenuAttributes.AudioAttributes.LanguageExtension)
                {
                    case DvdAudioLangExt.NotSpecified:
                        s = "Not specified";
                        break;
                    case DvdAudioLangExt.Captions:
                        s = "Captions";
                        break;
                    case DvdAudioLangExt.VisuallyImpaired:
                        s = "Visually impaired";
                        break;
                    case DvdAudioLangExt.DirectorComments1:
                        s = "Director comments 1";
                        break;
                    case DvdAudioLangExt.DirectorComments2:
                        s = "Director comments 2";
                        break;
                }

                DVD_Title_Menu_Attributes_AudioAttributes_LanguageExtension = s;

                // The remaining menu audio members are copied unchanged.
                DVD_Title_Menu_Attributes_AudioAttributes_HasMultichannelInfo =
                    FDVDInfo.Titles[titleIndex].MenuAttributes.AudioAttributes.fHasMultichannelInfo;
                DVD_Title_Menu_Attributes_AudioAttributes_Frequency =
                    FDVDInfo.Titles[titleIndex].MenuAttributes.AudioAttributes.dwFrequency;
                DVD_Title_Menu_Attributes_AudioAttributes_Quantization =
                    FDVDInfo.Titles[titleIndex].MenuAttributes.AudioAttributes.bQuantization;
                DVD_Title_Menu_Attributes_AudioAttributes_NumberOfChannels =
                    FDVDInfo.Titles[titleIndex].MenuAttributes.AudioAttributes.bNumberOfChannels;

                // From here the same video fields are read from MainAttributes, which describe the
                // title's content rather than its menus.
                DVD_Title_MainAttributes_VideoAttributes_PanscanPermitted =
                    FDVDInfo.Titles[titleIndex].MainAttributes.VideoAttributes.panscanPermitted;
                DVD_Title_MainAttributes_VideoAttributes_LetterboxPermitted =
                    FDVDInfo.Titles[titleIndex].MainAttributes.VideoAttributes.letterboxPermitted;
                DVD_Title_MainAttributes_VideoAttributes_AspectX =
                    FDVDInfo.Titles[titleIndex].MainAttributes.VideoAttributes.aspectX;
                DVD_Title_MainAttributes_VideoAttributes_AspectY =
                    FDVDInfo.Titles[titleIndex].MainAttributes.VideoAttributes.aspectY;
                DVD_Title_MainAttributes_VideoAttributes_FrameRate =
                    FDVDInfo.Titles[titleIndex].MainAttributes.VideoAttributes.frameRate;
                DVD_Title_MainAttributes_VideoAttributes_FrameHeight =
                    FDVDInfo.Titles[titleIndex].MainAttributes.VideoAttributes.frameHeight;

                s = string.Empty;
                c = FDVDInfo.Titles[titleIndex].MainAttributes.VideoAttributes.compression;
                if (c == DvdVideoCompression.Other)
                {
                    s = "Other";
                }
                else if (c == DvdVideoCompression.Mpeg1)
                {
                    s = "MPEG1";
                }
                else if (c == DvdVideoCompression.Mpeg2)
                {
                    s = "MPEG2";
                }

                DVD_Title_MainAttributes_VideoAttributes_Compression = s;
                DVD_Title_MainAttributes_VideoAttributes_Line21Field1InGOP =
                    FDVDInfo.Titles[titleIndex].MainAttributes.VideoAttributes.line21Field1InGOP;
                DVD_Title_MainAttributes_VideoAttributes_Line21Field2InGOP =
                    FDVDInfo.Titles[titleIndex].MainAttributes.VideoAttributes.line21Field2InGOP;
                DVD_Title_MainAttributes_VideoAttributes_SourceResolutionX =
                    FDVDInfo.Titles[titleIndex].MainAttributes.VideoAttributes.sourceResolutionX;
                DVD_Title_MainAttributes_VideoAttributes_SourceResolutionY =
                    FDVDInfo.Titles[titleIndex].MainAttributes.VideoAttributes.sourceResolutionY;
                DVD_Title_MainAttributes_VideoAttributes_IsSourceLetterboxed =
                    FDVDInfo.Titles[titleIndex].MainAttributes.VideoAttributes.isSourceLetterboxed;
                DVD_Title_MainAttributes_VideoAttributes_IsFilmMode =
                    FDVDInfo.Titles[titleIndex].MainAttributes.VideoAttributes.isFilmMode;

                // These counts come from the title's main attributes and decide below whether
                // stream 0 details are filled.
                DVD_Title_MainAttributes_NumberOfAudioStreams =
                    FDVDInfo.Titles[titleIndex].MainAttributes.ulNumberOfAudioStreams;
                DVD_Title_MainAttributes_NumberOfSubpictureStreams =
                    FDVDInfo.Titles[titleIndex].MainAttributes.ulNumberOfSubpictureStreams;

                DVD_Title_MainAttributes_NumberOfAudioStreams =
                    FDVDInfo.Titles[titleIndex].MainAttributes.ulNumberOfAudioStreams;
                // Time code flags and parental levels come from the title info object, not from
                // its attribute sets.
                DVD_Title_TimeCodeFlags = FDVDInfo.Titles[titleIndex].TimeCodeFlags;
                DVD_Title_ParentalLevel = FDVDInfo.Titles[titleIndex].ParentalLevel;

                // Only stream 0 is filled automatically; other streams need a direct call to
                // DVD_Fill_Title_Audio_Info or DVD_Fill_Title_Subpicture_Info. When a count is 0,
                // the matching per-stream properties keep the values from whichever title filled
                // them last.
                if (DVD_Title_MainAttributes_NumberOfAudioStreams > 0)
                {
                    DVD_Fill_Title_Audio_Info(titleIndex, 0);
                }

                if (DVD_Title_MainAttributes_NumberOfSubpictureStreams > 0)
                {
                    DVD_Fill_Title_Subpicture_Info(titleIndex, 0);
                }
            }
            catch
            {
                //empty
            }
        }

        /// <summary>
        /// Copies one subpicture stream of one title into the
        /// DVD_Title_MainAttributes_SubpictureAttributes_* properties. Type, coding mode and
        /// language extension become text, and the language is stored as both code and name. s is
        /// cleared before each switch, so an unlisted enum value gives empty text. A bad index
        /// throws at the first access, is swallowed, and leaves the properties as they were.
        /// </summary>
        public void DVD_Fill_Title_Subpicture_Info(int titleIndex, int streamIndex)
        {
            try
            {
                string s = string.Empty;
                switch (FDVDInfo.Titles[titleIndex].MainAttributes.SubpictureAttributes[streamIndex].Type)
                {
                    case DvdSubPictureType.NotSpecified:
                        s = "Not_specified";
                        break;
                    case DvdSubPictureType.Language:
                        s = "Language";
                        break;
                    case DvdSubPictureType.Other:
                        s = "Other";
                        break;
                }

                DVD_Title_MainAttributes_SubpictureAttributes_Type = s;

                s = string.Empty;
                switch (FDVDInfo.Titles[titleIndex].MainAttributes.SubpictureAttributes[streamIndex].CodingMode)
                {
                    case DvdSubPictureCoding.RunLength:
                        s = "Run length";
                        break;
                    case DvdSubPictureCoding.Extended:
                        s = "Extended";
                        break;
                    case DvdSubPictureCoding.Other:
                        s = "Other";
                        break;
                }

                DVD_Title_MainAttributes_SubpictureAttributes_CodingMode = s;

                s = string.Empty;
                switch (FDVDInfo.Titles[titleIndex].MainAttributes.SubpictureAttributes[streamIndex].LanguageExtension)
                {
                    case DvdSubPictureLangExt.NotSpecified:
                        s = "Not specified";
                        break;
                    case DvdSubPictureLangExt.CaptionNormal:
                        s = "Caption normal";
                        break;
                    case DvdSubPictureLangExt.CaptionBig:
                        s = "Caption big";
                        break;
                    case DvdSubPictureLangExt.CaptionChildren:
                        s = "Caption children";
                        break;
                    case DvdSubPictureLangExt.CCNormal:
                        s = "CC normal";
                        break;
                    case DvdSubPictureLangExt.CCBig:
                        s = "CC big";
                        break;
                    case DvdSubPictureLangExt.CCChildren:
                        s = "CC children";
                        break;
                    case DvdSubPictureLangExt.Forced:
                        s = "Forced";
                        break;
                    case DvdSubPictureLangExt.DirectorCommentsNormal:
                        s = "Director comments normal";
                        break;
                    case DvdSubPictureLangExt.DirectorCommentsBig:
                        s = "Director comments big";
                        break;
                    case DvdSubPictureLangExt.DirectorCommentsChildren:
                        s = "Director comments children";
                        break;
                }

                // The language extension label is stored before the language, so both reflect the
                // same stream.
                DVD_Title_MainAttributes_SubpictureAttributes_LanguageExtension = s;
                DVD_Title_MainAttributes_SubpictureAttributes_Language =
                    FDVDInfo.Titles[titleIndex].MainAttributes.SubpictureAttributes[streamIndex].Language;

                // LanguageFromIndex turns the raw code into a name; for example, 1031 gives
                // "German".
                DVD_Title_MainAttributes_SubpictureAttributes_LanguageS =
                    LanguageFromIndex(
                        FDVDInfo.Titles[titleIndex].MainAttributes.SubpictureAttributes[streamIndex].Language);
            }
            catch
            {
                //empty
            }
        }

        /// <summary>
        /// Returns the list object held in FDVDInfo itself, not a copy, so a caller's reference
        /// follows later changes to it.
        /// </summary>
        public List<string> DVD_Menu_Languages()
        {
            return FDVDInfo.Menu_Languages;
        }

        /// <summary>
        /// Turns one AMMediaType into a stream entry and appends it to the video, audio or subtitle
        /// list chosen by majorType and formatType. With a mediaDet, it first asks IMediaDet for
        /// the current stream's length and frame rate and stores them as the shared fallback;
        /// entries without a usable length borrow that fallback. The format block is then read with
        /// Marshal.PtrToStructure in the layout that matches formatType. Audio is appended whatever
        /// its format, but only WaveEx fills its fields. Other video format types and other major
        /// types add nothing, and exceptions drop the entry.
        /// </summary>
        protected void FillMediaType(AMMediaType mt, IMediaDet mediaDet)
        {
            // A null media type adds nothing.
            if (mt == null)
            {
                return;
            }

            try
            {
                // streamLength stays 0 when there is no mediaDet or its length query fails. That
                // sends the entry to the fallback durations further down.
                double streamLength = 0;

                if (mt.majorType == MediaType.Video)
                {
                    if (mt.formatType == FormatType.VideoInfo)
                    {
                        var streamInfo = new VFVideoStreamInfo();
                        if (mediaDet != null)
                        {
                            // The length arrives in seconds as a double. For example, 125.4 gives
                            // DurationMSec 125400, and Convert.ToInt32 rounds it to 125 for the
                            // text "00:02:05".
                            if (mediaDet.get_StreamLength(out streamLength) == 0)
                            {
                                streamInfo.Duration = SecondsToString(Convert.ToInt32(streamLength));
                                streamInfo.DurationMSec = (long)(streamLength * 1000f);

                                double frameRate;
                                // The frame rate is taken only when IMediaDet reports it.
                                // Otherwise FrameRate stays 0 and the header's AvgTimePerFrame may
                                // supply it below.
                                if (mediaDet.get_FrameRate(out frameRate) == 0)
                                {
                                    streamInfo.FrameRate = frameRate;
                                }

                                // Storing the measurement here lets later entries without their
                                // own length inherit it, whether in this read or a later one.
                                FDefVideoDuration = streamInfo.Duration;
                                FDefVideoDurationMSec = streamInfo.DurationMSec;
                                FDefVideoDurationDouble = streamLength;
                            }
                        }
                        // Without a format block, the entry is still appended, carrying only what
                        // IMediaDet gave.
                        if (mt.formatSize > 0 && mt.formatPtr != IntPtr.Zero)
                        {
                            // The VideoInfoHeader supplies the frame size, the compression code,
                            // the codec name via EvalFourCC, and the bitrate.
                            var hdr = (VideoInfoHeader)Marshal.PtrToStructure(mt.formatPtr, typeof(VideoInfoHeader));
                            streamInfo.Width = hdr.BmiHeader.Width;
                            streamInfo.Height = hdr.BmiHeader.Height;
                            streamInfo.FourCC = DSHelper.GetFOURCC(hdr.BmiHeader.Compression);
                            streamInfo.Codec = EvalFourCC(DSHelper.GetFOURCC(hdr.BmiHeader.Compression));
                            streamInfo.Bitrate = hdr.BitRate;

                            // The ratio comes from pixel dimensions: 720×576 gives 1.25, and
                            // GetAspectFromResolution names it "5:4".
                            var aspect = hdr.BmiHeader.Width / (double)hdr.BmiHeader.Height;
                            streamInfo.AspectRatioStr = GetAspectFromResolution(hdr.BmiHeader.Width, hdr.BmiHeader.Height,
                                out int aspectW, out int aspectH);
                            streamInfo.AspectW = aspectW;
                            streamInfo.AspectH = aspectH;
                            streamInfo.AspectRatio = aspect;

                            // When the entry has no length of its own, it borrows the fallback,
                            // which is empty text and 0 if no earlier stream was measured.
                            if (streamLength < 0.01)
                            {
                                streamInfo.Duration = FDefVideoDuration;
                                streamInfo.DurationMSec = FDefVideoDurationMSec;
                                streamLength = FDefVideoDurationDouble;
                            }

                            // AvgTimePerFrame is in 100-ns units, so 10,000,000 / 400,000 = 25 fps
                            // and 10,000,000 / 333,667 ≈ 29.97 fps. A value of 0 leaves FrameRate
                            // at 0.
                            if (streamInfo.FrameRate < 0.01)
                            {
                                if (hdr.AvgTimePerFrame > 0)
                                {
                                    streamInfo.FrameRate = 10000000.0d / hdr.AvgTimePerFrame;
                                }
                            }

                            // The product is truncated: 120.5 s × 25 fps = 3012.5 gives 3012
                            // frames, and a zero rate or length gives 0.
                            streamInfo.FramesCount = (int)(streamLength * streamInfo.FrameRate);
                        }
                        FVideoStreams.Add(streamInfo);
                    }
                    else if (mt.formatType == FormatType.VideoInfo2)
                    {
                        // VideoInfoHeader2 carries picture aspect fields, so unlike the VideoInfo
                        // case the aspect is read from the header instead of being derived from
                        // the pixel size alone.
                        var streamInfo = new VFVideoStreamInfo();
                        if (mediaDet != null)
                        {
                            if (mediaDet.get_StreamLength(out streamLength) == 0)
                            {
                                streamInfo.Duration = SecondsToString(Convert.ToInt32(streamLength));
                                streamInfo.DurationMSec = (long)(streamLength * 1000f);

                                double frameRate;
                                if (mediaDet.get_FrameRate(out frameRate) == 0)
                                {
                                    streamInfo.FrameRate = frameRate;
                                }

                                FDefVideoDuration = streamInfo.Duration;
                                FDefVideoDurationMSec = streamInfo.DurationMSec;
                                FDefVideoDurationDouble = streamLength;
                            }
                        }
                        if (mt.formatSize > 0 && mt.formatPtr != IntPtr.Zero)
                        {
                            var hdr = (VideoInfoHeader2)Marshal.PtrToStructure(mt.formatPtr, typeof(VideoInfoHeader2));
                            streamInfo.Width = hdr.BmiHeader.Width;
                            streamInfo.Height = hdr.BmiHeader.Height;
                            streamInfo.FourCC = DSHelper.GetFOURCC(hdr.BmiHeader.Compression);
                            streamInfo.Codec = EvalFourCC(DSHelper.GetFOURCC(hdr.BmiHeader.Compression));
                            streamInfo.Bitrate = hdr.BitRate;
                            streamInfo.AspectW = hdr.PictAspectRatioX;
                            streamInfo.AspectH = hdr.PictAspectRatioY;

                            // When the aspect fields just repeat the pixel size, such as 1920 and
                            // 1080, GetAspectFromResolution reduces them to "16:9". Otherwise they
                            // are used as given, so 4 and 3 become "4:3".
                            if (streamInfo.AspectW == streamInfo.Width && streamInfo.AspectH == streamInfo.Height)
                            {
                                streamInfo.AspectRatioStr = GetAspectFromResolution(hdr.BmiHeader.Width,
                                    hdr.BmiHeader.Height, out int aspectW, out int aspectH);
                                streamInfo.AspectW = aspectW;
                                streamInfo.AspectH = aspectH;
                            }
                            else
                            {
                                streamInfo.AspectRatioStr = hdr.PictAspectRatioX + ":" + hdr.PictAspectRatioY;
                            }

                            try
                            {
                                // The ratio uses the final AspectW and AspectH, so 16 and 9 give
                                // about 1.778.
                                streamInfo.AspectRatio = (double)streamInfo.AspectW / (double)streamInfo.AspectH;
                            }
                            catch
                            {
                                streamInfo.AspectRatio = 0;
                            }

                            // The same fallback to the shared video duration as in the VideoInfo
                            // case.
                            if (streamLength < 0.01)
                            {
                                streamInfo.Duration = FDefVideoDuration;
                                streamInfo.DurationMSec = FDefVideoDurationMSec;
                                streamLength = FDefVideoDurationDouble;
                            }

                            if (streamInfo.FrameRate < 0.01)
                            {
                                if (hdr.AvgTimePerFrame > 0)
                                {
                                    streamInfo.FrameRate = 10000000.0d / hdr.AvgTimePerFrame;
                                }
                            }

                            streamInfo.FramesCount = (int)(streamLength * streamInfo.FrameRate);
                        }
                        FVideoStreams.Add(streamInfo);
                    }
                    else if (mt.formatType == FormatType.MpegVideo)
                    {
                        // MPEG1VideoInfo wraps a VideoInfoHeader in its hdr member; everything
                        // else follows the VideoInfo case.
                        var streamInfo = new VFVideoStreamInfo();
                        if (mediaDet != null)
                        {
                            if (mediaDet.get_StreamLength(out streamLength) == 0)
                            {
                                streamInfo.Duration = SecondsToString(Convert.ToInt32(streamLength));
                                streamInfo.DurationMSec = (long)(streamLength * 1000f);
                                double frameRate;
                                if (mediaDet.get_FrameRate(out frameRate) == 0)
                                {
                                    streamInfo.FrameRate = frameRate;
                                }

                                FDefVideoDuration = streamInfo.Duration;
                                FDefVideoDurationMSec = streamInfo.DurationMSec;
                                FDefVideoDurationDouble = streamLength;
                            }
                        }
                        if (mt.formatSize > 0 && mt.formatPtr != IntPtr.Zero)
                        {
                            var hdr = (MPEG1VideoInfo)Marshal.PtrToStructure(mt.formatPtr, typeof(MPEG1VideoInfo));
                            streamInfo.Width = hdr.hdr.BmiHeader.Width;
                            streamInfo.Height = hdr.hdr.BmiHeader.Height;
                            streamInfo.FourCC = DSHelper.GetFOURCC(hdr.hdr.BmiHeader.Compression);
                            streamInfo.Codec = EvalFourCC(DSHelper.GetFOURCC(hdr.hdr.BmiHeader.Compression));
                            streamInfo.Bitrate = hdr.hdr.BitRate;

                            var aspect = hdr.hdr.BmiHeader.Width / (double)hdr.hdr.BmiHeader.Height;
                            streamInfo.AspectRatioStr = GetAspectFromResolution(hdr.hdr.BmiHeader.Width, hdr.hdr.BmiHeader.Height,
                                out int aspectW, out int aspectH);
                            streamInfo.AspectW = aspectW;
                            streamInfo.AspectH = aspectH;
                            streamInfo.AspectRatio = aspect;

                            if (streamLength < 0.01)
                            {
                                streamInfo.Duration = FDefVideoDuration;
                                streamInfo.DurationMSec = FDefVideoDurationMSec;
                                streamLength = FDefVideoDurationDouble;
                            }

                            if (streamInfo.FrameRate < 0.01)
                            {
                                if (hdr.hdr.AvgTimePerFrame > 0)
                                {
                                    streamInfo.FrameRate = 10000000.0d / hdr.hdr.AvgTimePerFrame;
                                }
                            }

                            streamInfo.FramesCount = (int)(streamLength * streamInfo.FrameRate);
                        }
                        FVideoStreams.Add(streamInfo);
                    }
                    else if (mt.formatType == FormatType.Mpeg2Video)
                    {
                        // MPEG2VideoInfo wraps a VideoInfoHeader2 in its HDR member; everything
                        // else follows the VideoInfo2 case.
                        var streamInfo = new VFVideoStreamInfo();
                        if (mediaDet != null)
                        {
                            if (mediaDet.get_StreamLength(out streamLength) == 0)
                            {
                                streamInfo.Duration = SecondsToString(Convert.ToInt32(streamLength));
                                streamInfo.DurationMSec = (long)(streamLength * 1000f);

                                double frameRate;
                                if (mediaDet.get_FrameRate(out frameRate) == 0)
                                {
                                    streamInfo.FrameRate = frameRate;
                                }

                                FDefVideoDuration = streamInfo.Duration;
                                FDefVideoDurationMSec = streamInfo.DurationMSec;
                                FDefVideoDurationDouble = streamLength;
                            }
                        }
                        if (mt.formatSize > 0 && mt.formatPtr != IntPtr.Zero)
                        {
                            var hdr = (MPEG2VideoInfo)Marshal.PtrToStructure(mt.formatPtr, typeof(MPEG2VideoInfo));
                            streamInfo.Width = hdr.HDR.BmiHeader.Width;
                            streamInfo.Height = hdr.HDR.BmiHeader.Height;
                            streamInfo.FourCC = DSHelper.GetFOURCC(hdr.HDR.BmiHeader.Compression);
                            streamInfo.Codec = EvalFourCC(DSHelper.GetFOURCC(hdr.HDR.BmiHeader.Compression));
                            streamInfo.Bitrate = hdr.HDR.BitRate;
                            streamInfo.AspectW = hdr.HDR.PictAspectRatioX;
                            streamInfo.AspectH = hdr.HDR.PictAspectRatioY;

                            if (streamInfo.AspectW == streamInfo.Width && streamInfo.AspectH == streamInfo.Height)
                            {
                                streamInfo.AspectRatioStr = GetAspectFromResolution(hdr.HDR.BmiHeader.Width,
                                    hdr.HDR.BmiHeader.Height, out int aspectW, out int aspectH);
                                streamInfo.AspectW = aspectW;
                                streamInfo.AspectH = aspectH;
                            }
                            else
                            {
                                streamInfo.AspectRatioStr = hdr.HDR.PictAspectRatioX + ":" + hdr.HDR.PictAspectRatioY;
                            }

                            try
                            {
                                streamInfo.AspectRatio = (double)streamInfo.AspectW / (double)streamInfo.AspectH;
                            }
                            catch
                            {
                                streamInfo.AspectRatio = 0;
                            }

                            if (streamLength < 0.01)
                            {
                                streamInfo.Duration = FDefVideoDuration;
                                streamInfo.DurationMSec = FDefVideoDurationMSec;
                                streamLength = FDefVideoDurationDouble;
                            }

                            if (streamInfo.FrameRate < 0.01)
                            {
                                if (hdr.HDR.AvgTimePerFrame > 0)
                                {
                                    streamInfo.FrameRate = 10000000.0d / hdr.HDR.AvgTimePerFrame;
                                }
                            }

                            streamInfo.FramesCount = (int)(streamLength * streamInfo.FrameRate);
                        }
                        FVideoStreams.Add(streamInfo);
                    }
                }
                else
                {
                    if (mt.majorType == MediaType.Audio)
                    {
                        // The entry is created before the format check, so audio in a format other
                        // than WaveEx still counts as a stream, with default values.
                        var streamInfo = new VFAudioStreamInfo();
                        if (mt.formatType == FormatType.WaveEx)
                        {
                            if (mt.formatSize > 0 && mt.formatPtr != IntPtr.Zero)
                            {
                                if (mediaDet != null)
                                {
                                    // Audio length goes through the same seconds-to-text
                                    // conversion and also becomes the audio fallback.
                                    if (mediaDet.get_StreamLength(out streamLength) == 0)
                                    {
                                        streamInfo.Duration = SecondsToString(Convert.ToInt32(streamLength));
                                        streamInfo.DurationMSec = (long)(streamLength * 1000f);

                                        FDefAudioDuration = streamInfo.Duration;
                                        FDefAudioDurationMSec = streamInfo.DurationMSec;
                                    }
                                }
                                var hdr = (WaveFormatEx)Marshal.PtrToStructure(mt.formatPtr, typeof(WaveFormatEx));

                                // The format tag names the codec; for example, 0x0055 gives
                                // "MPEG-1 Layer 3 (MP3)".
                                streamInfo.Codec = EvalAudioCodec((ushort)hdr.wFormatTag);

                                // Without its own length, the entry borrows the audio fallback
                                // text and milliseconds.
                                if (streamLength < 0.01)
                                {
                                    streamInfo.Duration = FDefAudioDuration;
                                    streamInfo.DurationMSec = FDefAudioDurationMSec;
                                }

                                streamInfo.SampleRate = hdr.nSamplesPerSec;
                                // nAvgBytesPerSec is in bytes per second, so 44.1 kHz 16-bit
                                // stereo PCM at 176,400 gives 1,411,200.
                                streamInfo.Bitrate = hdr.nAvgBytesPerSec * 8;
                                // Bits per sample and channel count are narrowed to byte.
                                streamInfo.BPS = (byte)hdr.wBitsPerSample;
                                streamInfo.Channels = (byte)hdr.nChannels;
                            }
                        }
                        FAudioStreams.Add(streamInfo);
                    }
                    else if (mt.majorType == MEDIATYPE_Subtitle)
                    {
                        // Codec is set from the subtype. Language and name are added only when the
                        // format block has the subtitle-info layout.
                        var streamInfo = new VFTextStreamInfo();

                        if (mt.subType == MEDIASUBTYPE_UTF8)
                        {
                            streamInfo.Codec = "UTF8";
                        }
                        else if (mt.subType == MEDIASUBTYPE_SSA)
                        {
                            streamInfo.Codec = "SSA";
                        }
                        else if (mt.subType == MEDIASUBTYPE_ASS)
                        {
                            streamInfo.Codec = "ASS";
                        }
                        else if (mt.subType == MEDIASUBTYPE_ASS2)
                        {
                            streamInfo.Codec = "ASS2";
                        }
                        else if (mt.subType == MEDIASUBTYPE_USF)
                        {
                            streamInfo.Codec = "USF";
                        }
                        else if (mt.subType == MEDIASUBTYPE_VOBSUB)
                        {
                            streamInfo.Codec = "VOBSUB";
                        }

                        if (mt.formatType == FORMAT_SubtitleInfo)
                        {
                            if (mt.formatSize > 0 && mt.formatPtr != IntPtr.Zero)
                            {
                                // The block is read as VFSubtitleInfo: IsoLang becomes Language
                                // through ToString, and TrackName becomes Name.
                                var info = (VFSubtitleInfo)Marshal.PtrToStructure(mt.formatPtr, typeof(VFSubtitleInfo));
                                streamInfo.Language = info.IsoLang.ToString();
                                streamInfo.Name = info.TrackName;
                            }
                        }

                        FSubtitles.Add(streamInfo);
                    }
                }
            }
            catch
            {
                //empty
            }
        }

        /// <summary>
        /// Estimates a bitrate for the first video stream when it has none, dividing the file size
        /// in bytes by the duration in seconds. Other streams are left untouched. ReadInfoMain
        /// calls it after durations have been repaired, so a borrowed audio duration can feed the
        /// estimate.
        /// </summary>
        protected void FixBitrates()
        {
            // Only the first video entry is considered. With no video, or a bitrate already above
            // 0, nothing changes.
            if (FVideoStreams.Count == 0)
            {
                return;
            }

            if (FVideoStreams[0].Bitrate > 0)
            {
                return;
            }

            // FileInfo.Length throws when Filename is not an existing file. In ReadInfoMain, that
            // exception skips the placeholder step that follows.
            var info = new FileInfo(Filename);
            long fileSize = info.Length;
            // File bytes divided by seconds: 50,000,000 bytes with DurationMSec 100,000 gives
            // 500,000. A DurationMSec of 0 makes the double division yield infinity rather than
            // throw.
            FVideoStreams[0].Bitrate = fileSize / ((double)FVideoStreams[0].DurationMSec / 1000);
        }

        /// <summary>
        /// Finds the first ratio w:h with both terms in 1..100 that lies within ±0.02% of
        /// width/height, trying each w from 1 upward and each h within it. 1920×1080 gives "16:9"
        /// and 640×480 gives "4:3". When nothing matches, for instance because a zero height makes
        /// the ratio infinite, w and h stay 0 and the result is empty.
        /// </summary>
        protected static string GetAspectFromResolution(int width, int height, out int w, out int h)
        {
            w = 0;
            h = 0;

            try
            {
                var aspect = width / (double)height;

                for (int iw = 1; iw <= 100; iw++)
                {
                    for (int ih = 1; ih <= 100; ih++)
                    {
                        double coef = iw / (double)ih;
                        // coefRel compares the candidate with the real ratio, and the check
                        // accepts 0.9998 to 1.0002. For example, 16/9 against 1920/1080 gives
                        // exactly 1.
                        double coefRel = coef / aspect;
                        if (coefRel * 100.0d >= 99.98 && coefRel * 100.0d <= 100.02)
                        {
                            w = iw;
                            h = ih;
                            return iw + ":" + ih;
                        }
                    }
                }
            }
            catch
            {
                //empty
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds a DVD playback graph for the volume at Filename, gets IDvdInfo2 and IDvdControl2
        /// from it, and copies disc, menu, audio, subpicture, parental and per-title data into
        /// FDVDInfo. It returns true once the graph is built and released, even when the interfaces
        /// were missing and nothing was read; only an exception gives false.
        /// </summary>
        protected bool ReadDVDInfoMain()
        {
            try
            {
                // Titles is cleared first so that repeated reads do not append a second set of
                // titles.
                FDVDInfo.Titles.Clear();

                var graph = new DvdGraphBuilder() as IDvdGraphBuilder;
                AMDvdRenderStatus status;
                // VMR9Only is requested only when Filter_Supported_VMR9 could create that
                // renderer. HWDecPrefer and DoNotClear apply in both cases.
                if (Filter_Supported_VMR9())
                {
                    graph.RenderDvdVideoVolume(Filename,
                        AMDvdGraphFlags.HWDecPrefer | AMDvdGraphFlags.DoNotClear |
                        AMDvdGraphFlags.VMR9Only, out status);
                }
                else
                {
                    graph.RenderDvdVideoVolume(Filename, AMDvdGraphFlags.HWDecPrefer | AMDvdGraphFlags.DoNotClear,
                        out status);
                }

                // GetDvdInterface is asked for the interfaces whose IDs these two variables hold.
                // A result that does not cast to the expected type becomes null.
                var iidDvdControl = new Guid(0x33BC7430, 0xEEC0, 0x11D2, 0x82, 0x01, 0x00, 0xA0, 0xC9, 0xD7, 0x48, 0x42);
                var iidDvdInfo = new Guid(0x34151510, 0xEEC0, 0x11D2, 0x82, 0x01, 0x00, 0xA0, 0xC9, 0xD7, 0x48, 0x42);


                object obj;
                graph.GetDvdInterface(iidDvdInfo, out obj);
                var InfoDVD = obj as IDvdInfo2;

                graph.GetDvdInterface(iidDvdControl, out obj);
                var ControlDVD = obj as IDvdControl2;


                // Both interfaces must be present. Otherwise all queries are skipped and FDVDInfo
                // keeps its earlier values, apart from the cleared Titles.
                if (InfoDVD != null && ControlDVD != null)
                {
                    // general
                    InfoDVD.GetDVDVolumeInfo(out FDVDInfo.Disc_NumOfVolumes, out FDVDInfo.Disc_Volume,
                        out FDVDInfo.Disc_DVD_Side, out FDVDInfo.Disc_NumOfTitles);
                    // Each query writes straight into an FDVDInfo member through out. An exception
                    // from any of them jumps to the outer catch, returns false, and skips the
                    // title loop.
                    InfoDVD.GetDefaultMenuLanguage(out FDVDInfo.Menu_DefaultLanguage);
                    InfoDVD.GetVMGAttributes(out FDVDInfo.Menu_VMG_Attributes);
                    InfoDVD.GetAllSPRMs(out FDVDInfo.Disc_SPRMs);
                    InfoDVD.GetAllGPRMs(out FDVDInfo.Disc_GPRMs);
                    InfoDVD.GetCurrentUOPS(out FDVDInfo.Disc_CurrentUOPS);
                    InfoDVD.GetDiscID(Filename, out FDVDInfo.Disc_ID);
                    // FDVDInfo.DecoderCaps starts out null, so the caps object GetDecoderCaps
                    // hands back through the ref is stored back into FDVDInfo.DecoderCaps.
                    DvdDecoderCaps decoderCaps = FDVDInfo.DecoderCaps;
                    InfoDVD.GetDecoderCaps(ref decoderCaps);
                    FDVDInfo.DecoderCaps = decoderCaps;

                    // audio
                    InfoDVD.GetCurrentAudio(out FDVDInfo.Audio_StreamsCount, out FDVDInfo.Audio_CurrentStream);
                    InfoDVD.GetDefaultAudioLanguage(out FDVDInfo.Audio_DefaultAudioLanguage,
                        out FDVDInfo.Audio_DefaultAudioLanguageExt);

                    // subpicture
                    InfoDVD.GetCurrentSubpicture(out FDVDInfo.Subpicture_StreamsCount, out FDVDInfo.Subpicture_CurrentStream, out bool isDisabled);
                    // GetCurrentSubpicture reports a disabled flag, so it is inverted to store an
                    // enabled flag.
                    FDVDInfo.Subpicture_Enabled = !isDisabled;

                    InfoDVD.GetDefaultSubpictureLanguage(out FDVDInfo.Subpicture_DefaultLanguage,
                        out FDVDInfo.Subpicture_DefaultLanguageExt);

                    // GetPlayerParentalLevel writes the country code into the
                    // FDVDInfo.Disc_CountryCode array passed in, which ReadDVDInfo later reads as
                    // two bytes.
                    InfoDVD.GetPlayerParentalLevel(out FDVDInfo.ParentalLevel, FDVDInfo.Disc_CountryCode);

                    // Titles are numbered from 1 on the disc, so title i lands at list position
                    // i-1 unless an earlier title failed and was skipped.
                    for (int i = 1; i <= FDVDInfo.Disc_NumOfTitles; i++)
                    {
                        try
                        {
                            // MainAttributes is created up front because GetTitleAttributes fills
                            // a caller-supplied object for it, while MenuAttributes comes back
                            // through out.
                            var info = new VFDVDTitleInfo
                            {
                                MainAttributes = new DvdTitleAttributes()
                            };

                            InfoDVD.GetTitleAttributes(i, out info.MenuAttributes, info.MainAttributes);
                            InfoDVD.GetTitleParentalLevels(i, out info.ParentalLevel);
                            InfoDVD.GetNumberOfChapters(i, out info.NumberOfChapters);

                            FDVDInfo.Titles.Add(info);
                        }
                        catch
                        {
                            //empty
                        }
                    }
                }

                Marshal.ReleaseComObject(graph);
                graph = null;

                // Also reached when the interfaces were missing, so true only means the graph was
                // built and released.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The List_* methods hand out the internal lists. ReadFilters clears and refills those
        /// same objects, so a held reference sees the new contents.
        /// </summary>
        public List<string> List_AudioCodecs()
        {
            return FList_AudioCodecs;
        }

        public List<string> List_DirectShowFilters()
        {
            return FList_DirectShowFilters;
        }

        public List<string> List_VideoCodecs()
        {
            return FList_VideoCodecs;
        }

        public List<string> List_TVTuners()
        {
            return FList_TVTuners;
        }

        public List<string> List_VideoCaptureDevices()
        {
            return FList_VideoCaptureDevices;
        }

        public List<string> List_AudioCaptureDevices()
        {
            return FList_AudioCaptureDevices;
        }

        /// <summary>
        /// Returns the names enumerated from AudioRendererCategory.
        /// </summary>
        public List<string> List_AudioOutputDevices()
        {
            return FList_AudioRenderers;
        }

        /// <summary>
        /// Asks a splitter's IAMStreamSelect for its stream table. When the table has more entries
        /// than the three lists hold together, the method replaces the lists with entries built
        /// from the splitter's media types. With a null argument it renders Filename in its own
        /// graph and finds the splitter through DSHelper.FindSplitter; otherwise it casts the given
        /// object. FillMediaType builds these entries without IMediaDet, so their durations come
        /// from the fallbacks set earlier. An exception is swallowed and can leave the lists
        /// cleared but only partly refilled.
        /// </summary>
        protected void ReadAdditionalStreams(IFilterGraph2 filterGraph)
        {
            IFilterGraph2 graph = null;
            ICaptureGraphBuilder2 graphBuilder = null;
            IAMStreamSelect streamSelect = null;
            IBaseFilter splitterBaseFilter = null;

            try
            {
                if (filterGraph == null)
                {
                    graph = new FilterGraph() as IFilterGraph2;
                    graphBuilder = new CaptureGraphBuilder2() as ICaptureGraphBuilder2;

                    graphBuilder.SetFiltergraph((IGraphBuilder)graph);

                    // Only the four RenderFile results that IsFilePlayable treats as playable lead
                    // to the splitter search. Any other result leaves streamSelect null, and the
                    // lists stay as they were.
                    int rtn = graph.RenderFile(Filename, null);
                    unchecked
                    {
                        switch (rtn)
                        {
                            case 0x00000000:
                            case 0x00040258:
                            case 0x00040242:
                            case 0x00040257:

                                string splitterName;

                                // FindSplitter reports the splitter's name, and the graph is
                                // searched for a filter with that name. A non-zero result leaves
                                // streamSelect null.
                                DSHelper.FindSplitter((IGraphBuilder)graph, out splitterName);

                                rtn = graph.FindFilterByName(splitterName, out splitterBaseFilter);

                                if (rtn == 0)
                                {
                                    // A splitter that does not implement IAMStreamSelect gives
                                    // null here, which again leaves the lists as they were.
                                    streamSelect = splitterBaseFilter as IAMStreamSelect;

                                    if (streamSelect != null)
                                    {
                                        rtn = 0;
                                    }
                                    else
                                    {
                                        rtn = unchecked((int)0x80004005);
                                    }
                                }
                                break;
                        }
                    }
                }
                else
                {
                    // With a caller's object, the cast is the only step; nothing is built or
                    // rendered.
                    streamSelect = filterGraph as IAMStreamSelect;
                }

                if (streamSelect != null)
                {
                    // A count of 0 leaves the lists untouched.
                    streamSelect.Count(out int count);
                    if (count > 0)
                    {
                        // Example: IMediaDet found one video and one audio stream, and the
                        // splitter lists four entries (video, two audio, subtitle). Since 4 > 2,
                        // the lists are rebuilt from the splitter. With equal or fewer entries,
                        // the IMediaDet results stay.
                        if (count > (FVideoStreams.Count + FAudioStreams.Count + FSubtitles.Count))
                        {
                            Audio_Streams_AllInOne = true;
                            FAudioStreams.Clear();
                            FVideoStreams.Clear();
                            FSubtitles.Clear();

                            for (int i = 0; i < count; i++)
                            {
                                // Info hands back a media type that the caller owns.
                                // FreeAMMediaType frees it after FillMediaType has copied what it
                                // needs, since the entries keep no pointers into it.
                                streamSelect.Info(i, out AMMediaType mt, out AMStreamSelectInfoFlags flags, out _,
                                    out _, out string szName, out _, out object ppooutput);
                                if (mt != null)
                                {
                                    FillMediaType(mt, null);
                                }
                                DsUtils.FreeAMMediaType(mt);
                                mt = null;
                                ppooutput = null;
                            }
                        }
                    }
                }

                // Only objects this method created are released. A streamSelect cast from the
                // caller's object is not released here.
                if (splitterBaseFilter != null)
                {
                    Marshal.ReleaseComObject(splitterBaseFilter);
                    splitterBaseFilter = null;
                }

                if (graphBuilder != null)
                {
                    Marshal.ReleaseComObject(graphBuilder);
                    graphBuilder = null;
                }

                if (graph != null)
                {
                    Marshal.ReleaseComObject(graph);
                    graph = null;
                }
            }
            catch
            {
                //empty
            }
        }

        /// <summary>
        /// Refreshes FDVDInfo from the disc, then copies the disc-level, VMG menu, audio,
        /// subpicture, decoder and parental values into the public DVD_* properties, turning enums
        /// into text. Title data is not copied here; call DVD_Fill_Title_Info afterwards for a
        /// chosen title. An exception at any point stops the copy, leaving the later properties
        /// with their earlier values.
        /// </summary>
        [Localizable(false)]
        public void ReadDVDInfo()
        {
            try
            {
                // Its bool result is not checked. When the read fails, the copy below works from
                // whatever FDVDInfo already holds.
                ReadDVDInfoMain();

                // Menu language code and text are copied from FDVDInfo as they are.
                DVD_Menu_DefaultLanguage = FDVDInfo.Menu_DefaultLanguage;
                DVD_Menu_DefaultLanguageS = FDVDInfo.Menu_DefaultLanguageS;
                // The VMG members are copied in the same order as in DVD_Fill_Title_Info, with
                // enums mapped to the same labels.
                DVD_Menu_VMG_Attributes_CompatibleRegion = FDVDInfo.Menu_VMG_Attributes.fCompatibleRegion;
                DVD_Menu_VMG_Attributes_AudioPresent = FDVDInfo.Menu_VMG_Attributes.fAudioPresent;
                DVD_Menu_VMG_Attributes_SubpicturePresent = FDVDInfo.Menu_VMG_Attributes.fSubpicturePresent;
                DVD_Menu_VMG_Attributes_VideoAttributes_PanscanPermitted =
                    FDVDInfo.Menu_VMG_Attributes.VideoAttributes.panscanPermitted;
                DVD_Menu_VMG_Attributes_VideoAttributes_LetterboxPermitted =
                    FDVDInfo.Menu_VMG_Attributes.VideoAttributes.letterboxPermitted;
                DVD_Menu_VMG_Attributes_VideoAttributes_AspectX =
                    FDVDInfo.Menu_VMG_Attributes.VideoAttributes.aspectX;
                DVD_Menu_VMG_Attributes_VideoAttributes_AspectY =
                    FDVDInfo.Menu_VMG_Attributes.VideoAttributes.aspectY;
                DVD_Menu_VMG_Attributes_VideoAttributes_FrameRate =
                    FDVDInfo.Menu_VMG_Attributes.VideoAttributes.frameRate;
                DVD_Menu_VMG_Attributes_VideoAttributes_FrameHeight =
                    FDVDInfo.Menu_VMG_Attributes.VideoAttributes.frameHeight;

                string s = string.Empty;


                // Compression becomes "Other", "MPEG1", "MPEG2", or empty for any other value.
                switch (FDVDInfo.Menu_VMG_Attributes.VideoAttributes.compression)
                {
                    case DvdVideoCompression.Other:
                        s = "Other";
                        break;
                    case DvdVideoCompression.Mpeg1:
                        s = "MPEG1";
                        break;
                    case DvdVideoCompression.Mpeg2:
                        s = "MPEG2";
                        break;
                }

                DVD_Menu_VMG_Attributes_VideoAttributes_Compression = s;
                DVD_Menu_VMG_Attributes_VideoAttributes_Line21Field1InGOP =
                    FDVDInfo.Menu_VMG_Attributes.VideoAttributes.line21Field1InGOP;
                DVD_Menu_VMG_Attributes_VideoAttributes_Line21Field2InGOP =
                    FDVDInfo.Menu_VMG_Attributes.VideoAttributes.line21Field2InGOP;
                DVD_Menu_VMG_Attributes_VideoAttributes_SourceResolutionX =
                    FDVDInfo.Menu_VMG_Attributes.VideoAttributes.sourceResolutionX;
                DVD_Menu_VMG_Attributes_VideoAttributes_SourceResolutionY =
                    FDVDInfo.Menu_VMG_Attributes.VideoAttributes.sourceResolutionY;
                DVD_Menu_VMG_Attributes_VideoAttributes_IsSourceLetterboxed =
                    FDVDInfo.Menu_VMG_Attributes.VideoAttributes.isSourceLetterboxed;
                DVD_Menu_VMG_Attributes_VideoAttributes_IsFilmMode =
                    FDVDInfo.Menu_VMG_Attributes.VideoAttributes.isFilmMode;

                // s is reset before each switch, so an unlisted enum value gives empty text.
                s = string.Empty;
                switch (FDVDInfo.Menu_VMG_Attributes.AudioAttributes.AppMode)
                {
                    case DvdAudioAppMode.None:
                        s = "None";
                        break;
                    case DvdAudioAppMode.Karaoke:
                        s = "Karaoke";
                        break;
                    case DvdAudioAppMode.Surround:
                        s = "Surround";
                        break;
                    case DvdAudioAppMode.Other:
                        s = "Other";
                        break;
                }

                DVD_Menu_VMG_Attributes_AudioAttributes_AppMode = s;
                DVD_Menu_VMG_Attributes_AudioAttributes_AppModeData =
                    FDVDInfo.Menu_VMG_Attributes.AudioAttributes.AppModeData;

                s = string.Empty;
                switch (FDVDInfo.Menu_VMG_Attributes.AudioAttributes.AudioFormat)
                {
                    case DvdAudioFormat.AC3:
                        s = "AC3";
                        break;
                    case DvdAudioFormat.MPEG1:
                        s = "MPEG1";
                        break;
                    case DvdAudioFormat.MPEG1_DRC:
                        s = "MPEG1 DRC";
                        break;
                    case DvdAudioFormat.MPEG2:
                        s = "MPEG2";
                        break;
                    case DvdAudioFormat.MPEG2_DRC:
                        s = "MPEG2 DRC";
                        break;
                    case DvdAudioFormat.LPCM:
                        s = "LPCM";
                        break;
                    case DvdAudioFormat.DTS:
                        s = "DTS";
                        break;
                    case DvdAudioFormat.SDDS:
                        s = "SDDS";
                        break;
                    case DvdAudioFormat.Other:
                        s = "Other";
                        break;
                }

                DVD_Menu_VMG_Attributes_AudioAttributes_AudioFormat = s;
                DVD_Menu_VMG_Attributes_AudioAttributes_Language =
                    FDVDInfo.Menu_VMG_Attributes.AudioAttributes.Language;
                // LanguageFromIndex names the VMG audio language code, as it does for title
                // streams.
                DVD_Menu_VMG_Attributes_AudioAttributes_LanguageS =
                    LanguageFromIndex(FDVDInfo.Menu_VMG_Attributes.AudioAttributes.Language);

                s = string.Empty;
                DvdAudioLangExt aExt = FDVDInfo.Menu_VMG_Attributes.AudioAttributes.LanguageExtension;
                switch (aExt)
                {
                    case DvdAudioLangExt.NotSpecified:
                        s = "Not specified";
                        break;
                    case DvdAudioLangExt.Captions:
                        s = "Captions";
                        break;
                    case DvdAudioLangExt.VisuallyImpaired:
                        s = "Visually impaired";
                        break;
                    case DvdAudioLangExt.DirectorComments1:
                        s = "Director comments 1";
                        break;
                    case DvdAudioLangExt.DirectorComments2:
                        s = "Director comments 2";
                        break;
                }

                DVD_Menu_VMG_Attributes_AudioAttributes_LanguageExtension = s;

                DVD_Menu_VMG_Attributes_AudioAttributes_HasMultichannelInfo =
                    FDVDInfo.Menu_VMG_Attributes.AudioAttributes.fHasMultichannelInfo;
                DVD_Menu_VMG_Attributes_AudioAttributes_Frequency =
                    FDVDInfo.Menu_VMG_Attributes.AudioAttributes.dwFrequency;
                DVD_Menu_VMG_Attributes_AudioAttributes_Quantization =
                    FDVDInfo.Menu_VMG_Attributes.AudioAttributes.bQuantization;
                DVD_Menu_VMG_Attributes_AudioAttributes_NumberOfChannels =
                    FDVDInfo.Menu_VMG_Attributes.AudioAttributes.bNumberOfChannels;

                // Disc-level values come next: user operations, disc ID, volume numbering, the
                // side as text, and the title count.
                DVD_Disc_CurrentUOPS = FDVDInfo.Disc_CurrentUOPS;
                DVD_Disc_ID = FDVDInfo.Disc_ID;
                DVD_Disc_NumOfVolumes = FDVDInfo.Disc_NumOfVolumes;
                DVD_Disc_Volume = FDVDInfo.Disc_Volume;
                s = string.Empty;
                switch (FDVDInfo.Disc_DVD_Side)
                {
                    case DvdDiscSide.SideA:
                        s = "DVD Side A";
                        break;
                    case DvdDiscSide.SideB:
                        s = "DVD Side B";
                        break;
                }
                DVD_Disc_DVD_Side = s;
                DVD_Disc_NumOfTitles = FDVDInfo.Disc_NumOfTitles;
                // Only two country-code bytes are exposed; an array shorter than two throws and
                // ends the copy here.
                DVD_Disc_CountryCode_Byte0 = FDVDInfo.Disc_CountryCode[0];
                DVD_Disc_CountryCode_Byte1 = FDVDInfo.Disc_CountryCode[1];
                // The decoder capability values are copied member by member from
                // FDVDInfo.DecoderCaps.
                DVD_DecoderCaps_AudioCaps = FDVDInfo.DecoderCaps.dwAudioCaps;
                DVD_DecoderCaps_FwdMaxRateVideo = FDVDInfo.DecoderCaps.dFwdMaxRateVideo;
                DVD_DecoderCaps_FwdMaxRateAudio = FDVDInfo.DecoderCaps.dFwdMaxRateAudio;
                DVD_DecoderCaps_FwdMaxRateSP = FDVDInfo.DecoderCaps.dFwdMaxRateSP;
                DVD_DecoderCaps_BwdMaxRateVideo = FDVDInfo.DecoderCaps.dBwdMaxRateVideo;
                DVD_DecoderCaps_BwdMaxRateAudio = FDVDInfo.DecoderCaps.dBwdMaxRateAudio;
                DVD_DecoderCaps_BwdMaxRateSP = FDVDInfo.DecoderCaps.dBwdMaxRateSP;

                DVD_Audio_StreamsCount = FDVDInfo.Audio_StreamsCount;
                DVD_Audio_CurrentStream = FDVDInfo.Audio_CurrentStream;
                DVD_Audio_DefaultAudioLanguage = FDVDInfo.Audio_DefaultAudioLanguage;
                // Copied as text from FDVDInfo rather than derived with LanguageFromIndex.
                DVD_Audio_DefaultAudioLanguageS = FDVDInfo.Audio_DefaultAudioLanguageS;

                s = string.Empty;
                switch (FDVDInfo.Audio_DefaultAudioLanguageExt)
                {
                    case DvdAudioLangExt.NotSpecified:
                        s = "Not specified";
                        break;
                    case DvdAudioLangExt.Captions:
                        s = "Captions";
                        break;
                    case DvdAudioLangExt.VisuallyImpaired:
                        s = "Visually impaired";
                        break;
                    case DvdAudioLangExt.DirectorComments1:
                        s = "Director comments 1";
                        break;
                    case DvdAudioLangExt.DirectorComments2:
                        s = "Director comments 2";
                        break;
                }

                DVD_Audio_DefaultAudioLanguageExt = s;

                // Subpicture stream count, current stream, enabled flag and default language are
                // copied before the extension label is built.
                DVD_Subpicture_StreamsCount = FDVDInfo.Subpicture_StreamsCount;
                DVD_Subpicture_CurrentStream = FDVDInfo.Subpicture_CurrentStream;
                DVD_Subpicture_Enabled = FDVDInfo.Subpicture_Enabled;
                DVD_Subpicture_DefaultLanguage = FDVDInfo.Subpicture_DefaultLanguage;
                DVD_Subpicture_DefaultLanguageS = FDVDInfo.Subpicture_DefaultLanguageS;

                s = string.Empty;
                switch (FDVDInfo.Subpicture_DefaultLanguageExt)
                {
                    case DvdSubPictureLangExt.NotSpecified:
                        s = "Not specified";
                        break;
                    case DvdSubPictureLangExt.CaptionNormal:
                        s = "Caption normal";
                        break;
                    case DvdSubPictureLangExt.CaptionBig:
                        s = "Caption big";
                        break;
                    case DvdSubPictureLangExt.CaptionChildren:
                        s = "Caption children";
                        break;
                    case DvdSubPictureLangExt.CCNormal:
                        s = "CC normal";
                        break;
                    case DvdSubPictureLangExt.CCBig:
                        s = "CC big";
                        break;
                    case DvdSubPictureLangExt.CCChildren:
                        s = "CC children";
                        break;
                    case DvdSubPictureLangExt.Forced:
                        s = "Forced";
                        break;
                    case DvdSubPictureLangExt.DirectorCommentsNormal:
                        s = "Director comments normal";
                        break;
                    case DvdSubPictureLangExt.DirectorCommentsBig:
                        s = "Director comments big";
                        break;
                    case DvdSubPictureLangExt.DirectorCommentsChildren:
                        s = "Director comments children";
                        break;
                }

                DVD_Subpicture_DefaultLanguageExt = s;

                // This is the last step, so an exception anywhere above leaves it unassigned.
                DVD_ParentalLevel = FDVDInfo.ParentalLevel;
            }
            catch
            {
                //empty
            }
        }

        /// <summary>
        /// Fills the video and audio lists from the MediaFile wrapper and sets FileFormat from its
        /// general section; subtitles are not read on this path. When the library reports no
        /// information, ReadInfoMain does the work instead. A stream whose values fail to convert
        /// is logged and skipped, while the others are still added.
        /// </summary>
        private void ReadFileInfoUsingMediaLib()
        {
            var mi = new MediaFile(Filename);
            if (mi.InfoAvailable)
            {
                foreach (MediaInfo_Stream_Video streamInfo in mi.Video)
                {
                    try
                    {
                        // FramesCount is derived from duration and rate: 90,000 ms at 23.976 fps
                        // gives 2157. FourCC holds the library's CodecID and Codec holds its
                        // FormatID, and the aspect values are truncated to int.
                        var vStreamInfo = new VFVideoStreamInfo
                        {
                            Bitrate = streamInfo.Bitrate,
                            Codec = streamInfo.FormatID,
                            Duration = streamInfo.DurationString,
                            DurationMSec = streamInfo.DurationMillis,
                            FourCC = streamInfo.CodecID,
                            FrameRate = streamInfo.FrameRate,
                            Width = streamInfo.Width,
                            Height = streamInfo.Height,
                            FramesCount = (int)((streamInfo.DurationMillis / 1000d) * streamInfo.FrameRate),
                            AspectW = (int)streamInfo.AspectW,
                            AspectH = (int)streamInfo.AspectH
                        };
                        FVideoStreams.Add(vStreamInfo);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("MediaInfoNet: Unable to add video stream: " + ex.Message);
                    }
                }
                foreach (MediaInfo_Stream_Audio streamInfo in mi.Audio)
                {
                    try
                    {
                        // BPS is set to 0 because the library value is not read, and the channel
                        // count is narrowed to byte.
                        var aStreamInfo = new VFAudioStreamInfo
                        {
                            Bitrate = streamInfo.Bitrate,
                            Channels = (byte)streamInfo.Channels,
                            BPS = 0,
                            Codec = streamInfo.FormatID,
                            Duration = streamInfo.DurationString,
                            DurationMSec = streamInfo.DurationMillis,
                            SampleRate = streamInfo.SamplingRate
                        };

                        FAudioStreams.Add(aStreamInfo);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("MediaInfoNet: Unable to add audio stream: " + ex.Message);
                    }
                }
                // The container name comes from the library here, instead of from the extension as
                // in ReadInfoMain.
                FileFormat = mi.General.Format;
            }
            else
            {
                // ReadInfoMain then runs with lists that ReadFileInfo has already emptied.
                ReadInfoMain();
            }
            mi = null;
        }

        public void ReadFileInfo(bool encryptedFile, string encryptionPassword, bool allowLibMediaInfoUsage)
        {
            try
            {
                // The lists are emptied here, not inside the readers, so each reader appends to
                // empty lists.
                FAudioStreams.Clear();
                FSubtitles.Clear();
                FVideoStreams.Clear();

                Audio_Streams_AllInOne = false;

                if (encryptedFile)
                {
                    ReadInfoMainEncrypted(encryptionPassword);
                }
                else
                {
                    if (allowLibMediaInfoUsage && Filename.IndexOf("http://", StringComparison.Ordinal) == -1 && Filename.IndexOf("rtsp://", StringComparison.Ordinal) == -1)
                    {
                        ReadFileInfoUsingMediaLib();
                    }
                    else
                    {
                        ReadInfoMain();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Unable to read file info: " + ex.Message);
            }
        }

        #region ReadInfo (Main)

        /// <summary>
        /// Builds a graph with the file's source filter and the VFDecryptor filter, hands the
        /// password to the decryptor, and lets RenderStream connect the source into it. It then
        /// only counts the decryptor's audio and video pins and adds one default-valued entry per
        /// pin, so callers learn stream counts but no codec, size or duration. It returns false
        /// when the decryptor cannot be added or the connection fails. Other exceptions propagate
        /// to ReadFileInfo.
        /// </summary>
        protected bool ReadInfoMainEncrypted(string password)
        {
            // create filter graph
            IFilterGraph2 graph = new FilterGraph() as IFilterGraph2;
            var graphBuilder = new CaptureGraphBuilder2() as ICaptureGraphBuilder2;

            // SetFiltergraph binds the builder to this graph so that RenderStream connects filters
            // inside it.
            graphBuilder.SetFiltergraph((IGraphBuilder)graph);

            // create source filter
            graph.AddSourceFilter(Filename, "SRC", out IBaseFilter sourceFilter);

            // add codec
            IBaseFilter dec = FilterGraphTools.AddFilterFromClsid((IGraphBuilder)graph, DSFilterInitInfoConsts.VFDecryptor);

            // A null decryptor means no such filter could be created, and the method reports
            // failure.
            if (dec == null)
            {
                return false;
            }

            // set password
            if (dec is IVFCryptoConfig cryptoConfig)
            {
                // The password goes over as UTF-16 in COM task memory with its length in bytes, so
                // "secret" (6 characters) is passed as 12 bytes. The buffer is freed right after
                // put_Password, so only its contents during that call matter.
                IntPtr p = Marshal.StringToCoTaskMemUni(password);
                cryptoConfig.put_Password(p, password.Length * 2);
                Marshal.FreeCoTaskMem(p);
            }

            // connect all
            int hr = graphBuilder.RenderStream(null, null, sourceFilter, null, dec);
            // A negative HRESULT means the source could not be connected to the decryptor.
            if (hr < 0)
            {
                return false;
            }

            // analyze codec streams
            var pinList = new VFPinList(dec);
            // Each pin is counted once: a pin that matches audio is not checked for video.
            int audioPinCount = 0;
            int videoPinCount = 0;
            int c = pinList.Count();
            for (int i = 0; i < c; i++)
            {
                if (DSHelper.PinHaveThisType(pinList[i], MediaType.Audio))
                {
                    audioPinCount++;
                }
                else if (DSHelper.PinHaveThisType(pinList[i], MediaType.Video))
                {
                    videoPinCount++;
                }
            }
            // The pin list is emptied once the counts are known.
            pinList.Clear();
            pinList = null;

            // Placeholder entries carry default values only; their number is all this path can
            // report.
            for (int i = 0; i < audioPinCount; i++)
            {
                FAudioStreams.Add(new VFAudioStreamInfo());
            }

            for (int i = 0; i < videoPinCount; i++)
            {
                FVideoStreams.Add(new VFVideoStreamInfo());
            }

            // All four COM objects built here are released before the method reports success.
            Marshal.ReleaseComObject(dec);
            dec = null;
            Marshal.ReleaseComObject(sourceFilter);
            sourceFilter = null;
            Marshal.ReleaseComObject(graph);
            graph = null;
            Marshal.ReleaseComObject(graphBuilder);
            graphBuilder = null;

            return true;
        }

        #region Helpers

        /// <summary>
        /// Last-resort reader, used by ReadInfoMain when no stream was found. It renders Filename
        /// in a full graph and, if the graph reports a video size, records width, height and
        /// duration from IBasicVideo and IMediaSeeking. An audio-only result adds nothing. If a
        /// video entry already exists, only its duration is replaced.
        /// </summary>
        private void ReadInfoDeep()
        {
            IBaseFilter splitterSourceFilter = null;

            try
            {
                var dxgraph = new FilterGraph() as IFilterGraph2;
                var graphBuilder = new CaptureGraphBuilder2() as ICaptureGraphBuilder2;

                graphBuilder.SetFiltergraph((IGraphBuilder)dxgraph);

                // The same four playable codes as in IsFilePlayable count as success.
                int rtn = dxgraph.RenderFile(Filename, null);

                bool isSuccess;

                unchecked
                {
                    switch (rtn)
                    {
                        case 0x00000000:
                        case 0x00040258:
                        case 0x00040242:
                        case 0x00040257:
                            isSuccess = true;
                            break;
                        default:
                            isSuccess = false;
                            break;
                    }
                }

                if (isSuccess)
                {
                    // Both interfaces are requested from the filter graph manager, which serves
                    // them for the rendered graph as a whole.
                    var basicVideo = dxgraph as IBasicVideo;
                    var mediaPos = dxgraph as IMediaSeeking;
                    if (mediaPos != null)
                    {
                        // GetDuration returns 100-ns units: 1,200,000,000 / 10,000 = 120,000 ms,
                        // shown as "00:02:00".
                        mediaPos.GetDuration(out long duration);

                        if (basicVideo != null)
                        {
                            basicVideo.GetVideoSize(out int x, out int y);

                            if (x > 0 && y > 0)
                                // only with video
                            {
                                if (FVideoStreams.Count == 0)
                                {
                                    // A new entry gets only size and duration; codec, rate and
                                    // bitrate stay at their defaults.
                                    var streamInfo = new VFVideoStreamInfo
                                    {
                                        DurationMSec = (long)(duration / 10000.0),
                                        Width = x,
                                        Height = y
                                    };
                                    // The text uses whole seconds, with the fractional part
                                    // truncated.
                                    streamInfo.Duration = SecondsToString((int)(streamInfo.DurationMSec / 1000L));
                                    FVideoStreams.Add(streamInfo);
                                }
                                else
                                {
                                    // For an existing entry, only the duration fields are replaced
                                    // with the rendered graph's value.
                                    FVideoStreams[0].DurationMSec = (long)(duration / 10000.0);
                                    FVideoStreams[0].Duration = SecondsToString((int)((duration / 10000L) / 1000L));
                                }
                            }
                        }
                    }
                }

                if (splitterSourceFilter != null)
                {
                    Marshal.ReleaseComObject(splitterSourceFilter);
                    splitterSourceFilter = null;
                }

                if (graphBuilder != null)
                {
                    Marshal.ReleaseComObject(graphBuilder);
                    graphBuilder = null;
                }

                if (dxgraph != null)
                {
                    Marshal.ReleaseComObject(dxgraph);
                    dxgraph = null;
                }
            }
            catch
            {
                //empty
            }
        }

        #endregion

        /// <summary>
        /// Main DirectShow reader. For an existing file or an http/rtsp address, it sets FileFormat
        /// from the extension and feeds each IMediaDet stream's media type to FillMediaType.
        /// ReadAdditionalStreams may then replace that result, and for local files with nothing
        /// found ReadInfoDeep is tried. Missing video durations are then filled from the longest
        /// audio stream and a missing main-video bitrate is estimated. A local file that still
        /// yields no streams gets one empty audio and one empty video entry. It returns true only
        /// when IMediaDet could report its stream count.
        /// </summary>
        protected bool ReadInfoMain()
        {
            var media = new AMMediaType();
            bool result = false;

            try
            {
                // For a path that is neither an existing file nor an http/rtsp address, nothing is
                // read and false is returned.
                if (File.Exists(Filename) || Filename.IndexOf("http://", StringComparison.Ordinal) != -1 || Filename.IndexOf("rtsp://", StringComparison.Ordinal) != -1)
                {
                    // The extension-based FileFormat is set first, so it is present even when
                    // later steps fail.
                    FillFileFormat();

                    var mediaDet = new MediaDet() as IMediaDet;

                    // A failed put_Filename skips stream enumeration, but the fallbacks below
                    // still run.
                    int hr = mediaDet.put_Filename(Filename);

                    if (hr == 0)
                    {
                        hr = mediaDet.get_OutputStreams(out int streamCount);

                        if (hr == 0)
                        {
                            if (streamCount > 0)
                            {
                                for (int i = 0; i < streamCount; i++)
                                {
                                    hr = mediaDet.put_CurrentStream(i);

                                    if (hr == 0)
                                    {
                                        // The same AMMediaType object is passed for every stream
                                        // and refilled by get_StreamMediaType.
                                        hr = mediaDet.get_StreamMediaType(media);

                                        if (hr == 0)
                                        {
                                            FillMediaType(media, mediaDet);
                                        }
                                    }
                                }
                            }
                            Marshal.ReleaseComObject(mediaDet);
                            mediaDet = null;

                            // result becomes true here even when the stream count was 0.
                            result = true;
                        }
                    }

                    #region Additional streams audio (MKV etc)

                    // This runs for every accepted input, addresses included, after the IMediaDet
                    // pass, so the fallback durations it relies on are already set.
                    ReadAdditionalStreams(null);

                    #endregion

                    // ReadInfoDeep is tried only for local files, and only when both lists are
                    // still empty.
                    if (FAudioStreams.Count == 0 && FVideoStreams.Count == 0 && Filename.IndexOf("http://", StringComparison.Ordinal) == -1 && Filename.IndexOf("rtsp://", StringComparison.Ordinal) == -1)
                    {
                        ReadInfoDeep();
                    }

                    // #### test total file duration
                    bool allValid = true;
                    // A single video entry with DurationMSec 0 is enough to mark the set as
                    // incomplete.
                    for (int i = 0; i < FVideoStreams.Count; i++)
                    {
                        if (FVideoStreams[i].DurationMSec == 0)
                        {
                            allValid = false;
                            break;
                        }
                    }

                    long fileDur = 0;
                    string fileDurS = string.Empty;
                    if (!allValid)
                    {
                        // Picks the longest audio duration: audio entries of 90,000 and 95,000 ms
                        // give 95,000.
                        for (int i = 0; i < FAudioStreams.Count; i++)
                        {
                            if (FAudioStreams[i].DurationMSec > fileDur)
                            {
                                fileDur = FAudioStreams[i].DurationMSec;
                                fileDurS = FAudioStreams[i].Duration;
                            }
                        }
                    }

                    // Only video entries with no duration take the audio value, and video entries
                    // that already had one keep it. At 25 fps, 95,000 ms gives FramesCount 2375.
                    if (!allValid)
                    {
                        for (int i = 0; i < FVideoStreams.Count; i++)
                        {
                            if (FVideoStreams[i].DurationMSec == 0)
                            {
                                FVideoStreams[i].DurationMSec = fileDur;
                                FVideoStreams[i].Duration = fileDurS;
                                FVideoStreams[i].FramesCount =
                                    (int)(((double)fileDur / 1000) * FVideoStreams[i].FrameRate);
                            }
                        }
                    }
                    // ####

                    FixBitrates();

                    // A local file that produced nothing still ends with one default-valued entry
                    // in each list, so the count getters return 1 rather than 0.
                    if ((FAudioStreams.Count == 0) && (FVideoStreams.Count == 0))
                    {
                        if (Filename.IndexOf("http://", StringComparison.Ordinal) == -1 && Filename.IndexOf("rtsp://", StringComparison.Ordinal) == -1)
                        {
                            FAudioStreams.Add(new VFAudioStreamInfo());
                            FVideoStreams.Add(new VFVideoStreamInfo());
                        }
                    }
                }
            }
            catch
            {
                //empty
            }
            return result;
        }

        /// <summary>
        /// Clears and refills the name lists from the system device enumerator, one DirectShow
        /// category per list, using each device's friendly name. An exception in one enumeration
        /// leaves the lists filled so far and the rest empty.
        /// </summary>
        public void ReadFilters()
        {
            try
            {
                FList_AudioCodecs.Clear();
                FList_VideoCodecs.Clear();
                FList_DirectShowFilters.Clear();
                FList_AudioCaptureDevices.Clear();
                FList_AudioRenderers.Clear();
                FList_TVTuners.Clear();
                FList_VideoCaptureDevices.Clear();

                DsDevice[] devices = DsDevice.GetDevicesOfCat(FilterCategory.AudioCompressorCategory, true);
                foreach (DsDevice d in devices)
                {
                    FList_AudioCodecs.Add(d.FriendlyName);
                }

                devices = DsDevice.GetDevicesOfCat(FilterCategory.VideoCompressorCategory, true);
                foreach (DsDevice d in devices)
                {
                    FList_VideoCodecs.Add(d.FriendlyName);
                }

                devices = DsDevice.GetDevicesOfCat(FilterCategory.LegacyAmFilterCategory, true);
                foreach (DsDevice d in devices)
                {
                    FList_DirectShowFilters.Add(d.FriendlyName);
                }

                devices = DsDevice.GetDevicesOfCat(FilterCategory.AudioInputDevice, true);
                foreach (DsDevice d in devices)
                {
                    FList_AudioCaptureDevices.Add(d.FriendlyName);
                }

                devices = DsDevice.GetDevicesOfCat(FilterCategory.AudioRendererCategory, true);
                foreach (DsDevice d in devices)
                {
                    FList_AudioRenderers.Add(d.FriendlyName);
                }

                devices = DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice, true);
                foreach (DsDevice d in devices)
                {
                    FList_VideoCaptureDevices.Add(d.FriendlyName);
                }
            }
            catch
            {
                //empty
            }
        }

        #endregion

        /// <summary>
        /// Formats whole seconds as "hh:mm:ss" once there is at least one minute: 3725 gives
        /// "01:02:05" and 90 gives "00:01:30". Below a minute the text is "00:ss", so 45 gives
        /// "00:45". Hours above 99 get more digits.
        /// </summary>
        [Localizable(false)]
        protected static string SecondsToString(int seconds)
        {
            string s;

            try
            {
                // m is the total number of minutes and r the seconds left over, so 3725 gives m =
                // 62 and r = 5.
                int m = (int) (seconds/60.0);
                int r = (int) (seconds - m*60.0);

                // m/60.0 > 0 holds for any m of 1 or more, so one full minute already switches to
                // the three-part form.
                if (m/60.0 > 0)
                {
                    s = ((int) (m/60.0)).ToString("00") + ":" + ((int) (m%60.0)).ToString("00") + ":" + r.ToString("00");
                }
                else
                {
                    // With m = 0, the seconds text is spliced into the format string. Its digits
                    // act as literals next to the zero placeholders, so the result is "00:"
                    // followed by the seconds.
                    s = m.ToString("00" + ":" + r.ToString("00"));
                }
            }
            catch
            {
                s = string.Empty;
            }

            return s;
        }

        /// <summary>
        /// Subtitle getters, filled only from the subtitle branch of FillMediaType; the library and
        /// encrypted paths leave the list empty. Indexes are not checked, so a bad one throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public int Text_Streams_Count()
        {
            return FSubtitles.Count;
        }

        public string Text_Codec(int streamIndex)
        {
            return FSubtitles[streamIndex].Codec;
        }

        public string Text_Language(int streamIndex)
        {
            // Language text comes from the subtitle-info format block, or stays at its default
            // when the block has another format.
            return FSubtitles[streamIndex].Language;
        }

        public string Text_Name(int streamIndex)
        {
            return FSubtitles[streamIndex].Name;
        }

        /// <summary>
        /// Same test as the audio and filter variants, limited to VideoCompressorCategory.
        /// </summary>
        public static bool Video_Codec_HasDialog(string codecName, VFPropertyPage pageType)
        {
            try
            {
                return DSHelper.HaveFilterPropertyPage(codecName, FilterCategory.VideoCompressorCategory, pageType);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Opens a page of the named video compressor; like the other Show helpers, it swallows
        /// errors.
        /// </summary>
        public static void Video_Codec_ShowDialog(IntPtr parent, string codecName, VFPropertyPage pageType)
        {
            try
            {
                DSHelper.ShowFilterPropertyPage(parent, codecName, FilterCategory.VideoCompressorCategory, pageType);
            }
            catch
            {
                //empty
            }
        }

        /// <summary>
        /// Counts all video entries, including placeholders and one-per-pin entries from the
        /// encrypted path.
        /// </summary>
        public int Video_Streams_Count()
        {
            return FVideoStreams.Count;
        }

        /// <summary>
        /// The Video_* getters return 0 or empty text for an index at or past Count. A negative
        /// index is not caught and throws.
        /// </summary>
        public int Video_AspectH(int streamIndex)
        {
            if (streamIndex < FVideoStreams.Count)
            {
                return (int)FVideoStreams[streamIndex].AspectH;
            }
            return 0;
        }

        /// <summary>
        /// Width-over-height ratio from the header, the aspect fields, or 0 when no header was
        /// read.
        /// </summary>
        public double Video_AspectRatio(int streamIndex)
        {
            if (streamIndex < FVideoStreams.Count)
            {
                return FVideoStreams[streamIndex].AspectRatio;
            }
            return 0;
        }

        /// <summary>
        /// Text such as "16:9" from GetAspectFromResolution or the header's aspect fields; it stays
        /// at its default on the library path.
        /// </summary>
        public string Video_AspectRatioStr(int streamIndex)
        {
            if (streamIndex < FVideoStreams.Count)
            {
                return FVideoStreams[streamIndex].AspectRatioStr;
            }
            return string.Empty;
        }

        public int Video_AspectW(int streamIndex)
        {
            if (streamIndex < FVideoStreams.Count)
            {
                return (int)FVideoStreams[streamIndex].AspectW;
            }
            return 0;
        }

        /// <summary>
        /// Header bitrate, library bitrate, or, for stream 0, the FixBitrates estimate.
        /// </summary>
        public double Video_Bitrate(int streamIndex)
        {
            if (streamIndex < FVideoStreams.Count)
            {
                return FVideoStreams[streamIndex].Bitrate;
            }
            return 0;
        }

        public string Video_Codec(int streamIndex)
        {
            if (streamIndex < FVideoStreams.Count)
            {
                return FVideoStreams[streamIndex].Codec;
            }
            return string.Empty;
        }

        /// <summary>
        /// Text from SecondsToString, borrowed fallback text, the library's DurationString, or
        /// audio-derived text set by ReadInfoMain.
        /// </summary>
        public string Video_Duration(int streamIndex)
        {
            if (streamIndex < FVideoStreams.Count)
            {
                return FVideoStreams[streamIndex].Duration;
            }
            return string.Empty;
        }

        public long Video_DurationMSec(int streamIndex)
        {
            if (streamIndex < FVideoStreams.Count)
            {
                return FVideoStreams[streamIndex].DurationMSec;
            }
            return 0;
        }

        /// <summary>
        /// Header compression code as text on the DirectShow path, or the library's CodecID.
        /// </summary>
        public string Video_FourCC(int streamIndex)
        {
            if (streamIndex < FVideoStreams.Count)
            {
                return FVideoStreams[streamIndex].FourCC;
            }
            return string.Empty;
        }

        /// <summary>
        /// From IMediaDet, from the header's AvgTimePerFrame, or from the library.
        /// </summary>
        public double Video_FrameRate(int streamIndex)
        {
            if (streamIndex < FVideoStreams.Count)
            {
                return FVideoStreams[streamIndex].FrameRate;
            }
            return 0;
        }

        /// <summary>
        /// Duration in seconds times frame rate, truncated, computed by whichever reader built or
        /// repaired the entry.
        /// </summary>
        public int Video_FramesCount(int streamIndex)
        {
            if (streamIndex < FVideoStreams.Count)
            {
                return FVideoStreams[streamIndex].FramesCount;
            }
            return 0;
        }

        public int Video_Height(int streamIndex)
        {
            if (streamIndex < FVideoStreams.Count)
            {
                return FVideoStreams[streamIndex].Height;
            }
            return 0;
        }

        public string Video_MPEGAudioTag(int streamIndex)
        {
            if (streamIndex < FVideoStreams.Count)
            {
                return FVideoStreams[streamIndex].MpegAudioTag;
            }
            return string.Empty;
        }

        public int Video_Width(int streamIndex)
        {
            if (streamIndex < FVideoStreams.Count)
            {
                return FVideoStreams[streamIndex].Width;
            }
            return 0;
        }

        /// <summary>
        /// Maps a WAVEFORMATEX format tag to a readable codec name: 0x0001 gives "Microsoft PCM
        /// Format" and 0x0055 gives "MPEG-1 Layer 3 (MP3)". An unlisted tag gives "Unknown". 0xFFFE
        /// is reported as the extensible format itself, without looking at any subformat.
        /// </summary>
        [Localizable(false)]
        protected static string EvalAudioCodec(ushort tag)
        {
            string result;

            try
            {
                switch (tag)
                {
                    case 0x0000:
                        result = "Microsoft Unknown Wave Format";
                        break;
                    case 0x0001:
                        result = "Microsoft PCM Format";
                        break;
                    case 0x0002:
                        result = "Microsoft ADPCM Format";
                        break;
                    case 0x0003:
                        result = "IEEE FLOAT";
                        break;
                    case 0x0004:
                        result = "Compaq Computer VSELP";
                        break;
                    case 0x0005:
                        result = "IBM CVSD";
                        break;
                    case 0x0006:
                        result = "Microsoft ALAW (CCITT A-Law)";
                        break;
                    case 0x0007:
                        result = "Microsoft MULAW (CCITT u-Law)";
                        break;
                    case 0x0008:
                        result = "Microsoft DTS";
                        break;
                    case 0x0009:
                        result = "Microsoft DRM";
                        break;
                    case 0x0010:
                        result = "OKI ADPCM";
                        break;
                    case 0x0011:
                        result = "Intel DVI ADPCM (IMA ADPCM)";
                        break;
                    case 0x0012:
                        result = "Videologic MediaSpace ADPCM";
                        break;
                    case 0x0013:
                        result = "Sierra Semiconductor ADPCM";
                        break;
                    case 0x0014:
                        result = "Antex Electronics G.723 ADPCM";
                        break;
                    case 0x0015:
                        result = "DSP Solutions DigiSTD";
                        break;
                    case 0x0016:
                        result = "DSP Solutions DigiFIX";
                        break;
                    case 0x0017:
                        result = "Dialogic OKI ADPCM";
                        break;
                    case 0x0018:
                        result = "MediaVision ADPCM";
                        break;
                    case 0x0019:
                        result = "Hewlett-Packard CU codec";
                        break;
                    case 0x0020:
                        result = "Yamaha ADPCM";
                        break;
                    case 0x0021:
                        result = "Speech Compression SONARC";
                        break;
                    case 0x0022:
                        result = "DSP Group True Speech";
                        break;
                    case 0x0023:
                        result = "Echo Speech EchoSC1";
                        break;
                    case 0x0024:
                        result = "Audiofile AF36";
                        break;
                    case 0x0025:
                        result = "Audio Processing Technology APTX";
                        break;
                    case 0x0026:
                        result = "AudioFile AF10";
                        break;
                    case 0x0027:
                        result = "Prosody 1612 codec for CTI Speech Card";
                        break;
                    case 0x0028:
                        result = "Merging Technologies S.A. LRC";
                        break;
                    case 0x0030:
                        result = "Dolby Labs AC2";
                        break;
                    case 0x0031:
                        result = "Microsoft GSM 6.10";
                        break;
                    case 0x0032:
                        result = "MSNAudio ";
                        break;
                    case 0x0033:
                        result = "Antex Electronics ADPCME";
                        break;
                    case 0x0034:
                        result = "Control Resources VQLPC";
                        break;
                    case 0x0035:
                        result = "DSP Solutions DigiREAL";
                        break;
                    case 0x0036:
                        result = "DSP Solutions DigiADPCM";
                        break;
                    case 0x0037:
                        result = "Control Resources CR10";
                        break;
                    case 0x0038:
                        result = "Natural MicroSystems VBXADPCM";
                        break;
                    case 0x0039:
                        result = "Roland RDAC (Crystal Semiconductor IMA ADPCM)";
                        break;
                    case 0x003A:
                        result = "Echo Speech EchoSC3";
                        break;
                    case 0x003B:
                        result = "Rockwell ADPCM";
                        break;
                    case 0x003C:
                        result = "Rockwell Digit LK";
                        break;
                    case 0x003D:
                        result = "Xebec Multimedia Solutions";
                        break;
                    case 0x0040:
                        result = "Antex Electronics G.721 ADPCM";
                        break;
                    case 0x0041:
                        result = "Antex Electronics G.728 CELP";
                        break;
                    case 0x0042:
                        result = "Microsoft MSG723";
                        break;
                    case 0x0043:
                        result = "IBM AVC ADPCM";
                        break;
                    case 0x0050:
                        result = "MPEG-1 layer 1, 2";
                        break;
                    case 0x0052:
                        result = "InSoft RT24 (ACM codec is an alternative codec)";
                        break;
                    case 0x0053:
                        result = "InSoft PAC";
                        break;
                    case 0x0055:
                        result = "MPEG-1 Layer 3 (MP3)";
                        break;
                    case 0x0059:
                        result = "Lucent G.723";
                        break;
                    case 0x0060:
                        result = "Cirrus Logic";
                        break;
                    case 0x0061:
                        result = "ESS Technology ESPCM / Duck DK4 ADPCM";
                        break;
                    case 0x0062:
                        result = "Voxware Metasound / Duck DK3 ADPCM";
                        break;
                    case 0x0063:
                        result = "Canopus Atrac";
                        break;
                    case 0x0064:
                        result = "APICOM G.726 ADPCM";
                        break;
                    case 0x0065:
                        result = "APICOM G.722 ADPCM";
                        break;
                    case 0x0066:
                        result = "Microsoft DSAT";
                        break;
                    case 0x0067:
                        result = "Microsoft DSAT Display";
                        break;
                    case 0x0069:
                        result = "Voxware Byte Aligned (bitstream-mode codec)";
                        break;
                    case 0x0070:
                        result = "Voxware AC8 (Lernout & Hauspie CELP 4.8 kbps)";
                        break;
                    case 0x0071:
                        result = "Voxware AC10 (Lernout & Hauspie CBS 8kbps)";
                        break;
                    case 0x0072:
                        result = "Voxware AC16 (Lernout & Hauspie CBS 12kbps)";
                        break;
                    case 0x0073:
                        result = "Voxware AC20 (Lernout & Hauspie CBS 16kbps)";
                        break;
                    case 0x0074:
                        result = "Voxware MetaVoice (file and stream oriented)";
                        break;
                    case 0x0075:
                        result = "Voxware MetaSound (file and stream oriented)";
                        break;
                    case 0x0076:
                        result = "Voxware RT29HW";
                        break;
                    case 0x0077:
                        result = "Voxware VR12";
                        break;
                    case 0x0078:
                        result = "Voxware VR18";
                        break;
                    case 0x0079:
                        result = "Voxware TQ40";
                        break;
                    case 0x0080:
                        result = "Softsound";
                        break;
                    case 0x0081:
                        result = "Voxware TQ60";
                        break;
                    case 0x0082:
                        result = "Microsoft MSRT24 (ACM codec is an alternative codec)";
                        break;
                    case 0x0083:
                        result = "AT&T Labs G.729A";
                        break;
                    case 0x0084:
                        result = "Motion Pixels MVI MV12";
                        break;
                    case 0x0085:
                        result = "DataFusion Systems G.726";
                        break;
                    case 0x0086:
                        result = "DataFusion Systems GSM610";
                        break;
                    case 0x0088:
                        result = "Iterated Systems ISIAudio";
                        break;
                    case 0x0089:
                        result = "Onlive";
                        break;
                    case 0x0091:
                        result = "Siemens Business Communications SBC24";
                        break;
                    case 0x0092:
                        result = "Sonic Foundry Dolby AC3 SPDIF";
                        break;
                    case 0x0093:
                        result = "MediaSonic G.723";
                        break;
                    case 0x0094:
                        result = "Aculab PLC Prosody 8KBPS";
                        break;
                    case 0x0097:
                        result = "ZyXEL ADPCM";
                        break;
                    case 0x0098:
                        result = "Philips LPCBB";
                        break;
                    case 0x0099:
                        result = "Studer Professional Audio AG Packed";
                        break;
                    case 0x00A0:
                        result = "Malden Electronics PHONYTALK";
                        break;
                    case 0x00FF:
                        result = "AAC";
                        break;
                    case 0x0100:
                        result = "Rhetorex ADPCM";
                        break;
                    case 0x0101:
                        result = "IBM mu-law / BeCubed Software IRAT";
                        break;
                    case 0x0102:
                        result = "IBM A-law";
                        break;
                    case 0x0103:
                        result = "IBM AVC ADPCM";
                        break;
                    case 0x0111:
                        result = "Vivo G.723";
                        break;
                    case 0x0112:
                        result = "Vivo Siren";
                        break;
                    case 0x0123:
                        result = "Digital G.723";
                        break;
                    case 0x0125:
                        result = "Sanyo LD ADPCM";
                        break;
                    case 0x0130:
                        result = "Sipro Lab Telecom ACELP.net";
                        break;
                    case 0x0131:
                        result = "Sipro Lab Telecom ACELP.4800";
                        break;
                    case 0x0132:
                        result = "Sipro Lab Telecom ACELP.8V3";
                        break;
                    case 0x0133:
                        result = "Sipro Lab Telecom ACELP.G.729";
                        break;
                    case 0x0134:
                        result = "Sipro Lab Telecom ACELP.G.729A";
                        break;
                    case 0x0135:
                        result = "Sipro Lab Telecom ACELP.KELVIN";
                        break;
                    case 0x0140:
                        result = "Dictaphone G.726 ADPCM";
                        break;
                    case 0x0150:
                        result = "Qualcomm PureVoice";
                        break;
                    case 0x0151:
                        result = "Qualcomm HalfRate";
                        break;
                    case 0x0155:
                        result = "Ring Zero Systems TUB GSM";
                        break;
                    case 0x0160:
                        result = "Windows Media Audio V1";
                        break;
                    case 0x0161:
                        result = "Windows Media Audio 7/8/9";
                        break;
                    case 0x0162:
                        result = "Windows Media Audio Professional V9";
                        break;
                    case 0x0163:
                        result = "Windows Media Audio Lossless V9";
                        break;
                    case 0x0170:
                        result = "UNISYS NAP ADPCM";
                        break;
                    case 0x0171:
                        result = "UNISYS NAP ULAW";
                        break;
                    case 0x0172:
                        result = "UNISYS NAP ALAW";
                        break;
                    case 0x0173:
                        result = "UNISYS NAP 16K";
                        break;
                    case 0x0200:
                        result = "Creative Labs ADPCM";
                        break;
                    case 0x0202:
                        result = "Creative Labs FastSpeech8";
                        break;
                    case 0x0203:
                        result = "Creative Labs FastSpeech10";
                        break;
                    case 0x0210:
                        result = "UHER Informatic ADPCM";
                        break;
                    case 0x0215:
                        result = "Ulead DV ACM";
                        break;
                    case 0x0216:
                        result = "Ulead DV ACM";
                        break;
                    case 0x0220:
                        result = "Quarterdeck";
                        break;
                    case 0x0230:
                        result = "-link Worldwide ILINK VC";
                        break;
                    case 0x0240:
                        result = "Aureal Semiconductor RAW SPORT";
                        break;
                    case 0x0241:
                        result = "ESST AC3";
                        break;
                    case 0x0250:
                        result = "Interactive Products HSX";
                        break;
                    case 0x0251:
                        result = "Interactive Products RPELP";
                        break;
                    case 0x0260:
                        result = "Consistent Software CS2";
                        break;
                    case 0x0270:
                        result = "Sony ATRAC";
                        break;
                    case 0x0300:
                        result = "Fujitsu FM TOWNS SND";
                        break;
                    case 0x0400:
                        result = "BTV Digital (Brooktree digital audio format)";
                        break;
                    case 0x0401:
                        result = "Intel Music Coder (IMC)";
                        break;
                    case 0x0402:
                        result = "Ligos Indeo Audio";
                        break;
                    case 0x0450:
                        result = "QDesign Music";
                        break;
                    case 0x0501:
                        result = "On2 Audio for Video Codec";
                        break;
                    case 0x0680:
                        result = "AT&T Labs VME VMPCM";
                        break;
                    case 0x0681:
                        result = "AT&T Labs TPC";
                        break;
                    case 0x0700:
                        result = "YMPEG Alpha (dummy for MPEG-2 compressor)";
                        break;
                    case 0x08AE:
                        result = "ClearJump LiteWave";
                        break;
                    case 0x1000:
                        result = "Olivetti GSM";
                        break;
                    case 0x1001:
                        result = "Olivetti ADPCM";
                        break;
                    case 0x1002:
                        result = "Olivetti CELP";
                        break;
                    case 0x1003:
                        result = "Olivetti SBC";
                        break;
                    case 0x1004:
                        result = "Olivetti OPR";
                        break;
                    case 0x1100:
                        result = "Lernout & Hauspie codec";
                        break;
                    case 0x1101:
                        result = "Lernout & Hauspie CELP codec";
                        break;
                    case 0x1102:
                        result = "Lernout & Hauspie SBC codec";
                        break;
                    case 0x1103:
                        result = "Lernout & Hauspie SBC codec";
                        break;
                    case 0x1104:
                        result = "Lernout & Hauspie SBC codec";
                        break;
                    case 0x1400:
                        result = "Norris Communication";
                        break;
                    case 0x1401:
                        result = "AT&T Labs ISIAudio";
                        break;
                    case 0x1500:
                        result = "AT&T Labs Soundspace Music Compression";
                        break;
                    case 0x181C:
                        result = "VoxWare RT24 speech codec";
                        break;
                    case 0x181E:
                        result = "Lucent elemedia AX24000P Music codec";
                        break;
                    case 0x1C07:
                        result = "Lucent SX8300P speech codec";
                        break;
                    case 0x1C0C:
                        result = "Lucent SX5363S G.723 compliant codec";
                        break;
                    case 0x1F03:
                        result = "CUseeMe DigiTalk (ex-Rocwell)";
                        break;
                    case 0x1FC4:
                        result = "NCT Soft ALF2CD ACM";
                        break;
                    case 0x2000:
                        result = "Dolby AC3 / FAST Multimedia AG DVM";
                        break;
                    case 0x2001:
                        result = "Dolby DTS (Digital Theater System)";
                        break;
                    case 0x2002:
                        result = "RealAudio 1 / 2 14.4";
                        break;
                    case 0x2003:
                        result = "RealAudio 1 / 2 28.8";
                        break;
                    case 0x2004:
                        result = "RealAudio G2 / 8 Cook (low bitrate)";
                        break;
                    case 0x2005:
                        result = "RealAudio 3 / 4 / 5 Music (DNET)";
                        break;
                    case 0x2006:
                        result = "RealAudio 10 AAC (RAAC)";
                        break;
                    case 0x2007:
                        result = "RealAudio 10 AAC+ (RACP)";
                        break;
                    case 0x3313:
                        result = "makeAVIS (ffvfw fake AVI sound from AviSynth scripts)";
                        break;
                    case 0x4143:
                        result = "Divio MPEG-4 AAC audio";
                        break;
                    case 0x434C:
                        result = "LEAD Speech";
                        break;
                    case 0x564C:
                        result = "LEAD Vorbis";
                        break;
                    case 0x674F:
                        result = "Ogg Vorbis (mode 1)";
                        break;
                    case 0x6750:
                        result = "Ogg Vorbis (mode 2)";
                        break;
                    case 0x6751:
                        result = "Ogg Vorbis (mode 3)";
                        break;
                    case 0x676F:
                        result = "Ogg Vorbis (mode 1+)";
                        break;
                    case 0x6770:
                        result = "Ogg Vorbis (mode 2+)";
                        break;
                    case 0x6771:
                        result = "Ogg Vorbis (mode 3+)";
                        break;
                    case 0x7A21:
                        result = "GSM-AMR (CBR, no SID)";
                        break;
                    case 0x7A22:
                        result = "GSM-AMR (VBR, including SID)";
                        break;
                    case 0xDFAC:
                        result = "DebugMode SonicFoundry Vegas FrameServer ACM Codec";
                        break;
                    case 0xF1AC:
                        result = "Free Lossless Audio Codec FLAC";
                        break;
                    case 0xFFFE:
                        result = "Extensible wave format";
                        break;
                    case 0xFFFF:
                        result = "In Development / Unregistered";
                        break;
                    default:
                        result = "Unknown";
                        break;
                }
            }
            catch
            {
                result = string.Empty;
            }

            return result;
        }

        /// <summary>
        /// Matches FourCC text case-insensitively by lowering it first, so "XVID" and "xvid" both
        /// give "XVID MPEG-4". The text is not trimmed, so keys with a trailing space, such as "rle
        /// ", need that space in the input. Null, empty or unlisted input gives "Unknown Codec".
        /// </summary>
        [Localizable(false)]
        protected static string EvalFourCC(string srcFourCC)
        {
            if (!string.IsNullOrEmpty(srcFourCC))
            {
                // ToLowerInvariant keeps the mapping independent of the current culture.
                var fourCC = srcFourCC.ToLowerInvariant();

                switch (fourCC)
                {
                    case "3iv1":
                        return "MPEG4-based codec 3ivx V1";

                    case "3iv2":
                        return "MPEG4-based codec 3ivx V2";

                    case "3iv0":
                        return "MPEG4-based codec 3ivx";

                    case "3ivd":
                        return "FFmpeg DivX ;-) (MS MPEG-4 v3)";

                    case "3ivx":
                        return "MPEG4-based codec 3ivx";

                    case "aasc":
                        return "Autodesk Animator RLE";

                    case "aas4":
                        return "Autodesk Animator RLE";

                    case "abyr":
                        return "Kensington codec";

                    case "adv1":
                        return "Loronix WaveCodec (used in various CCTV products)";

                    case "advj":
                        return "Avid M-JPEG Avid Technology Also known as AVRn";

                    case "aem1":
                        return "Array VideoONE MPEG1-I Capture";

                    case "afl1":
                        return "Autodesk Animator FLI (256 color)";

                    case "aflc":
                        return "Autodesk Animator FLC (256 color)";

                    case "ampg":
                        return "Array VideoONE MPEG";

                    case "anim":
                        return "Intel RDX";

                    case "ap41":
                        return "AngelPotion Definitive (hack MS MP43)";

                    case "asv1":
                        return "ASUS Video";

                    case "asv2":
                        return "ASUS Video 2";

                    case "asvx":
                        return "ASUS Video 2.0";

                    case "aur2":
                        return "Aura 2 - YUV 422";

                    case "aura":
                        return "Aura 1 - YUV 411";

                    case "avrn":
                        return "Avid M-JPEG";

                    case "azpr":
                        return "Quicktime Apple Video";

                    case "bink":
                        return "Bink Video (RAD Game Tools)";

                    case "bitm":
                        return "Microsoft H.261";

                    case "blz0":
                        return "FFmpeg MPEG-4";

                    case "bt20":
                        return "Conexant ProSummer MediaStream";

                    case "btcv":
                        return "Conexant Composite Video";

                    case "btvc":
                        return "Conexant Composite Video";

                    case "bw10":
                        return "Data Translation Broadway MPEG Capture/Compression";

                    case "cc12":
                        return "Intel YUV12";

                    case "cdvc":
                        return "Canopus DV Codec";

                    case "cfcc":
                        return "Conkrete DPS Perception Motion JPEG";

                    case "cgdi":
                        return "Camcorder Video (MS Office 97)";

                    case "cham":
                        return "WinNow Caviara Champagne";

                    case "cjpg":
                        return "Creative Video Blaster Webcam Go JPEG";

                    case "cljr":
                        return "Cirrus Logic YUV 4:1:1";

                    case "clpl":
                        return "Format similar to YV12 but including a level of indirection";

                    case "cmyk":
                        return "Uncompressed CMYK";

                    case "col0":
                        return "FFmpeg DivX ;-) (MS MPEG-4 v3)";

                    case "col1":
                        return "FFmpeg DivX ;-) (MS MPEG-4 v3)";

                    case "cpla":
                        return "Weitek YUV 4:2:0 Planar";

                    case "cram":
                        return "Microsoft Video 1";

                    case "cvid":
                        return "Cinepak by Radius YUV 4:2:2";

                    case "cwlt":
                        return "Microsoft Color WLT DIB";

                    case "cyuv":
                        return "Creative Labs YUV 4:2:2";

                    case "cyuy":
                        return "ATI Technologies YUV";

                    case "d261":
                        return "Intel H.261";

                    case "d263":
                        return "Intel H.263";

                    case "dcam":
                        return "Pinnacle DV25 Codec";

                    case "dib":
                        return "Full Frames (Uncompressed)";

                    case "div1":
                        return "FFmpeg-4 V1 (hacked MS MPEG-4 V1)";

                    case "div2":
                        return "MS MPEG-4 V2";

                    case "div3":
                        return "DivX Low Motion";

                    case "div4":
                        return "DivX Fast Motion";

                    case "div5":
                        return "DivX 5";

                    case "div6":
                        return "DivX 6";

                    case "divx":
                        return "DivX";

                    case "dmb1":
                        return "Matrox Rainbow Runner hardware compression (Motion JPEG)";

                    case "dmb2":
                        return "Motion JPEG codec used by Paradigm";

                    case "dp02":
                        return "DynaPel MPEG-4";

                    case "dps0":
                        return "DPS Reality Motion JPEG";

                    case "dpsc":
                        return "DPS PAR Motion JPEG";

                    case "drwx":
                        return "Pinnacle DV25 Codec";

                    case "dsvd":
                        return "Microsoft DirectShow DV";

                    case "duck":
                        return "True Motion";

                    case "dv25":
                        return "Matrox DVCPRO codec";

                    case "dv50":
                        return "Matrox DVCPRO50 codec";

                    case "dvc":
                        return "MainConcept DV Codec";

                    case "dvcp":
                        return "Sony Digital Video (DV)";

                    case "dvcs":
                        return "MainConcept DV Codec";

                    case "dve2":
                        return "InSoft DVE-2 Videoconferencing Codec";

                    case "dvhd":
                        return "HD DV";

                    case "dvma":
                        return "Darim Vision DVMPEG (dummy for MPEG compressor)";

                    case "dvsd":
                        return "Sony Digital Video";

                    case "dvsl":
                        return "DV compressed in SD (SDL)";

                    case "dvx1":
                        return "Lucent DVX1000SP Video Decoder";

                    case "dvx2":
                        return "Lucent DVX2000S Video Decoder";

                    case "dvx3":
                        return "Lucent DVX3000S Video Decoder";

                    case "dx50":
                        return "DivX 5.0 codec";

                    case "dxtn":
                        return "DirectX Texture";

                    case "dxt1":
                        return "DirectX Compressed Texture (1bit alpha channel)";

                    case "dxt2":
                        return "DirectX Compressed Texture";

                    case "dxt3":
                        return "DirectX Compressed Texture (4bit alpha channel)";

                    case "dxt4":
                        return "DirectX Compressed Texture";

                    case "dxt5":
                        return "DirectX Compressed Texture (3bit alpha channel with interpolation)";

                    case "dxtc":
                        return "DirectX Texture Compression";

                    case "elk0":
                        return "Elsa graphics card codec";

                    case "ekq0":
                        return "Elsa graphics card quick codec";

                    case "em2v":
                        return "Etymonix MPEG-2 I-frame";

                    case "escp":
                        return "Eidos Technologies Escape codec";

                    case "etv1":
                        return "eTreppid Video Codec";

                    case "etv2":
                        return "eTreppid Video Codec";

                    case "etvc":
                        return "eTreppid Video Codec";

                    case "flic":
                        return "Autodesk FLI/FLC Animation";

                    case "fljp":
                        return "Field Encoded M-JPEG";

                    case "frwa":
                        return "Darim Vision Forward Motion JPEG with Alpha-channel";

                    case "frwd":
                        return "Darim Vision Forward Motion JPEG";

                    case "frwt":
                        return "Darim Vision Forward Motion JPEG";

                    case "frwu":
                        return "Darim Vision Forward Uncompressed";

                    case "fvf1":
                        return "Iterated Systems Fractal Video Frame";

                    case "fvfw":
                        return "ff MPEG-4 based on XviD codec";

                    case "gepj":
                        return "White Pine (ex Paradigm Matrix) Motion JPEG Codec";

                    case "glzw":
                        return "Motion LZW by gabest";

                    case "gpeg":
                        return "Motion JPEG by gabest";

                    case "gpjm":
                        return "Microsoft Grayscale WLT DIB";

                    case "grey":
                        return "Apparently a duplicate of Y800";

                    case "gwlt":
                        return "Microsoft Grayscale WLT DIB";

                    case "h260":
                        return "Intel ITU H.260";

                    case "h261":
                        return "Intel ITU H.261";

                    case "h262":
                        return "Intel ITU H.262";

                    case "h263":
                        return "Intel ITU H.263";

                    case "h264":
                        return "Intel ITU H.264";

                    case "h265":
                        return "Intel ITU H.265";

                    case "h266":
                        return "Intel ITU H.266";

                    case "h267":
                        return "Intel ITU H.267";

                    case "h268":
                        return "Intel ITU H.268";

                    case "h269":
                        return "Intel ITU H.263 for POTS-based videoconferencing";

                    case "hfyu":
                        return "Huffman YUV/RGB Lossless";

                    case "hmcr":
                        return "Rendition Motion Compensation Format";

                    case "hmrr":
                        return "Rendition Motion Compensation Format";

                    case "i263":
                        return "Intel H.263";

                    case "i420":
                        return "Intel Indeo 4 H.263";

                    case "ian":
                        return "Indeo 4 (RDX) Codec";

                    case "iclb":
                        return "InSoft CellB Videoconferencing Codec";

                    case "if09":
                        return "Microsoft H.261";

                    case "igor":
                        return "Power DVD";

                    case "ijpg":
                        return "Intergraph JPEG";

                    case "ilvc":
                        return "Intel Layered Video";

                    case "imc1":
                        return "As YV12, except the U and V planes each have the same stride as the Y plane";

                    case "imc2":
                        return "Similar to IMC1, except that the U and V lines are interleaved at half stride boundaries";

                    case "imc3":
                        return "As IMC1, except that U and V are swapped";

                    case "imc4":
                        return "As IMC2, except that U and V are swapped";

                    case "ilvr":
                        return "ITU H.263+ Codec";

                    case "ipdv":
                        return "Giga AVI DV Codec";

                    case "ir21":
                        return "Intel Indeo 2.1";

                    case "iraw":
                        return "Intel Uncompressed UYUV";

                    case "iuyv":
                        return "Interlaced version of UYVY (line order 0,2,4) 1,3,5 etc)";

                    case "iv30":
                        return "Intel Indeo 3";

                    case "iv31":
                        return "Intel Indeo 3.1";

                    case "iv32":
                        return "Intel Indeo 3.2";

                    case "iv33":
                        return "Intel Indeo 3.3";

                    case "iv34":
                        return "Intel Indeo 3.4";

                    case "iv35":
                        return "Intel Indeo 3.5";

                    case "iv36":
                        return "Intel Indeo 3.6";

                    case "iv37":
                        return "Intel Indeo 3.7";

                    case "iv38":
                        return "Intel Indeo 3.8";

                    case "iv39":
                        return "Intel Indeo 3.9";

                    case "iv40":
                        return "Intel Indeo 4.0 Interactive";

                    case "iv41":
                        return "Intel Indeo 4.1 Interactive";

                    case "iv42":
                        return "Intel Indeo 4.2 Interactive";

                    case "iv43":
                        return "Intel Indeo 4.3 Interactive";

                    case "iv44":
                        return "Intel Indeo 4.4 Interactive";

                    case "iv45":
                        return "Intel Indeo 4.5 Interactive";

                    case "iv46":
                        return "Intel Indeo 4.6 Interactive";

                    case "iv47":
                        return "Intel Indeo 4.7 Interactive";

                    case "iv48":
                        return "Intel Indeo 4.8 Interactive";

                    case "iv49":
                        return "Intel Indeo 4.9 Interactive";

                    case "iv50":
                        return "Intel Indeo 5.0 Interactive";

                    case "jbyr":
                        return "Kensington Video Codec";

                    case "jfif":
                        return "Motion JPEG (FFmpeg)";

                    case "jpeg":
                        return "MS Jpeg Still";

                    case "jpgl":
                        return "DIVIO JPEG Light for WebCams (Pegasus Lossless JPEG)";

                    case "kmvc":
                        return "Karl Morton Video Codec";

                    case "l261":
                        return "Lead Technologies H.261";

                    case "l263":
                        return "Lead Technologies H.263";

                    case "lcmw":
                        return "Lead Technologies Motion CMW Codec";

                    case "lead":
                        return "Lead Video Codec";

                    case "lgry":
                        return "Lead Technologies Grayscale Image";

                    case "ljpg":
                        return "LEAD Motion JPEG Codec";

                    case "lsvm":
                        return "Vianet Lighting Strike Vmail (Streaming)";

                    case "lzo1":
                        return "LZO compressed (lossless codec)";

                    case "m261":
                        return "MS H.261";

                    case "m263":
                        return "MS H.263";

                    case "m4s2":
                        return "MS ISO MPEG4 V2";

                    case "mc12":
                        return "ATI Motion Compensation";

                    case "mc24":
                        return "MainConcept Motion JPEG Codec";

                    case "mcam":
                        return "ATI Motion Compensation";

                    case "mdvd":
                        return "Alex MicroDVD Video (hacked MS MPEG-4)";

                    case "mj2c":
                        return "Morgan Multimedia JPEG2000 Compression";

                    case "mjpa":
                        return "Pinnacle Motion JPEG with Alpha-channel";

                    case "mjpb":
                        return "Motion JPEG codec";

                    case "mjpg":
                        return "Motion JPEG";

                    case "mmes":
                        return "Matrox MPEG-2 ES";

                    case "mp2a":
                        return "MPEG2 Audio";

                    case "mp2t":
                        return "MPEG2 Transport";

                    case "mp2v":
                        return "MPEG2 Video";

                    case "mp42":
                        return "MS MPEG-4";

                    case "mp43":
                        return "MS MPEG-4";

                    case "mp4a":
                        return "MPEG4 Audio";

                    case "mp4t":
                        return "MPEG4 Transport";

                    case "mp4v":
                        return "MPEG4 Video";

                    case "mp4s":
                        return "MS MPEG-4";

                    case "mpeg":
                        return "MPEG";

                    case "mpg4":
                        return "MS MPEG-4";

                    case "mpgi":
                        return "Sigma Designs Editable MPEG";

                    case "mpng":
                        return "Motion PNG codec";

                    case "mrca":
                        return "FAST Multimedia MR Codec";

                    case "mrle":
                        return "Microsoft Run Length Encoding";

                    case "mss1":
                        return "Windows Screen Video";

                    case "mss2":
                        return "Windows Media 9";

                    case "msvc":
                        return "Microsoft Video 1";

                    case "mszh":
                        return "Lossless codec (ZIP compression)";

                    case "mtga":
                        return "Motion TGA images (24, 32 bpp)";

                    case "mtx1":
                        return "Matrox MJPEG Codec";

                    case "mtx2":
                        return "Matrox MJPEG Codec";

                    case "mtx3":
                        return "Matrox MJPEG Codec";

                    case "mtx4":
                        return "Matrox MJPEG Codec";

                    case "mtx5":
                        return "Matrox MJPEG Codec";

                    case "mtx6":
                        return "Matrox MJPEG Codec";

                    case "mtx7":
                        return "Matrox MJPEG Codec";

                    case "mtx8":
                        return "Matrox MJPEG Codec";

                    case "mtx9":
                        return "Matrox MJPEG Codec";

                    case "mwv1":
                        return "Aware Motion Wavelets";

                    case "navi":
                        return "nAVI video codec (hacked MS MPEG-4)";

                    case "ntn1":
                        return "Nogatech Video Compression 1";

                    case "nhvu":
                        return "NVidia Texture Format (GEForce 3)";

                    case "nt00":
                        return "NewTek LigtWave HDTV YUV with Alpha-channel";

                    case "nuv1":
                        return "NuppelVideo";

                    case "nv12":
                        return "8-bit Y plane followed by an interleaved U/V plane with 2x2 subsampling";

                    case "nv21":
                        return "As NV12 with U and V reversed in the interleaved plane";

                    case "nvds":
                        return "Nvidia Texture Format";

                    case "nvhs":
                        return "NVidia Texture Format (GEForce 3)";

                    case "nvvu":
                        return "nVidia Texture Compression Format";

                    case "nvs0":
                        return "nVidia Texture Compression Format";

                    case "nvs1":
                        return "Nvidia Texture Compression Format";

                    case "nvs2":
                        return "Nvidia Texture Compression Format";

                    case "nvs3":
                        return "Nvidia Texture Compression Format";

                    case "nvs4":
                        return "Nvidia Texture Compression Format";

                    case "nvs5":
                        return "Nvidia Texture Compression Format";

                    case "nvt0":
                        return "Nvidia Texture Compression Format";

                    case "nvt1":
                        return "Nvidia Texture Compression Format";

                    case "nvt2":
                        return "Nvidia Texture Compression Format";

                    case "nvt3":
                        return "Nvidia Texture Compression Format";

                    case "nvt4":
                        return "Nvidia Texture Compression Format";

                    case "nvt5":
                        return "Nvidia Texture Compression Format";

                    case "pdvc":
                        return "Panasonic DV codec";

                    case "pgvv":
                        return "Radius Video Vision Telecast (adaptive JPEG)";

                    case "phmo":
                        return "IBM Photomotion";

                    case "pim1":
                        return "Pegasus Imaging MPEG-1 codec";

                    case "pim2":
                        return "Pegasus Imaging Codec";

                    case "pimj":
                        return "Pegasus Imaging PICvideo Lossless JPEG";

                    case "pixl":
                        return "MiroVideo XL (Motion JPEG)";

                    case "pvez":
                        return "Horizons Technology PowerEZ codec";

                    case "pvmm":
                        return "PacketVideo Corporation MPEG-4";

                    case "pvw2":
                        return "Pegasus Wavelet Compression";

                    case "qpeg":
                        return "Q-Team QPEG 1.1";

                    case "qpeq":
                        return "Q-Team QPEG 1.1";

                    case "raw":
                        return "Full Frames (Uncompressed)";

                    case "rgb":
                        return "Full Frames (Uncompressed)";

                    case "rgbt":
                        return "Conexant 32Bit";

                    case "rle ":
                        return "Run Length Encoded";

                    case "rle4":
                        return "Run Length Encoded 4bpp";

                    case "rle8":
                        return "Run Length Encoded 8bpp";

                    case "rmp4":
                        return "Sigma MPEG-4 AS";

                    case "rt21":
                        return "Intel RealTime 2.1";

                    case "rv20":
                        return "Real Video G2";

                    case "rv30":
                        return "Real Video 8";

                    case "rvx ":
                        return "Intel RDX";

                    case "s422":
                        return "VideoCap C210 YUV";

                    case "san3":
                        return "Direct DivX 3.11a Copy";

                    case "sdcc":
                        return "Sun Digital Camera";

                    case "sfmc":
                        return "CrystalNet Surface Fitting";

                    case "smsc":
                        return "Radius Proprietary";

                    case "smsd":
                        return "Radius Proprietary";

                    case "smsv":
                        return "WorldConnect Wavelet";

                    case "sp53":
                        return "SunPlus Aiptek MegaCam Codec";

                    case "sp54":
                        return "SunPlus Aiptek MegaCam Codec";

                    case "sp55":
                        return "SunPlus Aiptek MegaCam Codec";

                    case "sp56":
                        return "SunPlus Aiptek MegaCam Codec";

                    case "sp57":
                        return "SunPlus Aiptek MegaCam Codec";

                    case "sp58":
                        return "SunPlus Aiptek MegaCam Codec";

                    case "spig":
                        return "Radius Spigot";

                    case "splc":
                        return "Splash Studios ACM Audio Codec";

                    case "sqz2":
                        return "Microsoft VXTreme Video Codec V2";

                    case "sv10":
                        return "Sorenson Media Video R1";

                    case "stva":
                        return "ST CMOS Imager Data (Bayer)";

                    case "stvb":
                        return "ST CMOS Imager Data (Nudged Bayer)";

                    case "stvc":
                        return "ST CMOS Imager Data (Bunched)";

                    case "stvx":
                        return "ST CMOS Imager Data (Extended)";

                    case "stvy":
                        return "ST CMOS Imager Data (Extended with Correction Data)";

                    case "svq1":
                        return "Sorenson Video (Apple Quicktime 3)";

                    case "svq3":
                        return "Sorenson Video 3 (Apple Quicktime 5)";

                    case "swc1":
                        return "MainConcept Motion JPEG Codec";

                    case "tim2":
                        return "Pinnacle DVI";

                    case "tlms":
                        return "TeraLogic Motion Infraframe Codec A";

                    case "tlst":
                        return "TeraLogic Motion Infraframe Codec B";

                    case "tm20":
                        return "Duck TrueMotion 2.0";

                    case "tm2a":
                        return "Duck TrueMotion Archiver 2.0";

                    case "tm2x":
                        return "TrueMotion 2X";

                    case "tmic":
                        return "TeraLogic Motion Intraframe Codec 2";

                    case "tmot":
                        return "TrueMotion Video Compression";

                    case "tr20":
                        return "Duck TrueMotion RT 2.0";

                    case "tscc":
                        return "TechSmith Screen Capture Codec";

                    case "tv10":
                        return "Tecomac Low-Bit Rate Codec";

                    case "tvjp":
                        return "TrueVision Field Encoded Motion JPEG (Targa emulation)";

                    case "tvmj":
                        return "TrueVision Field Encoded Motion JPEG (Targa emulation)";

                    case "ty2c":
                        return "Trident Decompression Driver";

                    case "ty2n":
                        return "Trident Decompression Driver";

                    case "ty0n":
                        return "Trident Decompression Driver";

                    case "ucod":
                        return "ClearVideo (fractal compression-based codec)";

                    case "ulti":
                        return "IBM Corp. Ultimotion";

                    case "v261":
                        return "Lucent VX2000S";

                    case "v655":
                        return "Vitec YUV 4:2:2";

                    case "vcr1":
                        return "ATI VCR 1.0";

                    case "vcr2":
                        return "ATI VCR 2.0";

                    case "vcr3":
                        return "ATI VCR 3.0";

                    case "vcr4":
                        return "ATI VCR 4.0";

                    case "vcr5":
                        return "ATI VCR 5.0";

                    case "vcr6":
                        return "ATI VCR 6.0";

                    case "vcr7":
                        return "ATI VCR 7.0";

                    case "vcr8":
                        return "ATI VCR 8.0";

                    case "vcr9":
                        return "ATI VCR 9.0";

                    case "vdct":
                        return "Video Maker Pro DIB";

                    case "vdom":
                        return "VDOnet VDOWave";

                    case "vdow":
                        return "VDOLive (H.263)";

                    case "vdst":
                        return "VirtualDub remote frameclient ICM driver";

                    case "vdtz":
                        return "Darim Vision VideoTizer YUV";

                    case "vgpx":
                        return "Alaris VideoGramPixel Codec";

                    case "vifp":
                        return "Virtual Frame API codec (VFAPI)";

                    case "vids":
                        return "YUV 4:2:2 CCIR 601";

                    case "vivo":
                        return "Vivo H.263";

                    case "viv1":
                        return "Vivo H.263";

                    case "viv2":
                        return "Vivo H.263";

                    case "vixl":
                        return "MiroVideo XL (Motion JPEG)";

                    case "vlv1":
                        return "VideoLogic codec";

                    case "vp30":
                        return "On2 VP3";

                    case "vp31":
                        return "On2 VP3";

                    case "vssv":
                        return "Vanguard VSS Video";

                    case "vx1k":
                        return "Lucent VX1000S";

                    case "vx2k":
                        return "Lucent VX2000S";

                    case "vxsp":
                        return "Lucent VX1000SP";

                    case "vyu9":
                        return "ATI Planar YUV";

                    case "vyuy":
                        return "ATI Packed YUV";

                    case "wbvc":
                        return "Winbond W9960";

                    case "wham":
                        return "MS Video 1";

                    case "winx":
                        return "Winnov Software";

                    case "wjpg":
                        return "Winbond JPEG";

                    case "wmv1":
                        return "Windows Media Video 7";

                    case "wmv2":
                        return "Windows Media Video 8";

                    case "wmv3":
                        return "Windows Media Video 9";

                    case "wnv1":
                        return "Winnov Software Compression";

                    case "wnva":
                        return "Winnov hw compress";

                    case "wrpr":
                        return "VideoTools VideoServer Client Codec (wrapper for AviSynth)";

                    case "x263":
                        return "Xirlink H.263";

                    case "xvid":
                        return "XVID MPEG-4";

                    case "xlv0":
                        return "NetXL XL Video Decoder";

                    case "xmpg":
                        return "XING I-Frame MPEG";

                    case "xwv0":
                        return "XiWave Video";

                    case "xwv1":
                        return "XiWave Video";

                    case "xwv2":
                        return "XiWave Video";

                    case "xwv3":
                        return "XiWave Video";

                    case "xwv4":
                        return "XiWave Video";

                    case "xwv5":
                        return "XiWave Video";

                    case "xwv6":
                        return "XiWave Video";

                    case "xwv7":
                        return "XiWave Video";

                    case "xwv8":
                        return "XiWave Video";

                    case "xwv9":
                        return "XiWave Video";

                    case "xxan":
                        return "Origin Video Codec (used in Wing Commander 3 and 4)";

                    case "y41b":
                        return "YUV 4:1:1 Planar";

                    case "y41p":
                        return "YUV 4:1:1 Raw";

                    case "y41t":
                        return "YUV 4:1:1 T";

                    case "y422":
                        return "YUV 422";

                    case "y42b":
                        return "YUV 4:2:2 Planar";

                    case "y42t":
                        return "YUV 4:1:1 T";

                    case "y800":
                        return "Simple grayscale video";

                    case "y8":
                        return "Simple grayscale video";

                    case "yc12":
                        return "Intel YUV12 Codec";

                    case "yunv":
                        return "nVidia YUV";

                    case "yuv8":
                        return "Caviar YUV8";

                    case "yuv9":
                        return "Intel YUV9";

                    case "yuvp":
                        return "YUVP";

                    case "yuy2":
                        return "RAW YUV 4:2:2";

                    case "yuyv":
                        return "Canopus YUV format";

                    case "yv12":
                        return "ATI YVU12 4:2:0 Planar";

                    case "yvu9":
                        return "Brooktree YVU9 Raw";

                    case "yvyu":
                        return "YVYU";

                    case "zlib":
                        return "Lossless codec (ZIP compression)";

                    case "zpeg":
                        return "Metheus Video Zipper";

                    case "zygo":
                        return "ZyGo Video Codec";

                    default:
                        return "Unknown Codec";
                }
            }
            return "Unknown Codec";
        }

        /// <summary>
        /// Derives FileFormat from the extension of Filename, upper-cased with the dot removed:
        /// "clip.Mkv" becomes "MKV", which gives "Matroska". An extension that is not in the table,
        /// or no extension at all, leaves FileFormat unchanged; only an exception clears it.
        /// ReadInfoMain calls it before reading streams, and callers may also use it on its own.
        /// </summary>
        public void FillFileFormat()
        {
            try
            {
                string ext = Path.GetExtension(Filename);
                if (ext != null)
                {
                    // Invariant upper-casing keeps the match independent of the current culture.
                    string s = ext.ToUpper(CultureInfo.InvariantCulture);
                    s = s.Replace(".", string.Empty);

                    switch (s)
                    {
                        case "AVI":
                            FileFormat = "AVI";
                            break;
                        // MPG and MPEG both map to the same "MPEG 1/2" label.
                        case "MPG":
                            FileFormat = "MPEG 1/2";
                            break;
                        case "MPS":
                            FileFormat = "MPS";
                            break;
                        case "MPEG":
                            FileFormat = "MPEG 1/2";
                            break;
                        case "VOB":
                            FileFormat = "VOB";
                            break;
                        case "MP4":
                            FileFormat = "MPEG 4";
                            break;
                        case "M4V":
                            FileFormat = "MPEG-4 Video";
                            break;
                        case "WMV":
                            FileFormat = "Windows Media Video";
                            break;
                        case "ASF":
                            FileFormat = "Windows Media Video (ASF)";
                            break;
                        case "MOV":
                            FileFormat = "QuickTime MOV";
                            break;
                        case "3GP":
                            FileFormat = "QuickTime 3GP";
                            break;
                        case "3G2":
                            FileFormat = "QuickTime 3GP2";
                            break;
                        case "OGM":
                            FileFormat = "OGG Media";
                            break;
                        case "MKV":
                            FileFormat = "Matroska";
                            break;
                        case "RM":
                            FileFormat = "RealMedia";
                            break;
                        case "MP2":
                            FileFormat = "MPEG-1 layer 2";
                            break;
                        case "MP3":
                            FileFormat = "MP3";
                            break;
                        case "OGG":
                            FileFormat = "OGG Vorbis";
                            break;
                        case "WAV":
                            FileFormat = "WAV";
                            break;
                        case "WMA":
                            FileFormat = "Windows Media Audio";
                            break;
                        case "AAC":
                            FileFormat = "AAC";
                            break;
                        case "M4A":
                            FileFormat = "MPEG-4 Audio";
                            break;
                    }
                }
            }
            catch
            {
                // An exception while reading the extension leaves FileFormat empty instead of
                // keeping an older value.
                FileFormat = string.Empty;
            }
        }

        #endregion
    }
}
