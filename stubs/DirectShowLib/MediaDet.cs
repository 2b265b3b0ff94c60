// Stands in for DirectShow Editing Services' media detector (MediaDet). Its source filters and parsers
// are a Windows host; this one reads RIFF WAVE files itself: one audio stream, the file's WAVEFORMATEX as
// the stream's media type and the stream's length from the data chunk. Other files have no source here.
using System;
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

        private byte[] format;
        private long dataSize;

        public int put_Filename(string fileName)
        {
            format = null;
            dataSize = 0;
            try
            {
                using (var reader = new BinaryReader(File.OpenRead(fileName)))
                {
                    if (ReadId(reader) != "RIFF")
                    {
                        return VFW_E_UNKNOWN_FILE_TYPE;
                    }

                    reader.ReadInt32();
                    if (ReadId(reader) != "WAVE")
                    {
                        return VFW_E_UNKNOWN_FILE_TYPE;
                    }

                    byte[] fmt = null;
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

                    format = new byte[Math.Max(fmt.Length, 18)];
                    Array.Copy(fmt, format, fmt.Length);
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
            nStreams = format == null ? 0 : 1;
            return 0;
        }

        public int put_CurrentStream(int i)
        {
            return format != null && i == 0 ? 0 : E_INVALIDARG;
        }

        public int get_StreamType(out Guid majorType)
        {
            majorType = format == null ? Guid.Empty : MediaType.Audio;
            return format == null ? E_INVALIDARG : 0;
        }

        public int get_StreamMediaType(AMMediaType mT)
        {
            if (format == null)
            {
                return E_INVALIDARG;
            }

            DsUtils.FreeAMMediaType(mT);
            mT.majorType = MediaType.Audio;
            mT.subType = FourCC.Of(BitConverter.ToUInt16(format, 0));
            mT.formatType = FormatType.WaveEx;
            mT.fixedSizeSamples = true;
            mT.sampleSize = BitConverter.ToInt16(format, 12);
            mT.formatSize = format.Length;
            mT.formatPtr = Marshal.AllocCoTaskMem(format.Length);
            Marshal.Copy(format, 0, mT.formatPtr, format.Length);
            return 0;
        }

        public int get_StreamLength(out double duration)
        {
            int bytesPerSecond = format == null ? 0 : BitConverter.ToInt32(format, 8);
            duration = bytesPerSecond > 0 ? (double)dataSize / bytesPerSecond : 0;
            return format == null ? E_INVALIDARG : 0;
        }

        public int get_FrameRate(out double frameRate)
        {
            // An audio stream has no frames.
            frameRate = 0;
            return format == null ? E_INVALIDARG : 0;
        }

        public int GetBitmapBits(double streamTime, out int bufferSize, IntPtr buffer, int width, int height)
        {
            // There is no video stream to take a frame from.
            bufferSize = 0;
            return VFW_E_INVALIDMEDIATYPE;
        }

        private static string ReadId(BinaryReader reader)
        {
            return Encoding.ASCII.GetString(reader.ReadBytes(4));
        }
    }
}
