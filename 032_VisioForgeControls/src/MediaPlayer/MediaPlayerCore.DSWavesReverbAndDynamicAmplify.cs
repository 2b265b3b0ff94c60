/*
 * Pushes new parameter values into audio filters that already exist, found by a stream index and a
 * position in one of four processors' Filters lists (audioProcessor0 to audioProcessor3). Both
 * methods share one pattern: return early unless streamIndex is below totalAudioStreams, pick one
 * processor for 0 to 3 or all four for -1, then update the filter only if that processor is
 * non-null, id is below its Filters.Count, and the filter's runtime type exactly matches the
 * expected class. Calls made before the processors are built find them null and change nothing.
 * Exceptions thrown in either body are logged through Logger when it is set, and are not rethrown.
 */
using System;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DSP.DirectSound;


namespace VisioForge.Controls.MediaPlayer
{
	/// <summary>
	/// WinForms media player based on the direct show. Supports playback of all direct show tvideo and audio formats.
	/// </summary>
	public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
	{
		/// <summary>
		/// Updates four reverb settings on the DSWavesReverb at position id; the float arguments
		/// are assigned as they are, with no range checks here. A call that matches no filter
		/// returns quietly and reports nothing, so callers cannot tell whether a change was
		/// applied.
		/// </summary>
		public void Audio_Effects_DS_WavesReverb(int streamIndex, int id, float highFreqRTRatio, float inGain, float reverbMix, float reverbTime)
		{
			try
			{
				// A streamIndex at or above totalAudioStreams leaves every filter untouched. Indexes
				// below it that have no case, such as -2, also fall through the switch and change
				// nothing.
				if (streamIndex >= totalAudioStreams) return;
				switch (streamIndex)
				{
					case (0):
						// The GetType() equality test matches only the exact DSWavesReverb class,
						// so a derived type or another filter at the same id is skipped. For
						// example, with Filters.Count of 2, id 2 fails the count check and nothing
						// is set.
						if (audioProcessor0 != null)
							if (id < audioProcessor0.Filters.Count)
								if (audioProcessor0.Filters[id].GetType() == typeof(DSWavesReverb))
								{
									((DSWavesReverb)audioProcessor0.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
									((DSWavesReverb)audioProcessor0.Filters[id]).InGain = inGain;
									((DSWavesReverb)audioProcessor0.Filters[id]).ReverbMix = reverbMix;
									((DSWavesReverb)audioProcessor0.Filters[id]).ReverbTime = reverbTime;
								}
						// Each case ends with break because C# forbids falling through from one
						// non-empty case into the next.
						break;
					case (1):
						if (audioProcessor1 != null)
							if (id < audioProcessor1.Filters.Count)
								if (audioProcessor1.Filters[id].GetType() == typeof(DSWavesReverb))
								{
									((DSWavesReverb)audioProcessor1.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
									((DSWavesReverb)audioProcessor1.Filters[id]).InGain = inGain;
									((DSWavesReverb)audioProcessor1.Filters[id]).ReverbMix = reverbMix;
									((DSWavesReverb)audioProcessor1.Filters[id]).ReverbTime = reverbTime;
								}
						break;
					case (2):
						if (audioProcessor2 != null)
							if (id < audioProcessor2.Filters.Count)
								if (audioProcessor2.Filters[id].GetType() == typeof(DSWavesReverb))
								{
									((DSWavesReverb)audioProcessor2.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
									((DSWavesReverb)audioProcessor2.Filters[id]).InGain = inGain;
									((DSWavesReverb)audioProcessor2.Filters[id]).ReverbMix = reverbMix;
									((DSWavesReverb)audioProcessor2.Filters[id]).ReverbTime = reverbTime;
								}
						break;
					case (3):
						if (audioProcessor3 != null)
							if (id < audioProcessor3.Filters.Count)
								if (audioProcessor3.Filters[id].GetType() == typeof(DSWavesReverb))
								{
									((DSWavesReverb)audioProcessor3.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
									((DSWavesReverb)audioProcessor3.Filters[id]).InGain = inGain;
									((DSWavesReverb)audioProcessor3.Filters[id]).ReverbMix = reverbMix;
									((DSWavesReverb)audioProcessor3.Filters[id]).ReverbTime = reverbTime;
								}
						break;
					// -1 checks all four processors one after another, each against its own null
					// state, count and filter type. The same id can be a reverb in one processor
					// and another filter in the next, and only the matching ones change. One
					// processor being null or short does not stop the rest.
					case (-1):
						if (audioProcessor0 != null)
							if (id < audioProcessor0.Filters.Count)
								if (audioProcessor0.Filters[id].GetType() == typeof(DSWavesReverb))
								{
									((DSWavesReverb)audioProcessor0.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
									((DSWavesReverb)audioProcessor0.Filters[id]).InGain = inGain;
									((DSWavesReverb)audioProcessor0.Filters[id]).ReverbMix = reverbMix;
									((DSWavesReverb)audioProcessor0.Filters[id]).ReverbTime = reverbTime;
								}
						if (audioProcessor1 != null)
							if (id < audioProcessor1.Filters.Count)
								if (audioProcessor1.Filters[id].GetType() == typeof(DSWavesReverb))
								{
									((DSWavesReverb)audioProcessor1.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
									((DSWavesReverb)audioProcessor1.Filters[id]).InGain = inGain;
									((DSWavesReverb)audioProcessor1.Filters[id]).ReverbMix = reverbMix;
									((DSWavesReverb)audioProcessor1.Filters[id]).ReverbTime = reverbTime;
								}
						if (audioProcessor2 != null)
							if (id < audioProcessor2.Filters.Count)
								if (audioProcessor2.Filters[id].GetType() == typeof(DSWavesReverb))
								{
									((DSWavesReverb)audioProcessor2.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
									((DSWavesReverb)audioProcessor2.Filters[id]).InGain = inGain;
									((DSWavesReverb)audioProcessor2.Filters[id]).ReverbMix = reverbMix;
									((DSWavesReverb)audioProcessor2.Filters[id]).ReverbTime = reverbTime;
								}
						if (audioProcessor3 != null)
							if (id < audioProcessor3.Filters.Count)
								if (audioProcessor3.Filters[id].GetType() == typeof(DSWavesReverb))
								{
									((DSWavesReverb)audioProcessor3.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
									((DSWavesReverb)audioProcessor3.Filters[id]).InGain = inGain;
									((DSWavesReverb)audioProcessor3.Filters[id]).ReverbMix = reverbMix;
									((DSWavesReverb)audioProcessor3.Filters[id]).ReverbTime = reverbTime;
								}

						// After -1 every processor has been visited, so nothing more is done for
						// this call.
						break;
				}
			}
			catch (Exception ex)
			{
				// Without a Logger, a failure in the body is swallowed with no trace, and the
				// method returns normally.
				if (Logger != null)
				{
					Logger.Error(ex.Message, ex);
				}
			}
		}

		/// <summary>
		/// Same lookup as the reverb method, but it targets DynamicAmplify and sets attack time,
		/// maximum amplification and release time. The int arguments are cast to uint. In C#'s
		/// default unchecked context, a negative value wraps: -1 becomes 4294967295 rather than
		/// raising an error.
		/// </summary>
		public void Audio_Effects_DynamicAmplify(int streamIndex, int id, int attackTime, int maxAmplification, int releaseTime)
		{
			try
			{
				// Same bound as in the reverb method. With totalAudioStreams of 2, streamIndex 2
				// or 3 returns here even though cases for them exist, while -1 still reaches the
				// switch.
				if (streamIndex >= totalAudioStreams) return;
				switch (streamIndex)
				{
					case (0):
						// The null check has to come first, because reading Filters on a null
						// processor would throw, and the catch would then only log it.
						if (audioProcessor0 != null)
							if (id < audioProcessor0.Filters.Count)
								if (audioProcessor0.Filters[id].GetType() == typeof(DynamicAmplify))
								{
									((DynamicAmplify)audioProcessor0.Filters[id]).AttackTime = (uint)attackTime;
									((DynamicAmplify)audioProcessor0.Filters[id]).MaxAmplification = (uint)maxAmplification;
									((DynamicAmplify)audioProcessor0.Filters[id]).ReleaseTime = (uint)releaseTime;
								}
						break;
					case (1):
						if (audioProcessor1 != null)
							if (id < audioProcessor1.Filters.Count)
								if (audioProcessor1.Filters[id].GetType() == typeof(DynamicAmplify))
								{
									((DynamicAmplify)audioProcessor1.Filters[id]).AttackTime = (uint)attackTime;
									((DynamicAmplify)audioProcessor1.Filters[id]).MaxAmplification = (uint)maxAmplification;
									((DynamicAmplify)audioProcessor1.Filters[id]).ReleaseTime = (uint)releaseTime;
								}
						break;
					case (2):
						if (audioProcessor2 != null)
							if (id < audioProcessor2.Filters.Count)
								if (audioProcessor2.Filters[id].GetType() == typeof(DynamicAmplify))
								{
									((DynamicAmplify)audioProcessor2.Filters[id]).AttackTime = (uint)attackTime;
									((DynamicAmplify)audioProcessor2.Filters[id]).MaxAmplification = (uint)maxAmplification;
									((DynamicAmplify)audioProcessor2.Filters[id]).ReleaseTime = (uint)releaseTime;
								}
						break;
					// Index 3 is the highest single processor; any other positive value below
					// totalAudioStreams reaches no case and changes nothing.
					case (3):
						if (audioProcessor3 != null)
							if (id < audioProcessor3.Filters.Count)
								if (audioProcessor3.Filters[id].GetType() == typeof(DynamicAmplify))
								{
									((DynamicAmplify)audioProcessor3.Filters[id]).AttackTime = (uint)attackTime;
									((DynamicAmplify)audioProcessor3.Filters[id]).MaxAmplification = (uint)maxAmplification;
									((DynamicAmplify)audioProcessor3.Filters[id]).ReleaseTime = (uint)releaseTime;
								}
						break;
					// As in the reverb method, -1 updates every processor whose filter at id is a
					// DynamicAmplify, so one id should refer to the same kind of filter in each
					// processor for the change to apply everywhere.
					case (-1):
						if (audioProcessor0 != null)
							if (id < audioProcessor0.Filters.Count)
								if (audioProcessor0.Filters[id].GetType() == typeof(DynamicAmplify))
								{
									((DynamicAmplify)audioProcessor0.Filters[id]).AttackTime = (uint)attackTime;
									((DynamicAmplify)audioProcessor0.Filters[id]).MaxAmplification = (uint)maxAmplification;
									((DynamicAmplify)audioProcessor0.Filters[id]).ReleaseTime = (uint)releaseTime;
								}
						if (audioProcessor1 != null)
							if (id < audioProcessor1.Filters.Count)
								if (audioProcessor1.Filters[id].GetType() == typeof(DynamicAmplify))
								{
									((DynamicAmplify)audioProcessor1.Filters[id]).AttackTime = (uint)attackTime;
									((DynamicAmplify)audioProcessor1.Filters[id]).MaxAmplification = (uint)maxAmplification;
									((DynamicAmplify)audioProcessor1.Filters[id]).ReleaseTime = (uint)releaseTime;
								}
						if (audioProcessor2 != null)
							if (id < audioProcessor2.Filters.Count)
								if (audioProcessor2.Filters[id].GetType() == typeof(DynamicAmplify))
								{
									((DynamicAmplify)audioProcessor2.Filters[id]).AttackTime = (uint)attackTime;
									((DynamicAmplify)audioProcessor2.Filters[id]).MaxAmplification = (uint)maxAmplification;
									((DynamicAmplify)audioProcessor2.Filters[id]).ReleaseTime = (uint)releaseTime;
								}
						if (audioProcessor3 != null)
							if (id < audioProcessor3.Filters.Count)
								if (audioProcessor3.Filters[id].GetType() == typeof(DynamicAmplify))
								{
									((DynamicAmplify)audioProcessor3.Filters[id]).AttackTime = (uint)attackTime;
									((DynamicAmplify)audioProcessor3.Filters[id]).MaxAmplification = (uint)maxAmplification;
									((DynamicAmplify)audioProcessor3.Filters[id]).ReleaseTime = (uint)releaseTime;
								}

						break;
				}
			}
			catch (Exception ex)
			{
				// Logging passes both the message and the exception object, so the stack trace is
				// kept when a Logger is present.
				if (Logger != null)
				{
					Logger.Error(ex.Message, ex);
				}
			}
		}
	}
}
