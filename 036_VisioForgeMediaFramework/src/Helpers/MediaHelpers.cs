// Helpers of VisioForge.MediaFramework that its files call and no file held, written from their callers:
// media type and pin format readers, FOURCC codes, sample clipping and 24-bit packing, an FFT for the
// VU meter, string and array helpers.
namespace VisioForge.MediaFramework
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Text;

    using DirectShowLib;

    using VisioForge.MediaFramework.Classes;
    using VisioForge.MediaFramework.DSP;
    using VisioForge.Shared.Helpers;

    public static class MediaTypeHelper
    {
        /// <summary>
        /// Frame size and rate of a video media type (VideoInfo or VideoInfo2 format block); zeros otherwise.
        /// </summary>
        public static void GetMediaTypeInfo(AMMediaType mediaType, out int width, out int height, out double frameRate)
        {
            width = 0;
            height = 0;
            frameRate = 0;
            if (mediaType == null || mediaType.formatPtr == IntPtr.Zero)
            {
                return;
            }

            long avgTimePerFrame = 0;
            if (mediaType.formatType == FormatType.VideoInfo && mediaType.formatSize >= Marshal.SizeOf(typeof(VideoInfoHeader)))
            {
                var vih = (VideoInfoHeader)Marshal.PtrToStructure(mediaType.formatPtr, typeof(VideoInfoHeader));
                width = vih.BmiHeader.Width;
                height = vih.BmiHeader.Height;
                avgTimePerFrame = vih.AvgTimePerFrame;
            }
            else if (mediaType.formatType == FormatType.VideoInfo2 && mediaType.formatSize >= Marshal.SizeOf(typeof(VideoInfoHeader2)))
            {
                var vih2 = (VideoInfoHeader2)Marshal.PtrToStructure(mediaType.formatPtr, typeof(VideoInfoHeader2));
                width = vih2.BmiHeader.Width;
                height = vih2.BmiHeader.Height;
                avgTimePerFrame = vih2.AvgTimePerFrame;
            }

            height = Math.Abs(height);
            if (avgTimePerFrame > 0)
            {
                frameRate = 10000000.0 / avgTimePerFrame;
            }
        }

        /// <summary>
        /// The four characters as a little-endian code ("YUY2" -> 0x32595559).
        /// </summary>
        public static int MakeFOURCC(string code)
        {
            int result = 0;
            for (int i = 0; i < 4 && i < code.Length; i++)
            {
                result |= (byte)code[i] << (8 * i);
            }

            return result;
        }

        /// <summary>
        /// The four characters of a compression code; BI_RGB (0) and BI_BITFIELDS (3) read "RGB".
        /// </summary>
        public static string GetFOURCC(int compression)
        {
            if (compression == 0 || compression == 3)
            {
                return "RGB";
            }

            var sb = new StringBuilder(4);
            for (int i = 0; i < 4; i++)
            {
                sb.Append((char)((compression >> (8 * i)) & 0xFF));
            }

            return sb.ToString();
        }

        /// <summary>
        /// A readable line for a media type: "video 640x480 30 fps YUY2", "audio 44100 Hz 2 ch 16 bit".
        /// </summary>
        public static string GetMediaTypeDescription(AMMediaType mediaType)
        {
            if (mediaType == null)
            {
                return string.Empty;
            }

            if (mediaType.majorType == MediaType.Video)
            {
                GetMediaTypeInfo(mediaType, out int w, out int h, out double fps);
                int fourCC = mediaType.subType.ToByteArray()[0] | (mediaType.subType.ToByteArray()[1] << 8) | (mediaType.subType.ToByteArray()[2] << 16) | (mediaType.subType.ToByteArray()[3] << 24);
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "video {0}x{1} {2:0.##} fps {3}", w, h, fps, GetFOURCC(fourCC));
            }

            if (mediaType.majorType == MediaType.Audio && mediaType.formatType == FormatType.WaveEx && mediaType.formatPtr != IntPtr.Zero)
            {
                var wf = new WaveFormatEx();
                Marshal.PtrToStructure(mediaType.formatPtr, wf);
                return string.Format("audio {0} Hz {1} ch {2} bit", wf.nSamplesPerSec, wf.nChannels, wf.wBitsPerSample);
            }

            return mediaType.majorType + " " + mediaType.subType;
        }

        /// <summary>
        /// Name of a capture format: frame size and the FOURCC of its subtype, e.g. "640x480 YUY2"
        /// (the frame rates are listed apart).
        /// </summary>
        public static string GetMediaTypeDescription(VFVideoCaptureFormat format)
        {
            byte[] id = format.SubType.ToByteArray();
            string fourCC = format.SubType == MediaSubType.RGB24 ? "RGB24" : format.SubType == MediaSubType.RGB32 ? "RGB32" : format.SubType == MediaSubType.RGB565 ? "RGB565" : format.SubType == MediaSubType.RGB555 ? "RGB555" : GetFOURCC(id[0] | (id[1] << 8) | (id[2] << 16) | (id[3] << 24));
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}x{1} {2}", format.Width, format.Height, fourCC);
        }
    }

    public static class MFExtern
    {
        /// <summary>
        /// Frame duration (100 ns units) to a frame rate fraction; the usual NTSC rates give their
        /// 1001-based fractions, others a rate over 10,000,000 reduced.
        /// </summary>
        public static void MFAverageTimePerFrameToFrameRate(long averageTimePerFrame, out int numerator, out int denominator)
        {
            numerator = 0;
            denominator = 1;
            if (averageTimePerFrame <= 0)
            {
                return;
            }

            double fps = 10000000.0 / averageTimePerFrame;
            foreach (var ntsc in new[] { 24000, 30000, 60000 })
            {
                if (Math.Abs(fps - ntsc / 1001.0) < 0.001)
                {
                    numerator = ntsc;
                    denominator = 1001;
                    return;
                }
            }

            long n = 10000000, d = averageTimePerFrame;
            long a = n, b = d;
            while (b != 0)
            {
                long t = a % b;
                a = b;
                b = t;
            }

            numerator = (int)(n / a);
            denominator = (int)(d / a);
        }
    }

    public static class ArrayHelper
    {
        public static short[] ConcatArrays(short[] first, short[] second)
        {
            var result = new short[(first?.Length ?? 0) + (second?.Length ?? 0)];
            first?.CopyTo(result, 0);
            second?.CopyTo(result, first?.Length ?? 0);
            return result;
        }

        /// <summary>
        /// Copies little-endian 16-bit samples from bytes.
        /// </summary>
        public static void Copy(byte[] data, short[] buffer)
        {
            Buffer.BlockCopy(data, 0, buffer, 0, Math.Min(data.Length, buffer.Length * 2));
        }
    }

    public static class FFT
    {
        public static uint NextPowerOfTwo(uint value)
        {
            uint result = 1;
            while (result < value)
            {
                result <<= 1;
            }

            return result;
        }

        /// <summary>
        /// Radix-2 FFT of n (a power of two) values; imagIn may be null (real input). With inverse the
        /// result is divided by n.
        /// </summary>
        public static void Compute(uint n, double[] realIn, double[] imagIn, double[] realOut, double[] imagOut, bool inverse)
        {
            int bits = 0;
            while ((1u << bits) < n)
            {
                bits++;
            }

            for (uint i = 0; i < n; i++)
            {
                uint j = 0;
                for (int b = 0; b < bits; b++)
                {
                    j |= ((i >> b) & 1u) << (bits - 1 - b);
                }

                realOut[j] = realIn[i];
                imagOut[j] = imagIn == null ? 0 : imagIn[i];
            }

            double sign = inverse ? 1 : -1;
            for (uint size = 2; size <= n; size <<= 1)
            {
                double angle = sign * 2 * Math.PI / size;
                for (uint start = 0; start < n; start += size)
                {
                    for (uint k = 0; k < size / 2; k++)
                    {
                        double wr = Math.Cos(angle * k), wi = Math.Sin(angle * k);
                        uint even = start + k, odd = start + k + size / 2;
                        double tr = wr * realOut[odd] - wi * imagOut[odd];
                        double ti = wr * imagOut[odd] + wi * realOut[odd];
                        realOut[odd] = realOut[even] - tr;
                        imagOut[odd] = imagOut[even] - ti;
                        realOut[even] += tr;
                        imagOut[even] += ti;
                    }
                }
            }

            if (inverse)
            {
                for (uint i = 0; i < n; i++)
                {
                    realOut[i] /= n;
                    imagOut[i] /= n;
                }
            }
        }

        /// <summary>
        /// Squared amplitude of the first half bins, scaled so a full-scale sine of amplitude A reads A².
        /// </summary>
        public static void Norm(uint half, double[] real, double[] imag, double[] amplitude)
        {
            for (uint i = 0; i < half; i++)
            {
                double re = real[i] / half, im = imag[i] / half;
                amplitude[i] = re * re + im * im;
            }
        }
    }

    public static partial class PinHelper
    {
        private static AMMediaType GetConnectionType(IPin pin)
        {
            if (pin == null)
            {
                return null;
            }

            var mt = new AMMediaType();
            return pin.ConnectionMediaType(mt) == 0 ? mt : null;
        }

        public static bool PinConnected(IPin pin)
        {
            if (pin == null)
            {
                return false;
            }

            pin.ConnectedTo(out IPin peer);
            return peer != null;
        }

        public static void GetPinAudioInfo(IPin pin, out WaveFormatEx info)
        {
            info = new WaveFormatEx();
            var mt = GetConnectionType(pin);
            if (mt != null && mt.formatType == FormatType.WaveEx && mt.formatPtr != IntPtr.Zero)
            {
                Marshal.PtrToStructure(mt.formatPtr, info);
            }
        }

        public static void GetPinVideoInfo(IPin pin, out VideoInfoHeader vih)
        {
            vih = new VideoInfoHeader();
            var mt = GetConnectionType(pin);
            if (mt != null && mt.formatType == FormatType.VideoInfo && mt.formatPtr != IntPtr.Zero)
            {
                Marshal.PtrToStructure(mt.formatPtr, vih);
            }
        }

        public static void GetPinVideoInfo(IPin pin, out AMMediaType mediaType)
        {
            mediaType = GetConnectionType(pin);
        }

        public static void GetPinVideoInfo(IPin pin, out int width, out int height, out double frameRate)
        {
            MediaTypeHelper.GetMediaTypeInfo(GetConnectionType(pin), out width, out height, out frameRate);
        }

        public static void GetPinVideoInfo(IPin pin, out int width, out int height)
        {
            GetPinVideoInfo(pin, out width, out height, out double _);
        }

        public static bool PinHaveThisType(IPin pin, Guid majorType)
        {
            return Helpers.DSHelper.PinHaveThisType(pin, majorType);
        }
    }

    public static class DSPUtils
    {
        public static float Clip32F(float sample)
        {
            return Math.Max(-1.0f, Math.Min(1.0f, sample));
        }

        public static int Clip32(long sample)
        {
            return (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, sample));
        }

        public static int Clip32(double sample)
        {
            return (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, sample));
        }

        public static int Clip24(double sample)
        {
            return (int)Math.Max(-8388608, Math.Min(8388607, sample));
        }

        public static short Clip16(double sample)
        {
            return (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, sample));
        }

        public static int Clip8(double sample)
        {
            return (int)Math.Max(sbyte.MinValue, Math.Min(sbyte.MaxValue, sample));
        }

        public static PCM24Sample Cvt32BitTo24(int value)
        {
            return new PCM24Sample
            {
                LowByte = (byte)(value & 0xFF),
                MidByte = (byte)((value >> 8) & 0xFF),
                HighByte = (sbyte)((value >> 16) & 0xFF)
            };
        }

        public static int Cvt24BitTo32(PCM24Sample sample)
        {
            return sample.HighByte * 65536 + sample.MidByte * 256 + sample.LowByte;
        }
    }

    public static partial class StringHelper
    {
        /// <summary>
        /// Zero-terminated UTF-8 copy in AllocHGlobal memory.
        /// </summary>
        public static IntPtr NativeUtf8FromString(string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
            IntPtr ptr = Marshal.AllocHGlobal(bytes.Length + 1);
            Marshal.Copy(bytes, 0, ptr, bytes.Length);
            Marshal.WriteByte(ptr, bytes.Length, 0);
            return ptr;
        }

        /// <summary>
        /// A UTF-16 string from a fixed buffer of chars, up to the first zero.
        /// </summary>
        public static string StringFromNativeUTF16(char[] text)
        {
            if (text == null)
            {
                return string.Empty;
            }

            int end = Array.IndexOf(text, '\0');
            return new string(text, 0, end < 0 ? text.Length : end);
        }

        public static string StringFromNativeUTF16(IntPtr text)
        {
            return text == IntPtr.Zero ? string.Empty : Marshal.PtrToStringUni(text);
        }

        /// <summary>
        /// Characters from..to (exclusive) of a fixed char buffer, stopping at the first zero.
        /// </summary>
        public static string SubstringFromTo(char[] text, int from, int to)
        {
            string s = StringFromNativeUTF16(text);
            if (from >= s.Length)
            {
                return string.Empty;
            }

            return s.Substring(from, Math.Min(to, s.Length) - from);
        }

        public static string SubstringFromTo(string text, int from, int to)
        {
            return SubstringFromTo(text?.ToCharArray(), from, to);
        }
    }

    public static class Calc
    {
        /// <summary>
        /// The frame size shown for the aspect ratio: the height is kept and the width follows the
        /// aspect (rounded to even); with no aspect the size stays.
        /// </summary>
        public static Size GetAspectResolution(int width, int height, float aspectW, float aspectH)
        {
            if (aspectW <= 0 || aspectH <= 0 || height <= 0)
            {
                return new Size(width, height);
            }

            int newWidth = (int)Math.Round(height * aspectW / aspectH);
            newWidth += newWidth % 2;
            return new Size(newWidth, height);
        }
    }

    public static class DirectShowUtils
    {
        /// <summary>
        /// The filter's first output pin.
        /// </summary>
        public static IPin GetPin(IBaseFilter filter)
        {
            return DsFindPin.ByDirection(filter, PinDirection.Output, 0);
        }

        /// <summary>
        /// The first pin of the direction offering the major type.
        /// </summary>
        public static IPin GetPin(DSSimpleBaseFilter filter, PinDirection direction, Guid majorType)
        {
            return FilterHelper.GetPinWithMediaTypeAndSubtype(filter?.Filter, direction, majorType, Guid.Empty, false, true);
        }
    }

    public static class Utils
    {
        public static void SafeRelease(object comObject)
        {
            if (comObject != null && Marshal.IsComObject(comObject))
            {
                Marshal.ReleaseComObject(comObject);
            }
        }
    }

    public static class CommandLineHelper
    {
        /// <summary>
        /// Splits a command line into arguments: blanks separate, double quotes group (and are dropped).
        /// </summary>
        public static string[] SplitCommandLineArgument(string args)
        {
            var result = new List<string>();
            var current = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char c in args ?? string.Empty)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                    any = true;
                }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (any)
                    {
                        result.Add(current.ToString());
                        current.Clear();
                        any = false;
                    }
                }
                else
                {
                    current.Append(c);
                    any = true;
                }
            }

            if (any)
            {
                result.Add(current.ToString());
            }

            return result.ToArray();
        }
    }

    public static class SampleGrabberBufferCBHelper
    {
        public static IntPtr GetBufferData(SampleGrabberBufferCBEventArgs e)
        {
            return e.Buffer;
        }

        public static int GetBufferSize(SampleGrabberBufferCBEventArgs e)
        {
            return e.BufferLen;
        }

        public static int GetWidth(SampleGrabberBufferCBEventArgs e)
        {
            return e.Width;
        }

        public static int GetHeight(SampleGrabberBufferCBEventArgs e)
        {
            return e.Height;
        }

        /// <summary>
        /// Bits per pixel of the frame's pixel format.
        /// </summary>
        public static int GetBitDepth(SampleGrabberBufferCBEventArgs e)
        {
            return System.Drawing.Image.GetPixelFormatSize(e.PixelFormat);
        }
    }
}
