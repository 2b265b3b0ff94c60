/*
 * Describes one audio stream: bitrate, channels, sample rate, BPS, codec texts and duration as
 * text and milliseconds. SetDurationRef and SetCodec only assign the matching property, the same
 * as their setters.
 */
namespace VisioForge.MediaFramework.MediaInfo
{
	using VisioForge.Types;

	public class VFAudioStreamInfo
	{
		public int Bitrate { get; set; }

		public byte Channels { get; set; }

		// Sample rate in hz
		public int SampleRate { get; set; }

		public byte BPS { get; set; }

		public string Codec { get; set; }

		public string CodecInfo { get; set; }

		// Duration in string format
		public string Duration { get; set; }

		// Duration in msec
		public long DurationMSec { get; set; }

		public long DurationRef { get; set; }

		/// <summary>
		/// Starts the three strings as empty rather than null, so readers can use them unchecked.
		/// </summary>
		public VFAudioStreamInfo()
		{
			Codec = string.Empty;
			CodecInfo = string.Empty;
			Duration = string.Empty;
		}
	
        public void SetDurationRef(long durationRef)
        {
            DurationRef = durationRef;
        }

        public void SetCodec(string codec)
        {
            Codec = codec;
        }
}
}
