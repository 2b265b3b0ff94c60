using System;
using System.Drawing.Imaging;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// DS.Net sample grabber bufffer callback event class
    /// </summary>
    public partial class SampleGrabberBufferCBEventArgs : EventArgs
    {
        /// <summary>
        /// Buffer time
        /// </summary>
        public double SampleTime { get; private set; }
        /// <summary>
        /// Buffer pointer
        /// </summary>
        public IntPtr Buffer { get; set; }
        /// <summary>
        /// Buffer lenght
        /// </summary>
        public int BufferLen { get; set; }
        /// <summary>
        /// Pixel format
        /// </summary>
        public PixelFormat PixelFormat { get; set; }
        /// <summary>
        /// Frame width
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        /// Frame height
        /// </summary>
        public int Height { get; set; }
        /// <summary>
        /// Source stream
        /// </summary>        
        public VFVideoStreamType SourceStream { get; set; }
        /// <summary>
        /// Fourcc code for video
        /// </summary>
        public string VideoFourCC { get; set; }
        /// <summary>
        /// Audio: channels
        /// </summary>
        public short Channels { get; set; }
        /// <summary>
        /// Audio: sample rate
        /// </summary>
        public int SampleRate { get; set; }
        /// <summary>
        /// Audio: bit per sample
        /// </summary>
        public short BPS { get; set; }
        /// <summary>
        /// Audio: format
        /// </summary>
        public AudioFormat AudioFormat { get; set; }

        /// <summary>
        /// Initialize instance
        /// </summary>
        /// <param name="sampleTime">Buffer time</param>
        /// <param name="buffer">Buffer pointer</param>
        /// <param name="bufferLen">Buffer lenght</param>
        /// <param name="pixelFormat">Pixel format</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        /// <param name="sourceStream">Source stream</param>
        /// <param name="channels">Audio channels</param>
        /// <param name="sampleRate">Audio Sample Rate</param>
        /// <param name="bitsPerSample">Audio bits per sample</param>
        /// <param name="audioFormat">Audio Format</param>
        /// <param name="videoFourCC">FourCC code for video</param>
        public SampleGrabberBufferCBEventArgs(double sampleTime, IntPtr buffer, int bufferLen, PixelFormat pixelFormat, int width, int height, VFVideoStreamType sourceStream, short channels, int sampleRate, short bitsPerSample, AudioFormat audioFormat, string videoFourCC)
        {
            // Parameter order differs from property order: the audio values come before
            // videoFourCC, and bitsPerSample fills BPS. Swapping channels and bitsPerSample would
            // still compile, as both are short.
            this.SampleTime = sampleTime;
            this.Buffer = buffer;
            this.BufferLen = bufferLen;
            this.PixelFormat = pixelFormat;
            this.Width = width;
            this.Height = height;
            this.SourceStream = sourceStream;
            this.BPS = bitsPerSample;
            this.Channels = channels;
            this.SampleRate = sampleRate;
            this.AudioFormat = audioFormat;
            this.VideoFourCC = videoFourCC;
        }

        /// <summary>
        /// Initialize instance argument as copy of another instance
        /// </summary>
        /// <param name="source">Another instance</param>
        public SampleGrabberBufferCBEventArgs(SampleGrabberBufferCBEventArgs source)
        {
            // SampleTime has a private setter, so this constructor and the one above are the only
            // ways to set it.
            this.SampleTime = source.SampleTime;
            // Only the pointer is copied, not the bytes behind it; the copy and the source refer
            // to the same memory, so the copy is usable only as long as that memory is.
            this.Buffer = source.Buffer;
            this.BufferLen = source.BufferLen;
            this.PixelFormat = source.PixelFormat;
            this.Width = source.Width;
            this.Height = source.Height;
            // Video and audio fields are copied together, whatever the SourceStream value.
            this.SourceStream = source.SourceStream;
            this.BPS = source.BPS;
            this.Channels = source.Channels;
            this.SampleRate = source.SampleRate;
            this.AudioFormat = source.AudioFormat;
            // VideoFourCC is a string, so the copy shares the same immutable instance.
            this.VideoFourCC = source.VideoFourCC;
        }
    
        public int Stride { get; set; }
}
}
