/*
 * Describes one video stream: bitrate, frame rate, size, frame count, rotation, aspect ratio as a
 * number, as text and as AspectW/AspectH, codec, FourCC, MpegAudioTag and duration as text and
 * milliseconds. The constructor empties all five string properties so none starts null;
 * SetRotation and SetAspectH just assign their property.
 */
namespace VisioForge.MediaFramework.MediaInfo
{
	using VisioForge.Types;

	public class VFVideoStreamInfo
	{
		public double Bitrate { get; set; }

		public double FrameRate { get; set; }

		public double AspectRatio { get; set; }

		// Duration in msec
		public long DurationMSec { get; set; }

		public long DurationRef { get; set; }

		public string Codec { get; set; }

		// Duration in string format
		public string Duration { get; set; }

		public string FourCC { get; set; }

		public string MpegAudioTag { get; set; }

		public string AspectRatioStr { get; set; }

		public int Width { get; set; }

		public int Height { get; set; }

		public int FramesCount { get; set; }

		public int Rotation { get; set; }

		/// <summary>
		/// Nothing here ties AspectW and AspectH to AspectRatio or AspectRatioStr, so whoever sets
		/// them keeps them consistent.
		/// </summary>
		public float AspectW { get; set; }

		public float AspectH { get; set; }

		public VFVideoStreamInfo()
		{
			Codec = string.Empty;
			Duration = string.Empty;
			FourCC = string.Empty;
			MpegAudioTag = string.Empty;
			AspectRatioStr = string.Empty;
		}
	
        public void SetRotation(int rotation)
        {
            Rotation = rotation;
        }

        public void SetAspectH(float aspectH)
        {
            AspectH = aspectH;
        }
}
}
