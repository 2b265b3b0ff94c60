using System.Collections.Generic;
using System.Globalization;

namespace VisioForge.MediaFramework.MediaInfo.MediaInfoNET
{
    /// <summary>
    /// Stream information: every parameter the library gives for one stream, by name.
    /// </summary>
    public abstract class MediaInfo_Stream
    {
        /// <summary>
        /// Gets the parameters of the stream (name to text).
        /// </summary>
        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Gets the stream type.
        /// </summary>
        public abstract string StreamType { get; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public abstract string Description { get; }

        /// <summary>
        /// Gets the format.
        /// </summary>
        public string Format => Get("Format");

        /// <summary>
        /// Gets the format ID (the format name the library gives).
        /// </summary>
        public string FormatID => Get("Format");

        /// <summary>
        /// Gets the codec ID.
        /// </summary>
        public string CodecID => Get("CodecID");

        /// <summary>
        /// Gets the codec name.
        /// </summary>
        public string Codec
        {
            get
            {
                string codec = Get("Format/Info");
                return string.IsNullOrEmpty(codec) ? Format : codec;
            }
        }

        /// <summary>
        /// Gets the bitrate, bits per second.
        /// </summary>
        public int Bitrate => (int)GetNumber("BitRate");

        /// <summary>
        /// Gets the duration, milliseconds.
        /// </summary>
        public long DurationMillis => (long)GetNumber("Duration");

        /// <summary>
        /// Gets the duration as text (HH:MM:SS.mmm).
        /// </summary>
        public string DurationString
        {
            get
            {
                string text = Get("Duration/String3");
                return string.IsNullOrEmpty(text) ? System.TimeSpan.FromMilliseconds(DurationMillis).ToString(@"hh\:mm\:ss\.fff") : text;
            }
        }

        /// <summary>
        /// Gets the named parameter, or an empty string.
        /// </summary>
        protected string Get(string name)
        {
            string value;
            return Properties.TryGetValue(name, out value) ? value : string.Empty;
        }

        /// <summary>
        /// Gets the named parameter as a number (first number in the text), or 0.
        /// </summary>
        protected double GetNumber(string name)
        {
            string text = Get(name);
            int end = 0;
            while (end < text.Length && (char.IsDigit(text[end]) || text[end] == '.'))
            {
                end++;
            }

            double value;
            return double.TryParse(text.Substring(0, end), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }
    }

    /// <summary>
    /// General (container) information.
    /// </summary>
    public class MediaInfo_Stream_General : MediaInfo_Stream
    {
        public override string StreamType => "General";

        public override string Description => Format;
    }

    /// <summary>
    /// Video stream information.
    /// </summary>
    public class MediaInfo_Stream_Video : MediaInfo_Stream
    {
        public override string StreamType => "Video";

        public override string Description => $"{Format} {Width}x{Height} {FrameRate.ToString(CultureInfo.InvariantCulture)} fps";

        public int Width => (int)GetNumber("Width");

        public int Height => (int)GetNumber("Height");

        public double FrameRate => GetNumber("FrameRate");

        /// <summary>
        /// Gets the horizontal part of the display aspect ratio ("16:9" gives 16; a ratio "1.778" gives 1.778).
        /// </summary>
        public float AspectW => AspectPart(0);

        /// <summary>
        /// Gets the vertical part of the display aspect ratio ("16:9" gives 9; a plain ratio gives 1).
        /// </summary>
        public float AspectH => AspectPart(1);

        private float AspectPart(int index)
        {
            string text = Get("DisplayAspectRatio/String");
            if (string.IsNullOrEmpty(text))
            {
                text = Get("DisplayAspectRatio");
            }

            string[] parts = text.Split(':');
            float value;
            if (parts.Length == 2)
            {
                return float.TryParse(parts[index], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
            }

            if (index == 1)
            {
                return string.IsNullOrEmpty(text) ? 0 : 1;
            }

            return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }
    }

    /// <summary>
    /// Audio stream information.
    /// </summary>
    public class MediaInfo_Stream_Audio : MediaInfo_Stream
    {
        public override string StreamType => "Audio";

        public override string Description => $"{Format} {Channels} ch {SamplingRate} Hz";

        public int Channels => (int)GetNumber("Channel(s)");

        public int SamplingRate => (int)GetNumber("SamplingRate");
    }
}
