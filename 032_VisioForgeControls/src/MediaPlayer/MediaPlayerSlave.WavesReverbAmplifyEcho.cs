/*
 * Pushes parameter values into audio effect filters held in four per-stream effect chains,
 * _audioEffects0 through _audioEffects3, and reads back one live value. Each method takes a stream
 * index and a filter id. A stream index of -1 means all four chains, and 0 to 3 picks one chain
 * only if it is below _audioStreamCount. The id is applied only in chains where it is below that
 * chain's Filters_Count(). The setters write each property through a separate Filters_Get(id)
 * call, so one filter receives several independent assignments. Every method wraps its work in a
 * catch-all, so failures are silent and leave any earlier assignments in place.
 */
using System;
using System.Windows.Forms;
using VisioForge.Controls.MediaPlayer;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
	{
		/// <summary>
		/// Sets the four reverb values on filter id in the chosen chain or chains. The float values
		/// are passed through as given, with no range check here.
		/// </summary>
		public void Audio_Effects_DS_WavesReverb(int streamIndex, int id, float highFreqRTRatio, float inGain, float reverbMix, float reverbTime)
		{
			// Any exception, whether from a chain, Filters_Get or a property setter, is caught and
			// dropped below. The caller therefore cannot tell that nothing, or only part, was
			// applied.
			try
			{
				// The -1 branch does not consult _audioStreamCount, so all four chains are visited
				// even when fewer streams exist. For example, with _audioStreamCount of 2, the
				// filters in _audioEffects2 and _audioEffects3 still change if they hold an entry
				// at id.
				if (streamIndex == -1)
				{
					// Only the upper bound of id is checked, so a negative id passes this test and
					// reaches Filters_Get. Because the chains are visited in order inside one try,
					// a throw while updating chain 0 also skips chains 1 to 3.
					if (id < this._audioEffects0.Filters_Count())
					{
						// If one of these four setters throws, the ones before it keep their new
						// values and the rest do not run, which leaves this filter partly updated.
						this._audioEffects0.Filters_Get(id).DS_WavesReverb_HighFreqRTRatio = highFreqRTRatio;
						this._audioEffects0.Filters_Get(id).DS_WavesReverb_InGain = inGain;
						this._audioEffects0.Filters_Get(id).DS_WavesReverb_ReverbMix = reverbMix;
						this._audioEffects0.Filters_Get(id).DS_WavesReverb_ReverbTime = reverbTime;
					}

					// Each chain is checked against its own Filters_Count(). For example, id 2 is
					// applied to a chain with three filters and skipped for a chain with two.
					if (id < this._audioEffects1.Filters_Count())
					{
						this._audioEffects1.Filters_Get(id).DS_WavesReverb_HighFreqRTRatio = highFreqRTRatio;
						this._audioEffects1.Filters_Get(id).DS_WavesReverb_InGain = inGain;
						this._audioEffects1.Filters_Get(id).DS_WavesReverb_ReverbMix = reverbMix;
						this._audioEffects1.Filters_Get(id).DS_WavesReverb_ReverbTime = reverbTime;
					}

					if (id < this._audioEffects2.Filters_Count())
					{
						this._audioEffects2.Filters_Get(id).DS_WavesReverb_HighFreqRTRatio = highFreqRTRatio;
						this._audioEffects2.Filters_Get(id).DS_WavesReverb_InGain = inGain;
						this._audioEffects2.Filters_Get(id).DS_WavesReverb_ReverbMix = reverbMix;
						this._audioEffects2.Filters_Get(id).DS_WavesReverb_ReverbTime = reverbTime;
					}

					if (id < this._audioEffects3.Filters_Count())
					{
						this._audioEffects3.Filters_Get(id).DS_WavesReverb_HighFreqRTRatio = highFreqRTRatio;
						this._audioEffects3.Filters_Get(id).DS_WavesReverb_InGain = inGain;
						this._audioEffects3.Filters_Get(id).DS_WavesReverb_ReverbMix = reverbMix;
						this._audioEffects3.Filters_Get(id).DS_WavesReverb_ReverbTime = reverbTime;
					}
				}
				else if (streamIndex >= 0 && streamIndex < this._audioStreamCount)
				{
					// Only indices from 0 up to below _audioStreamCount reach this switch, and only 0 to
					// 3 have a case. Any other index, including negatives other than -1, changes
					// nothing and does not throw.
					switch (streamIndex)
					{
					// Case 0 selects _audioEffects0; with _audioStreamCount of 1, this is the only
					// case the range test lets through.
					case 0:
						if (id < this._audioEffects0.Filters_Count())
						{
							this._audioEffects0.Filters_Get(id).DS_WavesReverb_HighFreqRTRatio = highFreqRTRatio;
							this._audioEffects0.Filters_Get(id).DS_WavesReverb_InGain = inGain;
							this._audioEffects0.Filters_Get(id).DS_WavesReverb_ReverbMix = reverbMix;
							this._audioEffects0.Filters_Get(id).DS_WavesReverb_ReverbTime = reverbTime;
						}
						break;
					case 1:
						if (id < this._audioEffects1.Filters_Count())
						{
							this._audioEffects1.Filters_Get(id).DS_WavesReverb_HighFreqRTRatio = highFreqRTRatio;
							this._audioEffects1.Filters_Get(id).DS_WavesReverb_InGain = inGain;
							this._audioEffects1.Filters_Get(id).DS_WavesReverb_ReverbMix = reverbMix;
							this._audioEffects1.Filters_Get(id).DS_WavesReverb_ReverbTime = reverbTime;
						}
						break;
					case 2:
						if (id < this._audioEffects2.Filters_Count())
						{
							this._audioEffects2.Filters_Get(id).DS_WavesReverb_HighFreqRTRatio = highFreqRTRatio;
							this._audioEffects2.Filters_Get(id).DS_WavesReverb_InGain = inGain;
							this._audioEffects2.Filters_Get(id).DS_WavesReverb_ReverbMix = reverbMix;
							this._audioEffects2.Filters_Get(id).DS_WavesReverb_ReverbTime = reverbTime;
						}
						break;
					case 3:
						if (id < this._audioEffects3.Filters_Count())
						{
							this._audioEffects3.Filters_Get(id).DS_WavesReverb_HighFreqRTRatio = highFreqRTRatio;
							this._audioEffects3.Filters_Get(id).DS_WavesReverb_InGain = inGain;
							this._audioEffects3.Filters_Get(id).DS_WavesReverb_ReverbMix = reverbMix;
							this._audioEffects3.Filters_Get(id).DS_WavesReverb_ReverbTime = reverbTime;
						}
						break;
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Sets attack time, maximum amplification and release time for the dynamic amplifier at
		/// filter id. It uses the same stream selection and id guard as the reverb setter above,
		/// and the int values are passed through without range checks.
		/// </summary>
		public void Audio_Effects_DynamicAmplify(int streamIndex, int id, int attackTime, int maxAmplification, int releaseTime)
		{
			try
			{
				// As with reverb, -1 updates every chain that holds id, regardless of
				// _audioStreamCount.
				if (streamIndex == -1)
				{
					if (id < this._audioEffects0.Filters_Count())
					{
						this._audioEffects0.Filters_Get(id).DynamicAmplify_AttackTime = attackTime;
						this._audioEffects0.Filters_Get(id).DynamicAmplify_MaxAmplification = maxAmplification;
						this._audioEffects0.Filters_Get(id).DynamicAmplify_ReleaseTime = releaseTime;
					}

					if (id < this._audioEffects1.Filters_Count())
					{
						this._audioEffects1.Filters_Get(id).DynamicAmplify_AttackTime = attackTime;
						this._audioEffects1.Filters_Get(id).DynamicAmplify_MaxAmplification = maxAmplification;
						this._audioEffects1.Filters_Get(id).DynamicAmplify_ReleaseTime = releaseTime;
					}

					if (id < this._audioEffects2.Filters_Count())
					{
						this._audioEffects2.Filters_Get(id).DynamicAmplify_AttackTime = attackTime;
						this._audioEffects2.Filters_Get(id).DynamicAmplify_MaxAmplification = maxAmplification;
						this._audioEffects2.Filters_Get(id).DynamicAmplify_ReleaseTime = releaseTime;
					}

					if (id < this._audioEffects3.Filters_Count())
					{
						this._audioEffects3.Filters_Get(id).DynamicAmplify_AttackTime = attackTime;
						this._audioEffects3.Filters_Get(id).DynamicAmplify_MaxAmplification = maxAmplification;
						this._audioEffects3.Filters_Get(id).DynamicAmplify_ReleaseTime = releaseTime;
					}
				}
				else if (streamIndex >= 0 && streamIndex < this._audioStreamCount)
				{
					// A streamIndex of 2 with _audioStreamCount of 2 fails the range test above
					// and never reaches case 2, even though _audioEffects2 exists.
					switch (streamIndex)
					{
					case 0:
						if (id < this._audioEffects0.Filters_Count())
						{
							this._audioEffects0.Filters_Get(id).DynamicAmplify_AttackTime = attackTime;
							this._audioEffects0.Filters_Get(id).DynamicAmplify_MaxAmplification = maxAmplification;
							this._audioEffects0.Filters_Get(id).DynamicAmplify_ReleaseTime = releaseTime;
						}
						break;
					case 1:
						if (id < this._audioEffects1.Filters_Count())
						{
							this._audioEffects1.Filters_Get(id).DynamicAmplify_AttackTime = attackTime;
							this._audioEffects1.Filters_Get(id).DynamicAmplify_MaxAmplification = maxAmplification;
							this._audioEffects1.Filters_Get(id).DynamicAmplify_ReleaseTime = releaseTime;
						}
						break;
					case 2:
						if (id < this._audioEffects2.Filters_Count())
						{
							this._audioEffects2.Filters_Get(id).DynamicAmplify_AttackTime = attackTime;
							this._audioEffects2.Filters_Get(id).DynamicAmplify_MaxAmplification = maxAmplification;
							this._audioEffects2.Filters_Get(id).DynamicAmplify_ReleaseTime = releaseTime;
						}
						break;
					case 3:
						if (id < this._audioEffects3.Filters_Count())
						{
							this._audioEffects3.Filters_Get(id).DynamicAmplify_AttackTime = attackTime;
							this._audioEffects3.Filters_Get(id).DynamicAmplify_MaxAmplification = maxAmplification;
							this._audioEffects3.Filters_Get(id).DynamicAmplify_ReleaseTime = releaseTime;
						}
						break;
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Reads the current amplification reported by the dynamic amplifier at filter id, a
		/// property separate from the three values the setter above writes.
		/// </summary>
		public double Audio_Effects_DynamicAmplify_GetCurrentAmp(int streamIndex, int id)
		{
			// Because result starts at 0.0, a stream index outside the accepted values, an id past
			// the chain's count and a swallowed exception all return 0.0. None of these can be
			// told apart from a real reading of zero.
			double result = 0.0;
			try
			{
				// With -1, every matching stream overwrites result, so the last one checked wins.
				// For example, if id 0 exists only on _audioEffects0 and _audioEffects2, the _audioEffects2
				// value is returned.
				if (streamIndex == -1)
				{
					if (id < this._audioEffects0.Filters_Count())
					{
						result = this._audioEffects0.Filters_Get(id).DynamicAmplify_CurrentAmplification;
					}

					if (id < this._audioEffects1.Filters_Count())
					{
						result = this._audioEffects1.Filters_Get(id).DynamicAmplify_CurrentAmplification;
					}

					if (id < this._audioEffects2.Filters_Count())
					{
						result = this._audioEffects2.Filters_Get(id).DynamicAmplify_CurrentAmplification;
					}

					if (id < this._audioEffects3.Filters_Count())
					{
						result = this._audioEffects3.Filters_Get(id).DynamicAmplify_CurrentAmplification;
					}
				}
				else if (streamIndex >= 0 && streamIndex < this._audioStreamCount)
				{
					// Unlike the -1 branch, only one chain is read here, so the value comes from
					// exactly that stream.
					switch (streamIndex)
					{
					case 0:
						if (id < this._audioEffects0.Filters_Count())
						{
							result = this._audioEffects0.Filters_Get(id).DynamicAmplify_CurrentAmplification;
						}
						break;
					case 1:
						if (id < this._audioEffects1.Filters_Count())
						{
							result = this._audioEffects1.Filters_Get(id).DynamicAmplify_CurrentAmplification;
						}
						break;
					case 2:
						if (id < this._audioEffects2.Filters_Count())
						{
							result = this._audioEffects2.Filters_Get(id).DynamicAmplify_CurrentAmplification;
						}
						break;
					case 3:
						if (id < this._audioEffects3.Filters_Count())
						{
							result = this._audioEffects3.Filters_Get(id).DynamicAmplify_CurrentAmplification;
						}
						break;
					}
				}
			}
			catch
			{
			}
			// If the catch fired after an earlier read, result still holds the last value read
			// before the failure. For example, a throw while reading _audioEffects2 returns the
			// _audioEffects1 value, if that chain held id.
			return result;
		}

		/// <summary>
		/// Sets the echo parameters on filter id. numDelays is a byte, so its type limits it to 0
		/// to 255, while delay and delayAmp are ints passed without checks.
		/// </summary>
		public void Audio_Effects_EchoDelay(int streamIndex, int id, int delayAmp, int delay, bool highpass, bool killMain, byte numDelays)
		{
			try
			{
				// Like the setters above, -1 ignores _audioStreamCount, and an exception in one
				// chain stops the chains after it from being updated.
				if (streamIndex == -1)
				{
					if (id < this._audioEffects0.Filters_Count())
					{
						// Values are written in the order Delay, DelayAmp, Highpass, KillMain,
						// NumDelays, which differs from the parameter order. On a throw, only the
						// properties before the failing one are updated.
						this._audioEffects0.Filters_Get(id).EchoDelay_Delay = delay;
						this._audioEffects0.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
						this._audioEffects0.Filters_Get(id).EchoDelay_Highpass = highpass;
						this._audioEffects0.Filters_Get(id).EchoDelay_KillMain = killMain;
						this._audioEffects0.Filters_Get(id).EchoDelay_NumDelays = numDelays;
					}

					if (id < this._audioEffects1.Filters_Count())
					{
						this._audioEffects1.Filters_Get(id).EchoDelay_Delay = delay;
						this._audioEffects1.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
						this._audioEffects1.Filters_Get(id).EchoDelay_Highpass = highpass;
						this._audioEffects1.Filters_Get(id).EchoDelay_KillMain = killMain;
						this._audioEffects1.Filters_Get(id).EchoDelay_NumDelays = numDelays;
					}

					if (id < this._audioEffects2.Filters_Count())
					{
						this._audioEffects2.Filters_Get(id).EchoDelay_Delay = delay;
						this._audioEffects2.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
						this._audioEffects2.Filters_Get(id).EchoDelay_Highpass = highpass;
						this._audioEffects2.Filters_Get(id).EchoDelay_KillMain = killMain;
						this._audioEffects2.Filters_Get(id).EchoDelay_NumDelays = numDelays;
					}

					if (id < this._audioEffects3.Filters_Count())
					{
						this._audioEffects3.Filters_Get(id).EchoDelay_Delay = delay;
						this._audioEffects3.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
						this._audioEffects3.Filters_Get(id).EchoDelay_Highpass = highpass;
						this._audioEffects3.Filters_Get(id).EchoDelay_KillMain = killMain;
						this._audioEffects3.Filters_Get(id).EchoDelay_NumDelays = numDelays;
					}
				}
				else if (streamIndex >= 0 && streamIndex < this._audioStreamCount)
				{
					// A streamIndex that passes the range test but is 4 or more matches no case,
					// so the call returns without changing any filter.
					switch (streamIndex)
					{
					case 0:
						if (id < this._audioEffects0.Filters_Count())
						{
							this._audioEffects0.Filters_Get(id).EchoDelay_Delay = delay;
							this._audioEffects0.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
							this._audioEffects0.Filters_Get(id).EchoDelay_Highpass = highpass;
							this._audioEffects0.Filters_Get(id).EchoDelay_KillMain = killMain;
							this._audioEffects0.Filters_Get(id).EchoDelay_NumDelays = numDelays;
						}
						break;
					case 1:
						if (id < this._audioEffects1.Filters_Count())
						{
							this._audioEffects1.Filters_Get(id).EchoDelay_Delay = delay;
							this._audioEffects1.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
							this._audioEffects1.Filters_Get(id).EchoDelay_Highpass = highpass;
							this._audioEffects1.Filters_Get(id).EchoDelay_KillMain = killMain;
							this._audioEffects1.Filters_Get(id).EchoDelay_NumDelays = numDelays;
						}
						break;
					case 2:
						if (id < this._audioEffects2.Filters_Count())
						{
							this._audioEffects2.Filters_Get(id).EchoDelay_Delay = delay;
							this._audioEffects2.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
							this._audioEffects2.Filters_Get(id).EchoDelay_Highpass = highpass;
							this._audioEffects2.Filters_Get(id).EchoDelay_KillMain = killMain;
							this._audioEffects2.Filters_Get(id).EchoDelay_NumDelays = numDelays;
						}
						break;
					case 3:
						if (id < this._audioEffects3.Filters_Count())
						{
							this._audioEffects3.Filters_Get(id).EchoDelay_Delay = delay;
							this._audioEffects3.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
							this._audioEffects3.Filters_Get(id).EchoDelay_Highpass = highpass;
							this._audioEffects3.Filters_Get(id).EchoDelay_KillMain = killMain;
							this._audioEffects3.Filters_Get(id).EchoDelay_NumDelays = numDelays;
						}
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
