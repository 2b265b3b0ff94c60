using System;
using System.Runtime.CompilerServices;
using VisioForge.MediaFramework.AudioEffects;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : System.IDisposable
    {
		/// <summary>
		/// Maps stream indexes 0 to 3 to their effects objects. Any other index yields null, which
		/// the callers treat as nothing to change.
		/// </summary>
		private DSAudioEffects AudioEffectsByStream(int streamIndex)
		{
			switch (streamIndex)
			{
				case 0:
					return i3FVeygl1N;
				case 1:
					return VKoV6xpZsq;
				case 2:
					return S17VmJnHSo;
				case 3:
					return edlVTG1TMw;
				default:
					return null;
			}
		}

		private static void SetBandPass(DSAudioEffects effects, int id, float cutOffHigh, float cutOffLow, bool separate)
		{
			// Only ids at or past the filter count are rejected here. A null effects object,
			// meaning no effects for that stream, makes the call do nothing.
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

			effects.Filters_Get(id).ChannelOrder_Order = order;
		}

		private static void SetChorus(DSAudioEffects effects, int id, float delay, float depth, float feedback, float frequency, int phase, bool waveformTriangle, float wetDryMix)
		{
			if (effects == null || id >= effects.Filters_Count())
			{
				return;
			}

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
			// Any exception from the filters is swallowed, so callers never see a failure.
			try
			{
				// Index -1 applies the setting to all four streams; each one skips itself if it is
				// null or lacks filter id.
				if (streamIndex == -1)
				{
					SetBandPass(i3FVeygl1N, id, cutOffHigh, cutOffLow, separate);
					SetBandPass(VKoV6xpZsq, id, cutOffHigh, cutOffLow, separate);
					SetBandPass(S17VmJnHSo, id, cutOffHigh, cutOffLow, separate);
					SetBandPass(edlVTG1TMw, id, cutOffHigh, cutOffLow, separate);
				}
				else if (streamIndex >= 0 && streamIndex < PfwVuvwMPM)
				{
					// Indexes outside 0 to PfwVuvwMPM-1, other than -1, never reach here and are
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
					SetChannelOrder(i3FVeygl1N, id, order);
					SetChannelOrder(VKoV6xpZsq, id, order);
					SetChannelOrder(S17VmJnHSo, id, order);
					SetChannelOrder(edlVTG1TMw, id, order);
				}
				else if (streamIndex >= 0 && streamIndex < PfwVuvwMPM)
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
				// No null check here. If one effects object is null, the exception lands in the
				// empty catch, so the streams after it stay uncleared.
				if (streamIndex == -1)
				{
					i3FVeygl1N.Filters_Clear();
					VKoV6xpZsq.Filters_Clear();
					S17VmJnHSo.Filters_Clear();
					edlVTG1TMw.Filters_Clear();
				}
				else if (streamIndex >= 0 && streamIndex < PfwVuvwMPM)
				{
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
			// Count has no -1 form for all streams. An invalid index or missing effects object
			// returns 0.
			if (streamIndex >= PfwVuvwMPM || streamIndex < 0)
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
				if (streamIndex == -1)
				{
					SetChorus(i3FVeygl1N, id, delay, depth, feedback, frequency, phase, waveformTriangle, wetDryMix);
					SetChorus(VKoV6xpZsq, id, delay, depth, feedback, frequency, phase, waveformTriangle, wetDryMix);
					SetChorus(S17VmJnHSo, id, delay, depth, feedback, frequency, phase, waveformTriangle, wetDryMix);
					SetChorus(edlVTG1TMw, id, delay, depth, feedback, frequency, phase, waveformTriangle, wetDryMix);
				}
				else if (streamIndex >= 0 && streamIndex < PfwVuvwMPM)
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
