/*
 * Turns a DirectShow media subtype GUID into a short text label for display or logging.
 * SubTypeToString compares the GUID against a fixed sequence of MediaSubType constants and GUIDs
 * parsed from the string table, and returns the label of the first match. Most labels are
 * literals, but some are read from FeatureSwitch.StringTable by integer key. An unmatched GUID
 * falls through to a marked form of the GUID's own text. The method keeps no state, so calls do
 * not depend on one another and need no set order.
 */
using System;
using System.Runtime.CompilerServices;
using DirectShowLib;

namespace VisioForge.MediaFramework.DS
{
    /// <summary>
    /// Contains DirectShow helper functions.
    /// </summary>
    public static partial class DSHelper
    {
        /// <summary>
        /// SubTypeToString function converts media subtype to string.
        /// </summary>
        /// <param name="guid">Media subtype guid.</param>
        /// <returns>Media subtype.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string SubTypeToString(Guid guid)
        {
            // Guid equality compares all 16 bytes by value, so any GUID equal to the constant
            // matches, whichever object it came from. Checks run strictly top to bottom and the
            // first match returns, so if two constants held the same value, only the earlier label
            // could ever be produced.
            if (guid == MediaSubType.RGB32)
                return "V_RGB32";
            if (guid == MediaSubType.ARGB32)
                return "V_ARGB32";
            if (guid == MediaSubType.RGB24)
                return "V_RGB24";
            if (guid == MediaSubType.RGB565)
                return "V_RGB565";
            if (guid == MediaSubType.RGB555)
                return "V_RGB555";
            if (guid == MediaSubType.RGB8)
                return "V_RGB8";
            if (guid == MediaSubType.RGB4)
                return "V_RGB4";
            if (guid == MediaSubType.RGB1)
                return "V_RGB1";
            if (guid == MediaSubType.Overlay)
                return "V_Overlay";
            // Labels in this group carry a "VI_" prefix, while the RGB group above uses "V_".
            // Callers that parse or compare these labels see the prefix as part of the returned
            // text.
            if (guid == MediaSubType.MJPG)
                return "VI_MJPG";
            if (guid == MediaSubType.IJPG)
                return "VI_IJPG";
            if (guid == MediaSubType.TVMJ)
                return "VI_TVMJ";
            if (guid == MediaSubType.WAKE)
                return "VI_WAKE";
            if (guid == MediaSubType.CFCC)
                return "VI_CFCC";
            if (guid == MediaSubType.IF09)
                return "VI_IF09";
            // This label is not a literal. It is fetched from FeatureSwitch.StringTable by its
            // integer key when this branch is taken, so the returned text depends entirely on that
            // table and cannot be read from this method.
            if (guid == MediaSubType.CPLA)
                return FeatureSwitch.StringTable.GetString(12012);
            if (guid == MediaSubType.PLUM)
                return FeatureSwitch.StringTable.GetString(12084);
            if (guid == MediaSubType.MDVF)
                return FeatureSwitch.StringTable.GetString(12120);
            // MPEG-1 labels start with "M1". This group mixes literals with one string-table
            // lookup for the audio payload subtype.
            if (guid == MediaSubType.MPEG1Packet)
                return "M1_Packet";
            if (guid == MediaSubType.MPEG1Video)
                return "M1Video";
            if (guid == MediaSubType.MPEG1Audio)
                return "M1Audio";
            if (guid == MediaSubType.MPEG1Payload)
                return "M1_Payload";
            if (guid == MediaSubType.MPEG1AudioPayload)
                return FeatureSwitch.StringTable.GetString(12316);
            if (guid == MediaSubType.MPEG1System)
                return "M1_System";
            if (guid == MediaSubType.MPEG1VideoCD)
                return "M1_VCD";
            // Container-format subtypes (AVI, ASF, QuickTime movie) get labels beginning with an
            // underscore. The QuickTime codec subtypes that follow use a "QT_" prefix instead.
            if (guid == MediaSubType.Avi)
                return "_avi";
            if (guid == MediaSubType.Asf)
                return "_asf";
            if (guid == MediaSubType.QTMovie)
                return "_qt";
            if (guid == MediaSubType.QTRpza)
                return "QT_rpza";
            if (guid == MediaSubType.QTSmc)
                return "QT_smc";
            if (guid == MediaSubType.QTRle)
                return "QT_rle";
            if (guid == MediaSubType.QTJpeg)
                return "QT_jpeg";
            // The obsolete PCM constant is tested separately from MediaSubType.PCM. Each keeps its
            // own branch, and the obsolete one is tested first.
            if (guid == MediaSubType.PCMAudio_Obsolete)
                return FeatureSwitch.StringTable.GetString(12554);
            if (guid == MediaSubType.PCM)
                return "PCM";
            if (guid == MediaSubType.WAVE)
                return "WAVE";
            if (guid == MediaSubType.AU)
                return "AU";
            if (guid == MediaSubType.AIFF)
                return "AIFF";
            // MPEG-2 subtypes map to "MPEG2_"-prefixed labels. The Dolby AC3 label is again read
            // from the string table rather than written inline.
            if (guid == MediaSubType.Mpeg2Video)
                return "MPEG2_Video";
            if (guid == MediaSubType.Mpeg2Program)
                return "MPEG2_Program";
            if (guid == MediaSubType.Mpeg2Transport)
                return "MPEG2_Transport";
            if (guid == MediaSubType.Mpeg2Audio)
                return "MPEG2_Audio";
            if (guid == MediaSubType.DolbyAC3)
                return FeatureSwitch.StringTable.GetString(13752);
            if (guid == MediaSubType.DOLBY_AC3_SPDIF)
                return "DOLBY_AC3_SPDIF";
            if (guid == MediaSubType.RAW_SPORT)
                return "RAW_SPORT";
            if (guid == MediaSubType.SPDIF_TAG_241h)
                return "SPDIF_TAG_241h";
            if (guid == MediaSubType.CLJR)
                return "CLJR";
            if (guid == MediaSubType.IEEE_FLOAT)
                return "IEEE_FLOAT";
            if (guid == MediaSubType.DRM_Audio)
                return "DRM_Audio";
            if (guid == MediaSubType.DssVideo)
                return "Dss_Video";
            if (guid == MediaSubType.DssAudio)
                return "Dss_Audio";
            if (guid == MediaSubType.VPVideo)
                return "VP_Video";
            if (guid == MediaSubType.VPVBI)
                return "VBI";
            if (guid == MediaSubType.Line21_GOPPacket)
                return "Line21_GOPPacket";
            if (guid == MediaSubType.Line21_VBIRawData)
                return "Line21_VBIRawData";
            if (guid == MediaSubType.Line21_BytePair)
                return "Line21_BytePair";
            // Of the four DV subtypes, two return their literal names and two (dvsl, DVCS) return
            // string-table text.
            if (guid == MediaSubType.dvhd)
                return "dvhd";
            if (guid == MediaSubType.dvsl)
                return FeatureSwitch.StringTable.GetString(12658);
            if (guid == MediaSubType.DVSD)
                return "DVSD";
            if (guid == MediaSubType.DVCS)
                return FeatureSwitch.StringTable.GetString(12096);
            // Each analog broadcast standard gets its own "ANALOG_" label, one branch per
            // standard. SECAM_B is the exception, whose label is read from the string table.
            if (guid == MediaSubType.AnalogVideo_NTSC_M)
                return "ANALOG_NTSC_M";
            if (guid == MediaSubType.AnalogVideo_PAL_M)
                return "ANALOG_PAL_M";
            if (guid == MediaSubType.AnalogVideo_PAL_N)
                return "ANALOG_PAL_N";
            if (guid == MediaSubType.AnalogVideo_PAL_B)
                return "ANALOG_PAL_B";
            if (guid == MediaSubType.AnalogVideo_PAL_D)
                return "ANALOG_PAL_D";
            if (guid == MediaSubType.AnalogVideo_PAL_G)
                return "ANALOG_PAL_G";
            if (guid == MediaSubType.AnalogVideo_PAL_H)
                return "ANALOG_PAL_H";
            if (guid == MediaSubType.AnalogVideo_PAL_I)
                return "ANALOG_PAL_I";
            if (guid == MediaSubType.AnalogVideo_SECAM_B)
                return FeatureSwitch.StringTable.GetString(13340);
            if (guid == MediaSubType.AnalogVideo_SECAM_D)
                return "ANALOG_SECAM_D";
            if (guid == MediaSubType.AnalogVideo_SECAM_G)
                return "ANALOG_SECAM_G";
            if (guid == MediaSubType.AnalogVideo_SECAM_H)
                return "ANALOG_SECAM_H";
            if (guid == MediaSubType.AnalogVideo_SECAM_K)
                return "ANALOG_SECAM_K";
            if (guid == MediaSubType.AnalogVideo_SECAM_K1)
                return "ANALOG_SECAM_K1";
            if (guid == MediaSubType.AnalogVideo_SECAM_L)
                return "ANALOG_SECAM_L";
            if (guid == MediaSubType.AnalogVideo_PAL_N_COMBO)
                return "ANALOG_PAL_N_COMBO";
            // For these YUV packing formats the returned label is exactly the constant's name, for
            // example YUY2 yields "YUY2".
            if (guid == MediaSubType.UYVY)
                return "UYVY";
            if (guid == MediaSubType.Y411)
                return "Y411";
            if (guid == MediaSubType.Y41P)
                return "Y41P";
            if (guid == MediaSubType.YUY2)
                return "YUY2";
            if (guid == MediaSubType.YUYV)
                return "YUYV";
            if (guid == MediaSubType.Y211)
                return "Y211";
            if (guid == MediaSubType.YVU9)
                return "YVU9";
            if (guid == MediaSubType.YV12)
                return "YV12";
            if (guid == MediaSubType.IYUV)
                return "IYUV";
            if (guid == MediaSubType.CLPL)
                return "CLPL";
            if (guid == MediaSubType.YVYU)
                return "YVYU";
            // From here on, both the GUID being compared and its label come from the string table.
            // The comparison GUID is rebuilt with new Guid(string) each time execution reaches the
            // line. If the fetched text is null, the Guid constructor throws
            // ArgumentNullException, and if it is not a recognised GUID format it throws
            // FormatException, so these lines can throw where the earlier ones cannot.
            if (guid == new Guid(FeatureSwitch.StringTable.GetString(13774)))
                return FeatureSwitch.StringTable.GetString(13850);
            if (guid == new Guid(FeatureSwitch.StringTable.GetString(13882)))
                return FeatureSwitch.StringTable.GetString(13958);
            if (guid == new Guid(FeatureSwitch.StringTable.GetString(13990)))
                return FeatureSwitch.StringTable.GetString(14066);
            if (guid == new Guid(FeatureSwitch.StringTable.GetString(14076)))
                return FeatureSwitch.StringTable.GetString(14152);
            if (guid == new Guid(FeatureSwitch.StringTable.GetString(14164)))
                return FeatureSwitch.StringTable.GetString(14240);
            // Each of these ten branches parses its GUID text anew on every call that gets this
            // far. An unmatched input therefore costs 96 comparisons and ten lookups plus parses
            // before reaching the fallback.
            if (guid == new Guid(FeatureSwitch.StringTable.GetString(14250)))
                return FeatureSwitch.StringTable.GetString(14326);
            if (guid == new Guid(FeatureSwitch.StringTable.GetString(14336)))
                return FeatureSwitch.StringTable.GetString(14412);
            if (guid == new Guid(FeatureSwitch.StringTable.GetString(14432)))
                return FeatureSwitch.StringTable.GetString(14508);
            if (guid == new Guid(FeatureSwitch.StringTable.GetString(14528)))
                return FeatureSwitch.StringTable.GetString(14604);
            if (guid == new Guid(FeatureSwitch.StringTable.GetString(14616)))
                return FeatureSwitch.StringTable.GetString(14692);

            // Unrecognised subtypes are not an error. The result is "???" followed by
            // Guid.ToString() in its default hyphenated form of 36 characters, 39 characters in
            // all. A caller can detect the fallback by the "???" prefix, which none of the literal
            // labels above carry.
            return "???" + guid.ToString();
        }
    }
}
