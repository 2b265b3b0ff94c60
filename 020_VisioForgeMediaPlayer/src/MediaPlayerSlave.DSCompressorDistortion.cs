/*
 * Sets DirectSound compressor and distortion parameters on the player's audio effect chains,
 * either on one chain chosen by stream index or on all four at once. Both methods follow the same
 * path: a feature gate check, then stream selection, then a check of the filter id against that
 * chain's filter count, then writing each parameter onto the filter returned by Filters_Get. The
 * four dsAudioEffects fields are the shared state, and stream indices 0 to 3 map to them in order.
 * Any exception raised along the way is caught and discarded, so callers get no signal of failure.
 */
using System;
using System.Runtime.CompilerServices;
using VisioForge.MediaFramework.AudioEffects;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.MediaPlayer
{
	public sealed partial class MediaPlayerSlave : IDisposable
	{
		/// <summary>
		/// Writes six compressor values onto filter id. A streamIndex of -1 targets every chain,
		/// while 0 to 3 targets one chain, and only when that index is below FAudioStreamsCount.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Audio_Effects_DS_Compressor(int streamIndex, int id, float attack, float gain, float preDelay, float ratio, float release, float threshold)
		{
			// Returns with nothing changed when the gate call with 20 returns true.
			if (AppFeatures.FeatureGate.eWgirByVv(20))
			{
				return;
			}
			// Exceptions from Filters_Count, Filters_Get or the property setters end up in the
			// empty catch, so if one setter throws, the values written before it stay applied and
			// the rest are skipped.
			try
			{
				// With -1 each chain is checked on its own, so a chain with too few filters is
				// skipped while the others still get the values; for example, id 2 with chain
				// counts 3, 1, 5 and 0 updates only the first and third chains.
				if (streamIndex == -1)
				{
					if (id < this.dsAudioEffects1.Filters_Count())
					{
						VFDSPFilter filter = this.dsAudioEffects1.Filters_Get(id);
						filter.DS_Compressor_Attack = attack;
						filter.DS_Compressor_Gain = gain;
						filter.DS_Compressor_PreDelay = preDelay;
						filter.DS_Compressor_Ratio = ratio;
						filter.DS_Compressor_Release = release;
						filter.DS_Compressor_Threshold = threshold;
					}
					if (id < this.dsAudioEffects2.Filters_Count())
					{
						VFDSPFilter filter = this.dsAudioEffects2.Filters_Get(id);
						filter.DS_Compressor_Attack = attack;
						filter.DS_Compressor_Gain = gain;
						filter.DS_Compressor_PreDelay = preDelay;
						filter.DS_Compressor_Ratio = ratio;
						filter.DS_Compressor_Release = release;
						filter.DS_Compressor_Threshold = threshold;
					}
					if (id < this.dsAudioEffects3.Filters_Count())
					{
						VFDSPFilter filter = this.dsAudioEffects3.Filters_Get(id);
						filter.DS_Compressor_Attack = attack;
						filter.DS_Compressor_Gain = gain;
						filter.DS_Compressor_PreDelay = preDelay;
						filter.DS_Compressor_Ratio = ratio;
						filter.DS_Compressor_Release = release;
						filter.DS_Compressor_Threshold = threshold;
					}
					if (id < this.dsAudioEffects4.Filters_Count())
					{
						VFDSPFilter filter = this.dsAudioEffects4.Filters_Get(id);
						filter.DS_Compressor_Attack = attack;
						filter.DS_Compressor_Gain = gain;
						filter.DS_Compressor_PreDelay = preDelay;
						filter.DS_Compressor_Ratio = ratio;
						filter.DS_Compressor_Release = release;
						filter.DS_Compressor_Threshold = threshold;
					}
				}
				else if (streamIndex < this.FAudioStreamsCount)
				{
					DSAudioEffects effects;
					// Maps 0 to 3 onto the four chains. An index below -1, or 4 and above when
					// FAudioStreamsCount allows it, reaches default and returns without changing
					// anything.
					switch (streamIndex)
					{
					case 0:
						effects = this.dsAudioEffects1;
						break;
					case 1:
						effects = this.dsAudioEffects2;
						break;
					case 2:
						effects = this.dsAudioEffects3;
						break;
					case 3:
						effects = this.dsAudioEffects4;
						break;
					default:
						return;
					}
					// The count check guards Filters_Get, so an id at or beyond the chain's filter
					// count leaves every filter untouched and raises no error.
					if (id < effects.Filters_Count())
					{
						VFDSPFilter filter = effects.Filters_Get(id);
						filter.DS_Compressor_Attack = attack;
						filter.DS_Compressor_Gain = gain;
						filter.DS_Compressor_PreDelay = preDelay;
						filter.DS_Compressor_Ratio = ratio;
						filter.DS_Compressor_Release = release;
						filter.DS_Compressor_Threshold = threshold;
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Uses the same selection rules as the compressor setter, but writes five distortion
		/// values and is gated by the call with 24 instead.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Audio_Effects_DS_Distortion(int streamIndex, int id, float edge, float gain, float postEQBandwidth, float postEQCenterFrequency, float preLowpassCutOff)
		{
			// Returns with nothing changed when the gate call with 24 returns true.
			if (AppFeatures.FeatureGate.eWgirByVv(24))
			{
				return;
			}
			try
			{
				// In this broadcast case the same id is updated independently in each of the four
				// chains wherever it exists.
				if (streamIndex == -1)
				{
					if (id < this.dsAudioEffects1.Filters_Count())
					{
						VFDSPFilter filter = this.dsAudioEffects1.Filters_Get(id);
						filter.DS_Distortion_Edge = edge;
						filter.DS_Distortion_Gain = gain;
						filter.DS_Distortion_PostEQBandwidth = postEQBandwidth;
						filter.DS_Distortion_PostEQCenterFrequency = postEQCenterFrequency;
						filter.DS_Distortion_PreLowpassCutoff = preLowpassCutOff;
					}
					if (id < this.dsAudioEffects2.Filters_Count())
					{
						VFDSPFilter filter = this.dsAudioEffects2.Filters_Get(id);
						filter.DS_Distortion_Edge = edge;
						filter.DS_Distortion_Gain = gain;
						filter.DS_Distortion_PostEQBandwidth = postEQBandwidth;
						filter.DS_Distortion_PostEQCenterFrequency = postEQCenterFrequency;
						filter.DS_Distortion_PreLowpassCutoff = preLowpassCutOff;
					}
					if (id < this.dsAudioEffects3.Filters_Count())
					{
						VFDSPFilter filter = this.dsAudioEffects3.Filters_Get(id);
						filter.DS_Distortion_Edge = edge;
						filter.DS_Distortion_Gain = gain;
						filter.DS_Distortion_PostEQBandwidth = postEQBandwidth;
						filter.DS_Distortion_PostEQCenterFrequency = postEQCenterFrequency;
						filter.DS_Distortion_PreLowpassCutoff = preLowpassCutOff;
					}
					if (id < this.dsAudioEffects4.Filters_Count())
					{
						VFDSPFilter filter = this.dsAudioEffects4.Filters_Get(id);
						filter.DS_Distortion_Edge = edge;
						filter.DS_Distortion_Gain = gain;
						filter.DS_Distortion_PostEQBandwidth = postEQBandwidth;
						filter.DS_Distortion_PostEQCenterFrequency = postEQCenterFrequency;
						filter.DS_Distortion_PreLowpassCutoff = preLowpassCutOff;
					}
				}
				else if (streamIndex < this.FAudioStreamsCount)
				{
					DSAudioEffects effects;
					// Applies the same index-to-chain mapping as the compressor setter, where any
					// unmapped index returns silently.
					switch (streamIndex)
					{
					case 0:
						effects = this.dsAudioEffects1;
						break;
					case 1:
						effects = this.dsAudioEffects2;
						break;
					case 2:
						effects = this.dsAudioEffects3;
						break;
					case 3:
						effects = this.dsAudioEffects4;
						break;
					default:
						return;
					}
					// An id at or beyond this chain's filter count leaves the chain unchanged.
					if (id < effects.Filters_Count())
					{
						VFDSPFilter filter = effects.Filters_Get(id);
						filter.DS_Distortion_Edge = edge;
						filter.DS_Distortion_Gain = gain;
						filter.DS_Distortion_PostEQBandwidth = postEQBandwidth;
						filter.DS_Distortion_PostEQCenterFrequency = postEQCenterFrequency;
						filter.DS_Distortion_PreLowpassCutoff = preLowpassCutOff;
					}
				}
			}
			catch
			{
			}
		}
	}
}
