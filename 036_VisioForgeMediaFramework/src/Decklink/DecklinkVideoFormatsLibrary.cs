/*
 * Builds DirectShow media-type descriptions (an AMMediaType carrying a VIDEOINFOHEADER block) for
 * Decklink display modes in four pixel layouts: 8-bit packed YUV, 10-bit v210 YUV, 32-bit ARGB and
 * 10-bit RGB. Each public method follows the same two-stage path. First a switch maps the
 * _BMDDisplayMode to frame width, height, frame duration and bit rate (plus frame size for v210).
 * Then a shared construction sequence fills a VideoInfoHeader, copies it into unmanaged memory and
 * attaches that block to the returned AMMediaType. The methods share no state and can be called in
 * any order, but each result owns a CoTaskMem format block that the caller must release.
 */
namespace VisioForge.MediaFramework.Decklink
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    using DirectShowLib;

    using VisioForge.Shared.Decklink.SDK;

    /// <summary>
    /// A set of static factories with no fields. Each call allocates its own format block, so two
    /// calls for the same mode give two independent media types, and each must be released on its
    /// own.
    /// </summary>
    public class DecklinkVideoFormatsLibrary
    {
        /// <summary>
        /// Returns video format 8 bit YUV (HDYC).
        /// </summary>
        /// <param name="format">Format of video.</param>
        /// <returns>AMMediaType structure.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AMMediaType GetFormat8bitYUV(_BMDDisplayMode format)
        {
            // The initial zeros are never observed. Every branch of the switch below either
            // assigns all of these locals or throws, so no path reaches the header construction
            // with a leftover default.
            int width = 0, height = 0;
            // Frame duration in DirectShow REFERENCE_TIME units of 100 ns. For example, 400000 is
            // 40 ms (25 frames per second) and 333667 is about 33.37 ms (29.97 frames per second).
            long avgTime = 0;
            // Bits per second for uncompressed frames, computed as width × height × 16 × frames
            // per second; PAL gives 720 × 576 × 16 × 25 = 165888000. The field is a 32-bit int.
            // Every mode whose product would pass int.MaxValue (2147483647) stores 0 instead, for
            // example 4K at 25 fps, where 3840 × 2160 × 16 × 25 = 3317760000.
            int bitRate = 0;

            // Modes that share both frame size and frame duration share one branch. An interlaced
            // mode is therefore described by its frame rate: 1080i50 takes the 40 ms frame of
            // 1080p25, not a 20 ms field time.
            switch (format)
            {
                // At 29.97 fps, 720 × 486 × 16 × 29.97 comes to about 167793806 bits per second,
                // the value stored below.
                case _BMDDisplayMode.bmdModeNTSC: // NTSC
                case _BMDDisplayMode.bmdModeNTSCp:
                    width = 720;
                    height = 486;
                    avgTime = 333667;
                    bitRate = 167793806;
                    break;
                // The duration 417083 × 100 ns is about 41.7 ms, roughly 23.98 frames per second.
                // BitRate is left at 0 for this mode, so consumers of the media type must not
                // assume a nonzero rate.
                case _BMDDisplayMode.bmdModeNTSC2398: // "23.98 fps"
                    width = 720;
                    height = 486;
                    avgTime = 417083;
                    bitRate = 0;
                    break;
                case _BMDDisplayMode.bmdModePAL: // PAL
                case _BMDDisplayMode.bmdModePALp:
                    width = 720;
                    height = 576;
                    avgTime = 400000;
                    bitRate = 165888000;
                    break;
                // Here the 2398d variant shares the 1080p2398 branch, with the same size, duration
                // and rate. In the other three methods it has a branch of its own.
                case _BMDDisplayMode.bmdModeHD1080p2398:
                case _BMDDisplayMode.bmdModeHD1080p2398d:
                    width = 1920;
                    height = 1080;
                    avgTime = 417083;
                    bitRate = 795466933;
                    break;
                // 416667 is 1/24 s rounded to 100 ns, and 1920 × 1080 × 16 × 24 = 796262400.
                case _BMDDisplayMode.bmdModeHD1080p24:
                    width = 1920;
                    height = 1080;
                    avgTime = 416667;
                    bitRate = 796262400;
                    break;
                case _BMDDisplayMode.bmdModeHD1080p25:
                case _BMDDisplayMode.bmdModeHD1080i50: // 1080i50
                    width = 1920;
                    height = 1080;
                    avgTime = 400000;
                    bitRate = 829440000;
                    break;
                case _BMDDisplayMode.bmdModeHD1080p2997:
                case _BMDDisplayMode.bmdModeHD1080i5994:
                    width = 1920;
                    height = 1080;
                    avgTime = 333667;
                    bitRate = 994333666;
                    break;
                case _BMDDisplayMode.bmdModeHD1080p30:
                case _BMDDisplayMode.bmdModeHD1080i6000:
                    width = 1920;
                    height = 1080;
                    avgTime = 333333;
                    bitRate = 995328000;
                    break;
                // Halving the duration to 200000 doubles the rate: 1920 × 1080 × 16 × 50 =
                // 1658880000, still below int.MaxValue. The 59.94 and 60 fps rows that follow are
                // the largest rates stored in this method, and they still fit.
                case _BMDDisplayMode.bmdModeHD1080p50:
                    width = 1920;
                    height = 1080;
                    avgTime = 200000;
                    bitRate = 1658880000;
                    break;
                case _BMDDisplayMode.bmdModeHD1080p5994:
                    width = 1920;
                    height = 1080;
                    avgTime = 166833;
                    bitRate = 1988667333;
                    break;
                case _BMDDisplayMode.bmdModeHD1080p6000:
                    width = 1920;
                    height = 1080;
                    avgTime = 166667;
                    bitRate = 1990656000;
                    break;
                // 1280 × 720 × 16 × 50 = 737280000 bits per second.
                case _BMDDisplayMode.bmdModeHD720p50: // 720p50
                    width = 1280;
                    height = 720;
                    avgTime = 200000;
                    bitRate = 737280000;
                    break;
                case _BMDDisplayMode.bmdModeHD720p5994: // 720p5994
                    width = 1280;
                    height = 720;
                    avgTime = 166833;
                    bitRate = 883852148;
                    break;
                case _BMDDisplayMode.bmdModeHD720p60:
                    width = 1280;
                    height = 720;
                    avgTime = 166667;
                    bitRate = 884736000;
                    break;
                // DCI 2K keeps 1080 lines but widens to 2048 pixels, so each rate is 2048/1920
                // times the matching 1080p row. For example, 796262400 × 2048 / 1920 = 849346560
                // at 24 fps.
                case _BMDDisplayMode.bmdMode2kDCI2398:
                    width = 2048;
                    height = 1080;
                    avgTime = 417083;
                    bitRate = 848498062;
                    break;
                case _BMDDisplayMode.bmdMode2kDCI24:
                    width = 2048;
                    height = 1080;
                    avgTime = 416667;
                    bitRate = 849346560;
                    break;
                case _BMDDisplayMode.bmdMode2kDCI25:
                    width = 2048;
                    height = 1080;
                    avgTime = 400000;
                    bitRate = 884736000;
                    break;
                // All 3840 × 2160 and 4096 × 2160 rows store BitRate 0. Even the slowest, at 23.98
                // fps, would need about 3.18e9 bits per second at 16 bits per pixel, beyond int
                // range.
                case _BMDDisplayMode.bmdMode4K2160p2398:
                    width = 3840;
                    height = 2160;
                    avgTime = 417083;
                    bitRate = 0;
                    break;
                case _BMDDisplayMode.bmdMode4K2160p24:
                    width = 3840;
                    height = 2160;
                    avgTime = 416667;
                    bitRate = 0;
                    break;
                case _BMDDisplayMode.bmdMode4K2160p25:
                    width = 3840;
                    height = 2160;
                    avgTime = 400000;
                    bitRate = 0;
                    break;
                case _BMDDisplayMode.bmdMode4K2160p2997:
                    width = 3840;
                    height = 2160;
                    avgTime = 333667;
                    bitRate = 0;
                    break;
                case _BMDDisplayMode.bmdMode4K2160p30:
                    width = 3840;
                    height = 2160;
                    avgTime = 333333;
                    bitRate = 0;
                    break;
                case _BMDDisplayMode.bmdMode4K2160p50:
                    width = 3840;
                    height = 2160;
                    avgTime = 200000;
                    bitRate = 0;
                    break;
                case _BMDDisplayMode.bmdMode4K2160p5994:
                    width = 3840;
                    height = 2160;
                    avgTime = 166833;
                    bitRate = 0;
                    break;
                case _BMDDisplayMode.bmdMode4K2160p60:
                    width = 3840;
                    height = 2160;
                    avgTime = 166667;
                    bitRate = 0;
                    break;
                case _BMDDisplayMode.bmdMode4kDCI2398:
                    width = 4096;
                    height = 2160;
                    avgTime = 417083;
                    bitRate = 0;
                    break;
                case _BMDDisplayMode.bmdMode4kDCI24:
                    width = 4096;
                    height = 2160;
                    avgTime = 416667;
                    bitRate = 0;
                    break;
                case _BMDDisplayMode.bmdMode4kDCI25:
                    width = 4096;
                    height = 2160;
                    avgTime = 400000;
                    bitRate = 0;
                    break;
                // These modes are accepted but described with zero size, duration and rate. The
                // method still allocates and returns a media type whose ImageSize and sampleSize
                // are 0, so callers must check Width or sampleSize rather than wait for an
                // exception.
                case _BMDDisplayMode.bmdModeUnknown:
                case _BMDDisplayMode.bmdMode2k2398:
                case _BMDDisplayMode.bmdMode2k24:
                case _BMDDisplayMode.bmdMode2k25:
                case _BMDDisplayMode.bmdModeRAW12:
                case _BMDDisplayMode.bmdModeRAW24:
                case _BMDDisplayMode.bmdModeCintelRAW:
                    width = 0;
                    height = 0;
                    avgTime = 0;
                    bitRate = 0;
                    break;
                // Any value not listed above, such as another enum member or an integer cast to
                // _BMDDisplayMode, throws here instead of producing a zero-sized type.
                default:
                    throw new ArgumentOutOfRangeException(nameof(format), format, null);
            }

            // biSize holds the header structure's own size, so readers of the unmanaged block know
            // how large the bitmap header is. This compression code and the HDYC subType set below
            // describe the same layout and must change together.
            VideoInfoHeader vih = new VideoInfoHeader
            {
                BmiHeader = new BitmapInfoHeader
                {
                    Width = width,
                    Height = height,
                    Size = Marshal.SizeOf(typeof(BitmapInfoHeader)),
                    Compression = 1129923656 // HDYC
                }
            };

            // majorType, subType and formatType tell a DirectShow pin what the block at formatPtr
            // holds; FormatType.VideoInfo promises a VIDEOINFOHEADER, which is what gets copied in
            // below. Fixed-size samples with no temporal compression mean each sample is one whole
            // frame of sampleSize bytes that decodes on its own.
            AMMediaType mediaType = new AMMediaType
            {
                majorType = MediaType.Video,
                subType = MediaSubType.HDYC,
                formatType = FormatType.VideoInfo,
                fixedSizeSamples = true,
                temporalCompression = false
            };

            // At 16 bits per pixel the frame size is width × height × 2, so 1920 × 1080 × 16 / 8 =
            // 4147200 bytes. Zero-size modes give 0, and the largest mode, 4096 × 2160 × 16, stays
            // well within int range before the division.
            vih.BmiHeader.BitCount = 16;
            vih.BmiHeader.Planes = 1;
            vih.BmiHeader.ImageSize = (vih.BmiHeader.Width * vih.BmiHeader.Height * vih.BmiHeader.BitCount) / 8;
            // Empty source and target rectangles follow the DirectShow convention of using the
            // whole image.
            vih.SrcRect = new DsRect();
            vih.TargetRect = new DsRect();
            vih.AvgTimePerFrame = avgTime;

            vih.BitRate = bitRate;

            // Every header field must be set before this copy. StructureToPtr writes a snapshot,
            // so later changes to vih would not reach formatPtr. The CoTaskMem block belongs to
            // the returned AMMediaType and is released through media-type cleanup such as
            // DsUtils.FreeAMMediaType; dropping the result without that leaks it.
            mediaType.formatPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(vih));
            Marshal.StructureToPtr(vih, mediaType.formatPtr, true);

            // sampleSize repeats ImageSize so that buffers are sized for exactly one frame.
            // formatSize equals the allocation above, because Marshal.SizeOf of the boxed vih and
            // of the VideoInfoHeader type give the same size.
            mediaType.sampleSize = vih.BmiHeader.ImageSize;
            mediaType.formatSize = Marshal.SizeOf(typeof(VideoInfoHeader));

            return mediaType;
        }

        /// <summary>
        /// Returns video format 10 bit YUV for v210 video decoder.
        /// </summary>
        /// <param name="format">Format of video.</param>
        /// <returns>AMMediaType structure.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AMMediaType GetFormat10bitYUV(_BMDDisplayMode format)
        {
            // Same two-stage shape as the 8-bit method, plus an explicit frame size per mode,
            // because the v210 frame size is not width × height × BitCount / 8.
            int width = 0, height = 0;
            long avgTime = 0;
            // Every imgSize below fits rowBytes × height, where rowBytes = ceil(width / 48) × 128.
            // For 1920 that is 40 × 128 = 5120 bytes, and 5120 × 1080 = 5529600; the plain 20-bit
            // calculation 1920 × 1080 × 20 / 8 = 5184000 does not match.
            int bitRate = 0, imgSize = 0;

            switch (format)
            {
                // 720 pixels are exactly 15 groups of 128 bytes, so 1920 bytes per row × 486 =
                // 933120.
                case _BMDDisplayMode.bmdModeNTSC: // NTSC
                case _BMDDisplayMode.bmdModeNTSCp:
                    width = 720;
                    height = 486;
                    avgTime = 333667;
                    bitRate = 223725075;
                    imgSize = 933120;
                    break;
                case _BMDDisplayMode.bmdModeNTSC2398: // "23.98 fps"
                    width = 720;
                    height = 486;
                    avgTime = 417083;
                    bitRate = 0;
                    imgSize = 933120;
                    break;
                // 1920 bytes per row × 576 = 1105920, and 1105920 × 8 × 25 = 221184000. The bit
                // rate in this method is therefore imgSize × 8 × frames per second, not a
                // per-pixel product.
                case _BMDDisplayMode.bmdModePAL: // PAL
                case _BMDDisplayMode.bmdModePALp:
                    width = 720;
                    height = 576;
                    avgTime = 400000;
                    bitRate = 221184000;
                    imgSize = 1105920;
                    break;
                // Unlike the 8-bit method, 2398 and 2398d have separate branches here. This one
                // gives 5529600 × 8 × 23.976 ≈ 1060622577.
                case _BMDDisplayMode.bmdModeHD1080p2398:
                    width = 1920;
                    height = 1080;
                    avgTime = 417083;
                    bitRate = 1060622577;
                    imgSize = 5529600;
                    break;
                case _BMDDisplayMode.bmdModeHD1080p24:
                    width = 1920;
                    height = 1080;
                    avgTime = 416667;
                    bitRate = 1061683200;
                    imgSize = 5529600;
                    break;
                case _BMDDisplayMode.bmdModeHD1080p25:
                case _BMDDisplayMode.bmdModeHD1080i50: // 1080i50
                    width = 1920;
                    height = 1080;
                    avgTime = 400000;
                    bitRate = 1105920000;
                    imgSize = 5529600;
                    break;
                case _BMDDisplayMode.bmdModeHD1080p2997:
                case _BMDDisplayMode.bmdModeHD1080i5994:
                    width = 1920;
                    height = 1080;
                    avgTime = 333667;
                    bitRate = 1325778222;
                    imgSize = 5529600;
                    break;
                case _BMDDisplayMode.bmdModeHD1080p30:
                case _BMDDisplayMode.bmdModeHD1080i6000:
                    width = 1920;
                    height = 1080;
                    avgTime = 333333;
                    bitRate = 1327104000;
                    imgSize = 5529600;
                    break;
                // From 1080p50 upward the v210 rate passes int.MaxValue (5529600 × 8 × 50 =
                // 2211840000), so these rows store 0. The 8-bit method can still state its 1080p50
                // to 60 rates.
                case _BMDDisplayMode.bmdModeHD1080p50:
                    width = 1920;
                    height = 1080;
                    avgTime = 200000;
                    bitRate = 0;
                    imgSize = 5529600;
                    break;
                case _BMDDisplayMode.bmdModeHD1080p5994:
                    width = 1920;
                    height = 1080;
                    avgTime = 166833;
                    bitRate = 0;
                    imgSize = 5529600;
                    break;
                case _BMDDisplayMode.bmdModeHD1080p6000:
                    width = 1920;
                    height = 1080;
                    avgTime = 166667;
                    bitRate = 0;
                    imgSize = 5529600;
                    break;
                // 1280 / 48 = 26.67 rounds up to 27 groups, giving 3456 bytes per row × 720 =
                // 2488320. 2488320 × 8 × 50 = 995328000 bits per second.
                case _BMDDisplayMode.bmdModeHD720p50: // 720p50
                    width = 1280;
                    height = 720;
                    avgTime = 200000;
                    bitRate = 995328000;
                    imgSize = 2488320;
                    break;
                case _BMDDisplayMode.bmdModeHD720p5994: // 720p5994
                    width = 1280;
                    height = 720;
                    avgTime = 166833;
                    bitRate = 1193200400;
                    imgSize = 2488320;
                    break;
                case _BMDDisplayMode.bmdModeHD720p60:
                    width = 1280;
                    height = 720;
                    avgTime = 166667;
                    bitRate = 1194393600;
                    imgSize = 2488320;
                    break;
                // 2048 pixels need ceil(2048 / 48) = 43 groups, giving 5504 bytes per row × 1080 =
                // 5944320.
                case _BMDDisplayMode.bmdMode2kDCI2398:
                    width = 2048;
                    height = 1080;
                    avgTime = 417083;
                    bitRate = 1140169271;
                    imgSize = 5944320;
                    break;
                case _BMDDisplayMode.bmdMode2kDCI24:
                    width = 2048;
                    height = 1080;
                    avgTime = 416667;
                    bitRate = 1141309440;
                    imgSize = 5944320;
                    break;
                case _BMDDisplayMode.bmdMode2kDCI25:
                    width = 2048;
                    height = 1080;
                    avgTime = 400000;
                    bitRate = 1188864000;
                    imgSize = 5944320;
                    break;
                // 3840 / 48 = 80 groups exactly, giving 10240 bytes per row × 2160 = 22118400. All
                // 4K rows store BitRate 0, since even 23.98 fps exceeds int range at this frame
                // size.
                case _BMDDisplayMode.bmdMode4K2160p2398:
                    width = 3840;
                    height = 2160;
                    avgTime = 417083;
                    bitRate = 0;
                    imgSize = 22118400;
                    break;
                case _BMDDisplayMode.bmdMode4K2160p24:
                    width = 3840;
                    height = 2160;
                    avgTime = 416667;
                    bitRate = 0;
                    imgSize = 22118400;
                    break;
                case _BMDDisplayMode.bmdMode4K2160p25:
                    width = 3840;
                    height = 2160;
                    avgTime = 400000;
                    bitRate = 0;
                    imgSize = 22118400;
                    break;
                case _BMDDisplayMode.bmdMode4K2160p2997:
                    width = 3840;
                    height = 2160;
                    avgTime = 333667;
                    bitRate = 0;
                    imgSize = 22118400;
                    break;
                case _BMDDisplayMode.bmdMode4K2160p30:
                    width = 3840;
                    height = 2160;
                    avgTime = 333333;
                    bitRate = 0;
                    imgSize = 22118400;
                    break;
                case _BMDDisplayMode.bmdMode4K2160p50:
                    width = 3840;
                    height = 2160;
                    avgTime = 200000;
                    bitRate = 0;
                    imgSize = 22118400;
                    break;
                case _BMDDisplayMode.bmdMode4K2160p5994:
                    width = 3840;
                    height = 2160;
                    avgTime = 166833;
                    bitRate = 0;
                    imgSize = 22118400;
                    break;
                case _BMDDisplayMode.bmdMode4K2160p60:
                    width = 3840;
                    height = 2160;
                    avgTime = 166667;
                    bitRate = 0;
                    imgSize = 22118400;
                    break;
                // 4096 / 48 = 85.33 rounds up to 86 groups, giving 11008 bytes per row × 2160 =
                // 23777280.
                case _BMDDisplayMode.bmdMode4kDCI2398:
                    width = 4096;
                    height = 2160;
                    avgTime = 417083;
                    bitRate = 0;
                    imgSize = 23777280;
                    break;
                case _BMDDisplayMode.bmdMode4kDCI24:
                    width = 4096;
                    height = 2160;
                    avgTime = 416667;
                    bitRate = 0;
                    imgSize = 23777280;
                    break;
                case _BMDDisplayMode.bmdMode4kDCI25:
                    width = 4096;
                    height = 2160;
                    avgTime = 400000;
                    bitRate = 0;
                    imgSize = 23777280;
                    break;
                // Its own branch, with the same frame size, duration and imgSize as the 1080p2398
                // row.
                case _BMDDisplayMode.bmdModeHD1080p2398d:
                    width = 1920;
                    height = 1080;
                    avgTime = 417083;
                    bitRate = 795466933;
                    imgSize = 5529600;
                    break;
                // Same accepted-but-empty set as in the 8-bit method. imgSize 0 also makes
                // ImageSize and sampleSize 0.
                case _BMDDisplayMode.bmdModeUnknown:
                case _BMDDisplayMode.bmdMode2k2398:
                case _BMDDisplayMode.bmdMode2k24:
                case _BMDDisplayMode.bmdMode2k25:
                case _BMDDisplayMode.bmdModeRAW12:
                case _BMDDisplayMode.bmdModeRAW24:
                case _BMDDisplayMode.bmdModeCintelRAW:
                    width = 0;
                    height = 0;
                    avgTime = 0;
                    bitRate = 0;
                    imgSize = 0;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(format), format, null);
            }

            // This compression code and the V210 subType below describe the same packing and must
            // change together.
            VideoInfoHeader vih = new VideoInfoHeader
            {
                BmiHeader = new BitmapInfoHeader
                {
                    Width = width,
                    Height = height,
                    Size = Marshal.SizeOf(typeof(BitmapInfoHeader)),
                    Compression = 808530550 // FormatYUV422v210
                }
            };

            // Unlike the 8-bit method, the sample flags are set after the copy to unmanaged
            // memory. That order works because they live in the AMMediaType itself, not in the
            // copied header.
            AMMediaType mediaType = new AMMediaType {majorType = MediaType.Video, subType = MediaSubType.V210, formatType = FormatType.VideoInfo};

            // BitCount 20 is the average bits per pixel of 10-bit 4:2:2. ImageSize comes from the
            // table rather than from this value, so the two are not tied by a formula.
            vih.BmiHeader.BitCount = 20;
            vih.BmiHeader.Planes = 1;
            vih.BmiHeader.ImageSize = imgSize;
            vih.SrcRect = new DsRect();
            vih.TargetRect = new DsRect();
            vih.AvgTimePerFrame = avgTime;

            vih.BitRate = bitRate;

            // The caller owns this block along with the returned media type, exactly as in the
            // 8-bit method.
            mediaType.formatPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(vih));
            Marshal.StructureToPtr(vih, mediaType.formatPtr, true);

            mediaType.sampleSize = vih.BmiHeader.ImageSize;
            mediaType.formatSize = Marshal.SizeOf(typeof(VideoInfoHeader));
            mediaType.fixedSizeSamples = true;
            mediaType.temporalCompression = false;

            return mediaType;
        }

        /// <summary>
        /// Returns video format 8 bit RGB.
        /// </summary>
        /// <param name="format">Format of video.</param>
        /// <returns>AMMediaType structure.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AMMediaType GetFormat8bitRGB(_BMDDisplayMode format)
        {
            // RGB is offered for fewer modes. The SD, 2K, UHD and DCI 4K modes fall into the
            // zero-size group below, so only the HD 720/1080 and 2K DCI rows carry real
            // dimensions.
            int width = 0, height = 0;
            long avgTime = 0;
            // Bits per second at 32 bits per pixel: 1920 × 1080 × 32 × 25 = 1658880000, twice the
            // 8-bit YUV value for the same mode.
            int bitRate = 0;
            switch (format)
            {
                case _BMDDisplayMode.bmdModeHD1080p2398:
                    width = 1920;
                    height = 1080;
                    avgTime = 417083;
                    bitRate = 1590933866;
                    break;
                case _BMDDisplayMode.bmdModeHD1080p24:
                    width = 1920;
                    height = 1080;
                    avgTime = 416667;
                    bitRate = 1592524800;
                    break;
                case _BMDDisplayMode.bmdModeHD1080p25:
                case _BMDDisplayMode.bmdModeHD1080i50: // 1080i50
                    width = 1920;
                    height = 1080;
                    avgTime = 400000;
                    bitRate = 1658880000;
                    break;
                case _BMDDisplayMode.bmdModeHD1080p2997:
                case _BMDDisplayMode.bmdModeHD1080i5994:
                    width = 1920;
                    height = 1080;
                    avgTime = 333667;
                    bitRate = 1988667333;
                    break;
                case _BMDDisplayMode.bmdModeHD1080p30:
                case _BMDDisplayMode.bmdModeHD1080i6000:
                    width = 1920;
                    height = 1080;
                    avgTime = 333333;
                    bitRate = 1990656000;
                    break;
                // At 50 fps and above, 1080-line ARGB would need 3317760000 or more bits per
                // second, beyond int range, so these rows store 0. 720p60, at 1280 × 720 × 32 × 60
                // = 1769472000, still fits.
                case _BMDDisplayMode.bmdModeHD1080p50:
                    width = 1920;
                    height = 1080;
                    avgTime = 200000;
                    bitRate = 0;
                    break;
                case _BMDDisplayMode.bmdModeHD1080p5994:
                    width = 1920;
                    height = 1080;
                    avgTime = 166833;
                    bitRate = 0;
                    break;
                case _BMDDisplayMode.bmdModeHD1080p6000:
                    width = 1920;
                    height = 1080;
                    avgTime = 166667;
                    bitRate = 0;
                    break;
                case _BMDDisplayMode.bmdModeHD720p50: // 720p50
                    width = 1280;
                    height = 720;
                    avgTime = 200000;
                    bitRate = 1474560000;
                    break;
                case _BMDDisplayMode.bmdModeHD720p5994: // 720p5994
                    width = 1280;
                    height = 720;
                    avgTime = 166833;
                    bitRate = 1767704296;
                    break;
                case _BMDDisplayMode.bmdModeHD720p60:
                    width = 1280;
                    height = 720;
                    avgTime = 166667;
                    bitRate = 1769472000;
                    break;
                case _BMDDisplayMode.bmdMode2kDCI2398:
                    width = 2048;
                    height = 1080;
                    avgTime = 417083;
                    bitRate = 1696996124;
                    break;
                case _BMDDisplayMode.bmdMode2kDCI24:
                    width = 2048;
                    height = 1080;
                    avgTime = 416667;
                    bitRate = 1698693120;
                    break;
                case _BMDDisplayMode.bmdMode2kDCI25:
                    width = 2048;
                    height = 1080;
                    avgTime = 400000;
                    bitRate = 1769472000;
                    break;
                // Its own branch, with the same frame size and duration as the 1080p2398 row.
                case _BMDDisplayMode.bmdModeHD1080p2398d:
                    width = 1920;
                    height = 1080;
                    avgTime = 417083;
                    bitRate = 795466933;
                    break;
                // Beyond the empty set of the YUV methods, this group also takes every SD and 4K
                // mode. Each gets a zero-size media type rather than an exception.
                case _BMDDisplayMode.bmdModeUnknown:
                case _BMDDisplayMode.bmdModeNTSC:
                case _BMDDisplayMode.bmdModeNTSC2398:
                case _BMDDisplayMode.bmdModePAL:
                case _BMDDisplayMode.bmdModeNTSCp:
                case _BMDDisplayMode.bmdModePALp:
                case _BMDDisplayMode.bmdMode2k2398:
                case _BMDDisplayMode.bmdMode2k24:
                case _BMDDisplayMode.bmdMode2k25:
                case _BMDDisplayMode.bmdMode4K2160p2398:
                case _BMDDisplayMode.bmdMode4K2160p24:
                case _BMDDisplayMode.bmdMode4K2160p25:
                case _BMDDisplayMode.bmdMode4K2160p2997:
                case _BMDDisplayMode.bmdMode4K2160p30:
                case _BMDDisplayMode.bmdMode4K2160p50:
                case _BMDDisplayMode.bmdMode4K2160p5994:
                case _BMDDisplayMode.bmdMode4K2160p60:
                case _BMDDisplayMode.bmdMode4kDCI2398:
                case _BMDDisplayMode.bmdMode4kDCI24:
                case _BMDDisplayMode.bmdMode4kDCI25:
                case _BMDDisplayMode.bmdModeRAW12:
                case _BMDDisplayMode.bmdModeRAW24:
                case _BMDDisplayMode.bmdModeCintelRAW:
                    width = 0;
                    height = 0;
                    avgTime = 0;
                    bitRate = 0;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(format), format, null);
            }

            // Compression 0 is the Windows code for uncompressed RGB. With a positive Height,
            // Windows bitmap convention reads such rows bottom-up.
            VideoInfoHeader vih = new VideoInfoHeader
            {
                BmiHeader = new BitmapInfoHeader
                {
                    Width = width,
                    Height = height,
                    Size = Marshal.SizeOf(typeof(BitmapInfoHeader)),
                    Compression = 0
                }
            };

            AMMediaType mediaType = new AMMediaType { majorType = MediaType.Video, subType = MediaSubType.ARGB32, formatType = FormatType.VideoInfo };

            // 32 bits per pixel gives width × height × 4 bytes, so 1280 × 720 × 32 / 8 = 3686400.
            // The largest accepted RGB mode, 2048 × 1080 × 32, stays within int range.
            vih.BmiHeader.BitCount = 32;
            vih.BmiHeader.Planes = 1;
            vih.BmiHeader.ImageSize = (vih.BmiHeader.Width * vih.BmiHeader.Height * vih.BmiHeader.BitCount) / 8;
            vih.SrcRect = new DsRect();
            vih.TargetRect = new DsRect();
            vih.AvgTimePerFrame = avgTime;

            vih.BitRate = bitRate;

            // As in the other methods, every vih field is final before this snapshot, and the
            // caller must free formatPtr with the media type.
            mediaType.formatPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(vih));
            Marshal.StructureToPtr(vih, mediaType.formatPtr, true);

            mediaType.sampleSize = vih.BmiHeader.ImageSize;
            mediaType.formatSize = Marshal.SizeOf(typeof(VideoInfoHeader));
            mediaType.fixedSizeSamples = true;
            mediaType.temporalCompression = false;

            return mediaType;
        }

        /// <summary>
        /// Returns video format 10 bit RGB for video decoder.
        /// </summary>
        /// <param name="format">Format of video.</param>
        /// <returns>AMMediaType structure.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AMMediaType GetFormat10bitRGB(_BMDDisplayMode format)
        {
            // The mode table is identical to the one in GetFormat8bitRGB, bit rates included, so
            // the rates here are stated at 32 bits per pixel. Only the header fields after the
            // switch differ.
            int width = 0, height = 0;
            long avgTime = 0;
            int bitRate = 0;
            switch (format)
            {
                case _BMDDisplayMode.bmdModeHD1080p2398:
                    width = 1920;
                    height = 1080;
                    avgTime = 417083;
                    bitRate = 1590933866;
                    break;
                case _BMDDisplayMode.bmdModeHD1080p24:
                    width = 1920;
                    height = 1080;
                    avgTime = 416667;
                    bitRate = 1592524800;
                    break;
                case _BMDDisplayMode.bmdModeHD1080p25:
                case _BMDDisplayMode.bmdModeHD1080i50: // 1080i50
                    width = 1920;
                    height = 1080;
                    avgTime = 400000;
                    bitRate = 1658880000;
                    break;
                case _BMDDisplayMode.bmdModeHD1080p2997:
                case _BMDDisplayMode.bmdModeHD1080i5994:
                    width = 1920;
                    height = 1080;
                    avgTime = 333667;
                    bitRate = 1988667333;
                    break;
                case _BMDDisplayMode.bmdModeHD1080p30:
                case _BMDDisplayMode.bmdModeHD1080i6000:
                    width = 1920;
                    height = 1080;
                    avgTime = 333333;
                    bitRate = 1990656000;
                    break;
                case _BMDDisplayMode.bmdModeHD1080p50:
                    width = 1920;
                    height = 1080;
                    avgTime = 200000;
                    bitRate = 0;
                    break;
                case _BMDDisplayMode.bmdModeHD1080p5994:
                    width = 1920;
                    height = 1080;
                    avgTime = 166833;
                    bitRate = 0;
                    break;
                case _BMDDisplayMode.bmdModeHD1080p6000:
                    width = 1920;
                    height = 1080;
                    avgTime = 166667;
                    bitRate = 0;
                    break;
                case _BMDDisplayMode.bmdModeHD720p50: // 720p50
                    width = 1280;
                    height = 720;
                    avgTime = 200000;
                    bitRate = 1474560000;
                    break;
                case _BMDDisplayMode.bmdModeHD720p5994: // 720p5994
                    width = 1280;
                    height = 720;
                    avgTime = 166833;
                    bitRate = 1767704296;
                    break;
                case _BMDDisplayMode.bmdModeHD720p60:
                    width = 1280;
                    height = 720;
                    avgTime = 166667;
                    bitRate = 1769472000;
                    break;
                case _BMDDisplayMode.bmdMode2kDCI2398:
                    width = 2048;
                    height = 1080;
                    avgTime = 417083;
                    bitRate = 1696996124;
                    break;
                case _BMDDisplayMode.bmdMode2kDCI24:
                    width = 2048;
                    height = 1080;
                    avgTime = 416667;
                    bitRate = 1698693120;
                    break;
                case _BMDDisplayMode.bmdMode2kDCI25:
                    width = 2048;
                    height = 1080;
                    avgTime = 400000;
                    bitRate = 1769472000;
                    break;
                case _BMDDisplayMode.bmdModeHD1080p2398d:
                    width = 1920;
                    height = 1080;
                    avgTime = 417083;
                    bitRate = 795466933;
                    break;
                case _BMDDisplayMode.bmdModeUnknown:
                case _BMDDisplayMode.bmdModeNTSC:
                case _BMDDisplayMode.bmdModeNTSC2398:
                case _BMDDisplayMode.bmdModePAL:
                case _BMDDisplayMode.bmdModeNTSCp:
                case _BMDDisplayMode.bmdModePALp:
                case _BMDDisplayMode.bmdMode2k2398:
                case _BMDDisplayMode.bmdMode2k24:
                case _BMDDisplayMode.bmdMode2k25:
                case _BMDDisplayMode.bmdMode4K2160p2398:
                case _BMDDisplayMode.bmdMode4K2160p24:
                case _BMDDisplayMode.bmdMode4K2160p25:
                case _BMDDisplayMode.bmdMode4K2160p2997:
                case _BMDDisplayMode.bmdMode4K2160p30:
                case _BMDDisplayMode.bmdMode4K2160p50:
                case _BMDDisplayMode.bmdMode4K2160p5994:
                case _BMDDisplayMode.bmdMode4K2160p60:
                case _BMDDisplayMode.bmdMode4kDCI2398:
                case _BMDDisplayMode.bmdMode4kDCI24:
                case _BMDDisplayMode.bmdMode4kDCI25:
                case _BMDDisplayMode.bmdModeRAW12:
                case _BMDDisplayMode.bmdModeRAW24:
                case _BMDDisplayMode.bmdModeCintelRAW:
                    width = 0;
                    height = 0;
                    avgTime = 0;
                    bitRate = 0;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(format), format, null);
            }

            // This compression code and the R210 subType below describe the same packing and must
            // change together.
            VideoInfoHeader vih = new VideoInfoHeader
            {
                BmiHeader = new BitmapInfoHeader
                {
                    Width = width,
                    Height = height,
                    Size = Marshal.SizeOf(typeof(BitmapInfoHeader)),
                    Compression = 808530546 // BMDFormat10BitRGB
                }
            };

            AMMediaType mediaType = new AMMediaType { majorType = MediaType.Video, subType = MediaSubType.R210, formatType = FormatType.VideoInfo };

            // BitCount declares 30 significant bits, but each pixel takes a full 32-bit word, so
            // ImageSize multiplies by 32 rather than by BitCount. 1920 × 1080 × 32 / 8 = 8294400
            // bytes, whereas 30 would give 7776000.
            vih.BmiHeader.BitCount = 30;
            vih.BmiHeader.Planes = 1;
            vih.BmiHeader.ImageSize = (vih.BmiHeader.Width * vih.BmiHeader.Height * 32) / 8;
            vih.SrcRect = new DsRect();
            vih.TargetRect = new DsRect();
            vih.AvgTimePerFrame = avgTime;

            vih.BitRate = bitRate;

            // StructureToPtr copies the header as it stands, so both BitCount 30 and the
            // 32-bit-based ImageSize reach the unmanaged block.
            mediaType.formatPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(vih));
            Marshal.StructureToPtr(vih, mediaType.formatPtr, true);

            mediaType.sampleSize = vih.BmiHeader.ImageSize;
            mediaType.formatSize = Marshal.SizeOf(typeof(VideoInfoHeader));
            // These flags belong to the AMMediaType rather than to the copied header, so setting
            // them after the copy still takes effect.
            mediaType.fixedSizeSamples = true;
            mediaType.temporalCompression = false;

            return mediaType;
        }
    }
}
