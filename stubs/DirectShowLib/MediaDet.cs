// Stands in for DirectShow Editing Services' media detector (MediaDet). Its source filters and parsers
// are a Windows host; this one reads RIFF WAVE files itself (one audio stream, the file's WAVEFORMATEX as
// the stream's media type and the stream's length from the data chunk), and the video and audio streams of
// other files through Debian's ffprobe (on the PATH): length, frame rate, a VIDEOINFOHEADER with the frame
// size and the codec tag as compression, or a WAVEFORMATEX with rate, channels and the codec tag.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace DirectShowLib.DES
{
    public class MediaDet : IMediaDet
    {
        private const int E_INVALIDARG = unchecked((int)0x80070057);
        private const int VFW_E_INVALIDMEDIATYPE = unchecked((int)0x80040200);
        private const int VFW_E_UNKNOWN_FILE_TYPE = unchecked((int)0x80040240);

        private readonly List<DetStream> streams = new List<DetStream>();

        private DetStream current;

        public int put_Filename(string fileName)
        {
            streams.Clear();
            current = null;
            try
            {
                using (var reader = new BinaryReader(File.OpenRead(fileName)))
                {
                    if (ReadId(reader) != "RIFF")
                    {
                        return ReadWithProbe(fileName);
                    }

                    reader.ReadInt32();
                    if (ReadId(reader) != "WAVE")
                    {
                        return ReadWithProbe(fileName);
                    }

                    byte[] fmt = null;
                    long dataSize = 0;
                    Stream stream = reader.BaseStream;
                    while (stream.Position + 8 <= stream.Length)
                    {
                        string id = ReadId(reader);
                        long size = reader.ReadUInt32();
                        if (id == "fmt ")
                        {
                            fmt = reader.ReadBytes((int)size);
                        }
                        else
                        {
                            if (id == "data")
                            {
                                dataSize = Math.Min(size, stream.Length - stream.Position);
                            }

                            stream.Seek(size, SeekOrigin.Current);
                        }

                        // Chunks are padded to an even size.
                        stream.Seek(size & 1, SeekOrigin.Current);
                    }

                    // A WAVEFORMAT of 16 bytes is read as a WAVEFORMATEX with cbSize 0.
                    if (fmt == null || fmt.Length < 16)
                    {
                        return VFW_E_UNKNOWN_FILE_TYPE;
                    }

                    var format = new byte[Math.Max(fmt.Length, 18)];
                    Array.Copy(fmt, format, fmt.Length);
                    int bytesPerSecond = BitConverter.ToInt32(format, 8);
                    AddAudio(format, bytesPerSecond > 0 ? (double)dataSize / bytesPerSecond : 0);
                    current = streams[0];
                    return 0;
                }
            }
            catch (Exception ex)
            {
                return ex.HResult;
            }
        }

        public int get_OutputStreams(out int nStreams)
        {
            nStreams = streams.Count;
            return 0;
        }

        public int put_CurrentStream(int i)
        {
            if (i < 0 || i >= streams.Count)
            {
                return E_INVALIDARG;
            }

            current = streams[i];
            return 0;
        }

        public int get_StreamType(out Guid majorType)
        {
            majorType = current == null ? Guid.Empty : current.MajorType;
            return current == null ? E_INVALIDARG : 0;
        }

        public int get_StreamMediaType(AMMediaType mT)
        {
            if (current == null)
            {
                return E_INVALIDARG;
            }

            DsUtils.FreeAMMediaType(mT);
            mT.majorType = current.MajorType;
            mT.subType = current.SubType;
            mT.formatType = current.FormatType;
            mT.fixedSizeSamples = current.SampleSize > 0;
            mT.sampleSize = current.SampleSize;
            mT.formatSize = current.Format.Length;
            mT.formatPtr = Marshal.AllocCoTaskMem(current.Format.Length);
            Marshal.Copy(current.Format, 0, mT.formatPtr, current.Format.Length);
            return 0;
        }

        public int get_StreamLength(out double duration)
        {
            duration = current == null ? 0 : current.Length;
            return current == null ? E_INVALIDARG : 0;
        }

        public int get_FrameRate(out double frameRate)
        {
            // An audio stream has no frames.
            frameRate = current == null ? 0 : current.FrameRate;
            return current == null ? E_INVALIDARG : 0;
        }

        public int GetBitmapBits(double streamTime, out int bufferSize, IntPtr buffer, int width, int height)
        {
            // No frame is decoded here.
            bufferSize = 0;
            return VFW_E_INVALIDMEDIATYPE;
        }

        private static string ReadId(BinaryReader reader)
        {
            return Encoding.ASCII.GetString(reader.ReadBytes(4));
        }

        /// <summary>Lists the file's video and audio streams as ffprobe reads them.</summary>
        private int ReadWithProbe(string fileName)
        {
            var values = Probe(fileName, "stream=codec_type,codec_tag,width,height,avg_frame_rate,duration,sample_rate,channels,bits_per_sample,bit_rate:format=duration");

            double fileLength = Number(values, "format.duration");
            for (int i = 0; values.TryGetValue("streams.stream." + i + ".codec_type", out string type); i++)
            {
                string key = "streams.stream." + i + ".";
                double length = Number(values, key + "duration");
                length = length > 0 ? length : fileLength;
                int tag = values.TryGetValue(key + "codec_tag", out string text) ? unchecked((int)Convert.ToUInt32(text, 16)) : 0;
                int bitRate = (int)Number(values, key + "bit_rate");
                if (type == "video")
                {
                    double frameRate = Rate(values, key + "avg_frame_rate");
                    var header = new VideoInfoHeader
                    {
                        BitRate = bitRate,
                        AvgTimePerFrame = frameRate > 0 ? (long)(10000000 / frameRate) : 0,
                        BmiHeader = new BitmapInfoHeader { Size = Marshal.SizeOf(typeof(BitmapInfoHeader)), Width = (int)Number(values, key + "width"), Height = (int)Number(values, key + "height"), Planes = 1, Compression = tag },
                    };
                    streams.Add(new DetStream { MajorType = MediaType.Video, SubType = tag == 0 ? Guid.Empty : FourCC.Of(tag), FormatType = FormatType.VideoInfo, Format = ToBytes(header), Length = length, FrameRate = frameRate });
                }
                else if (type == "audio")
                {
                    var format = new WaveFormatEx
                    {
                        wFormatTag = tag >= 0 && tag <= 0xFFFF ? unchecked((short)tag) : (short)0,
                        nChannels = (short)Number(values, key + "channels"),
                        nSamplesPerSec = (int)Number(values, key + "sample_rate"),
                        nAvgBytesPerSec = bitRate / 8,
                        wBitsPerSample = (short)Number(values, key + "bits_per_sample"),
                    };
                    format.nBlockAlign = (short)(format.nChannels * format.wBitsPerSample / 8);
                    AddAudio(ToBytes(format), length);
                }
            }

            current = streams.Count > 0 ? streams[0] : null;
            return streams.Count > 0 ? 0 : VFW_E_UNKNOWN_FILE_TYPE;
        }

        /// <summary>An audio stream whose media type is the given WAVEFORMATEX.</summary>
        private void AddAudio(byte[] format, double length)
        {
            streams.Add(new DetStream { MajorType = MediaType.Audio, SubType = FourCC.Of(BitConverter.ToUInt16(format, 0)), FormatType = FormatType.WaveEx, Format = format, Length = length, SampleSize = BitConverter.ToInt16(format, 12) });
        }

        /// <summary>The entries asked for of the file, as ffprobe reads them (its "flat" output, key=value); its errors are dropped.</summary>
        internal static Dictionary<string, string> Probe(string fileName, string entries)
        {
            var startInfo = new ProcessStartInfo("ffprobe", "-v error -show_entries " + entries + " -of flat \"" + fileName + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                CreateNoWindow = true,
            };
            var values = new Dictionary<string, string>();
            using (var process = Process.Start(startInfo))
            {
                process.ErrorDataReceived += (s, e) => { };
                process.BeginErrorReadLine();
                string line;
                while ((line = process.StandardOutput.ReadLine()) != null)
                {
                    int equals = line.IndexOf('=');
                    if (equals > 0)
                    {
                        values[line.Substring(0, equals)] = line.Substring(equals + 1).Trim('"');
                    }
                }

                process.WaitForExit();
            }

            return values;
        }

        internal static double Number(Dictionary<string, string> values, string key)
        {
            return values.TryGetValue(key, out string text) && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : 0;
        }

        /// <summary>A rate given as "num/den" (0 for "0/0").</summary>
        internal static double Rate(Dictionary<string, string> values, string key)
        {
            string[] parts = values.TryGetValue(key, out string text) ? text.Split('/') : new string[0];
            return parts.Length == 2 && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double num) && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double den) && den != 0 ? num / den : 0;
        }

        private static byte[] ToBytes(object structure)
        {
            var bytes = new byte[Marshal.SizeOf(structure)];
            IntPtr buffer = Marshal.AllocHGlobal(bytes.Length);
            Marshal.StructureToPtr(structure, buffer, false);
            Marshal.Copy(buffer, bytes, 0, bytes.Length);
            Marshal.FreeHGlobal(buffer);
            return bytes;
        }

        /// <summary>One stream as the detector reports it.</summary>
        private class DetStream
        {
            public Guid MajorType;
            public Guid SubType;
            public Guid FormatType;
            public byte[] Format;
            public double Length;
            public double FrameRate;
            public int SampleSize;
        }
    }
}
