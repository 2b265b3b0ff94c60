/*
 * Adds audio effects to four effect processors and updates Amplify and Bandpass filters that are
 * already in them. Each public method takes a stream index that picks one processor, or -1 to
 * reach all four at once. The processor fields, audioEffectsStreamsCount and logger are shared
 * with the rest of the partial class. A filter is found by its position in a processor's Filters
 * list, so an effect added through Audio_Effects_Add must already sit at position id before the
 * setters below can change it.
 */
using System;

using VisioForge.MediaFramework.DSP;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
	public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
	{
		/// <summary>
		/// Start and stop times are turned into whole milliseconds before they reach AddEffect. For
		/// example, a TimeSpan of 2.7 ms gives 2.7 TotalMilliseconds, and the long cast truncates
		/// it to 2.
		/// </summary>
		public void Audio_Effects_Add(int streamIndex, VFAudioEffectType effectType, bool enabled, TimeSpan startTime, TimeSpan stopTime)
		{
			// Index -1 selects every chain. Any other index must lie in the range 0 to audioEffectsStreamsCount
			// minus 1. An index that passes this check but is above 3 matches no case and does
			// nothing.
			if ((streamIndex >= audioEffectsStreamsCount || streamIndex < 0) && streamIndex != -1)
			{
				return;
			}

			// The same effect, flag and time window go to each of the four processors in turn, so
			// their filter lists grow together when -1 is used for every add.
			if (streamIndex == -1)
			{
				audioEffectsProcessor.AddEffect(effectType, enabled, (long)startTime.TotalMilliseconds, (long)stopTime.TotalMilliseconds);
				audioEffectsProcessor2.AddEffect(effectType, enabled, (long)startTime.TotalMilliseconds, (long)stopTime.TotalMilliseconds);
				audioEffectsProcessor3.AddEffect(effectType, enabled, (long)startTime.TotalMilliseconds, (long)stopTime.TotalMilliseconds);
				audioEffectsProcessor4.AddEffect(effectType, enabled, (long)startTime.TotalMilliseconds, (long)stopTime.TotalMilliseconds);

				return;
			}

			// Each case maps one index to one processor field: 0 to audioEffectsProcessor, 1 to
			// audioEffectsProcessor2, 2 to audioEffectsProcessor3 and 3 to audioEffectsProcessor4.
			switch (streamIndex)
			{
				case 0:
					audioEffectsProcessor.AddEffect(effectType, enabled, (long)startTime.TotalMilliseconds, (long)stopTime.TotalMilliseconds);
					break;

				case 1:
					audioEffectsProcessor2.AddEffect(effectType, enabled, (long)startTime.TotalMilliseconds, (long)stopTime.TotalMilliseconds);
					break;

				case 2:
					audioEffectsProcessor3.AddEffect(effectType, enabled, (long)startTime.TotalMilliseconds, (long)stopTime.TotalMilliseconds);
					break;
				case 3:
					audioEffectsProcessor4.AddEffect(effectType, enabled, (long)startTime.TotalMilliseconds, (long)stopTime.TotalMilliseconds);
					break;
			}
		}

		#region Audio processing - Amplify

		/// <summary>
		/// Finds the filter at position id in the chosen processor and sets its Separate flag and
		/// volume, but only when that filter's type is exactly Amplify. If the processor is null,
		/// id is past the end of Filters, or the type differs, nothing changes and nothing is
		/// reported.
		/// </summary>
		public void Audio_Effects_Amplify(int streamIndex, int id, int volume, bool separate)
		{
			try
			{
				if ((streamIndex >= audioEffectsStreamsCount || streamIndex < 0) && streamIndex != -1) // not exists
				{
					return;
				}

				// With -1, each processor is checked on its own, so the update lands only in
				// chains where position id holds an Amplify. Chains where that position holds
				// another effect are left as they are.
				if (streamIndex == -1)
				{
					// The equality test on GetType() matches the exact type only, so a class
					// derived from Amplify would be skipped. The && chain short-circuits, which
					// stops Filters from being read on a null processor.
					if (audioEffectsProcessor != null && id < audioEffectsProcessor.Filters.Count && audioEffectsProcessor.Filters[id].GetType() == typeof(Amplify))
					{
						((Amplify)audioEffectsProcessor.Filters[id]).Separate = separate;
						((Amplify)audioEffectsProcessor.Filters[id]).SetVolume((uint)volume);
					}

					if (audioEffectsProcessor2 != null && id < audioEffectsProcessor2.Filters.Count && audioEffectsProcessor2.Filters[id].GetType() == typeof(Amplify))
					{
						((Amplify)audioEffectsProcessor2.Filters[id]).Separate = separate;
						((Amplify)audioEffectsProcessor2.Filters[id]).SetVolume((uint)volume);
					}

					if (audioEffectsProcessor3 != null && id < audioEffectsProcessor3.Filters.Count && audioEffectsProcessor3.Filters[id].GetType() == typeof(Amplify))
					{
						((Amplify)audioEffectsProcessor3.Filters[id]).Separate = separate;
						((Amplify)audioEffectsProcessor3.Filters[id]).SetVolume((uint)volume);
					}

					if (audioEffectsProcessor4 != null && id < audioEffectsProcessor4.Filters.Count && audioEffectsProcessor4.Filters[id].GetType() == typeof(Amplify))
					{
						((Amplify)audioEffectsProcessor4.Filters[id]).Separate = separate;
						((Amplify)audioEffectsProcessor4.Filters[id]).SetVolume((uint)volume);
					}

					return;
				}

				// These cases run the same checks as the -1 branch, with the two conditions split
				// into nested ifs.
				switch (streamIndex)
				{
					case 0:
						if (audioEffectsProcessor != null && id < audioEffectsProcessor.Filters.Count)
						{
							// The int volume is cast to uint without a check. In C#'s default
							// unchecked context, -1 becomes 4294967295.
							if (audioEffectsProcessor.Filters[id].GetType() == typeof(Amplify))
							{
								((Amplify)audioEffectsProcessor.Filters[id]).Separate = separate;
								((Amplify)audioEffectsProcessor.Filters[id]).SetVolume((uint)volume);
							}
						}
						break;

					case 1:
						if (audioEffectsProcessor2 != null && id < audioEffectsProcessor2.Filters.Count)
						{
							if (audioEffectsProcessor2.Filters[id].GetType() == typeof(Amplify))
							{
								((Amplify)audioEffectsProcessor2.Filters[id]).Separate = separate;
								((Amplify)audioEffectsProcessor2.Filters[id]).SetVolume((uint)volume);
							}
						}
						break;

					case 2:
						if (audioEffectsProcessor3 != null && id < audioEffectsProcessor3.Filters.Count)
						{
							if (audioEffectsProcessor3.Filters[id].GetType() == typeof(Amplify))
							{
								((Amplify)audioEffectsProcessor3.Filters[id]).Separate = separate;
								((Amplify)audioEffectsProcessor3.Filters[id]).SetVolume((uint)volume);
							}
						}
						break;
					case 3:
						if (audioEffectsProcessor4 != null && id < audioEffectsProcessor4.Filters.Count)
						{
							if (audioEffectsProcessor4.Filters[id].GetType() == typeof(Amplify))
							{
								((Amplify)audioEffectsProcessor4.Filters[id]).Separate = separate;
								((Amplify)audioEffectsProcessor4.Filters[id]).SetVolume((uint)volume);
							}
						}
						break;
				}
			}
			catch (Exception ex)
			{
				// When logger is null, the exception is dropped without any trace.
				logger?.Error(ex.Message, ex);
			}
		}

		#endregion

		#region Audio processing - Bandpass

		/// <summary>
		/// Sets the Separate flag and both cutoffs on the Bandpass filter at position id, following
		/// the same lookup rules as Audio_Effects_Amplify. SetCutoffHigh is always called before
		/// SetCutoffLow. The values are passed through as given, and nothing here compares
		/// cutOffLow with cutOffHigh.
		/// </summary>
		public void Audio_Effects_BandPass(int streamIndex, int id, float cutOffHigh, float cutOffLow, bool separate)
		{
			try
			{
				if ((streamIndex >= audioEffectsStreamsCount || streamIndex < 0) && streamIndex != -1)
				{
					return;
				}

				// As with Amplify, -1 changes every processor whose filter at position id is
				// exactly a Bandpass and skips the rest.
				if (streamIndex == -1)
				{
					// The null and count checks come before the indexer, so a missing processor or
					// a short list is skipped rather than read.
					if (audioEffectsProcessor != null && id < audioEffectsProcessor.Filters.Count)
					{
						// Here the type test is nested inside the bounds check instead of joined
						// with &&, which gives the same order of evaluation.
						if (audioEffectsProcessor.Filters[id].GetType() == typeof(Bandpass))
						{
							((Bandpass)audioEffectsProcessor.Filters[id]).Separate = separate;
							((Bandpass)audioEffectsProcessor.Filters[id]).SetCutoffHigh(cutOffHigh);
							((Bandpass)audioEffectsProcessor.Filters[id]).SetCutoffLow(cutOffLow);
						}
					}

					if (audioEffectsProcessor2 != null && id < audioEffectsProcessor2.Filters.Count)
					{
						if (audioEffectsProcessor2.Filters[id].GetType() == typeof(Bandpass))
						{
							((Bandpass)audioEffectsProcessor2.Filters[id]).Separate = separate;
							((Bandpass)audioEffectsProcessor2.Filters[id]).SetCutoffHigh(cutOffHigh);
							((Bandpass)audioEffectsProcessor2.Filters[id]).SetCutoffLow(cutOffLow);
						}
					}

					if (audioEffectsProcessor3 != null && id < audioEffectsProcessor3.Filters.Count)
					{
						if (audioEffectsProcessor3.Filters[id].GetType() == typeof(Bandpass))
						{
							((Bandpass)audioEffectsProcessor3.Filters[id]).Separate = separate;
							((Bandpass)audioEffectsProcessor3.Filters[id]).SetCutoffHigh(cutOffHigh);
							((Bandpass)audioEffectsProcessor3.Filters[id]).SetCutoffLow(cutOffLow);
						}
					}

					if (audioEffectsProcessor4 != null && id < audioEffectsProcessor4.Filters.Count)
					{
						if (audioEffectsProcessor4.Filters[id].GetType() == typeof(Bandpass))
						{
							((Bandpass)audioEffectsProcessor4.Filters[id]).Separate = separate;
							((Bandpass)audioEffectsProcessor4.Filters[id]).SetCutoffHigh(cutOffHigh);
							((Bandpass)audioEffectsProcessor4.Filters[id]).SetCutoffLow(cutOffLow);
						}
					}

					return;
				}

				// Only indexes 0 to 3 have a case, matching the four processor fields.
				switch (streamIndex)
				{
					case 0:
						if (audioEffectsProcessor != null && id < audioEffectsProcessor.Filters.Count)
						{
							if (audioEffectsProcessor.Filters[id].GetType() == typeof(Bandpass))
							{
								((Bandpass)audioEffectsProcessor.Filters[id]).Separate = separate;
								((Bandpass)audioEffectsProcessor.Filters[id]).SetCutoffHigh(cutOffHigh);
								((Bandpass)audioEffectsProcessor.Filters[id]).SetCutoffLow(cutOffLow);
							}
						}
						break;

					case 1:
						if (audioEffectsProcessor2 != null && id < audioEffectsProcessor2.Filters.Count)
						{
							if (audioEffectsProcessor2.Filters[id].GetType() == typeof(Bandpass))
							{
								((Bandpass)audioEffectsProcessor2.Filters[id]).Separate = separate;
								((Bandpass)audioEffectsProcessor2.Filters[id]).SetCutoffHigh(cutOffHigh);
								((Bandpass)audioEffectsProcessor2.Filters[id]).SetCutoffLow(cutOffLow);
							}
						}
						break;

					case 2:
						if (audioEffectsProcessor3 != null && id < audioEffectsProcessor3.Filters.Count)
						{
							if (audioEffectsProcessor3.Filters[id].GetType() == typeof(Bandpass))
							{
								((Bandpass)audioEffectsProcessor3.Filters[id]).Separate = separate;
								((Bandpass)audioEffectsProcessor3.Filters[id]).SetCutoffHigh(cutOffHigh);
								((Bandpass)audioEffectsProcessor3.Filters[id]).SetCutoffLow(cutOffLow);
							}
						}

						break;
					case 3:
						if (audioEffectsProcessor4 != null && id < audioEffectsProcessor4.Filters.Count)
						{
							if (audioEffectsProcessor4.Filters[id].GetType() == typeof(Bandpass))
							{
								((Bandpass)audioEffectsProcessor4.Filters[id]).Separate = separate;
								((Bandpass)audioEffectsProcessor4.Filters[id]).SetCutoffHigh(cutOffHigh);
								((Bandpass)audioEffectsProcessor4.Filters[id]).SetCutoffLow(cutOffLow);
							}
						}

						break;
				}
			}
			catch (Exception ex)
			{
				// Any exception from the indexer, a cast or a setter ends the update at that
				// point. Chains that were already handled keep their new values, and the method
				// returns normally to the caller.
				logger?.Error(ex.Message, ex);
			}
		}
		#endregion
	}
}
