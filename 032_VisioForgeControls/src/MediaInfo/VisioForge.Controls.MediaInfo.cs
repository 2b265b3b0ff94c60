/*
 * Works out a display name for a media file's container format from its extension, tests whether
 * two DirectShow video renderer filters can be created on the running machine, and turns a Windows
 * LCID into an English language name. FillFileFormat reads Filename and writes FileFormat, so
 * Filename must be set before it is called. The two Filter_Supported methods are static and
 * independent: each builds its own DirectShow filter graph, tries to add one filter by CLSID,
 * releases what it created and reports success as a bool. LanguageFromIndex is a pure lookup with
 * no shared state. The three properties expose backing fields that other members of the partial
 * class MediaInfoNV share.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using DirectShowLib;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.MediaInfo
{
    /// <summary>
    /// Helper class for MediaInfo.
    /// </summary>
    public partial class MediaInfoNV
    {
        /// <summary>
        /// Read/write flag backed by audioStreamsAllInOne. Its setter is public, unlike the DVD
        /// properties below, so any caller can change it, and no check is made on the value
        /// assigned.
        /// </summary>
        public bool Audio_Streams_AllInOne
        {
            
            // NoInlining stops the JIT from inlining this accessor, so every read is a real method
            // call. The attribute is on every accessor and method below.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns the backing field directly, with no lazy computation, so reading the
                // property has no side effects.
                return audioStreamsAllInOne;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                audioStreamsAllInOne = value;
            }
        }

        /// <summary>
        /// Int exposed from dvdAudioCurrentStream. The setter is private, so only code inside
        /// MediaInfoNV can assign it; outside callers see a read-only value.
        /// </summary>
        public int DVD_Audio_CurrentStream
        {
            
            // Returns whatever was last stored. The code shown never assigns the field, so before
            // any assignment it holds the int default of 0.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return dvdAudioCurrentStream;
            }
            
            // Private setter: assignments have to come from MediaInfoNV itself, which keeps
            // outside code from changing the stored DVD state.
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                dvdAudioCurrentStream = value;
            }
        }

        /// <summary>
        /// Int exposed from dvdAudioDefaultLanguage. It is read-only to outside callers in the same
        /// way as DVD_Audio_CurrentStream, and it is stored as a number, not a name.
        /// </summary>
        public int DVD_Audio_DefaultAudioLanguage
        {
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return dvdAudioDefaultLanguage;
            }
            
            // Private, like the other DVD setter, so only code inside the class writes the backing
            // field.
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                dvdAudioDefaultLanguage = value;
            }
        }

        /// <summary>
        /// Sets FileFormat from Filename's extension alone. The file is never opened, so a misnamed
        /// file gets the label of its name. FileFormat is assigned only when the extension matches
        /// a case. A null Filename, a name without an extension or an unlisted extension leaves
        /// FileFormat with its previous value. Only an exception resets it to an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FillFileFormat()
        {            
                // The try also covers GetExtension. Any exception raised here, for example by
                // GetExtension rejecting a malformed path, ends in the catch, which sets
                // FileFormat to an empty string instead of letting the error reach the caller.
                try
                {
                    // GetExtension returns the text from the last dot in the final path segment,
                    // dot included. For "C:\media\clip.Mp4" that is ".Mp4".
                    string extension = Path.GetExtension(Filename);
                    // GetExtension returns null only when Filename is null. A name with no dot, or
                    // one ending in a dot, gives an empty string instead. That passes this check,
                    // stays empty after the replace, and matches no case below.
                    if (extension == null)
                    {
                        // Returning early leaves FileFormat untouched rather than clearing it.
                        return;
                    }

                    string str = extension.ToUpper(CultureInfo.InvariantCulture).Replace(".", string.Empty);

                        // Exact string comparison with no default branch, so an extension such as
                        // "FLV" assigns nothing. Several extensions share a label, so FileFormat
                        // alone does not tell which extension was seen.
                        switch (str)
                        {
                            // Each case assigns and breaks. Only one label is ever written per
                            // call, and nothing is combined.
                            case "AVI": FileFormat = "AVI"; break;
                            // MPG and MPEG both give "MPEG 1/2". The label cannot say whether the
                            // stream is MPEG-1 or MPEG-2, because only the name is inspected.
                            case "MPG": FileFormat = "MPEG 1/2"; break;
                            case "MPS": FileFormat = "MPS"; break;
                            // Same label as MPG, so ".mpeg" and ".mpg" files are shown the same
                            // way.
                            case "MPEG": FileFormat = "MPEG 1/2"; break;
                            case "VOB": FileFormat = "VOB"; break;
                            // MP4, M4V and M4A get three different labels even though the
                            // extension is the only difference; the contents are not checked to
                            // confirm any of them.
                            case "MP4": FileFormat = "MPEG 4"; break;
                            case "M4V": FileFormat = "MPEG-4 Video"; break;
                            case "WMV": FileFormat = "Windows Media Video"; break;
                            // ASF gets a label separate from WMV, though both names start with
                            // "Windows Media".
                            case "ASF": FileFormat = "Windows Media Video (ASF)"; break;
                            case "MOV": FileFormat = "QuickTime MOV"; break;
                            // 3GP and 3G2 are told apart only by the last character of the
                            // extension.
                            case "3GP": FileFormat = "QuickTime 3GP"; break;
                            case "3G2": FileFormat = "QuickTime 3GP2"; break;
                            // OGM and OGG map to different labels, "OGG Media" and "OGG Vorbis",
                            // based on the extension alone.
                            case "OGM": FileFormat = "OGG Media"; break;
                            case "MKV": FileFormat = "Matroska"; break;
                            // Two-letter extension; after the dot is removed, "RM" must match
                            // exactly, so ".rmvb" does not reach this case.
                            case "RM": FileFormat = "RealMedia"; break;
                            case "MP2": FileFormat = "MPEG-1 layer 2"; break;
                            case "MP3": FileFormat = "MP3"; break;
                            // OGG is labelled as Vorbis audio even though an .ogg file is not
                            // inspected for what it contains.
                            case "OGG": FileFormat = "OGG Vorbis"; break;
                            case "WAV": FileFormat = "WAV"; break;
                            case "WMA": FileFormat = "Windows Media Audio"; break;
                            case "AAC": FileFormat = "AAC"; break;
                            // Last mapped extension. Anything not listed above falls out of the
                            // switch with FileFormat unchanged.
                            case "M4A": FileFormat = "MPEG-4 Audio"; break;
                        }

                 } catch { FileFormat = string.Empty; }
        }

        /// <summary>
        /// Reports whether a filter with the CLSID in evr can be created and added to a new
        /// DirectShow filter graph on this machine. A new graph is built on every call and the
        /// answer is not cached, so callers that ask often pay for a COM graph creation each time.
        /// Any exception, whether from creating the graph or from adding the filter, produces
        /// false, so the method does not throw for a missing filter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Filter_Supported_EVR()
        {
            // CLSID of the filter to probe. Guid parsing ignores case, so the mixed-case hex
            // digits here parse the same as all-lowercase ones.
            Guid evr = new Guid("FA10746C-9B63-4b6c-BC49-FC300EA5F256");
            // Starts false, so every path that does not get a non-null filter back reports
            // unsupported.
            bool R = false;
    
            // Covers graph creation, the add, and both releases, so a failure at any of these
            // steps becomes false.
            try
            {
                // new FilterGraph() creates the DirectShow filter graph manager COM object. The
                // cast to IFilterGraph2 queries that interface and throws InvalidCastException if
                // it is absent; the catch turns that into false.
                IFilterGraph2 m_FilterGraph = (IFilterGraph2)new FilterGraph();
                    
                IBaseFilter pFilter;                
                // The graph, the CLSID and a display name for the filter inside the graph are
                // passed in. A non-null return is the only success signal this method checks.
                pFilter = FilterGraphTools.AddFilterFromClsid(m_FilterGraph, evr, "EVR");
                    // A null result counts as unsupported without raising an exception, and R
                    // stays false.
                    if (pFilter != null )
                    {
                    R = true;
                        // The filter is used only as a probe and is never returned, so its runtime
                        // callable wrapper is released as soon as success is recorded.
                        Marshal.ReleaseComObject(pFilter);
                    }
                    // Runs whether or not a filter came back, so the graph is released in both
                    // outcomes that do not throw.
                    Marshal.ReleaseComObject(m_FilterGraph);
    
        }
        catch
    
        {
            // Any failure, including a COMException when a COM class cannot be created, is
            // reported as false rather than propagated to the caller.
            R = false;
    
        }
    
        // True only when the add call returned a filter and nothing threw before this point.
        return R;
      
        }

        /// <summary>
        /// Runs the same probe as Filter_Supported_EVR, using the CLSID in vmr and the graph name
        /// "VMR9": build a graph, add the filter, release both, and report whether a filter came
        /// back. The two probes share no state, so calling both costs two separate graph creations,
        /// and either can be called alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Filter_Supported_VMR9()
        {
                // CLSID of the filter this probe tries to create; it is written in lowercase,
                // which Guid parses the same as uppercase.
                Guid vmr = new Guid("51b4abf3-748f-4e3b-a276-c828330e926a");
                bool R = false;

                try
                {
                    // A separate graph from the EVR probe's, so the two results do not affect each
                    // other.
                    IFilterGraph2 m_FilterGraph = (IFilterGraph2)new FilterGraph();
                        
                        IBaseFilter pFilter;
                        // The display name "VMR9" only labels the filter inside this temporary
                        // graph. Success is judged solely by a non-null return.
                        pFilter = FilterGraphTools.AddFilterFromClsid(m_FilterGraph, vmr, "VMR9");
                        if (pFilter != null)
                        {
                            // Success is recorded before the release, so the result does not
                            // depend on the release call.
                            R = true;
                            Marshal.ReleaseComObject(pFilter);

                        }
                        // Released after the filter and whether or not the filter was found, as in
                        // the EVR probe.
                        Marshal.ReleaseComObject(m_FilterGraph);

                }
                catch
                {
                    // Returns false directly instead of assigning R. Callers see the same result
                    // as from the EVR probe's catch.
                    return false;
                }
                return R;
            
        }

        /// <summary>
        /// Maps a Windows LCID to a fixed English language name with an exact-match switch. No
        /// CultureInfo lookup is made, so the result does not depend on installed cultures or the
        /// current UI culture. The region is dropped: many LCIDs for one language return the same
        /// string. Every unlisted value, including 0 and negative numbers, returns "[Unknown
        /// language]", and the method never returns null. Localizable(false) marks these literals
        /// as not meant for translation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        public static string LanguageFromIndex(int index) // returns the name of the language using the LCID
        {
                // In an LCID, the low 10 bits hold the primary language and the bits above hold
                // the sublanguage. That is why 0x0409, 0x0809 and 0x0C09 share the low bits 0x009
                // and all return "English". Matching still uses the whole value: 0x4C09 also has
                // the low bits 0x009 but is not listed, so it falls to the default.
                switch (index)
                {
                    // Values below this one, and gaps between listed codes such as 0x0460 or
                    // 0x046B to 0x046F, reach the default and return "[Unknown language]".
                    case 0x0080:
                        {
                            return "Mongolian(Mongolian)";
                        }

                    case 0x0400:
                        {
                            return "Arabic";
                        }

                    case 0x0401:
                        {
                            return "Arabic";
                        }

                    case 0x0402:
                        {
                            return "Bulgarian";
                        }

                    case 0x0403:
                        {
                            return "Catalan";
                        }

                    case 0x0404:
                        {
                            return "Chinese(Traditional)";
                        }

                    case 0x0405:
                        {
                            return "Czech";
                        }

                    case 0x0406:
                        {
                            return "Danish";
                        }

                    case 0x0407:
                        {
                            return "German";
                        }

                    case 0x0408:
                        {
                            return "Greek";
                        }

                    // Worked case: LanguageFromIndex(0x0409) returns "English" here. 0x0809,
                    // 0x0C09 and the other English entries further down return the identical
                    // string, so the caller cannot tell the regions apart.
                    case 0x0409:
                        {
                            return "English";
                        }

                    case 0x040A:
                        {
                            return "Spanish";
                        }

                    case 0x040B:
                        {
                            return "Finnish";
                        }

                    case 0x040C:
                        {
                            return "French";
                        }

                    case 0x040D:
                        {
                            return "Hebrew";
                        }

                    case 0x040E:
                        {
                            return "Hungarian";
                        }

                    case 0x040F:
                        {
                            return "Icelandic";
                        }

                    case 0x0410:
                        {
                            return "Italian";
                        }

                    case 0x0411:
                        {
                            return "Japanese";
                        }

                    case 0x0412:
                        {
                            return "Korean";
                        }

                    case 0x0413:
                        {
                            return "Dutch";
                        }

                    case 0x0414:
                        {
                            return "Norwegian";
                        }

                    case 0x0415:
                        {
                            return "Polish";
                        }

                    case 0x0416:
                        {
                            return "Portuguese";
                        }

                    case 0x0417:
                        {
                            return "Rhaeto";
                        }

                    case 0x0418:
                        {
                            return "Romanian";
                        }

                    case 0x0419:
                        {
                            return "Russian";
                        }

                    case 0x041A:
                        {
                            return "Croatian";
                        }

                    case 0x041B:
                        {
                            return "Slovak";
                        }

                    case 0x041C:
                        {
                            return "Albanian";
                        }

                    case 0x041D:
                        {
                            return "Swedish";
                        }

                    case 0x041E:
                        {
                            return "Thai";
                        }

                    case 0x041F:
                        {
                            return "Turkish";
                        }

                    case 0x0420:
                        {
                            return "Urdu";
                        }

                    case 0x0421:
                        {
                            return "Indonesian";
                        }

                    case 0x0422:
                        {
                            return "Ukrainian";
                        }

                    case 0x0423:
                        {
                            return "Belarusian";
                        }

                    case 0x0424:
                        {
                            return "Slovenian";
                        }

                    case 0x0425:
                        {
                            return "Estonian";
                        }

                    case 0x0426:
                        {
                            return "Latvian";
                        }

                    case 0x0427:
                        {
                            return "Lithuanian";
                        }

                    case 0x0428:
                        {
                            return "Tajik";
                        }

                    case 0x0429:
                        {
                            return "Farsi";
                        }

                    case 0x042A:
                        {
                            return "Vietnamese";
                        }

                    case 0x042B:
                        {
                            return "Armenian";
                        }

                    case 0x042C:
                        {
                            return "Azeri(Latin)";
                        }

                    case 0x042D:
                        {
                            return "Basque";
                        }

                    case 0x042E:
                        {
                            return "Sorbian";
                        }

                    case 0x042F:
                        {
                            return "Macedonian";
                        }

                    case 0x0430:
                        {
                            return "Sutu";
                        }

                    case 0x0431:
                        {
                            return "Tsonga";
                        }

                    case 0x0432:
                        {
                            return "Tswana";
                        }

                    case 0x0433:
                        {
                            return "Venda";
                        }

                    case 0x0434:
                        {
                            return "Xhosa";
                        }

                    case 0x0435:
                        {
                            return "Zulu";
                        }

                    case 0x0436:
                        {
                            return "Afrikaans";
                        }

                    case 0x0437:
                        {
                            return "Georgian";
                        }

                    case 0x0438:
                        {
                            return "Faeroese";
                        }

                    case 0x0439:
                        {
                            return "Hindi";
                        }

                    case 0x043A:
                        {
                            return "Maltese";
                        }

                    case 0x043B:
                        {
                            return "Sami";
                        }

                    case 0x043C:
                        {
                            return "Gaelic";
                        }

                    case 0x043D:
                        {
                            return "Yiddish";
                        }

                    case 0x043E:
                        {
                            return "Malay";
                        }

                    case 0x043F:
                        {
                            return "Kazakh";
                        }

                    case 0x0440:
                        {
                            return "Kyrgyz(Cyrillic)";
                        }

                    case 0x0441:
                        {
                            return "Swahili";
                        }

                    case 0x0442:
                        {
                            return "Turkmen";
                        }

                    case 0x0443:
                        {
                            return "Uzbek(Latin)";
                        }

                    case 0x0444:
                        {
                            return "Tatar";
                        }

                    case 0x0445:
                        {
                            return "Bengali";
                        }

                    case 0x0446:
                        {
                            return "Punjabi(Gurmukhi)";
                        }

                    case 0x0447:
                        {
                            return "Gujarati";
                        }

                    case 0x0448:
                        {
                            return "Oriya";
                        }

                    case 0x0449:
                        {
                            return "Tamil";
                        }

                    case 0x044A:
                        {
                            return "Telugu";
                        }

                    case 0x044B:
                        {
                            return "Kannada";
                        }

                    case 0x044C:
                        {
                            return "Malayalam";
                        }

                    case 0x044D:
                        {
                            return "Assamese";
                        }

                    case 0x044E:
                        {
                            return "Marathi";
                        }

                    case 0x044F:
                        {
                            return "Sanskrit";
                        }

                    case 0x0450:
                        {
                            return "Mongolian(Cyrillic)";
                        }

                    case 0x0451:
                        {
                            return "Tibetan";
                        }

                    case 0x0452:
                        {
                            return "Welsh";
                        }

                    case 0x0453:
                        {
                            return "Khmer";
                        }

                    case 0x0454:
                        {
                            return "Lao";
                        }

                    case 0x0455:
                        {
                            return "Burmese";
                        }

                    case 0x0456:
                        {
                            return "Galician";
                        }

                    case 0x0457:
                        {
                            return "Konkani";
                        }

                    case 0x0458:
                        {
                            return "Manipuri";
                        }

                    case 0x0459:
                        {
                            return "Sindhi";
                        }

                    case 0x045A:
                        {
                            return "Syriac";
                        }

                    case 0x045B:
                        {
                            return "Sinhalese";
                        }

                    case 0x045C:
                        {
                            return "Cherokee";
                        }

                    case 0x045D:
                        {
                            return "Inuktitut";
                        }

                    case 0x045E:
                        {
                            return "Amharic(Ethiopic)";
                        }

                    case 0x045F:
                        {
                            return "Tamazight(Berber / Arabic)";
                        }

                    case 0x0461:
                        {
                            return "Nepali";
                        }

                    case 0x0462:
                        {
                            return "Frisian";
                        }

                    case 0x0463:
                        {
                            return "Pashto";
                        }

                    case 0x0464:
                        {
                            return "Filipino";
                        }

                    case 0x0465:
                        {
                            return "Divehi";
                        }

                    case 0x0466:
                        {
                            return "Edo";
                        }

                    case 0x0467:
                        {
                            return "Fulfulde";
                        }

                    case 0x0468:
                        {
                            return "Hausa";
                        }

                    case 0x0469:
                        {
                            return "Ibibio";
                        }

                    case 0x046A:
                        {
                            return "Yoruba";
                        }

                    case 0x0470:
                        {
                            return "Igbo";
                        }

                    case 0x0471:
                        {
                            return "Kanuri";
                        }

                    case 0x0472:
                        {
                            return "Oromo";
                        }

                    case 0x0473:
                        {
                            return "Tigrigna";
                        }

                    case 0x0474:
                        {
                            return "Guarani";
                        }

                    case 0x0475:
                        {
                            return "Hawaiian";
                        }

                    case 0x0476:
                        {
                            return "Latin";
                        }

                    case 0x0477:
                        {
                            return "Somali";
                        }

                    case 0x0478:
                        {
                            return "Yi";
                        }

                    case 0x0479:
                        {
                            return "Papiamentu";
                        }

                    // First code above the 0x04xx block. Its low 10 bits are 0x001, the same as
                    // 0x0401, and it likewise returns "Arabic".
                    case 0x0801:
                        {
                            return "Arabic";
                        }

                    case 0x0804:
                        {
                            return "Chinese(Simplified)";
                        }

                    case 0x0807:
                        {
                            return "German";
                        }

                    case 0x0809:
                        {
                            return "English";
                        }

                    case 0x080A:
                        {
                            return "Spanish";
                        }

                    case 0x080C:
                        {
                            return "French";
                        }

                    case 0x0810:
                        {
                            return "Italian";
                        }

                    // Shares the low bits 0x012 with 0x0412 but returns "Korean(Johab)" instead of
                    // "Korean", so names here are not derived from the low bits alone.
                    case 0x0812:
                        {
                            return "Korean(Johab)";
                        }

                    case 0x0813:
                        {
                            return "Dutch";
                        }

                    case 0x0814:
                        {
                            return "Norwegian";
                        }

                    case 0x0816:
                        {
                            return "Portuguese";
                        }

                    case 0x0818:
                        {
                            return "Romanian";
                        }

                    case 0x0819:
                        {
                            return "Russian";
                        }

                    case 0x081A:
                        {
                            return "Serbian(Latin)";
                        }

                    case 0x081D:
                        {
                            return "Swedish";
                        }

                    case 0x0820:
                        {
                            return "Urdu";
                        }

                    case 0x0827:
                        {
                            return "Classic Lithuanian";
                        }

                    case 0x082C:
                        {
                            return "Azeri(Cyrillic)";
                        }

                    case 0x083C:
                        {
                            return "Gaelic";
                        }

                    case 0x083E:
                        {
                            return "Malay";
                        }

                    case 0x0843:
                        {
                            return "Uzbek(Cyrillic)";
                        }

                    case 0x0845:
                        {
                            return "Bengali";
                        }

                    case 0x0846:
                        {
                            return "Punjabi(Arabic)";
                        }

                    // Shares the low bits 0x051 with 0x0451, which returns "Tibetan", yet returns
                    // "Dzongkha". Each entry is an independent mapping, and changing one does not
                    // change its neighbours.
                    case 0x0851:
                        {
                            return "Dzongkha";
                        }

                    // Returns the same name as 0x0459, so two codes for one language collapse into
                    // one string.
                    case 0x0859:
                        {
                            return "Sindhi";
                        }

                    case 0x085F:
                        {
                            return "Tamazight(Latin)";
                        }

                    case 0x0861:
                        {
                            return "Nepali";
                        }

                    case 0x0873:
                        {
                            return "Tigrigna";
                        }

                    case 0x0C01:
                        {
                            return "Arabic";
                        }

                    case 0x0C04:
                        {
                            return "Chinese(Traditional)";
                        }

                    case 0x0C07:
                        {
                            return "German";
                        }

                    case 0x0C09:
                        {
                            return "English";
                        }

                    case 0x0C0A:
                        {
                            return "Spanish";
                        }

                    case 0x0C0C:
                        {
                            return "French";
                        }

                    case 0x0C1A:
                        {
                            return "Serbian(Cyrillic)";
                        }

                    // Low bits 0x001 again; from here on, each English, Spanish, French, German
                    // and Arabic code maps back to the same five names.
                    case 0x1001:
                        {
                            return "Arabic";
                        }

                    case 0x1004:
                        {
                            return "Chinese(Simplified)";
                        }

                    case 0x1007:
                        {
                            return "German";
                        }

                    case 0x1009:
                        {
                            return "English";
                        }

                    case 0x100A:
                        {
                            return "Spanish";
                        }

                    case 0x100C:
                        {
                            return "French";
                        }

                    case 0x101A:
                        {
                            return "Croatian";
                        }

                    case 0x1401:
                        {
                            return "Arabic";
                        }

                    case 0x1404:
                        {
                            return "Chinese(Simplified)";
                        }

                    case 0x1407:
                        {
                            return "German";
                        }

                    case 0x1409:
                        {
                            return "English";
                        }

                    case 0x140A:
                        {
                            return "Spanish";
                        }

                    case 0x140C:
                        {
                            return "French";
                        }

                    case 0x1801:
                        {
                            return "Arabic";
                        }

                    case 0x1809:
                        {
                            return "English";
                        }

                    case 0x180A:
                        {
                            return "Spanish";
                        }

                    case 0x180C:
                        {
                            return "French";
                        }

                    case 0x1C01:
                        {
                            return "Arabic";
                        }

                    case 0x1C09:
                        {
                            return "English";
                        }

                    case 0x1C0A:
                        {
                            return "Spanish";
                        }

                    case 0x1C0C:
                        {
                            return "French";
                        }

                    case 0x2001:
                        {
                            return "Arabic";
                        }

                    // Low bits 0x008 match 0x0408, and the name returned is again "Greek".
                    case 0x2008:
                        {
                            return "Greek";
                        }

                    case 0x2009:
                        {
                            return "English";
                        }

                    case 0x200A:
                        {
                            return "Spanish";
                        }

                    case 0x200C:
                        {
                            return "French";
                        }

                    case 0x2401:
                        {
                            return "Arabic";
                        }

                    case 0x2409:
                        {
                            return "English";
                        }

                    case 0x240A:
                        {
                            return "Spanish";
                        }

                    case 0x240C:
                        {
                            return "French";
                        }

                    case 0x2809:
                        {
                            return "English";
                        }

                    case 0x280A:
                        {
                            return "Spanish";
                        }

                    case 0x280C:
                        {
                            return "French";
                        }

                    case 0x2C01:
                        {
                            return "Arabic";
                        }

                    case 0x2C09:
                        {
                            return "English";
                        }

                    case 0x2C0A:
                        {
                            return "Spanish";
                        }

                    case 0x2C0C:
                        {
                            return "French";
                        }

                    case 0x3001:
                        {
                            return "Arabic";
                        }

                    case 0x3009:
                        {
                            return "English";
                        }

                    case 0x300A:
                        {
                            return "Spanish";
                        }

                    case 0x300C:
                        {
                            return "French";
                        }

                    case 0x3401:
                        {
                            return "Arabic";
                        }

                    case 0x3409:
                        {
                            return "English";
                        }

                    case 0x340A:
                        {
                            return "Spanish";
                        }

                    case 0x340C:
                        {
                            return "French";
                        }

                    case 0x3801:
                        {
                            return "Arabic";
                        }

                    case 0x3809:
                        {
                            return "English";
                        }

                    case 0x380A:
                        {
                            return "Spanish";
                        }

                    case 0x380C:
                        {
                            return "French";
                        }

                    case 0x3C01:
                        {
                            return "Arabic";
                        }

                    case 0x3C09:
                        {
                            return "English";
                        }

                    case 0x3C0A:
                        {
                            return "Spanish";
                        }

                    case 0x3C0C:
                        {
                            return "French";
                        }

                    case 0x4001:
                        {
                            return "Arabic";
                        }

                    case 0x4009:
                        {
                            return "English";
                        }

                    case 0x400A:
                        {
                            return "Spanish";
                        }

                    // English codes stop at 0x4809 in this list, so 0x4C09 and higher English
                    // variants are not recognised.
                    case 0x4409:
                        {
                            return "English";
                        }

                    case 0x440A:
                        {
                            return "Spanish";
                        }

                    case 0x4809:
                        {
                            return "English";
                        }

                    case 0x480A:
                        {
                            return "Spanish";
                        }

                    case 0x4C0A:
                        {
                            return "Spanish";
                        }

                    case 0x500A:
                        {
                            return "Spanish";
                        }

                    case 0x540A:
                        {
                            return "Spanish";
                        }

                    // 0xE40A is 58378 in decimal, well inside int range. Its low 10 bits are
                    // 0x00A, as in 0x040A, so it also yields "Spanish".
                    case 0xE40A:
                        {
                            return "Spanish";
                        }

                    // Largest listed value. Its low bits 0x00C match 0x040C, giving "French", and
                    // any int above it returns the default.
                    case 0xE40C:
                        {
                            return "French";
                        }

                    // Fallback for every unlisted int. It returns a bracketed marker rather than
                    // null or an exception, so the result can be shown directly, but a caller that
                    // needs to detect a miss must compare against this exact text.
                    default:
                        {
                            return "[Unknown language]";
                        }

                }
            }
        }
}
