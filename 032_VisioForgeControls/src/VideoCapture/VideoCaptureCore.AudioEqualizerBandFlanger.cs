/*
 * Forwards settings to filters held in up to four audio effect processors: one method sets the
 * gain of an equalizer band, the other sets a flanger's delay, frequency, phase inversion and
 * channel separation. Both methods follow the same path. A guard checks streamIndex against
 * audioEffectsStreamsCount, and a switch maps -1 to all processors and 0 to 3 to
 * audioEffectsProcessor through audioEffectsProcessor4. For each processor, a null, count and
 * exact-type check on Filters[id] runs before the call. Neither method throws: exceptions are
 * caught and passed to logger.
 */
using System;
using VisioForge.MediaFramework.DSP;
using Serilog;

namespace VisioForge.Controls.VideoCapture
{
	public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
	{
		/// <summary>
		/// Sets the gain of one equalizer band. A streamIndex of 0 to 3 targets one filter chain,
		/// and -1 targets all four. id selects the filter within a chain, and index and value go to
		/// SetGain unchecked. Nothing is thrown: failures are logged, and dropped when logger
		/// is null.
		/// </summary>
		public void Audio_Effects_Equalizer_Band_Set(int streamIndex, int id, int index, int value)
		{
			try
			{
				// Out-of-range indexes return quietly, except -1. Negative values other than -1,
				// and values from 4 up to audioEffectsStreamsCount, pass this guard but match no case, so
				// nothing changes.
				if (streamIndex >= audioEffectsStreamsCount && streamIndex != -1)
				{
					// Example: with audioEffectsStreamsCount at 2, streamIndex 2 or 3 returns here
					// even though the switch has cases for them, so only the first two processors
					// can be reached by a single index.
					return;
				}

				switch (streamIndex)
				{
					// -1 visits all four processors whatever audioEffectsStreamsCount is, and
					// checks each one on its own, so a null or mismatched processor does not stop
					// the others. An exception in one processor jumps to the catch and leaves the
					// later processors unchanged.
					case -1:
						// GetType() == typeof(EqualizerEffect) demands the exact type, so a filter
						// of a class derived from EqualizerEffect is skipped. id must be below
						// Filters.Count: with three filters, id 0 to 2 can match and id 3 is
						// ignored.
						if (this.audioEffectsProcessor != null && id < this.audioEffectsProcessor.Filters.Count && this.audioEffectsProcessor.Filters[id].GetType() == typeof(EqualizerEffect))
						{
							(this.audioEffectsProcessor.Filters[id] as EqualizerEffect).SetGain(index, value);
						}

						if (this.audioEffectsProcessor2 != null && id < this.audioEffectsProcessor2.Filters.Count && this.audioEffectsProcessor2.Filters[id].GetType() == typeof(EqualizerEffect))
						{
							(this.audioEffectsProcessor2.Filters[id] as EqualizerEffect).SetGain(index, value);
						}

						if (this.audioEffectsProcessor3 != null && id < this.audioEffectsProcessor3.Filters.Count && this.audioEffectsProcessor3.Filters[id].GetType() == typeof(EqualizerEffect))
						{
							(this.audioEffectsProcessor3.Filters[id] as EqualizerEffect).SetGain(index, value);
						}

						if (this.audioEffectsProcessor4 != null && id < this.audioEffectsProcessor4.Filters.Count && this.audioEffectsProcessor4.Filters[id].GetType() == typeof(EqualizerEffect))
						{
							(this.audioEffectsProcessor4.Filters[id] as EqualizerEffect).SetGain(index, value);
						}
						break;
					// Cases 0 to 3 map to audioEffectsProcessor, audioEffectsProcessor2,
					// audioEffectsProcessor3 and audioEffectsProcessor4 in that order, with the
					// same checks as the -1 branch.
					case 0:
						if (this.audioEffectsProcessor != null && id < this.audioEffectsProcessor.Filters.Count && this.audioEffectsProcessor.Filters[id].GetType() == typeof(EqualizerEffect))
						{
							(this.audioEffectsProcessor.Filters[id] as EqualizerEffect).SetGain(index, value);
						}
						break;
					case 1:
						if (this.audioEffectsProcessor2 != null && id < this.audioEffectsProcessor2.Filters.Count && this.audioEffectsProcessor2.Filters[id].GetType() == typeof(EqualizerEffect))
						{
							(this.audioEffectsProcessor2.Filters[id] as EqualizerEffect).SetGain(index, value);
						}
						break;
					case 2:
						if (this.audioEffectsProcessor3 != null && id < this.audioEffectsProcessor3.Filters.Count && this.audioEffectsProcessor3.Filters[id].GetType() == typeof(EqualizerEffect))
						{
							(this.audioEffectsProcessor3.Filters[id] as EqualizerEffect).SetGain(index, value);
						}
						break;
					case 3:
						if (this.audioEffectsProcessor4 != null && id < this.audioEffectsProcessor4.Filters.Count && this.audioEffectsProcessor4.Filters[id].GetType() == typeof(EqualizerEffect))
						{
							(this.audioEffectsProcessor4.Filters[id] as EqualizerEffect).SetGain(index, value);
						}
						break;
				}
			}
			catch (Exception exception)
			{
				logger?.Error(exception.Message, exception);
			}
		}

		/// <summary>
		/// Applies delay, frequency, phaseInvert and separate to the Flanger at position id in the
		/// chosen processor, with the same streamIndex rules as Audio_Effects_Equalizer_Band_Set:
		/// -1 for all four, 0 to 3 for one, and other values change nothing. The values go to the
		/// Flanger setters unchecked.
		/// </summary>
		public void Audio_Effects_Flanger(int streamIndex, int id, float delay, float frequency, bool phaseInvert, bool separate)
		{
			try
			{
				// Indexes from audioEffectsStreamsCount upward return, and -1 passes through.
				if (streamIndex >= audioEffectsStreamsCount && streamIndex != -1)
				{
					return;
				}

				switch (streamIndex)
				{
					case -1:
						// The match is on the exact Flanger type. The four settings are applied
						// one after another, so if a setter throws, the settings before it stay
						// applied, while the rest for this filter and any later processors in this
						// branch are left as they were.
						if (this.audioEffectsProcessor != null && id < this.audioEffectsProcessor.Filters.Count &&
						   this.audioEffectsProcessor.Filters[id].GetType() == typeof(Flanger))
						{
							(this.audioEffectsProcessor.Filters[id] as Flanger).SetDelay(delay);
							(this.audioEffectsProcessor.Filters[id] as Flanger).SetFrequency(frequency);
							(this.audioEffectsProcessor.Filters[id] as Flanger).SetPhaseInvert(phaseInvert);
							(this.audioEffectsProcessor.Filters[id] as Flanger).Separate = separate;
						}

						if (this.audioEffectsProcessor2 != null && id < this.audioEffectsProcessor2.Filters.Count &&
						   this.audioEffectsProcessor2.Filters[id].GetType() == typeof(Flanger))
						{
							(this.audioEffectsProcessor2.Filters[id] as Flanger).SetDelay(delay);
							(this.audioEffectsProcessor2.Filters[id] as Flanger).SetFrequency(frequency);
							(this.audioEffectsProcessor2.Filters[id] as Flanger).SetPhaseInvert(phaseInvert);
							(this.audioEffectsProcessor2.Filters[id] as Flanger).Separate = separate;
						}

						if (this.audioEffectsProcessor3 != null && id < this.audioEffectsProcessor3.Filters.Count &&
						   this.audioEffectsProcessor3.Filters[id].GetType() == typeof(Flanger))
						{
							(this.audioEffectsProcessor3.Filters[id] as Flanger).SetDelay(delay);
							(this.audioEffectsProcessor3.Filters[id] as Flanger).SetFrequency(frequency);
							(this.audioEffectsProcessor3.Filters[id] as Flanger).SetPhaseInvert(phaseInvert);
							(this.audioEffectsProcessor3.Filters[id] as Flanger).Separate = separate;
						}

						if (this.audioEffectsProcessor4 != null && id < this.audioEffectsProcessor4.Filters.Count &&
						   this.audioEffectsProcessor4.Filters[id].GetType() == typeof(Flanger))
						{
							(this.audioEffectsProcessor4.Filters[id] as Flanger).SetDelay(delay);
							(this.audioEffectsProcessor4.Filters[id] as Flanger).SetFrequency(frequency);
							(this.audioEffectsProcessor4.Filters[id] as Flanger).SetPhaseInvert(phaseInvert);
							(this.audioEffectsProcessor4.Filters[id] as Flanger).Separate = separate;
						}
						break;
					case 0:
						if (this.audioEffectsProcessor != null && id < this.audioEffectsProcessor.Filters.Count &&
						   this.audioEffectsProcessor.Filters[id].GetType() == typeof(Flanger))
						{
							(this.audioEffectsProcessor.Filters[id] as Flanger).SetDelay(delay);
							(this.audioEffectsProcessor.Filters[id] as Flanger).SetFrequency(frequency);
							(this.audioEffectsProcessor.Filters[id] as Flanger).SetPhaseInvert(phaseInvert);
							(this.audioEffectsProcessor.Filters[id] as Flanger).Separate = separate;
						}
						break;
					case 1:
						if (this.audioEffectsProcessor2 != null && id < this.audioEffectsProcessor2.Filters.Count &&
						   this.audioEffectsProcessor2.Filters[id].GetType() == typeof(Flanger))
						{
							(this.audioEffectsProcessor2.Filters[id] as Flanger).SetDelay(delay);
							(this.audioEffectsProcessor2.Filters[id] as Flanger).SetFrequency(frequency);
							(this.audioEffectsProcessor2.Filters[id] as Flanger).SetPhaseInvert(phaseInvert);
							(this.audioEffectsProcessor2.Filters[id] as Flanger).Separate = separate;
						}
						break;
					case 2:
						// Example: streamIndex 2 with id 1 reaches audioEffectsProcessor3. If its
						// Filters holds one entry, 1 < 1 fails and nothing changes. If it holds
						// two or more and Filters[1] is a Flanger, all four settings are set.
						if (this.audioEffectsProcessor3 != null && id < this.audioEffectsProcessor3.Filters.Count &&
						   this.audioEffectsProcessor3.Filters[id].GetType() == typeof(Flanger))
						{
							(this.audioEffectsProcessor3.Filters[id] as Flanger).SetDelay(delay);
							(this.audioEffectsProcessor3.Filters[id] as Flanger).SetFrequency(frequency);
							(this.audioEffectsProcessor3.Filters[id] as Flanger).SetPhaseInvert(phaseInvert);
							(this.audioEffectsProcessor3.Filters[id] as Flanger).Separate = separate;
						}
						break;
					case 3:
						if (this.audioEffectsProcessor4 != null && id < this.audioEffectsProcessor4.Filters.Count &&
						   this.audioEffectsProcessor4.Filters[id].GetType() == typeof(Flanger))
						{
							(this.audioEffectsProcessor4.Filters[id] as Flanger).SetDelay(delay);
							(this.audioEffectsProcessor4.Filters[id] as Flanger).SetFrequency(frequency);
							(this.audioEffectsProcessor4.Filters[id] as Flanger).SetPhaseInvert(phaseInvert);
							(this.audioEffectsProcessor4.Filters[id] as Flanger).Separate = separate;
						}
						break;
				}
			}
			catch (Exception exception)
			{
				// Every exception from the switch ends here and is logged with its message. When
				// logger is null it is dropped, and the caller gets no sign of the failure.
				this.logger?.Error(exception.Message, exception);
			}
		}
	}
}
