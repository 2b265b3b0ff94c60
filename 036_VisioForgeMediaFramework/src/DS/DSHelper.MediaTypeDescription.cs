/*
 * Builds readable text for DirectShow media types, mainly for logs and diagnostics.
 * GetMediaTypeDescription picks a branch by the format GUID. For video and audio formats it copies
 * the unmanaged format block into the matching header struct and prints its size, codec and sample
 * fields. For other known formats it returns a fixed label. For any format it does not know, it
 * falls back to naming the major type, subtype and format through MajorTypeToString and its
 * sibling converters.
 */
namespace VisioForge.MediaFramework.DS
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using DirectShowLib;

    /// <summary>
    /// DirectShow helper.
    /// </summary>
    public static partial class DSHelper
    {
        /// <summary>
        /// Gets the media type description.
        /// </summary>
        /// <param name="mediaType">Type of the media.</param>
        /// <returns>
        /// String presentation of the media type.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMediaTypeDescription(AMMediaType mediaType)
        {
            // Starting from an empty string means a null media type, or a parsed format with no
            // format block, yields "" rather than null.
            string desc = string.Empty;

            // A null argument is not an error here; the empty branch skips every field access and
            // returns "".
            if (mediaType == null)
            {
            }
            else if (mediaType.formatType == FormatType.VideoInfo)
            {
                // The block is only marshaled when formatSize is non-zero, so formatPtr is never
                // read for a type that carries no format block.
                if (mediaType.formatSize > 0)
                {
                    VideoInfoHeader hdr = (VideoInfoHeader)Marshal.PtrToStructure(mediaType.formatPtr, typeof(VideoInfoHeader));
                    // For example, a 640 by 480 header with BitCount 24 gives "640 x 480
                    // Compression: " plus the FOURCC text, then " BitCount: 24 bpp".
                    desc += hdr.BmiHeader.Width + " x " + hdr.BmiHeader.Height + " Compression: " + GetFOURCC(hdr.BmiHeader.Compression) + " BitCount: " + hdr.BmiHeader.BitCount.ToString() + " bpp";
                }
            }
            else if (mediaType.formatType == FormatType.Mpeg2Video)
            {
                // The label is appended before the size check, so an MPEG-2 type with no format
                // block still returns "FORMAT_Mpeg2Video ".
                desc += "FORMAT_Mpeg2Video ";
                if (mediaType.formatSize > 0)
                {
                    // The video dimensions are read from the header nested in the MPEG-2 struct's
                    // HDR field, not from the struct's own top level.
                    MPEG2VideoInfo hdr = (MPEG2VideoInfo)Marshal.PtrToStructure(mediaType.formatPtr, typeof(MPEG2VideoInfo));
                    desc += "Size: " + hdr.HDR.BmiHeader.Width + " x " + hdr.HDR.BmiHeader.Height + " Compression: " + GetFOURCC(hdr.HDR.BmiHeader.Compression) + " BitCount: " + hdr.HDR.BmiHeader.BitCount.ToString() + " bpp";
                }
            }
            else if (mediaType.formatType == FormatType.MpegVideo)
            {
                desc += "FORMAT_MpegVideo ";
                if (mediaType.formatSize > 0)
                {
                    // As in the MPEG-2 branch, width, height and bit depth come from the nested
                    // hdr header.
                    MPEG1VideoInfo hdr = (MPEG1VideoInfo)Marshal.PtrToStructure(mediaType.formatPtr, typeof(MPEG1VideoInfo));
                    desc += "Size: " + hdr.hdr.BmiHeader.Width + " x " + hdr.hdr.BmiHeader.Height + " Compression: " + GetFOURCC(hdr.hdr.BmiHeader.Compression) + " BitCount: " + hdr.hdr.BmiHeader.BitCount + " bpp";
                }
            }
            else if (mediaType.formatType == FormatType.WaveEx)
            {
                if (mediaType.formatSize > 0)
                {
                    WaveFormatEx hdr = (WaveFormatEx)Marshal.PtrToStructure(mediaType.formatPtr, typeof(WaveFormatEx));
                    // The audio text starts with the format tag's name, then adds the rate, depth
                    // and channel count, so 44100 Hz, 16-bit stereo ends in " 44100 Hz 16 bits per
                    // sample 2-channel".
                    desc += AudioTagToString(hdr.wFormatTag);
                    desc += " " + hdr.nSamplesPerSec + " Hz " + hdr.wBitsPerSample + " bits per sample " + hdr.nChannels + "-channel";
                }
            }
            else if (mediaType.formatType == FormatType.VideoInfo2)
            {
                if (mediaType.formatSize > 0)
                {
                    VideoInfoHeader2 hdr = (VideoInfoHeader2)Marshal.PtrToStructure(mediaType.formatPtr, typeof(VideoInfoHeader2));
                    desc += hdr.BmiHeader.Width + " x " + hdr.BmiHeader.Height + " Compression: " + GetFOURCC(hdr.BmiHeader.Compression) + " BitCount: " + hdr.BmiHeader.BitCount + " bpp";
                }
            }
            else if (mediaType.formatType == FormatType.DvInfo)
            {
                // DV, MPEG stream, MPEG-2 audio and AC-3 formats get a fixed label only; their
                // format blocks are never parsed.
                desc += "DVINFO";
            }
            else if (mediaType.formatType == FormatType.MpegStreams)
            {
                desc += "FORMAT_MpegStreams";
            }
            else if (mediaType.formatType == FormatType.Mpeg2Audio)
            {
                desc += "FORMAT_Mpeg2Audio";
            }
            else if (mediaType.formatType == FormatType.DolbyAC3)
            {
                desc += "FORMAT_DolbyAC3 ";
            }
            else
            {
                // This branch replaces desc instead of appending to it, which is equivalent
                // because desc is still empty here.
                desc = "MediaType = " + MajorTypeToString(mediaType.majorType) + ", SubType = " + SubTypeToString(mediaType.subType) + ", Format = " + FormatTypeToString(mediaType.formatType);
            }

            return desc;
        }

        /// <summary>
        /// Majors the type to string.
        /// </summary>
        /// <param name="guid">The GUID.</param>
        /// <returns>String presentation if specified media type.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MajorTypeToString(Guid guid)
        {
            // The GUID is checked against each known major type in turn, and the first match
            // returns its label.
            if (guid == MediaType.LMRT)
            {
                return "LMRT";
            }
            else if (guid == MediaType.Interleaved)
            {
                return "Interleaved";
            }
            else if (guid == MediaType.Video)
            {
                return "Video";
            }
            else if (guid == MediaType.Texts)
            {
                return "Text";
            }
            else if (guid == MediaType.Audio)
            {
                return "Audio";
            }
            else if (guid == MediaType.Stream)
            {
                return "Stream";
            }
            else if (guid == MediaType.Midi)
            {
                return "MIDI";
            }
            else if (guid == MediaType.ScriptCommand)
            {
                return "TextScript";
            }
            else if (guid == MediaType.AnalogVideo)
            {
                return "AnalogVideo";
            }
            else if (guid == MediaType.AnalogAudio)
            {
                return "AnalogAudio";
            }
            else if (guid == MediaType.AuxLine21Data)
            {
                return "AUXLine21Data";
            }
            else if (guid == MediaType.File)
            {
                return "File";
            }
            else if (guid == MediaType.VBI)
            {
                return "VBI";
            }
            else if (guid == MediaType.Timecode)
            {
                return "Timecode";
            }
            else if (guid == MediaType.URLStream)
            {
                return "URL Stream";
            }
            else if (guid == MediaType.Mpeg2Sections)
            {
                return "MediaType.Mpeg2Sections";
            }
            else if (guid == new Guid("0482DDE1-7817-11CF-8A03-00AA006ECB65"))
            {
                return "VideoStreamEVRPresenter";
            }
            else if (guid == new Guid("{15FA8771-0DDC-4D3A-885F-26181C1B045E}"))
            {
                return "Subtitle";
            }

            // Any GUID that matches no branch returns "Unknown (" followed by the GUID's string
            // form, so unrecognised types can still be told apart in output.
            return "Unknown (" + guid;
        }
    }
}
