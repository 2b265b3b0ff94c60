/*
 * Routes audio-effect settings to one of four per-stream DSAudioEffects objects, or to all four at
 * once when the stream index is -1. Each public method checks the index against _audioStreamCount
 * and finds the effects object with AudioEffectsByStream. Static helpers then write the filter's
 * properties, skipping a null object or an out-of-range filter id. The setters and Clear swallow
 * every exception, and Count returns 0 rather than failing.
 */
using System;
using System.Runtime.CompilerServices;
using VisioForge.MediaFramework.AudioEffects;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : System.IDisposable
    {
		/// <summary>
		/// Maps indexes 0 to 3 onto the four fields and returns null for any other value, which the
		/// helpers and Clear treat as nothing to do.
		/// </summary>
		private DSAudioEffects AudioEffectsByStream(int streamIndex)
		{
			switch (streamIndex)
			{
				case 0:
					return _audioEffects0;
				case 1:
					return _audioEffects1;
				case 2:
					return _audioEffects2;
				case 3:
					return _audioEffects3;
				default:
					return null;
			}
		}

		private static void SetBandPass(DSAudioEffects effects, int id, float cutOffHigh, float cutOffLow, bool separate)
		{
			// Only the upper bound of id is checked. For example, with 3 filters, id 3 returns
			// without change while id 2 is updated.
			if (effects == null || id >= effects.Filters_Count())
			{
				return;
			}

			effects.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
			effects.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
			effects.Filters_Get(id).BandPass_Separate = separate;
		}

		private static void SetChannelOrder(DSAudioEffects effects, int id, int order)
		{
			if (effects == null || id >= effects.Filters_Count())
			{
				return;
			}

			// Writes the order value as given, with no range check here.
			effects.Filters_Get(id).ChannelOrder_Order = order;
		}

		private static void SetChorus(DSAudioEffects effects, int id, float delay, float depth, float feedback, float frequency, int phase, bool waveformTriangle, float wetDryMix)
		{
			if (effects == null || id >= effects.Filters_Count())
			{
				return;
			}

			// Each property is written through a fresh Filters_Get call on the same id.
			effects.Filters_Get(id).DS_Chorus_Delay = delay;
			effects.Filters_Get(id).DS_Chorus_Depth = depth;
			effects.Filters_Get(id).DS_Chorus_Feedback = feedback;
			effects.Filters_Get(id).DS_Chorus_Frequency = frequency;
			effects.Filters_Get(id).DS_Chorus_Phase = phase;
			effects.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
			effects.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void Audio_Effects_BandPass(int streamIndex, int id, float cutOffHigh, float cutOffLow, bool separate)
		{
			// An exception from an effects object ends the call quietly, so callers cannot tell
			// whether the setting was applied.
			try
			{
				// -1 skips the _audioStreamCount check and writes to all four sets, even for
				// streams beyond the current count.
				if (streamIndex == -1)
				{
					SetBandPass(_audioEffects0, id, cutOffHigh, cutOffLow, separate);
					SetBandPass(_audioEffects1, id, cutOffHigh, cutOffLow, separate);
					SetBandPass(_audioEffects2, id, cutOffHigh, cutOffLow, separate);
					SetBandPass(_audioEffects3, id, cutOffHigh, cutOffLow, separate);
				}
				else if (streamIndex >= 0 && streamIndex < _audioStreamCount)
				{
					// Indexes outside 0 to _audioStreamCount-1, other than -1, never reach here and are
					// ignored.
					SetBandPass(AudioEffectsByStream(streamIndex), id, cutOffHigh, cutOffLow, separate);
				}
			}
			catch
			{
			}
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void Audio_Effects_ChannelOrder(int streamIndex, int id, int order)
		{
			try
			{
				if (streamIndex == -1)
				{
					SetChannelOrder(_audioEffects0, id, order);
					SetChannelOrder(_audioEffects1, id, order);
					SetChannelOrder(_audioEffects2, id, order);
					SetChannelOrder(_audioEffects3, id, order);
				}
				else if (streamIndex >= 0 && streamIndex < _audioStreamCount)
				{
					SetChannelOrder(AudioEffectsByStream(streamIndex), id, order);
				}
			}
			catch
			{
			}
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void Audio_Effects_Clear(int streamIndex)
		{
			try
			{
				if (streamIndex == -1)
				{
					// All four clears share one try, so an exception from an earlier call stops
					// the later ones from running.
					_audioEffects0.Filters_Clear();
					_audioEffects1.Filters_Clear();
					_audioEffects2.Filters_Clear();
					_audioEffects3.Filters_Clear();
				}
				else if (streamIndex >= 0 && streamIndex < _audioStreamCount)
				{
					// Unlike the -1 branch, this path checks for null before clearing.
					DSAudioEffects effects = AudioEffectsByStream(streamIndex);
					if (effects != null)
					{
						effects.Filters_Clear();
					}
				}
			}
			catch
			{
			}
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public int Audio_Effects_Count(int streamIndex)
		{
			// Here -1 is not read as "all streams" and returns 0. For example, with
			// _audioStreamCount 2, indexes -1 and 2 both return 0, while index 1 returns that
			// stream's filter count.
			if (streamIndex >= _audioStreamCount || streamIndex < 0)
			{
				return 0;
			}

			DSAudioEffects effects = AudioEffectsByStream(streamIndex);
			if (effects == null)
			{
				return 0;
			}

			return effects.Filters_Count();
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		public void Audio_Effects_DS_Chorus(int streamIndex, int id, float delay, float depth, float feedback, float frequency, int phase, bool waveformTriangle, float wetDryMix)
		{
			try
			{
				// As with band pass, -1 updates every set regardless of _audioStreamCount.
				if (streamIndex == -1)
				{
					SetChorus(_audioEffects0, id, delay, depth, feedback, frequency, phase, waveformTriangle, wetDryMix);
					SetChorus(_audioEffects1, id, delay, depth, feedback, frequency, phase, waveformTriangle, wetDryMix);
					SetChorus(_audioEffects2, id, delay, depth, feedback, frequency, phase, waveformTriangle, wetDryMix);
					SetChorus(_audioEffects3, id, delay, depth, feedback, frequency, phase, waveformTriangle, wetDryMix);
				}
				else if (streamIndex >= 0 && streamIndex < _audioStreamCount)
				{
					SetChorus(AudioEffectsByStream(streamIndex), id, delay, depth, feedback, frequency, phase, waveformTriangle, wetDryMix);
				}
			}
			catch
			{
			}
		}
	}
}
