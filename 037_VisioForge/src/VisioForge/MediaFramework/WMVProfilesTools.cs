/*
 * Lists the Windows Media audio and video codecs installed on the machine, using the codec-info
 * interfaces that the Windows Media Format profile manager exposes, and fills caller lists with
 * codec objects and their formats or with bare codec names. For each codec the two detailed
 * enumerators try four enumeration settings in turn: VBR off, VBR with one pass, and VBR with two
 * passes, which is tried twice and tagged as peak-bitrate and then unconstrained. After each
 * setting the codec accepts, they read every format it reports and tag it with that stream mode.
 * Audio formats are decoded from their WaveFormatEx block and renamed through
 * GetAudioFormatFriendlyName, while video formats keep their stream name and raw media type. The
 * string overloads run the full enumeration and copy out only the codec names, and exceptions in
 * the detailed enumerators are swallowed, so callers get an empty or partial list instead.
 */
namespace VisioForge.MediaFramework
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;

    using DirectShowLib;
    using WindowsMediaLib;
    using WindowsMediaLib.Defs;
    using VisioForge.Types;

    /// <summary>
    /// WMV profiles tools.
    /// </summary>
    public static class WMVProfilesTools
    {
        /// <summary>
        /// Gets the friendly name of an audio format.
        /// </summary>
        /// <param name="audioFormat">Audio format.</param>
        /// <returns>Friendly name.</returns>
        [Localizable(false)]
        public static string GetAudioFormatFriendlyName(WMVAudioCodecFormat audioFormat)
        {
            // A null format yields this empty string, because every piece below is appended inside
            // the null check.
            string formatName = string.Empty;

            if (audioFormat != null)
            {
                // Only CBR is labelled "CBR "; Quality, PeakBitrate and Unconstrained all fall to
                // the "VBR " branch.
                if (audioFormat.Mode == VFWMVStreamMode.CBR)
                {
                    formatName = "CBR ";
                }
                else
                {
                    formatName = "VBR ";
                }

                // Quality-mode formats show their quality number in place of a bitrate, since the
                // enumerator stores a bitrate of 0 for them.
                if (audioFormat.Mode == VFWMVStreamMode.Quality)
                {
                    formatName += "Quality " + audioFormat.Quality + ", ";
                }
                else
                {
                    // Bitrate is held in bits per second and shown in kilobits, so 128000 appears
                    // as "128 kbps, ".
                    formatName += (audioFormat.Bitrate / 1000) + " kbps, ";
                }

                formatName += audioFormat.SampleRate + " Hz, ";

                // Channel counts other than 1, 2, 6 and 8 add no text, so the bit depth then
                // follows the sample rate directly. For example, CBR, 128000, 44100 Hz, 2 channels
                // and 16 bits gives "CBR 128 kbps, 44100 Hz, Stereo, 16 bit".
                switch (audioFormat.Channels)
                {
                    case 1:
                        formatName += "Mono, ";
                        break;
                    case 2:
                        formatName += "Stereo, ";
                        break;
                    case 6:
                        formatName += "5.1 channels, ";
                        break;
                    case 8:
                        formatName += "7.1 channels, ";
                        break;
                }

                formatName += audioFormat.BPS + " bit";
            }

            return formatName;
        }

        /// <summary>
        /// Gets the quality from name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>Return value.</returns>
        [Localizable(false)]
        private static byte GetQualityFromName(string name)
        {
            // Names without "Quality" give 0, the same value the enumerator stores for non-quality
            // modes; a null name throws from Contains.
            if (!name.Contains("Quality"))
            {
                return 0;
            }

            int index = name.IndexOf("Quality", StringComparison.Ordinal);

            // Skips the seven letters of "Quality" plus one separator and takes the next three
            // characters, so "VBR Quality 90, 44 kHz" gives "90,", which is cleaned to "90" and
            // returns 90. Fewer than three characters after that point makes Substring throw.
            name = name.Substring(index + 8, 3);
            name = name.Replace(" ", string.Empty).Replace(",", string.Empty);
            // Text that is not a number from 0 to 255 makes ToByte throw, and inside
            // GetAudioCodecs that ends the whole enumeration through its outer catch.
            return Convert.ToByte(name);
        }

        /// <summary>
        /// Gets the audio codecs.
        /// </summary>
        /// <param name="audioCodecs">The audio codecs.</param>
        public static void GetAudioCodecs(ref List<WMVAudioCodec> audioCodecs)
        {
            // The outer catch ends the call silently, so after any exception the list keeps only
            // the codecs added before it.
            try
            {
                IWMProfileManager profileManager = null;
                // The list is cleared before the manager is created, so each early return below
                // leaves it empty.
                audioCodecs.Clear();

                try
                {
                    // A creation failure is swallowed here and caught by the null check that
                    // follows.
                    WMUtils.WMCreateProfileManager(out profileManager);
                }
                catch
                {
                }

                if (profileManager == null)
                {
                    return;
                }

                // The codec-info interfaces are reached by casting the same COM object, and the
                // absence of any of them returns with an empty list.
                IWMCodecInfo codecInfo = profileManager as IWMCodecInfo;
                if (codecInfo == null)
                {
                    return;
                }

                // This count is the number of loop passes below; one codec object is added per
                // index, whether or not it yields formats.
                codecInfo.GetCodecInfoCount(MediaType.Audio, out int pcCodecs);
                IWMCodecInfo2 codecInfo2 = codecInfo as IWMCodecInfo2;
                if (codecInfo2 == null)
                {
                    return;
                }

                IWMCodecInfo3 codecInfo3 = codecInfo as IWMCodecInfo3;
                if (codecInfo3 == null)
                {
                    return;
                }

                for (int icodec = 0; icodec < pcCodecs; icodec++)
                {
                    WMVAudioCodec audioCodec = new WMVAudioCodec();

                    // get format name
                    int len = 100;
                    // The buffer holds 100 characters, and len is passed by reference so the call
                    // can report the length it used.
                    StringBuilder codecName = new StringBuilder(len);
                    codecInfo2.GetCodecName(MediaType.Audio, icodec, codecName, ref len);
                    audioCodec.Name = codecName.ToString();

                    VFWMVStreamMode wmvm = VFWMVStreamMode.CBR;

                    // Each pass sets an enumeration mode on the codec and, if the codec accepts
                    // it, lists the formats it reports under that mode. A rejected setting skips
                    // the listing for that pass only.
                    for (int nsetting = 1; nsetting <= 4; nsetting++)
                    {
                        if (nsetting is 1)
                        {
                            // The Voice 9 codec is skipped in every pass, so it is added with its
                            // name but an empty format list.
                            if (audioCodec.Name == "Windows Media Audio Voice 9")
                            {
                                continue;
                            }

                            try
                            {
                                // A non-zero HRESULT or an exception means the codec refused the
                                // setting, and continue moves to the next pass without listing
                                // formats.
                                int ret = codecInfo3.SetCodecEnumerationSetting(
                                    MediaType.Audio,
                                    icodec,
                                    "_VBRENABLED",
                                    AttrDataType.BOOL,
                                    new[] { Convert.ToByte(false) },
                                    4);

                                if (ret != 0)
                                {
                                    continue;
                                }

                                wmvm = VFWMVStreamMode.CBR;
                            }
                            catch
                            {
                                continue;
                            }
                        }
                        else if (nsetting is 2)
                        {
                            try
                            {
                                if (audioCodec.Name == "Windows Media Audio Voice 9")
                                {
                                    continue;
                                }

                                int hr = codecInfo3.SetCodecEnumerationSetting(
                                    MediaType.Audio,
                                    icodec,
                                    "_VBRENABLED",
                                    AttrDataType.BOOL,
                                    new[] { Convert.ToByte(true) },
                                    4);
                                if (hr != 0)
                                {
                                    continue;
                                }

                                // A little-endian DWORD of 1 asks for one encoding pass, which
                                // this code records as quality-based VBR.
                                byte[] lData = { 1, 0, 0, 0 };

                                hr = codecInfo3.SetCodecEnumerationSetting(
                                    MediaType.Audio,
                                    icodec,
                                    "_PASSESUSED",
                                    AttrDataType.DWORD,
                                    lData,
                                    4);
                                if (hr != 0)
                                {
                                    continue;
                                }

                                wmvm = VFWMVStreamMode.Quality;
                            }
                            catch
                            {
                                continue;
                            }
                        }
                        else if (nsetting is 3)
                        {
                            try
                            {
                                if (audioCodec.Name == "Windows Media Audio Voice 9")
                                {
                                    continue;
                                }

                                int hr = codecInfo3.SetCodecEnumerationSetting(
                                    MediaType.Audio,
                                    icodec,
                                    "_VBRENABLED",
                                    AttrDataType.BOOL,
                                    new[] { Convert.ToByte(true) },
                                    4);

                                if (hr != 0)
                                {
                                    continue;
                                }

                                // A DWORD of 2 asks for two encoding passes, recorded here as
                                // peak-bitrate VBR.
                                byte[] lData = { 2, 0, 0, 0 };

                                hr = codecInfo3.SetCodecEnumerationSetting(
                                    MediaType.Audio,
                                    icodec,
                                    "_PASSESUSED",
                                    AttrDataType.DWORD,
                                    lData,
                                    4);
                                if (hr != 0)
                                {
                                    continue;
                                }

                                wmvm = VFWMVStreamMode.PeakBitrate;
                            }
                            catch
                            {
                                continue;
                            }
                        }
                        else if (nsetting is 4)
                        {
                            try
                            {
                                // This pass sends the same VBR and two-pass values as pass 3 but
                                // tags the formats it finds as Unconstrained.
                                if (audioCodec.Name == "Windows Media Audio Voice 9")
                                {
                                    continue;
                                }

                                int hr = codecInfo3.SetCodecEnumerationSetting(
                                    MediaType.Audio,
                                    icodec,
                                    "_VBRENABLED",
                                    AttrDataType.BOOL,
                                    new[] { Convert.ToByte(true) },
                                    4);
                                if (hr != 0)
                                {
                                    continue;
                                }

                                byte[] lData = { 2, 0, 0, 0 };

                                hr = codecInfo3.SetCodecEnumerationSetting(MediaType.Audio, icodec, "_PASSESUSED", AttrDataType.DWORD, lData, 4);
                                if (hr != 0)
                                {
                                    continue;
                                }

                                wmvm = VFWMVStreamMode.Unconstrained;
                            }
                            catch
                            {
                                continue;
                            }
                        }

                        // The count depends on the enumeration setting just applied, so the same
                        // codec can report different formats in each pass.
                        codecInfo.GetCodecFormatCount(MediaType.Audio, icodec, out int pcFormat);

                        if (pcFormat > 0)
                        {
                            for (int iformat = 0; iformat < pcFormat; iformat++)
                            {
                                WMVAudioCodecFormat af = new WMVAudioCodecFormat();

                                // The first call passes a null buffer to learn the needed
                                // description length, and the second fills a buffer of that size.
                                len = 0;
                                codecInfo2.GetCodecFormatDesc(
                                    MediaType.Audio,
                                    icodec,
                                    iformat,
                                    out IWMStreamConfig streamConfig,
                                    null,
                                    ref len);

                                StringBuilder streamConfigDescription = new StringBuilder(len);
                                int hr = codecInfo2.GetCodecFormatDesc(
                                    MediaType.Audio,
                                    icodec,
                                    iformat,
                                    out streamConfig,
                                    streamConfigDescription,
                                    ref len);

                                // The description is read even when the call failed, but the
                                // format is only added when hr is zero.
                                af.Name = streamConfigDescription.ToString();

                                if (hr == 0)
                                {
                                    af.Mode = wmvm;

                                    // The media type is read in two steps: first its size with a
                                    // null target, then the full type into an AMMediaType given
                                    // that size.
                                    if (streamConfig is IWMMediaProps mp)
                                    {
                                        int mediaTypeSize = 0;
                                        mp.GetMediaType(null, ref mediaTypeSize);

                                        af.WMMT = new AMMediaType
                                        {
                                            formatSize = mediaTypeSize
                                        };

                                        mp.GetMediaType(af.WMMT, ref mediaTypeSize);

                                        // Channels, sample rate and bit depth are only filled for
                                        // WaveFormatEx format blocks; otherwise they keep their
                                        // default values.
                                        if (af.WMMT.formatType == FormatType.WaveEx)
                                        {
                                            var waveEx = (WaveFormatEx)Marshal.PtrToStructure(af.WMMT.formatPtr, typeof(WaveFormatEx));

                                            if (af.Mode == VFWMVStreamMode.Quality)
                                            {
                                                af.Bitrate = 0;
                                                // In quality mode the number comes from the codec's
                                                // description text, not from the wave header.
                                                af.Quality = GetQualityFromName(af.Name);
                                            }
                                            else
                                            {
                                                // nAvgBytesPerSec times 8 gives bits per second, so
                                                // 16000 bytes per second becomes 128000.
                                                af.Bitrate = waveEx.nAvgBytesPerSec * 8;
                                                af.Quality = 0;
                                            }

                                            af.Channels = (byte)waveEx.nChannels;
                                            af.SampleRate = waveEx.nSamplesPerSec;
                                            af.BPS = (byte)waveEx.wBitsPerSample;
                                        }
                                    }

                                    // The codec's own description is replaced with the text built
                                    // from the decoded fields.
                                    af.Name = GetAudioFormatFriendlyName(af);
                                    audioCodec.Formats.Add(af);
                                }

                                // Each stream configuration is released as soon as its format has
                                // been read, before the next index is fetched.
                                if (streamConfig != null)
                                {
                                    Marshal.ReleaseComObject(streamConfig);
                                    streamConfig = null;
                                }
                            }
                        }
                    }

                    // A codec is added even when none of its passes produced a format.
                    audioCodecs.Add(audioCodec);
                }

                // The manager is released only on this normal path; early returns and exceptions
                // leave the method without reaching it.
                Marshal.ReleaseComObject(profileManager);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets the video codecs.
        /// </summary>
        /// <param name="videoCodecs">The video codecs.</param>
        public static void GetVideoCodecs(ref List<WMVVideoCodec> videoCodecs)
        {
            // Follows the same outline as the audio enumerator: clear, create the manager, cast to
            // the three codec-info interfaces, then run four setting passes per codec. Any
            // exception ends it silently with the codecs added so far.
            try
            {
                IWMProfileManager profileManager = null;
                // Clearing first means that a missing manager or interface returns with an empty
                // list.
                videoCodecs.Clear();

                try
                {
                    WMUtils.WMCreateProfileManager(out profileManager);
                }
                catch
                {
                }

                if (profileManager == null)
                {
                    return;
                }

                IWMCodecInfo codecInfo = profileManager as IWMCodecInfo;
                if (codecInfo == null)
                {
                    return;
                }

                // One video codec object is added for each index below this count.
                codecInfo.GetCodecInfoCount(MediaType.Video, out int pcCodecs);

                IWMCodecInfo2 codecInfo2 = codecInfo as IWMCodecInfo2;
                if (codecInfo2 == null)
                {
                    return;
                }

                IWMCodecInfo3 codecInfo3 = codecInfo as IWMCodecInfo3;
                if (codecInfo3 == null)
                {
                    return;
                }

                for (int icodec = 0; icodec < pcCodecs; icodec++)
                {
                    WMVVideoCodec wmvVideoCodec = new WMVVideoCodec();

                    // get format name
                    int len = 100;
                    StringBuilder codecName = new StringBuilder(len);
                    codecInfo2.GetCodecName(MediaType.Video, icodec, codecName, ref len);
                    wmvVideoCodec.Name = codecName.ToString();

                    VFWMVStreamMode wmvm = VFWMVStreamMode.CBR;

                    // Unlike the audio path, no codec is skipped by name, so every video codec
                    // goes through all four setting passes.
                    for (int nsetting = 1; nsetting <= 4; nsetting++)
                    {
                        if (nsetting is 1)
                        {
                            try
                            {
                                // A BOOL of false turns VBR off, and success tags the formats
                                // found in this pass as CBR.
                                int ret = codecInfo3.SetCodecEnumerationSetting(
                                    MediaType.Video,
                                    icodec,
                                    "_VBRENABLED",
                                    AttrDataType.BOOL,
                                    new[] { Convert.ToByte(false) },
                                    4);

                                if (ret != 0)
                                {
                                    continue;
                                }

                                wmvm = VFWMVStreamMode.CBR;
                            }
                            catch
                            {
                                continue;
                            }
                        }
                        else if (nsetting is 2)
                        {
                            try
                            {
                                int ret = codecInfo3.SetCodecEnumerationSetting(
                                    MediaType.Video,
                                    icodec,
                                    "_VBRENABLED",
                                    AttrDataType.BOOL,
                                    new[] { Convert.ToByte(true) },
                                    4);

                                if (ret != 0)
                                {
                                    continue;
                                }

                                byte[] lData = { 1, 0, 0, 0 };

                                // One pass with VBR enabled marks the formats listed after it as
                                // Quality mode.
                                ret = codecInfo3.SetCodecEnumerationSetting(MediaType.Video, icodec, "_PASSESUSED", AttrDataType.DWORD, lData, 4); if (ret != 0)
                                {
                                    continue;
                                }

                                wmvm = VFWMVStreamMode.Quality;
                            }
                            catch
                            {
                                continue;
                            }
                        }
                        else if (nsetting is 3)
                        {
                            try
                            {
                                int ret = codecInfo3.SetCodecEnumerationSetting(
                                    MediaType.Video,
                                    icodec,
                                    "_VBRENABLED",
                                    AttrDataType.BOOL,
                                    new[] { Convert.ToByte(true) },
                                    4);
                                if (ret != 0)
                                {
                                    continue;
                                }

                                byte[] lData = { 2, 0, 0, 0 };

                                // Two passes with VBR enabled mark the formats listed after it as
                                // PeakBitrate.
                                ret = codecInfo3.SetCodecEnumerationSetting(MediaType.Video, icodec, "_PASSESUSED", AttrDataType.DWORD, lData, 4);
                                if (ret != 0)
                                {
                                    continue;
                                }

                                wmvm = VFWMVStreamMode.PeakBitrate;
                            }
                            catch
                            {
                                continue;
                            }
                        }
                        else if (nsetting is 4)
                        {
                            try
                            {
                                int ret = codecInfo3.SetCodecEnumerationSetting(
                                    MediaType.Video,
                                    icodec,
                                    "_VBRENABLED",
                                    AttrDataType.BOOL,
                                    new[] { Convert.ToByte(true) },
                                    4);

                                if (ret != 0)
                                {
                                    continue;
                                }

                                byte[] lData = { 2, 0, 0, 0 };

                                // Same settings as pass 3, but the formats found after it are
                                // tagged Unconstrained.
                                ret = codecInfo3.SetCodecEnumerationSetting(MediaType.Video, icodec, "_PASSESUSED", AttrDataType.DWORD, lData, 4);
                                if (ret != 0)
                                {
                                    continue;
                                }

                                wmvm = VFWMVStreamMode.Unconstrained;
                            }
                            catch
                            {
                                continue;
                            }
                        }

                        // The count reflects the setting applied in this pass, so formats are
                        // gathered separately for each accepted mode.
                        codecInfo.GetCodecFormatCount(MediaType.Video, icodec, out int pcFormat);

                        if (pcFormat > 0)
                        {
                            for (int iformat = 0; iformat < pcFormat; iformat++)
                            {
                                // The mode is set when the object is built, so it is carried even
                                // on formats whose stream configuration cannot be read.
                                var vfw = new WMVVideoCodecFormat { Mode = wmvm };

                                // Only formats whose configuration is returned with a zero HRESULT
                                // are named, described and added.
                                if (codecInfo.GetCodecFormat(MediaType.Video, icodec, iformat, out IWMStreamConfig streamConfig) == 0)
                                {
                                    // The stream name is read in two calls: first its length into
                                    // len2, then the text. The buffer is sized at twice that
                                    // length.
                                    short len2 = 100;
                                    streamConfig.GetStreamName(null, ref len2);
                                    codecName = new StringBuilder(len2 * 2);
                                    streamConfig.GetStreamName(codecName, ref len2);
                                    vfw.Name = codecName.ToString();

                                    // The raw media type is stored without decoding; unlike the
                                    // audio path, bitrate, size and similar fields are not read
                                    // here.
                                    if (streamConfig is IWMMediaProps mp)
                                    {
                                        int mediaTypeSize = 0;
                                        mp.GetMediaType(null, ref mediaTypeSize);

                                        vfw.WMMT = new AMMediaType
                                        {
                                            formatSize = mediaTypeSize
                                        };

                                        mp.GetMediaType(vfw.WMMT, ref mediaTypeSize);
                                    }

                                    wmvVideoCodec.Formats.Add(vfw);

                                    // Each stream configuration is released once its name and
                                    // media type have been copied.
                                    if (streamConfig != null)
                                    {
                                        Marshal.ReleaseComObject(streamConfig);
                                        streamConfig = null;
                                    }
                                }
                            }
                        }
                    }

                    // Every codec index adds an entry, even when no format was added in any pass.
                    videoCodecs.Add(wmvVideoCodec);
                }

                // Released only when the loop completes; early returns and exceptions skip this
                // call.
                Marshal.ReleaseComObject(profileManager);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets the audio codecs.
        /// </summary>
        /// <param name="audioCodecs">The audio codecs.</param>
        public static void GetAudioCodecs(ref List<string> audioCodecs)
        {
            // A null list returns at once, so no enumeration runs.
            if (audioCodecs == null)
            {
                return;
            }

            // The caller's list is cleared before the enumeration, so it ends up empty when no
            // codecs are found.
            audioCodecs.Clear();

            List<WMVAudioCodec> codecs = new List<WMVAudioCodec>();
            // Runs the full audio enumeration, including every format query in all four passes,
            // only to read the codec names.
            GetAudioCodecs(ref codecs);
            for (int i = 0; i < codecs.Count; i++)
            {
                // Names are copied in enumeration order and may repeat, since each codec index
                // adds one entry.
                audioCodecs.Add(codecs[i].Name);
            }

            // The temporary detailed list is emptied once its names have been copied.
            codecs.Clear();
        }

        /// <summary>
        /// Gets the video codecs.
        /// </summary>
        /// <param name="videoCodecs">The video codecs.</param>
        public static void GetVideoCodecs(ref List<string> videoCodecs)
        {
            // There is no null check here, so a null list throws NullReferenceException from
            // Clear.
            videoCodecs.Clear();

            List<WMVVideoCodec> codecs = new List<WMVVideoCodec>();
            // Runs the full video enumeration, including every format and media-type query, and
            // keeps only the codec names.
            GetVideoCodecs(ref codecs);
            for (int i = 0; i < codecs.Count; i++)
            {
                // Each codec index adds one name, in the order the profile manager reported the
                // codecs.
                videoCodecs.Add(codecs[i].Name);
            }

            // The temporary detailed list is emptied after its names have been copied.
            codecs.Clear();
        }
    }
}
