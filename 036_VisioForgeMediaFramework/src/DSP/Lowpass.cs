/*
 * Applies a low-pass filter in place to interleaved PCM audio of 8, 16, 24 or 32 bits, where 32
 * bits may be integer or float. Process checks the enabled flag and the start/stop time window,
 * then passes the buffer to DoDSP either whole or in chunks of fSampleSize frames. For each
 * channel, DoDSP derives a coefficient from that channel's cutoff and runs every sample through
 * FilterSample. The filter memory in fState carries over between calls until Flush clears it.
 */
using System;

namespace VisioForge.MediaFramework.DSP
{
	public class Lowpass : BaseAudioEffect
	{
		/// <summary>
		/// Filter memory, with one slot per channel in each row. Row 0 holds the low-pass output,
		/// row 1 a second integrator, and row 2 the input minus rows 0 and 1.
		/// </summary>
		private float[][] fState;

		/// <summary>
		/// Cutoffs for up to ten channels, on a scale where 10000 maps to half the sample rate.
		/// Each cutoff defaults to 10000.
		/// </summary>
		private uint[] fCutoffs;

		public Lowpass(bool enabled) : base(enabled)
		{
			fCutoffs = new uint[10];
			for (int i = 0; i < 10; i++)
			{
				fCutoffs[i] = 10000u;
			}

			fState = new float[3][];
			fState[0] = new float[10];
			fState[1] = new float[10];
			fState[2] = new float[10];
		}

		public void SetCutoff(byte channel, uint cutoff)
		{
			// A channel outside 0..9 is ignored without error.
			if (channel.InRange(0, 9))
			{
				fCutoffs[channel] = cutoff;
			}
		}

		public void SetCutoff(uint cutoff)
		{
			// When the effect targets a single channel, only that channel's cutoff changes.
			// Otherwise all ten cutoffs are set.
			if (channelToProcess >= 0)
			{
				SetCutoff((byte)channelToProcess, cutoff);
				return;
			}

			for (int i = 0; i < 10; i++)
			{
				fCutoffs[i] = cutoff;
			}
		}

		public uint GetCutoff(byte channel)
		{
			if (channel.InRange(0, 9))
			{
				return fCutoffs[channel];
			}
			return 0u;
		}

		public override bool Process(nint buffer, int bufferSize, long currentTime)
		{
			if (!fEnabled)
			{
				return false;
			}

			// Both times at 0 or both at -1 means no time window. Otherwise a StopTime of -1
			// leaves the window open-ended.
			bool unlimited = (StartTime == 0 && StopTime == 0) || (StartTime == -1 && StopTime == -1);
			if (!unlimited)
			{
				if (StartTime > currentTime)
				{
					return false;
				}
				if (StopTime < currentTime && StopTime != -1)
				{
					return false;
				}
			}

			if (fSampleSize == 0)
			{
				DoDSP(buffer, bufferSize);
				return true;
			}

			// The chunk size is in bytes. For example, 1024 frames of 16-bit stereo gives 1024*2*2
			// = 4096 bytes.
			int chunkSize = (int)(fSampleSize * (fBits / 8) * fChannels);
			int remaining = bufferSize;
			while (remaining > 0)
			{
				int size = remaining > chunkSize ? chunkSize : remaining;
				DoDSP(buffer + (bufferSize - remaining), size);
				// The last chunk may be shorter than the others. Filter state carries across
				// chunks, so splitting the buffer does not reset the filter.
				remaining -= chunkSize;
			}
			return true;
		}

		private double GetCoefficient(int channel, int minFrequency)
		{
			// When Separate is false, channel 0's cutoff drives every channel.
			int frequency = (int)(Separate ? fCutoffs[channel] : fCutoffs[0]);
			// For example, a cutoff of 5000 at 44100 Hz gives 5000*22050/10000 = 11025 Hz. That
			// value is clamped to the range minFrequency..22050, and the coefficient is
			// sin(pi*11025/44100), about 0.707.
			frequency = frequency * (fSampleRate / 2) / 10000;
			if (frequency < minFrequency)
			{
				frequency = minFrequency;
			}
			if (frequency > fSampleRate / 2)
			{
				frequency = fSampleRate / 2;
			}
			return Math.Sin(Math.PI * frequency / fSampleRate);
		}

		private float FilterSample(int channel, double coefficient, double input)
		{
			// The updates must run in this order: row 0 uses the previous row 1 before rows 2 and
			// 1 are recomputed.
			fState[0][channel] = (float)(fState[0][channel] + coefficient * fState[1][channel]);
			fState[2][channel] = (float)(input - fState[0][channel] - fState[1][channel]);
			fState[1][channel] = (float)(coefficient * fState[2][channel] + fState[1][channel]);
			return fState[0][channel];
		}

		private unsafe void DoDSP(nint Buffer, int Size)
		{
			int channels = fChannels;
			// This is the number of frames, meaning samples per channel.
			int samples = Size / (fBits / 8) / channels;

			switch (fBits)
			{
				case 8:
				{
					byte* data = (byte*)Buffer;
					for (int channel = 0; channel < channels; channel++)
					{
						double coefficient = GetCoefficient(channel, 1);
						for (int i = 0; i < samples; i++)
						{
							// 8-bit samples are unsigned, so they are centred on zero here and
							// shifted back after clipping.
							double input = data[i * channels + channel] - 128;
							float output = FilterSample(channel, coefficient, input);
							data[i * channels + channel] = (byte)(DSPUtils.Clip8(Math.Round(output)) + 128);
						}
					}
					break;
				}
				case 16:
				{
					short* data = (short*)Buffer;
					for (int channel = 0; channel < channels; channel++)
					{
						double coefficient = GetCoefficient(channel, 1);
						for (int i = 0; i < samples; i++)
						{
							double input = data[i * channels + channel];
							float output = FilterSample(channel, coefficient, input);
							data[i * channels + channel] = DSPUtils.Clip16(Math.Round(output));
						}
					}
					break;
				}
				case 24:
				{
					PCM24Sample* data = (PCM24Sample*)Buffer;
					for (int channel = 0; channel < channels; channel++)
					{
						double coefficient = GetCoefficient(channel, 1);
						for (int i = 0; i < samples; i++)
						{
							double input = DSPUtils.Cvt24BitTo32(data[i * channels + channel]);
							float output = FilterSample(channel, coefficient, input);
							data[i * channels + channel] = DSPUtils.Cvt32BitTo24(DSPUtils.Clip24(Math.Round(output)));
						}
					}
					break;
				}
				case 32:
					if (fFloat)
					{
						float* data = (float*)Buffer;
						for (int channel = 0; channel < channels; channel++)
						{
							// Float data uses a minimum frequency of 0, so the coefficient can
							// reach 0.
							double coefficient = GetCoefficient(channel, 0);
							for (int i = 0; i < samples; i++)
							{
								double input = data[i * channels + channel];
								data[i * channels + channel] = FilterSample(channel, coefficient, input);
							}
						}
					}
					else
					{
						int* data = (int*)Buffer;
						for (int channel = 0; channel < channels; channel++)
						{
							double coefficient = GetCoefficient(channel, 1);
							for (int i = 0; i < samples; i++)
							{
								// The scaling is undone on output, so only the float precision of
								// the filter state changes.
								double input = data[i * channels + channel] / 32768d;
								float output = FilterSample(channel, coefficient, input);
								data[i * channels + channel] = DSPUtils.Clip32((long)Math.Round(output * 32768d));
							}
						}
					}
					break;
			}
		}

		/// <summary>
		/// Discards all filter memory, so the next buffer is filtered as if it followed silence.
		/// </summary>
		public override void Flush()
		{
			fState = new float[3][];
			fState[0] = new float[10];
			fState[1] = new float[10];
			fState[2] = new float[10];
		}
}
}
