/*
 * Pushes audio effect settings into one filter of one per-stream effect chain, or of all of them:
 * 3D sound volume, tempo, and the treble enhancer's frequency, separate flag and volume. Stream
 * index 0 maps to Bv9JHJlWTR, indexes 1 to 7 map to audioStreamEffects1 through
 * audioStreamEffects7, and -1 sends the value to all eight chains. All three methods follow the
 * same path: pick the chain or chains, check the filter position against that chain's
 * Filters_Count, then assign properties on the object Filters_Get returns. No chain is created or
 * resized here, so a filter position must already exist before a setting can land on it.
 */
using System;
using VisioForge.MediaFramework.AudioEffects;
using VisioForge.MediaFramework.Classes;

#pragma warning disable 1591

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Sets Sound3D_Volume on filter id of the chosen stream chain. A position the chain does
        /// not have is ignored, not reported. For example, streamIndex 3 and id 5 against a chain
        /// of 4 filters changes nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_Sound3D(int streamIndex, int id, int volume)
        {
			// The empty catch below swallows any exception from the chains, so a caller cannot
			// tell a failed assignment from a successful one.
			try
			{
				// Negative indexes are handled apart from the switch. Only -1 has meaning; -2 or
				// lower falls through and changes nothing.
				if (streamIndex < 0)
				{
					// In broadcast mode each chain is checked on its own, so chains too short for
					// id are skipped while longer ones still get the value. With id 2 and chains
					// holding 3, 1 and 5 filters, the first and third are updated and the second
					// is left alone.
					if (streamIndex == -1)
					{
						// The chains are visited in order 0 through 7 inside one try. If one
						// throws, the chains after it are not updated, while those before it keep
						// the new value.
						if (id < this.Bv9JHJlWTR.Filters_Count())
						{
							this.Bv9JHJlWTR.Filters_Get(id).Sound3D_Volume = volume;
						}
						if (id < this.audioStreamEffects1.Filters_Count())
						{
							this.audioStreamEffects1.Filters_Get(id).Sound3D_Volume = volume;
						}
						if (id < this.audioStreamEffects2.Filters_Count())
						{
							this.audioStreamEffects2.Filters_Get(id).Sound3D_Volume = volume;
						}
						if (id < this.audioStreamEffects3.Filters_Count())
						{
							this.audioStreamEffects3.Filters_Get(id).Sound3D_Volume = volume;
						}
						if (id < this.audioStreamEffects4.Filters_Count())
						{
							this.audioStreamEffects4.Filters_Get(id).Sound3D_Volume = volume;
						}
						if (id < this.audioStreamEffects5.Filters_Count())
						{
							this.audioStreamEffects5.Filters_Get(id).Sound3D_Volume = volume;
						}
						if (id < this.audioStreamEffects6.Filters_Count())
						{
							this.audioStreamEffects6.Filters_Get(id).Sound3D_Volume = volume;
						}
						if (id < this.audioStreamEffects7.Filters_Count())
						{
							this.audioStreamEffects7.Filters_Get(id).Sound3D_Volume = volume;
						}
					}
				}
				else
				{
					// Indexes above 7 match no case and leave every chain untouched.
					switch (streamIndex)
					{
					case 0:
						// Returns early when id is past the end of the chain, so Filters_Get is
						// only reached with a position below Filters_Count.
						if (id >= this.Bv9JHJlWTR.Filters_Count())
						{
							return;
						}
						this.Bv9JHJlWTR.Filters_Get(id).Sound3D_Volume = volume;
						break;
					case 1:
						if (id >= this.audioStreamEffects1.Filters_Count())
						{
							return;
						}
						this.audioStreamEffects1.Filters_Get(id).Sound3D_Volume = volume;
						break;
					// This case tests the opposite condition from its neighbours, but the outcome
					// is the same: the value is written only when id is within the chain, and the
					// method ends either way.
					case 2:
						if (id < this.audioStreamEffects2.Filters_Count())
						{
							this.audioStreamEffects2.Filters_Get(id).Sound3D_Volume = volume;
							return;
						}
						break;
					case 3:
						if (id >= this.audioStreamEffects3.Filters_Count())
						{
							return;
						}
						this.audioStreamEffects3.Filters_Get(id).Sound3D_Volume = volume;
						break;
					case 4:
						if (id >= this.audioStreamEffects4.Filters_Count())
						{
							return;
						}
						this.audioStreamEffects4.Filters_Get(id).Sound3D_Volume = volume;
						break;
					case 5:
						if (id >= this.audioStreamEffects5.Filters_Count())
						{
							return;
						}
						this.audioStreamEffects5.Filters_Get(id).Sound3D_Volume = volume;
						break;
					case 6:
						if (id >= this.audioStreamEffects6.Filters_Count())
						{
							return;
						}
						this.audioStreamEffects6.Filters_Get(id).Sound3D_Volume = volume;
						break;
					case 7:
						if (id >= this.audioStreamEffects7.Filters_Count())
						{
							return;
						}
						this.audioStreamEffects7.Filters_Get(id).Sound3D_Volume = volume;
						break;
					}
				}
			}
			catch
			{
			}
        }
        /// <summary>
        /// Uses the same dispatch as Audio_Effects_Sound3D but writes Tempo_Tempo. The tempo value
        /// is passed through unchanged, with no range check here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_Tempo(int streamIndex, int id, int tempo)
        {
			// Any exception from a chain is swallowed by the empty catch, and the caller receives
			// no signal.
			try
			{
				// -1 applies the tempo to every chain long enough to hold id; other negative
				// indexes do nothing.
				if (streamIndex < 0)
				{
					if (streamIndex == -1)
					{
						if (id < this.Bv9JHJlWTR.Filters_Count())
						{
							this.Bv9JHJlWTR.Filters_Get(id).Tempo_Tempo = tempo;
						}
						if (id < this.audioStreamEffects1.Filters_Count())
						{
							this.audioStreamEffects1.Filters_Get(id).Tempo_Tempo = tempo;
						}
						if (id < this.audioStreamEffects2.Filters_Count())
						{
							this.audioStreamEffects2.Filters_Get(id).Tempo_Tempo = tempo;
						}
						if (id < this.audioStreamEffects3.Filters_Count())
						{
							this.audioStreamEffects3.Filters_Get(id).Tempo_Tempo = tempo;
						}
						if (id < this.audioStreamEffects4.Filters_Count())
						{
							this.audioStreamEffects4.Filters_Get(id).Tempo_Tempo = tempo;
						}
						if (id < this.audioStreamEffects5.Filters_Count())
						{
							this.audioStreamEffects5.Filters_Get(id).Tempo_Tempo = tempo;
						}
						if (id < this.audioStreamEffects6.Filters_Count())
						{
							this.audioStreamEffects6.Filters_Get(id).Tempo_Tempo = tempo;
						}
						if (id < this.audioStreamEffects7.Filters_Count())
						{
							this.audioStreamEffects7.Filters_Get(id).Tempo_Tempo = tempo;
						}
					}
				}
				else
				{
					// A non-negative index selects exactly one chain by number.
					switch (streamIndex)
					{
					case 0:
						if (id >= this.Bv9JHJlWTR.Filters_Count())
						{
							return;
						}
						this.Bv9JHJlWTR.Filters_Get(id).Tempo_Tempo = tempo;
						break;
					case 1:
						if (id >= this.audioStreamEffects1.Filters_Count())
						{
							return;
						}
						this.audioStreamEffects1.Filters_Get(id).Tempo_Tempo = tempo;
						break;
					// Both branches return, which ends the method just as break would, since
					// nothing follows the switch.
					case 2:
						if (id < this.audioStreamEffects2.Filters_Count())
						{
							this.audioStreamEffects2.Filters_Get(id).Tempo_Tempo = tempo;
							return;
						}
						return;
					case 3:
						if (id >= this.audioStreamEffects3.Filters_Count())
						{
							return;
						}
						this.audioStreamEffects3.Filters_Get(id).Tempo_Tempo = tempo;
						break;
					case 4:
						if (id >= this.audioStreamEffects4.Filters_Count())
						{
							return;
						}
						this.audioStreamEffects4.Filters_Get(id).Tempo_Tempo = tempo;
						break;
					case 5:
						if (id >= this.audioStreamEffects5.Filters_Count())
						{
							return;
						}
						this.audioStreamEffects5.Filters_Get(id).Tempo_Tempo = tempo;
						break;
					case 6:
						if (id >= this.audioStreamEffects6.Filters_Count())
						{
							return;
						}
						this.audioStreamEffects6.Filters_Get(id).Tempo_Tempo = tempo;
						break;
					case 7:
						if (id >= this.audioStreamEffects7.Filters_Count())
						{
							return;
						}
						this.audioStreamEffects7.Filters_Get(id).Tempo_Tempo = tempo;
						break;
					}
				}
			}
			catch
			{
			}
        }
        /// <summary>
        /// Sets three treble enhancer properties on one filter, in this order: frequency, the
        /// separate flag, and volume. Each assignment calls Filters_Get(id) again, so all three
        /// land on whatever object that call returns for the same position.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_TrebleEnhancer(int streamIndex, int id, int frequency, bool separate, int volume)
        {
			// The three assignments are separate statements inside one try. If a later one throws,
			// the earlier ones stay applied and the rest are silently skipped, leaving a partly
			// updated filter.
			try
			{
				if (streamIndex < 0)
				{
					if (streamIndex == -1)
					{
						// With -1, all three properties are written to each chain whose
						// Filters_Count exceeds id, starting with stream 0 and ending with stream
						// 7.
						if (id < this.Bv9JHJlWTR.Filters_Count())
						{
							this.Bv9JHJlWTR.Filters_Get(id).TrebleEnhancer_Frequency = frequency;
							this.Bv9JHJlWTR.Filters_Get(id).TrebleEnhancer_Separate = separate;
							this.Bv9JHJlWTR.Filters_Get(id).TrebleEnhancer_Volume = volume;
						}
						if (id < this.audioStreamEffects1.Filters_Count())
						{
							this.audioStreamEffects1.Filters_Get(id).TrebleEnhancer_Frequency = frequency;
							this.audioStreamEffects1.Filters_Get(id).TrebleEnhancer_Separate = separate;
							this.audioStreamEffects1.Filters_Get(id).TrebleEnhancer_Volume = volume;
						}
						if (id < this.audioStreamEffects2.Filters_Count())
						{
							this.audioStreamEffects2.Filters_Get(id).TrebleEnhancer_Frequency = frequency;
							this.audioStreamEffects2.Filters_Get(id).TrebleEnhancer_Separate = separate;
							this.audioStreamEffects2.Filters_Get(id).TrebleEnhancer_Volume = volume;
						}
						if (id < this.audioStreamEffects3.Filters_Count())
						{
							this.audioStreamEffects3.Filters_Get(id).TrebleEnhancer_Frequency = frequency;
							this.audioStreamEffects3.Filters_Get(id).TrebleEnhancer_Separate = separate;
							this.audioStreamEffects3.Filters_Get(id).TrebleEnhancer_Volume = volume;
						}
						if (id < this.audioStreamEffects4.Filters_Count())
						{
							this.audioStreamEffects4.Filters_Get(id).TrebleEnhancer_Frequency = frequency;
							this.audioStreamEffects4.Filters_Get(id).TrebleEnhancer_Separate = separate;
							this.audioStreamEffects4.Filters_Get(id).TrebleEnhancer_Volume = volume;
						}
						if (id < this.audioStreamEffects5.Filters_Count())
						{
							this.audioStreamEffects5.Filters_Get(id).TrebleEnhancer_Frequency = frequency;
							this.audioStreamEffects5.Filters_Get(id).TrebleEnhancer_Separate = separate;
							this.audioStreamEffects5.Filters_Get(id).TrebleEnhancer_Volume = volume;
						}
						if (id < this.audioStreamEffects6.Filters_Count())
						{
							this.audioStreamEffects6.Filters_Get(id).TrebleEnhancer_Frequency = frequency;
							this.audioStreamEffects6.Filters_Get(id).TrebleEnhancer_Separate = separate;
							this.audioStreamEffects6.Filters_Get(id).TrebleEnhancer_Volume = volume;
						}
						if (id < this.audioStreamEffects7.Filters_Count())
						{
							this.audioStreamEffects7.Filters_Get(id).TrebleEnhancer_Frequency = frequency;
							this.audioStreamEffects7.Filters_Get(id).TrebleEnhancer_Separate = separate;
							this.audioStreamEffects7.Filters_Get(id).TrebleEnhancer_Volume = volume;
						}
					}
				}
				else
				{
					// Indexes 0 to 7 select one chain; anything above 7 leaves all chains as they
					// were.
					switch (streamIndex)
					{
					case 0:
						if (id >= this.Bv9JHJlWTR.Filters_Count())
						{
							return;
						}
						// Reached only when id is below this chain's Filters_Count, so all three
						// Filters_Get calls ask for a position the chain holds.
						this.Bv9JHJlWTR.Filters_Get(id).TrebleEnhancer_Frequency = frequency;
						this.Bv9JHJlWTR.Filters_Get(id).TrebleEnhancer_Separate = separate;
						this.Bv9JHJlWTR.Filters_Get(id).TrebleEnhancer_Volume = volume;
						break;
					case 1:
						if (id >= this.audioStreamEffects1.Filters_Count())
						{
							return;
						}
						this.audioStreamEffects1.Filters_Get(id).TrebleEnhancer_Frequency = frequency;
						this.audioStreamEffects1.Filters_Get(id).TrebleEnhancer_Separate = separate;
						this.audioStreamEffects1.Filters_Get(id).TrebleEnhancer_Volume = volume;
						break;
					// Stream 2 writes all three values only when id fits. It returns from both
					// branches, with the same effect as the other cases.
					case 2:
						if (id < this.audioStreamEffects2.Filters_Count())
						{
							this.audioStreamEffects2.Filters_Get(id).TrebleEnhancer_Frequency = frequency;
							this.audioStreamEffects2.Filters_Get(id).TrebleEnhancer_Separate = separate;
							this.audioStreamEffects2.Filters_Get(id).TrebleEnhancer_Volume = volume;
							return;
						}
						return;
					case 3:
						if (id >= this.audioStreamEffects3.Filters_Count())
						{
							return;
						}
						this.audioStreamEffects3.Filters_Get(id).TrebleEnhancer_Frequency = frequency;
						this.audioStreamEffects3.Filters_Get(id).TrebleEnhancer_Separate = separate;
						this.audioStreamEffects3.Filters_Get(id).TrebleEnhancer_Volume = volume;
						break;
					case 4:
						if (id >= this.audioStreamEffects4.Filters_Count())
						{
							return;
						}
						this.audioStreamEffects4.Filters_Get(id).TrebleEnhancer_Frequency = frequency;
						this.audioStreamEffects4.Filters_Get(id).TrebleEnhancer_Separate = separate;
						this.audioStreamEffects4.Filters_Get(id).TrebleEnhancer_Volume = volume;
						break;
					case 5:
						if (id >= this.audioStreamEffects5.Filters_Count())
						{
							return;
						}
						this.audioStreamEffects5.Filters_Get(id).TrebleEnhancer_Frequency = frequency;
						this.audioStreamEffects5.Filters_Get(id).TrebleEnhancer_Separate = separate;
						this.audioStreamEffects5.Filters_Get(id).TrebleEnhancer_Volume = volume;
						break;
					case 6:
						if (id >= this.audioStreamEffects6.Filters_Count())
						{
							return;
						}
						this.audioStreamEffects6.Filters_Get(id).TrebleEnhancer_Frequency = frequency;
						this.audioStreamEffects6.Filters_Get(id).TrebleEnhancer_Separate = separate;
						this.audioStreamEffects6.Filters_Get(id).TrebleEnhancer_Volume = volume;
						break;
					case 7:
						if (id >= this.audioStreamEffects7.Filters_Count())
						{
							return;
						}
						this.audioStreamEffects7.Filters_Get(id).TrebleEnhancer_Frequency = frequency;
						this.audioStreamEffects7.Filters_Get(id).TrebleEnhancer_Separate = separate;
						this.audioStreamEffects7.Filters_Get(id).TrebleEnhancer_Volume = volume;
						break;
					}
				}
			}
			catch
			{
			}
        }
    }
}
#pragma warning restore 1591
