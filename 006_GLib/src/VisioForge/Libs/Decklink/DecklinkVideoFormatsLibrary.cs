/*
 * Builds DirectShow AMMediaType descriptions of uncompressed video for Decklink display modes in
 * four packings: 8-bit YUV (HDYC), 10-bit YUV (v210), 8-bit ARGB32 and 10-bit r210. Each static
 * method first maps the mode through a switch to width, height, frame duration and bit rate. It
 * then fills a VideoInfoHeader from those values and marshals the header into a CoTaskMem block
 * attached to the returned AMMediaType. The methods share no state and may be called in any order,
 * but every call allocates a new format block that the caller then owns. Modes a method gives no
 * values leave size and timing at zero, and values no case names throw
 * ArgumentOutOfRangeException.
 */
using System;
using System.Runtime.InteropServices;

namespace VisioForge.Libs.Decklink
{
    using VisioForge.Libs.DirectShowLib;

    /// <summary>
    /// The decklink video formats library.
    /// </summary>
    public class DecklinkVideoFormatsLibrary
    {
        /// <summary>
        /// The get format 8 bit yuv.
        /// </summary>
        /// <param name="format">
        /// The format.
        /// </param>
        /// <returns>
        /// The <see cref="AMMediaType"/>.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Unknown format
        /// </exception>
        public static AMMediaType GetFormat8bitYUV(SDK._BMDDisplayMode format)
        {
            // The zero start values matter: a mode whose case only breaks reaches the header code
            // with them, so its ImageSize and sampleSize compute to 0 and AvgTimePerFrame stays 0.
            int width = 0;
            int height = 0;
            // Frame duration in DirectShow's 100-nanosecond units. For example, 400000 is 40 ms,
            // or 25 frames per second, and 333667 is about 33.37 ms, or 30000/1001 ≈ 29.97 fps.
            long avgTimePerFrame = 0;
            // BitRate in VideoInfoHeader is an int, so each table value must stay at or below
            // 2,147,483,647. The largest value in this table, 1990656000, fits.
            int bitRate = 0;

            // Only the case labels choose values. The header code after the switch is the same for
            // every mode, so a mode added here needs width, height and duration, or it is
            // described as a zero-sized frame.
            switch (format)
            {
                // 417083 units is about 41.71 ms, which is 1001/24000 s or about 23.976 fps. The
                // bit rate for this mode stays 0.
                case SDK._BMDDisplayMode.bmdModeNTSC2398:
                    width = 720;
                    height = 486;
                    avgTimePerFrame = 417083;
                    bitRate = 0;
                    break;

                // NTSC and NTSCp share one case because they get the same frame size and duration.
                // VideoInfoHeader has no field for interlacing, so the media type cannot tell them
                // apart.
                case SDK._BMDDisplayMode.bmdModeNTSC:
                case SDK._BMDDisplayMode.bmdModeNTSCp:
                    width = 720;
                    height = 486;
                    avgTimePerFrame = 333667;
                    // 720 × 486 pixels × 16 bits is 5,598,720 bits per frame, and 5,598,720 ×
                    // 30000/1001 rounds to 167,793,806 bits per second.
                    bitRate = 167793806;
                    break;

                case SDK._BMDDisplayMode.bmdModePAL:
                case SDK._BMDDisplayMode.bmdModePALp:
                    width = 720;
                    height = 576;
                    avgTimePerFrame = 400000;
                    // 720 × 576 × 16 × 25 = 165,888,000. The 16 bits per pixel match the BitCount
                    // set on the header below.
                    bitRate = 165888000;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD720p50:
                    width = 1280;
                    height = 720;
                    avgTimePerFrame = 200000;
                    // 1280 × 720 × 16 bits × 50 fps = 737,280,000.
                    bitRate = 737280000;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD720p5994:
                    width = 1280;
                    height = 720;
                    // 166833 units is about 16.68 ms, or 60000/1001 ≈ 59.94 fps. 14,745,600 bits
                    // per frame × 60000/1001 rounds to 883,852,148.
                    avgTimePerFrame = 166833;
                    bitRate = 883852148;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD720p60:
                    width = 1280;
                    height = 720;
                    avgTimePerFrame = 166667;
                    bitRate = 884736000;
                    break;

                // The duration is a full interlaced frame (40 ms, 25 per second), not a field. So
                // the bit rate, 1920 × 1080 × 16 × 25 = 829,440,000, is the same as for the
                // 1080p25 case.
                case SDK._BMDDisplayMode.bmdModeHD1080i50:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 400000;
                    bitRate = 829440000;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080i5994:
                    width = 1920;
                    height = 1080;
                    // 1080i5994 uses the same 333667 frame duration and bit rate as 1080p2997
                    // below, since the media type describes frames, not fields.
                    avgTimePerFrame = 333667;
                    bitRate = 994333666;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080i6000:
                    width = 1920;
                    height = 1080;
                    // 333333 units is 30 fps, and 33,177,600 bits per frame × 30 = 995,328,000.
                    avgTimePerFrame = 333333;
                    bitRate = 995328000;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p2398:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 417083;
                    // 33,177,600 bits per frame × 24000/1001 rounds to 795,466,933.
                    bitRate = 795466933;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p2398DF:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 417083;
                    bitRate = 795466933;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p24:
                    width = 1920;
                    height = 1080;
                    // 416667 units rounds 1/24 s, and 33,177,600 × 24 = 796,262,400.
                    avgTimePerFrame = 416667;
                    bitRate = 796262400;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p25:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 400000;
                    bitRate = 829440000;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p2997:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 333667;
                    bitRate = 994333666;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p30:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 333333;
                    bitRate = 995328000;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p50:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 200000;
                    // 33,177,600 × 50 = 1,658,880,000, still under the int limit.
                    bitRate = 1658880000;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p5994:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 166833;
                    bitRate = 1988667333;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p6000:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 166667;
                    // 33,177,600 × 60 = 1,990,656,000, the largest value this table stores in the
                    // int bit rate.
                    bitRate = 1990656000;
                    break;

                // The three 2k modes get no geometry or timing, so they produce the zero-sized
                // media type described at the top of the method.
                case SDK._BMDDisplayMode.bmdMode2k2398:
                case SDK._BMDDisplayMode.bmdMode2k24:
                case SDK._BMDDisplayMode.bmdMode2k25:
                    break;

                case SDK._BMDDisplayMode.bmdMode2kDCI2398:
                    width = 2048;
                    height = 1080;
                    avgTimePerFrame = 417083;
                    // 2048 × 1080 × 16 is 35,389,440 bits per frame, and × 24000/1001 rounds to
                    // 848,498,062.
                    bitRate = 848498062;
                    break;

                case SDK._BMDDisplayMode.bmdMode2kDCI24:
                    width = 2048;
                    height = 1080;
                    avgTimePerFrame = 416667;
                    bitRate = 849346560;
                    break;

                case SDK._BMDDisplayMode.bmdMode2kDCI25:
                    width = 2048;
                    height = 1080;
                    avgTimePerFrame = 400000;
                    // 35,389,440 × 25 = 884,736,000.
                    bitRate = 884736000;
                    break;

                // Every 4K and 4K DCI case sets size and timing but leaves the bit rate at 0. The
                // same formula would not fit in an int even at 25 fps: 3840 × 2160 × 16 × 25 =
                // 3,317,760,000.
                case SDK._BMDDisplayMode.bmdMode4K2160p2398:
                    width = 3840;
                    height = 2160;
                    avgTimePerFrame = 417083;
                    bitRate = 0;
                    break;

                case SDK._BMDDisplayMode.bmdMode4K2160p24:
                    width = 3840;
                    height = 2160;
                    avgTimePerFrame = 416667;
                    bitRate = 0;
                    break;

                case SDK._BMDDisplayMode.bmdMode4K2160p25:
                    width = 3840;
                    height = 2160;
                    avgTimePerFrame = 400000;
                    bitRate = 0;
                    break;

                case SDK._BMDDisplayMode.bmdMode4K2160p2997:
                    width = 3840;
                    height = 2160;
                    avgTimePerFrame = 333667;
                    bitRate = 0;
                    break;

                case SDK._BMDDisplayMode.bmdMode4K2160p30:
                    width = 3840;
                    height = 2160;
                    avgTimePerFrame = 333333;
                    bitRate = 0;
                    break;

                case SDK._BMDDisplayMode.bmdMode4K2160p50:
                    width = 3840;
                    height = 2160;
                    avgTimePerFrame = 200000;
                    bitRate = 0;
                    break;

                case SDK._BMDDisplayMode.bmdMode4K2160p5994:
                    width = 3840;
                    height = 2160;
                    avgTimePerFrame = 166833;
                    bitRate = 0;
                    break;

                case SDK._BMDDisplayMode.bmdMode4K2160p60:
                    width = 3840;
                    height = 2160;
                    avgTimePerFrame = 166667;
                    bitRate = 0;
                    break;

                case SDK._BMDDisplayMode.bmdMode4kDCI2398:
                    // DCI 4K is 4096 wide. ImageSize below still fits in an int: 4096 × 2160 × 2 =
                    // 17,694,720 bytes.
                    width = 4096;
                    height = 2160;
                    avgTimePerFrame = 417083;
                    bitRate = 0;
                    break;

                case SDK._BMDDisplayMode.bmdMode4kDCI24:
                    width = 4096;
                    height = 2160;
                    avgTimePerFrame = 416667;
                    bitRate = 0;
                    break;

                case SDK._BMDDisplayMode.bmdMode4kDCI25:
                    width = 4096;
                    height = 2160;
                    avgTimePerFrame = 400000;
                    bitRate = 0;
                    break;

                // Unknown and raw modes have no frame geometry here, so they are accepted but
                // yield a zero-sized description instead of reaching the throwing default.
                case SDK._BMDDisplayMode.bmdModeUnknown:
                case SDK._BMDDisplayMode.bmdModeRaw12:
                case SDK._BMDDisplayMode.bmdModeRaw24:
                case SDK._BMDDisplayMode.bmdModeCintelRAW:
                    break;

                default:
                    // Reached only for a value that no case names, such as an integer cast to the
                    // enum. The offending value goes into ActualValue, and the null message leaves
                    // the exception's default text.
                    throw new ArgumentOutOfRangeException("format", format, null);
            }

            // Fixed-size samples with no temporal compression: each sample is exactly one
            // uncompressed frame of sampleSize bytes, so no frame depends on another.
            var mt = new AMMediaType { majorType = MediaType.Video, subType = MediaSubType.HDYC, formatType = FormatType.VideoInfo, fixedSizeSamples = true, temporalCompression = false };
            // Size must be the marshaled size of BitmapInfoHeader so that readers of the native
            // header find the fields where they expect them.
            var pVih = new VideoInfoHeader
            {
                BmiHeader = new BitmapInfoHeader
                {
                    Width = width,
                    Height = height,
                    Size = Marshal.SizeOf(typeof(BitmapInfoHeader)),
                    Compression = 0x43594448, // HDYC
                    BitCount = 16,
                    Planes = 1
                }
            };
            // At 16 bits, that is 2 bytes per pixel: 1920 × 1080 × 16 / 8 = 4,147,200 bytes. The
            // multiply runs before the divide in int arithmetic, and even 4096 × 2160 × 16 fits.
            pVih.BmiHeader.ImageSize = pVih.BmiHeader.Width * pVih.BmiHeader.Height * pVih.BmiHeader.BitCount / 8;

            // Empty source and target rectangles follow the VIDEOINFOHEADER convention for using
            // the whole image with no cropping or offset.
            pVih.SrcRect = new DsRect();
            pVih.TargetRect = new DsRect();
            pVih.AvgTimePerFrame = avgTimePerFrame;

            // sampleSize copies ImageSize, so it must come after the line that computes ImageSize.
            // Buffer allocators size each sample to one full frame from it.
            mt.sampleSize = pVih.BmiHeader.ImageSize;
            // BitRate and every other header field must be set before StructureToPtr. Marshaling
            // copies the fields at that moment, and later changes to pVih do not reach formatPtr.
            pVih.BitRate = bitRate;
            // The format block is allocated with the COM task allocator, which DirectShow uses for
            // media-type format blocks. Nothing here frees it, so the caller must release it with
            // Marshal.FreeCoTaskMem or a helper that frees the AMMediaType.
            mt.formatPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(pVih));
            // This copies the managed header into the unmanaged block in native layout, and that
            // block is what DirectShow components read.
            Marshal.StructureToPtr(pVih, mt.formatPtr, true);
            // formatSize tells consumers how many bytes at formatPtr are valid. It equals the
            // allocated size because both come from Marshal.SizeOf of VideoInfoHeader.
            mt.formatSize = Marshal.SizeOf(typeof(VideoInfoHeader));

            // The returned type carries its own format block. Calling this once per negotiation
            // attempt allocates a separate block each time.
            return mt;
        }

        /// <summary>
        /// The get format 10 bit yuv.
        /// </summary>
        /// <param name="format">
        /// The format.
        /// </param>
        /// <returns>
        /// The <see cref="AMMediaType"/>.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Unknown format
        /// </exception>
        public static AMMediaType GetFormat10bitYUV(SDK._BMDDisplayMode format)
        {
            // These have the same zero defaults as the 8-bit method, with one difference: the
            // frame byte size comes from the table instead of width × height × BitCount.
            int width = 0;
            int height = 0;
            long avgTimePerFrame = 0;
            int bitRate = 0;
            // Table sizes are height × row bytes. Each row takes 16 bytes per 6 pixels, rounded up
            // to whole groups and then to a multiple of 128. For example, 1280 pixels need 214
            // groups, or 3424 bytes, padded to 3456, and 3456 × 720 = 2,488,320.
            int imageSize = 0;

            switch (format)
            {
                case SDK._BMDDisplayMode.bmdModeNTSC2398:
                    width = 720;
                    height = 486;
                    avgTimePerFrame = 417083;
                    bitRate = 0;
                    // 720 pixels are exactly 120 groups, or 1920 bytes, already a multiple of 128,
                    // so 486 rows × 1920 = 933,120.
                    imageSize = 933120;
                    break;

                case SDK._BMDDisplayMode.bmdModeNTSC:
                case SDK._BMDDisplayMode.bmdModeNTSCp:
                    width = 720;
                    height = 486;
                    avgTimePerFrame = 333667;
                    // In this method, bit rate is ImageSize × 8 × frame rate: 933,120 × 8 ×
                    // 30000/1001 rounds to 223,725,075.
                    bitRate = 223725075;
                    imageSize = 933120;
                    break;

                case SDK._BMDDisplayMode.bmdModePAL:
                case SDK._BMDDisplayMode.bmdModePALp:
                    width = 720;
                    height = 576;
                    avgTimePerFrame = 400000;
                    bitRate = 221184000;
                    // 576 rows × 1920 bytes = 1,105,920, and 1,105,920 × 8 × 25 = 221,184,000.
                    imageSize = 1105920;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD720p50:
                    width = 1280;
                    height = 720;
                    avgTimePerFrame = 200000;
                    // 2,488,320 × 8 × 50 = 995,328,000.
                    bitRate = 995328000;
                    imageSize = 2488320;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD720p5994:
                    width = 1280;
                    height = 720;
                    avgTimePerFrame = 166833;
                    // 19,906,560 bits per frame × 60000/1001 rounds to 1,193,200,400.
                    bitRate = 1193200400;
                    imageSize = 2488320;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD720p60:
                    width = 1280;
                    height = 720;
                    avgTimePerFrame = 166667;
                    bitRate = 1194393600;
                    imageSize = 2488320;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080i50:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 400000;
                    bitRate = 1105920000;
                    // 1920 pixels are 320 groups, or 5120 bytes, a multiple of 128, so 1080 × 5120
                    // = 5,529,600. Then 5,529,600 × 8 × 25 = 1,105,920,000.
                    imageSize = 5529600;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080i5994:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 333667;
                    // 44,236,800 bits per frame × 30000/1001 rounds to 1,325,778,222.
                    bitRate = 1325778222;
                    imageSize = 5529600;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080i6000:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 333333;
                    bitRate = 1327104000;
                    imageSize = 5529600;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p2398:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 417083;
                    // 44,236,800 × 24000/1001 rounds to 1,060,622,577.
                    bitRate = 1060622577;
                    imageSize = 5529600;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p2398DF:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 417083;
                    bitRate = 795466933;
                    imageSize = 5529600;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p24:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 416667;
                    // 44,236,800 × 24 = 1,061,683,200.
                    bitRate = 1061683200;
                    imageSize = 5529600;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p25:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 400000;
                    bitRate = 1105920000;
                    imageSize = 5529600;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p2997:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 333667;
                    bitRate = 1325778222;
                    imageSize = 5529600;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p30:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 333333;
                    bitRate = 1327104000;
                    imageSize = 5529600;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p50:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 200000;
                    // The 1080p50 and faster cases leave the bit rate at 0. By this method's
                    // formula, 44,236,800 × 50 = 2,211,840,000 would exceed the int limit of
                    // 2,147,483,647.
                    bitRate = 0;
                    imageSize = 5529600;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p5994:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 166833;
                    bitRate = 0;
                    imageSize = 5529600;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p6000:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 166667;
                    bitRate = 0;
                    imageSize = 5529600;
                    break;

                // As in the 8-bit method, the three 2k modes produce a media type with zero size
                // and duration.
                case SDK._BMDDisplayMode.bmdMode2k2398:
                case SDK._BMDDisplayMode.bmdMode2k24:
                case SDK._BMDDisplayMode.bmdMode2k25:
                    break;

                case SDK._BMDDisplayMode.bmdMode2kDCI2398:
                    width = 2048;
                    height = 1080;
                    avgTimePerFrame = 417083;
                    bitRate = 1140169271;
                    // 2048 pixels need 342 groups, or 5472 bytes, padded to 5504, and 1080 × 5504
                    // = 5,944,320. That gives 47,554,560 bits per frame, and × 24000/1001 rounds
                    // to 1,140,169,271.
                    imageSize = 5944320;
                    break;

                case SDK._BMDDisplayMode.bmdMode2kDCI24:
                    width = 2048;
                    height = 1080;
                    avgTimePerFrame = 416667;
                    bitRate = 1141309440;
                    imageSize = 5944320;
                    break;

                case SDK._BMDDisplayMode.bmdMode2kDCI25:
                    width = 2048;
                    height = 1080;
                    avgTimePerFrame = 400000;
                    // 47,554,560 × 25 = 1,188,864,000.
                    bitRate = 1188864000;
                    imageSize = 5944320;
                    break;

                case SDK._BMDDisplayMode.bmdMode4K2160p2398:
                    width = 3840;
                    height = 2160;
                    avgTimePerFrame = 417083;
                    bitRate = 0;
                    // 3840 pixels are 640 groups, or 10240 bytes, so 2160 × 10240 = 22,118,400.
                    // The bit rate is 0 for every 4K case, because even 25 fps would give
                    // 4,423,680,000.
                    imageSize = 22118400;
                    break;

                case SDK._BMDDisplayMode.bmdMode4K2160p24:
                    width = 3840;
                    height = 2160;
                    avgTimePerFrame = 416667;
                    bitRate = 0;
                    imageSize = 22118400;
                    break;

                case SDK._BMDDisplayMode.bmdMode4K2160p25:
                    width = 3840;
                    height = 2160;
                    avgTimePerFrame = 400000;
                    bitRate = 0;
                    imageSize = 22118400;
                    break;

                case SDK._BMDDisplayMode.bmdMode4K2160p2997:
                    width = 3840;
                    height = 2160;
                    avgTimePerFrame = 333667;
                    bitRate = 0;
                    imageSize = 22118400;
                    break;

                case SDK._BMDDisplayMode.bmdMode4K2160p30:
                    width = 3840;
                    height = 2160;
                    avgTimePerFrame = 333333;
                    bitRate = 0;
                    imageSize = 22118400;
                    break;

                case SDK._BMDDisplayMode.bmdMode4K2160p50:
                    width = 3840;
                    height = 2160;
                    avgTimePerFrame = 200000;
                    bitRate = 0;
                    imageSize = 22118400;
                    break;

                case SDK._BMDDisplayMode.bmdMode4K2160p5994:
                    width = 3840;
                    height = 2160;
                    avgTimePerFrame = 166833;
                    bitRate = 0;
                    imageSize = 22118400;
                    break;

                case SDK._BMDDisplayMode.bmdMode4K2160p60:
                    width = 3840;
                    height = 2160;
                    avgTimePerFrame = 166667;
                    bitRate = 0;
                    imageSize = 22118400;
                    break;

                case SDK._BMDDisplayMode.bmdMode4kDCI2398:
                    width = 4096;
                    height = 2160;
                    avgTimePerFrame = 417083;
                    bitRate = 0;
                    // 4096 pixels need 683 groups, or 10928 bytes, padded to 11008, so 2160 ×
                    // 11008 = 23,777,280.
                    imageSize = 23777280;
                    break;

                case SDK._BMDDisplayMode.bmdMode4kDCI24:
                    width = 4096;
                    height = 2160;
                    avgTimePerFrame = 416667;
                    bitRate = 0;
                    imageSize = 23777280;
                    break;

                case SDK._BMDDisplayMode.bmdMode4kDCI25:
                    width = 4096;
                    height = 2160;
                    avgTimePerFrame = 400000;
                    bitRate = 0;
                    imageSize = 23777280;
                    break;

                // Unknown and raw modes keep width, height and imageSize at 0 rather than
                // throwing.
                case SDK._BMDDisplayMode.bmdModeUnknown:
                case SDK._BMDDisplayMode.bmdModeRaw12:
                case SDK._BMDDisplayMode.bmdModeRaw24:
                case SDK._BMDDisplayMode.bmdModeCintelRAW:
                    break;

                default:
                    throw new ArgumentOutOfRangeException("format", format, null);
            }

            // This builds the same structure as the 8-bit YUV method, field by field instead of
            // with an object initializer. Only the subtype, compression, bit count and image size
            // differ.
            var mt = new AMMediaType();
            mt.majorType = MediaType.Video;
            mt.subType = MediaSubType.V210;
            mt.formatType = FormatType.VideoInfo;
            mt.fixedSizeSamples = true;
            mt.temporalCompression = false;
            var pVih = new VideoInfoHeader();
            pVih.BmiHeader = new BitmapInfoHeader();
            pVih.BmiHeader.Width = width;
            pVih.BmiHeader.Height = height;
            pVih.BmiHeader.Size = Marshal.SizeOf(typeof(BitmapInfoHeader));
            pVih.BmiHeader.Compression = 0x30313276; // 'v210'
            // BitCount is a nominal 20 bits per pixel and is not used to size the frame. 1920 ×
            // 1080 × 20 / 8 would be 5,184,000, not the padded 5,529,600 from the table.
            pVih.BmiHeader.BitCount = 20;
            pVih.BmiHeader.Planes = 1;
            // ImageSize comes straight from the table, so row padding is included and modes
            // without a case value get 0.
            pVih.BmiHeader.ImageSize = imageSize;

            pVih.SrcRect = new DsRect();
            pVih.TargetRect = new DsRect();
            pVih.AvgTimePerFrame = avgTimePerFrame;

            // sampleSize mirrors the padded table size, so downstream buffers hold a whole padded
            // frame.
            mt.sampleSize = pVih.BmiHeader.ImageSize;
            pVih.BitRate = bitRate;
            // As before, the caller owns this CoTaskMem block and must free it along with the
            // media type.
            mt.formatPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(pVih));
            Marshal.StructureToPtr(pVih, mt.formatPtr, true);
            mt.formatSize = Marshal.SizeOf(typeof(VideoInfoHeader));

            return mt;
        }

        /// <summary>
        /// The get format 8 bit rgb.
        /// </summary>
        /// <param name="format">
        /// The format.
        /// </param>
        /// <returns>
        /// The <see cref="AMMediaType"/>.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Unknown format
        /// </exception>
        public static AMMediaType GetFormat8bitRGB(SDK._BMDDisplayMode format)
        {
            // The RGB variant has no imageSize field because its frame size is derived directly at
            // 4 bytes per pixel.
            int width = 0;
            int height = 0;
            long avgTimePerFrame = 0;
            int bitRate = 0;

            switch (format)
            {
                // Standard-definition modes get no RGB values here, so they yield zero width,
                // height and duration.
                case SDK._BMDDisplayMode.bmdModeNTSC2398:
                case SDK._BMDDisplayMode.bmdModeNTSC:
                case SDK._BMDDisplayMode.bmdModeNTSCp:
                case SDK._BMDDisplayMode.bmdModePAL:
                case SDK._BMDDisplayMode.bmdModePALp:
                    break;

                case SDK._BMDDisplayMode.bmdModeHD720p50:
                    width = 1280;
                    height = 720;
                    avgTimePerFrame = 200000;
                    // At 32 bits per pixel: 1280 × 720 × 32 × 50 = 1,474,560,000.
                    bitRate = 1474560000;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD720p5994:
                    width = 1280;
                    height = 720;
                    avgTimePerFrame = 166833;
                    // 29,491,200 bits per frame × 60000/1001 rounds to 1,767,704,296.
                    bitRate = 1767704296;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD720p60:
                    width = 1280;
                    height = 720;
                    avgTimePerFrame = 166667;
                    bitRate = 1769472000;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080i50:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 400000;
                    // 1920 × 1080 × 32 is 66,355,200 bits per frame, and × 25 = 1,658,880,000.
                    bitRate = 1658880000;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080i5994:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 333667;
                    bitRate = 1988667333;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080i6000:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 333333;
                    bitRate = 1990656000;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p2398:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 417083;
                    // 66,355,200 × 24000/1001 rounds to 1,590,933,866.
                    bitRate = 1590933866;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p2398DF:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 417083;
                    bitRate = 795466933;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p24:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 416667;
                    bitRate = 1592524800;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p25:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 400000;
                    bitRate = 1658880000;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p2997:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 333667;
                    bitRate = 1988667333;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p30:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 333333;
                    bitRate = 1990656000;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p50:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 200000;
                    // The 1080p50 and faster cases leave the bit rate at 0. 66,355,200 × 50 =
                    // 3,317,760,000 would not fit in an int.
                    bitRate = 0;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p5994:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 166833;
                    bitRate = 0;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p6000:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 166667;
                    bitRate = 0;
                    break;

                case SDK._BMDDisplayMode.bmdMode2k2398:
                case SDK._BMDDisplayMode.bmdMode2k24:
                case SDK._BMDDisplayMode.bmdMode2k25:
                    break;

                case SDK._BMDDisplayMode.bmdMode2kDCI2398:
                    width = 2048;
                    height = 1080;
                    avgTimePerFrame = 417083;
                    // 2048 × 1080 × 32 is 70,778,880 bits per frame, and × 24000/1001 rounds to
                    // 1,696,996,124.
                    bitRate = 1696996124;
                    break;

                case SDK._BMDDisplayMode.bmdMode2kDCI24:
                    width = 2048;
                    height = 1080;
                    avgTimePerFrame = 416667;
                    bitRate = 1698693120;
                    break;

                case SDK._BMDDisplayMode.bmdMode2kDCI25:
                    width = 2048;
                    height = 1080;
                    avgTimePerFrame = 400000;
                    // 70,778,880 × 25 = 1,769,472,000.
                    bitRate = 1769472000;
                    break;

                // None of the 4K or 4K DCI cases set values in the RGB methods. They all produce a
                // zero-sized media type.
                case SDK._BMDDisplayMode.bmdMode4K2160p2398:
                case SDK._BMDDisplayMode.bmdMode4K2160p24:
                case SDK._BMDDisplayMode.bmdMode4K2160p25:
                    break;

                case SDK._BMDDisplayMode.bmdMode4K2160p2997:
                    break;

                case SDK._BMDDisplayMode.bmdMode4K2160p30:
                    break;

                case SDK._BMDDisplayMode.bmdMode4K2160p50:
                    break;

                case SDK._BMDDisplayMode.bmdMode4K2160p5994:
                    break;

                case SDK._BMDDisplayMode.bmdMode4K2160p60:
                    break;

                case SDK._BMDDisplayMode.bmdMode4kDCI2398:
                case SDK._BMDDisplayMode.bmdMode4kDCI24:
                case SDK._BMDDisplayMode.bmdMode4kDCI25:
                    break;

                case SDK._BMDDisplayMode.bmdModeUnknown:
                case SDK._BMDDisplayMode.bmdModeRaw12:
                case SDK._BMDDisplayMode.bmdModeRaw24:
                case SDK._BMDDisplayMode.bmdModeCintelRAW:
                    break;

                // As in the other methods, only values missing from every case label throw.
                default:
                    throw new ArgumentOutOfRangeException("format", format, null);
            }

            var mt = new AMMediaType();
            mt.majorType = MediaType.Video;
            // The ARGB32 subtype carries the pixel layout, so the bitmap header below uses plain
            // uncompressed RGB.
            mt.subType = MediaSubType.ARGB32;
            mt.formatType = FormatType.VideoInfo;
            mt.fixedSizeSamples = true;
            mt.temporalCompression = false;
            var pVih = new VideoInfoHeader();
            pVih.BmiHeader = new BitmapInfoHeader();
            pVih.BmiHeader.Width = width;
            pVih.BmiHeader.Height = height;
            pVih.BmiHeader.Size = Marshal.SizeOf(typeof(BitmapInfoHeader));
            // Compression 0 is BI_RGB in the BITMAPINFOHEADER convention: uncompressed RGB with no
            // FourCC.
            pVih.BmiHeader.Compression = 0;
            pVih.BmiHeader.BitCount = 32;
            pVih.BmiHeader.Planes = 1;
            // 4 bytes per pixel, so 1920 × 1080 × 32 / 8 = 8,294,400 bytes. The largest frame with
            // a case value, 2048 × 1080, gives 8,847,360.
            pVih.BmiHeader.ImageSize = pVih.BmiHeader.Width * pVih.BmiHeader.Height * pVih.BmiHeader.BitCount / 8;

            pVih.SrcRect = new DsRect();
            pVih.TargetRect = new DsRect();
            pVih.AvgTimePerFrame = avgTimePerFrame;

            // sampleSize is 0 for every mode without values, including all SD and 4K modes here.
            mt.sampleSize = pVih.BmiHeader.ImageSize;
            pVih.BitRate = bitRate;
            // The caller owns this allocation, just as in the YUV methods.
            mt.formatPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(pVih));
            Marshal.StructureToPtr(pVih, mt.formatPtr, true);
            mt.formatSize = Marshal.SizeOf(typeof(VideoInfoHeader));

            return mt;
        }

        /// <summary>
        /// The get format 10 bit rgb.
        /// </summary>
        /// <param name="format">
        /// The format.
        /// </param>
        /// <returns>
        /// The <see cref="AMMediaType"/>.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Unknown format
        /// </exception>
        public static AMMediaType GetFormat10bitRGB(SDK._BMDDisplayMode format)
        {
            // These have the same zero defaults and the same switch shape as the 8-bit RGB method.
            // Only the subtype, compression and bit count differ.
            int width = 0;
            int height = 0;
            long avgTimePerFrame = 0;
            int bitRate = 0;

            switch (format)
            {
                case SDK._BMDDisplayMode.bmdModeNTSC2398:
                case SDK._BMDDisplayMode.bmdModeNTSC:
                case SDK._BMDDisplayMode.bmdModeNTSCp:
                case SDK._BMDDisplayMode.bmdModePAL:
                case SDK._BMDDisplayMode.bmdModePALp:
                    break;

                case SDK._BMDDisplayMode.bmdModeHD720p50:
                    width = 1280;
                    height = 720;
                    avgTimePerFrame = 200000;
                    // The bit rates here match the 8-bit RGB table value for value, since both use
                    // width × height × 32 × frame rate: 1280 × 720 × 32 × 50 = 1,474,560,000.
                    bitRate = 1474560000;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD720p5994:
                    width = 1280;
                    height = 720;
                    avgTimePerFrame = 166833;
                    bitRate = 1767704296;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD720p60:
                    width = 1280;
                    height = 720;
                    avgTimePerFrame = 166667;
                    bitRate = 1769472000;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080i50:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 400000;
                    bitRate = 1658880000;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080i5994:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 333667;
                    bitRate = 1988667333;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080i6000:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 333333;
                    bitRate = 1990656000;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p2398:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 417083;
                    // 66,355,200 bits per frame × 24000/1001 rounds to 1,590,933,866, the same as
                    // in the 8-bit RGB method.
                    bitRate = 1590933866;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p2398DF:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 417083;
                    bitRate = 795466933;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p24:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 416667;
                    bitRate = 1592524800;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p25:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 400000;
                    bitRate = 1658880000;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p2997:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 333667;
                    bitRate = 1988667333;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p30:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 333333;
                    bitRate = 1990656000;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p50:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 200000;
                    // As in the 8-bit RGB method, 1080p50 and faster keep a bit rate of 0 because
                    // 66,355,200 × 50 exceeds the int limit.
                    bitRate = 0;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p5994:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 166833;
                    bitRate = 0;
                    break;

                case SDK._BMDDisplayMode.bmdModeHD1080p6000:
                    width = 1920;
                    height = 1080;
                    avgTimePerFrame = 166667;
                    bitRate = 0;
                    break;

                case SDK._BMDDisplayMode.bmdMode2k2398:
                case SDK._BMDDisplayMode.bmdMode2k24:
                case SDK._BMDDisplayMode.bmdMode2k25:
                    break;

                case SDK._BMDDisplayMode.bmdMode2kDCI2398:
                    width = 2048;
                    height = 1080;
                    avgTimePerFrame = 417083;
                    bitRate = 1696996124;
                    break;

                case SDK._BMDDisplayMode.bmdMode2kDCI24:
                    width = 2048;
                    height = 1080;
                    avgTimePerFrame = 416667;
                    bitRate = 1698693120;
                    break;

                case SDK._BMDDisplayMode.bmdMode2kDCI25:
                    width = 2048;
                    height = 1080;
                    avgTimePerFrame = 400000;
                    bitRate = 1769472000;
                    break;

                // All 4K and 4K DCI modes fall through with zero geometry and timing in this
                // method too.
                case SDK._BMDDisplayMode.bmdMode4K2160p2398:
                case SDK._BMDDisplayMode.bmdMode4K2160p24:
                case SDK._BMDDisplayMode.bmdMode4K2160p25:
                    break;

                case SDK._BMDDisplayMode.bmdMode4K2160p2997:
                    break;

                case SDK._BMDDisplayMode.bmdMode4K2160p30:
                    break;

                case SDK._BMDDisplayMode.bmdMode4K2160p50:
                    break;

                case SDK._BMDDisplayMode.bmdMode4K2160p5994:
                    break;

                case SDK._BMDDisplayMode.bmdMode4K2160p60:
                    break;

                case SDK._BMDDisplayMode.bmdMode4kDCI2398:
                case SDK._BMDDisplayMode.bmdMode4kDCI24:
                case SDK._BMDDisplayMode.bmdMode4kDCI25:
                    break;

                case SDK._BMDDisplayMode.bmdModeUnknown:
                case SDK._BMDDisplayMode.bmdModeRaw12:
                case SDK._BMDDisplayMode.bmdModeRaw24:
                case SDK._BMDDisplayMode.bmdModeCintelRAW:
                    break;

                default:
                    // Throws for values outside the named cases, with the value attached as
                    // ActualValue.
                    throw new ArgumentOutOfRangeException("format", format, null);
            }

            var mt = new AMMediaType();
            mt.majorType = MediaType.Video;
            // The R210 subtype describes 10-bit RGB. The rest of the media type setup is the same
            // as in the other three methods.
            mt.subType = MediaSubType.R210;
            mt.formatType = FormatType.VideoInfo;
            mt.fixedSizeSamples = true;
            mt.temporalCompression = false;
            var pVih = new VideoInfoHeader();
            pVih.BmiHeader = new BitmapInfoHeader();
            pVih.BmiHeader.Width = width;
            pVih.BmiHeader.Height = height;
            pVih.BmiHeader.Size = Marshal.SizeOf(typeof(BitmapInfoHeader));
            pVih.BmiHeader.Compression = 0x30313272; // 'r210'
            // BitCount records 30 significant bits per pixel, but the frame size on the next line
            // does not use it.
            pVih.BmiHeader.BitCount = 30;
            pVih.BmiHeader.Planes = 1;
            // Each pixel is sized at a full 32 bits, or 4 bytes: 1920 × 1080 × 4 = 8,294,400.
            // Using BitCount would give only 7,776,000 bytes, smaller than a frame at 4 bytes per
            // pixel.
            pVih.BmiHeader.ImageSize = pVih.BmiHeader.Width * pVih.BmiHeader.Height * 32 / 8;

            pVih.SrcRect = new DsRect();
            pVih.TargetRect = new DsRect();
            pVih.AvgTimePerFrame = avgTimePerFrame;

            // sampleSize therefore matches the 4-byte-per-pixel frame, the same size as the 8-bit
            // ARGB32 case for the same mode.
            mt.sampleSize = pVih.BmiHeader.ImageSize;
            pVih.BitRate = bitRate;
            mt.formatPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(pVih));
            // Header values are fixed once copied here, so BitRate must already be assigned, as it
            // is on the line above.
            Marshal.StructureToPtr(pVih, mt.formatPtr, true);
            mt.formatSize = Marshal.SizeOf(typeof(VideoInfoHeader));

            // Returns a new media type with its own format block. The caller frees it like the
            // other three results.
            return mt;
        }
    }
}
