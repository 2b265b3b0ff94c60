/*
 * Maps DirectShow format information to display text. AudioTagToString turns a numeric audio
 * format tag into a label through a fixed switch. GetMediaTypeDescription builds a one-line
 * summary of a VFVideoCaptureFormat by branching on its FormatType, reading resolution,
 * compression and bit depth from whichever header matches that type. Types with no branch of their
 * own fall back to MajorTypeToString, SubTypeToString and FormatTypeToString from elsewhere in
 * DSHelper. Both methods are static and read no fields here.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using DirectShowLib;

namespace VisioForge.MediaFramework.DS
{
    /// <summary>
    /// Helper class for DirectShow.
    /// </summary>
    public static partial class DSHelper
    {
        /// <summary>
        /// Convert audio format tag to string.
        /// </summary>
        /// <param name="code">Code.</param>
        /// <returns>String.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string AudioTagToString(int code)
        {
            // Stays empty when no case matches, so any tag not listed below, including zero or
            // negative values, yields an empty string rather than an exception; callers must treat
            // empty as unknown.
            var result = string.Empty;

            // Each case matches one exact value and there are no ranges, so 0x1001 gives "Olivetti
            // ADPCM" while 0x1005, which has no case, falls through to the empty result.
            switch (code)
            {
                case 0x1:
                    result = "PCM";
                    break;
                case 0x2:
                    result = "ADPCM";
                    break;
                // Some tags have no descriptive name and instead return their own value written as
                // four hex digits, so 0x3 gives "Format tag 0x0003"; callers can spot these by the
                // "Format tag" prefix.
                case 0x3:
                    result = "Format tag 0x0003";
                    break;
                case 0x5:
                    result = "Format tag 0x0005";
                    break;
                case 0x6:
                    result = "G711 Alaw-PCM";
                    break;
                case 0x7:
                    result = "G711 MU-Law-PCM";
                    break;
                case 0x10:
                    result = "OKI ADPCM";
                    break;
                case 0x11:
                    result = "DIVACT ADPCM";
                    break;
                case 0x12:
                    result = "Speex ADPCM";
                    break;
                case 0x13:
                    result = "Format tag 0x0013";
                    break;
                case 0x14:
                    result = "Format tag 0x0014";
                    break;
                case 0x15:
                    result = "Format tag 0x0015";
                    break;
                case 0x16:
                    result = "Format tag 0x0016";
                    break;
                case 0x17:
                    result = "Format tag 0x0017";
                    break;
                case 0x18:
                    result = "Format tag 0x0018";
                    break;
                case 0x20:
                    result = "Format tag 0x0020";
                    break;
                case 0x21:
                    result = "Format tag 0x0021";
                    break;
                case 0x22:
                    result = "Format tag 0x0022";
                    break;
                case 0x23:
                    result = "Format tag 0x0023";
                    break;
                case 0x24:
                    result = "Format tag 0x0024";
                    break;
                case 0x25:
                    result = "Format tag 0x0025";
                    break;
                case 0x26:
                    result = "Format tag 0x0026";
                    break;
                case 0x30:
                    result = "EBU PCM-21 Annex B";
                    break;
                case 0x31:
                    result = "MS GSM 6.10";
                    break;
                case 0x32:
                    result = "MSN Audio";
                    break;
                case 0x33:
                    result = "Format tag 0x0033";
                    break;
                case 0x34:
                    result = "Format tag 0x0034";
                    break;
                case 0x35:
                    result = "Format tag 0x0035";
                    break;
                case 0x36:
                    result = "Format tag 0x0036";
                    break;
                case 0x37:
                    result = "Format tag 0x0037";
                    break;
                case 0x38:
                    result = "Format tag 0x0038";
                    break;
                case 0x39:
                    result = "Format tag 0x0039";
                    break;
                case 0x3A:
                    result = "Format tag 0x003A";
                    break;
                case 0x3B:
                    result = "Format tag 0x003B";
                    break;
                case 0x3C:
                    result = "Format tag 0x003C";
                    break;
                case 0x3D:
                    result = "Format tag 0x003D";
                    break;
                case 0x40:
                    result = "CCITT G.721";
                    break;
                case 0x41:
                    result = "Format tag 0x0041";
                    break;
                case 0x50:
                    result ="MPEG 1";
                    break;
                case 0x55:
                    result = "MPEG 1 Layer 3";
                    break;
                case 0X60:
                    result = "MPEG 1 ACM";
                    break;
                case 0x61:
                    result = "Format tag 0x0061";
                    break;
                case 0x62:
                    result = "Format tag 0x0062";
                    break;
                case 0x63:
                    result = "Format tag 0x0063";
                    break;
                case 0x64:
                    result = "Format tag 0x0064";
                    break;
                case 0x65:
                    result = "Format tag 0x0065";
                    break;
                case 0x66:
                    result = "Format tag 0x0066";
                    break;
                case 0x67:
                    result = "Format tag 0x0067";
                    break;
                case 0x75:
                    result = "Format tag 0x0075";
                    break;
                case 0x80:
                    result = "Format tag 0x0080";
                    break;
                case 0x100:
                    result = "Creative Labs ADPCM";
                    break;
                case 0x200:
                    result = "FM TOWNS SND";
                    break;
                case 0x202:
                    result = "Format tag 0x0202";
                    break;
                case 0x203:
                    result = "Format tag 0x0203";
                    break;
                case 0x220:
                    result = "Format tag 0x0220";
                    break;
                case 0x300:
                    result = "Format tag 0x0300";
                    break;
                case 0x400:
                    result = "Format tag 0x0400";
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
                    result = "LH Codec";
                    break;
                case 0x1400:
                    result = "A-Law";
                    break;

            }

            // The returned string is never null, so callers can concatenate or compare it without
            // a null check.
            return result;
        }

        /// <summary>
        /// Convert media type to human readable string.
        /// </summary>
        /// <param name="format">Format.</param>
        /// <returns>String.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMediaTypeDescription(VFVideoCaptureFormat format)
        {
            // A null format returns this empty string unchanged, and the appending branches below
            // build on it.
            string desc = string.Empty;

            if (format != null)
            {
                // Branches are tested in order and only the first matching FormatType is used. The
                // video branches take size and compression from different headers, so a new format
                // type needs its own branch before the final else.
                if (format.FormatType == FormatType.VideoInfo)
                {
                    // Assumes VIH holds a VideoInfoHeader for this format type, because the
                    // explicit cast throws InvalidCastException otherwise. For a 640x480 format
                    // with 24 bits per pixel, the result is "640x480, " followed by the GetFOURCC
                    // text for the compression code and then ", 24bits".
                    desc = desc + format.Width + "x" + format.Height + ", " + GetFOURCC(((VideoInfoHeader)format.VIH).BmiHeader.Compression) + ", " + ((VideoInfoHeader)format.VIH).BmiHeader.BitCount + "bits";
                }
                else if (format.FormatType == FormatType.VideoInfo2)
                {
                    // Uses the same layout as the VideoInfo case but reads compression and bit
                    // count from VIH2's bitmap header, while width and height still come from the
                    // format itself.
                    desc = desc + format.Width + "x" + format.Height + ", " + GetFOURCC(format.VIH2.BmiHeader.Compression) + ", " + format.VIH2.BmiHeader.BitCount + "bits";
                }
                else if (format.FormatType == FormatType.MpegVideo)
                {
                    // The MpegVideo label is appended first and the size part after it, giving
                    // "MpegVideo, 640x480, ..." with compression and bit count taken from the
                    // MPEG1 header.
                    desc += "MpegVideo";
                    desc = desc + ", " + format.Width + "x" + format.Height + ", " + GetFOURCC(format.MPEG1.hdr.BmiHeader.Compression) + ", " + format.MPEG1.hdr.BmiHeader.BitCount + "bits";
                }
                else if (format.FormatType == FormatType.Mpeg2Video)
                {
                    // Unlike the other video cases, this assigns rather than appends. It also
                    // takes width and height from the MPEG2 bitmap header instead of format.Width
                    // and format.Height, so the reported size follows that header.
                    desc = "Mpeg2Video, " + format.MPEG2.HDR.BmiHeader.Width + "x" + format.MPEG2.HDR.BmiHeader.Height + ", " + GetFOURCC(format.MPEG2.HDR.BmiHeader.Compression) + ", " + format.MPEG2.HDR.BmiHeader.BitCount + "bits";
                }
                else if (format.FormatType == FormatType.DvInfo)
                {
                    // This type and the three audio and stream types after it get a fixed label
                    // only, with no size, compression or bit depth.
                    desc += "DVVideo";
                }
                else if (format.FormatType == FormatType.DolbyAC3)
                {
                    desc += "Dolby AC3";
                }
                else if (format.FormatType == FormatType.Mpeg2Audio)
                {
                    desc += "Mpeg2Audio";
                }
                else if (format.FormatType == FormatType.MpegStreams)
                {
                    desc += "MpegStreams";
                }
                else
                {
                    // Any other format type is described by its major type, subtype and format
                    // type names, producing text of the form "Format: X, Subtype: Y, Z" from the
                    // three string helpers.
                    desc = $"Format: {MajorTypeToString(format.MajorType)}, Subtype: {SubTypeToString(format.SubType)}, {FormatTypeToString(format.FormatType)}";
                }
            }

            // Empty only for a null format, because each non-null branch writes at least a literal
            // label or a size string.
            return desc;
        }
    }
}
