/*
 * Holds the properties of one audio stream as plain mutable state: bitrate, channel count and
 * sample rate through properties, and layer, codec name, language, description, duration and file
 * size through Get/Set method pairs. Every accessor only reads or writes its private backing
 * field, with no checks, conversion or units enforced, so callers may set values in any order and
 * read back exactly what they stored. Each accessor is marked NoInlining, so the JIT keeps it as a
 * separate call.
 */
using System.Runtime.CompilerServices;

namespace AudioStreamInfo
{
	internal class AudioFormatInfo
	{
		public int Bitrate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.bitrate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.bitrate = value;
			}
		}

		/// <summary>
		/// Stored as a byte, so the count ranges from 0 to 255 and an int source must be cast
		/// explicitly.
		/// </summary>
		public byte Channels
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.channels;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.channels = value;
			}
		}

		public int SampleRate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.sampleRate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.sampleRate = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte GetLayer()
		{
			return this.layer;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetLayer(byte value)
		{
			this.layer = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetCodecName()
		{
			return this.codecName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetCodecName(string value)
		{
			this.codecName = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetLanguage()
		{
			return this.language;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetLanguage(string value)
		{
			this.language = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetDescription()
		{
			return this.description;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetDescription(string value)
		{
			this.description = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public long GetDuration()
		{
			return this.duration;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetDuration(long value)
		{
			this.duration = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public long GetFileSize()
		{
			return this.fileSize;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetFileSize(long value)
		{
			this.fileSize = value;
		}

		private int bitrate;

		private byte channels;

		private int sampleRate;

		private byte layer;

		/// <summary>
		/// The string fields stay null until their setters run, and the numeric fields stay zero,
		/// so a reader sees null or 0 for anything never set.
		/// </summary>
		private string codecName;

		private string language;

		private string description;

		private long duration;

		private long fileSize;
	}
}
