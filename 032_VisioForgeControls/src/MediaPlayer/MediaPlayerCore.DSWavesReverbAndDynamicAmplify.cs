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
		/// Sets the four reverb parameters on filter id of one stream (0 to 3), or of every stream
		/// when streamIndex is -1. Only an existing filter of exactly the DSWavesReverb type is
		/// changed; nothing is added. Errors are logged and never thrown to the caller.
		/// </summary>
		public void Audio_Effects_DS_WavesReverb(int streamIndex, int id, float highFreqRTRatio, float inGain, float reverbMix, float reverbTime)
		{
			try
			{
				// A streamIndex at or above KqyqiWAe9D leaves every filter untouched. Indexes
				// below it that have no case, such as -2, also fall through the switch and change
				// nothing.
				if (streamIndex >= KqyqiWAe9D) return;
				switch (streamIndex)
				{
					// The four values are assigned one after another, so if a setter throws, the
					// ones already set stay applied.
					case (0):
						// A null stream, an id past the end of Filters, or a filter of another
						// type is skipped silently. A subclass of DSWavesReverb also counts as
						// another type. A null entry at id makes GetType throw, which is caught
						// and logged below.
						if (OxdqvSxWYK != null)
							if (id < OxdqvSxWYK.Filters.Count)
								if (OxdqvSxWYK.Filters[id].GetType() == typeof(DSWavesReverb))
								{
									((DSWavesReverb)OxdqvSxWYK.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
									((DSWavesReverb)OxdqvSxWYK.Filters[id]).InGain = inGain;
									((DSWavesReverb)OxdqvSxWYK.Filters[id]).ReverbMix = reverbMix;
									((DSWavesReverb)OxdqvSxWYK.Filters[id]).ReverbTime = reverbTime;
								}
						break;
					case (1):
						if (tsaqOjyQbf != null)
							if (id < tsaqOjyQbf.Filters.Count)
								if (tsaqOjyQbf.Filters[id].GetType() == typeof(DSWavesReverb))
								{
									((DSWavesReverb)tsaqOjyQbf.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
									((DSWavesReverb)tsaqOjyQbf.Filters[id]).InGain = inGain;
									((DSWavesReverb)tsaqOjyQbf.Filters[id]).ReverbMix = reverbMix;
									((DSWavesReverb)tsaqOjyQbf.Filters[id]).ReverbTime = reverbTime;
								}
						break;
					case (2):
						if (KNcqjApA2O != null)
							if (id < KNcqjApA2O.Filters.Count)
								if (KNcqjApA2O.Filters[id].GetType() == typeof(DSWavesReverb))
								{
									((DSWavesReverb)KNcqjApA2O.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
									((DSWavesReverb)KNcqjApA2O.Filters[id]).InGain = inGain;
									((DSWavesReverb)KNcqjApA2O.Filters[id]).ReverbMix = reverbMix;
									((DSWavesReverb)KNcqjApA2O.Filters[id]).ReverbTime = reverbTime;
								}
						break;
					case (3):
						if (kkxqPVpEkt != null)
							if (id < kkxqPVpEkt.Filters.Count)
								if (kkxqPVpEkt.Filters[id].GetType() == typeof(DSWavesReverb))
								{
									((DSWavesReverb)kkxqPVpEkt.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
									((DSWavesReverb)kkxqPVpEkt.Filters[id]).InGain = inGain;
									((DSWavesReverb)kkxqPVpEkt.Filters[id]).ReverbMix = reverbMix;
									((DSWavesReverb)kkxqPVpEkt.Filters[id]).ReverbTime = reverbTime;
								}
						break;
					// Each stream is checked on its own, so a missing or mismatched one does not
					// stop the rest. An exception ends the whole pass, though, and leaves the
					// later streams unchanged.
					case (-1):
						if (OxdqvSxWYK != null)
							if (id < OxdqvSxWYK.Filters.Count)
								if (OxdqvSxWYK.Filters[id].GetType() == typeof(DSWavesReverb))
								{
									((DSWavesReverb)OxdqvSxWYK.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
									((DSWavesReverb)OxdqvSxWYK.Filters[id]).InGain = inGain;
									((DSWavesReverb)OxdqvSxWYK.Filters[id]).ReverbMix = reverbMix;
									((DSWavesReverb)OxdqvSxWYK.Filters[id]).ReverbTime = reverbTime;
								}
						if (tsaqOjyQbf != null)
							if (id < tsaqOjyQbf.Filters.Count)
								if (tsaqOjyQbf.Filters[id].GetType() == typeof(DSWavesReverb))
								{
									((DSWavesReverb)tsaqOjyQbf.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
									((DSWavesReverb)tsaqOjyQbf.Filters[id]).InGain = inGain;
									((DSWavesReverb)tsaqOjyQbf.Filters[id]).ReverbMix = reverbMix;
									((DSWavesReverb)tsaqOjyQbf.Filters[id]).ReverbTime = reverbTime;
								}
						if (KNcqjApA2O != null)
							if (id < KNcqjApA2O.Filters.Count)
								if (KNcqjApA2O.Filters[id].GetType() == typeof(DSWavesReverb))
								{
									((DSWavesReverb)KNcqjApA2O.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
									((DSWavesReverb)KNcqjApA2O.Filters[id]).InGain = inGain;
									((DSWavesReverb)KNcqjApA2O.Filters[id]).ReverbMix = reverbMix;
									((DSWavesReverb)KNcqjApA2O.Filters[id]).ReverbTime = reverbTime;
								}
						if (kkxqPVpEkt != null)
							if (id < kkxqPVpEkt.Filters.Count)
								if (kkxqPVpEkt.Filters[id].GetType() == typeof(DSWavesReverb))
								{
									((DSWavesReverb)kkxqPVpEkt.Filters[id]).HighFreqRTRatio = highFreqRTRatio;
									((DSWavesReverb)kkxqPVpEkt.Filters[id]).InGain = inGain;
									((DSWavesReverb)kkxqPVpEkt.Filters[id]).ReverbMix = reverbMix;
									((DSWavesReverb)kkxqPVpEkt.Filters[id]).ReverbTime = reverbTime;
								}

						break;
				}
			}
			catch (Exception ex)
			{
				// Without a Logger the exception is dropped with no trace.
				if (Logger != null)
				{
					Logger.Error(ex.Message, ex);
				}
			}
		}

		/// <summary>
		/// Uses the same stream and filter lookup rules as Audio_Effects_DS_WavesReverb, but
		/// changes an existing DynamicAmplify filter.
		/// </summary>
		public void Audio_Effects_DynamicAmplify(int streamIndex, int id, int attackTime, int maxAmplification, int releaseTime)
		{
			try
			{
				if (streamIndex >= KqyqiWAe9D) return;
				switch (streamIndex)
				{
					case (0):
						// The int arguments are cast to uint. In the default unchecked context a
						// negative value wraps instead of failing, so -1 becomes 4294967295.
						if (OxdqvSxWYK != null)
							if (id < OxdqvSxWYK.Filters.Count)
								if (OxdqvSxWYK.Filters[id].GetType() == typeof(DynamicAmplify))
								{
									((DynamicAmplify)OxdqvSxWYK.Filters[id]).AttackTime = (uint)attackTime;
									((DynamicAmplify)OxdqvSxWYK.Filters[id]).MaxAmplification = (uint)maxAmplification;
									((DynamicAmplify)OxdqvSxWYK.Filters[id]).ReleaseTime = (uint)releaseTime;
								}
						break;
					case (1):
						if (tsaqOjyQbf != null)
							if (id < tsaqOjyQbf.Filters.Count)
								if (tsaqOjyQbf.Filters[id].GetType() == typeof(DynamicAmplify))
								{
									((DynamicAmplify)tsaqOjyQbf.Filters[id]).AttackTime = (uint)attackTime;
									((DynamicAmplify)tsaqOjyQbf.Filters[id]).MaxAmplification = (uint)maxAmplification;
									((DynamicAmplify)tsaqOjyQbf.Filters[id]).ReleaseTime = (uint)releaseTime;
								}
						break;
					case (2):
						if (KNcqjApA2O != null)
							if (id < KNcqjApA2O.Filters.Count)
								if (KNcqjApA2O.Filters[id].GetType() == typeof(DynamicAmplify))
								{
									((DynamicAmplify)KNcqjApA2O.Filters[id]).AttackTime = (uint)attackTime;
									((DynamicAmplify)KNcqjApA2O.Filters[id]).MaxAmplification = (uint)maxAmplification;
									((DynamicAmplify)KNcqjApA2O.Filters[id]).ReleaseTime = (uint)releaseTime;
								}
						break;
					case (3):
						if (kkxqPVpEkt != null)
							if (id < kkxqPVpEkt.Filters.Count)
								if (kkxqPVpEkt.Filters[id].GetType() == typeof(DynamicAmplify))
								{
									((DynamicAmplify)kkxqPVpEkt.Filters[id]).AttackTime = (uint)attackTime;
									((DynamicAmplify)kkxqPVpEkt.Filters[id]).MaxAmplification = (uint)maxAmplification;
									((DynamicAmplify)kkxqPVpEkt.Filters[id]).ReleaseTime = (uint)releaseTime;
								}
						break;
					// Streams are updated in turn from 0 to 3. An exception in one stops the
					// updates for the streams after it.
					case (-1):
						if (OxdqvSxWYK != null)
							if (id < OxdqvSxWYK.Filters.Count)
								if (OxdqvSxWYK.Filters[id].GetType() == typeof(DynamicAmplify))
								{
									((DynamicAmplify)OxdqvSxWYK.Filters[id]).AttackTime = (uint)attackTime;
									((DynamicAmplify)OxdqvSxWYK.Filters[id]).MaxAmplification = (uint)maxAmplification;
									((DynamicAmplify)OxdqvSxWYK.Filters[id]).ReleaseTime = (uint)releaseTime;
								}
						if (tsaqOjyQbf != null)
							if (id < tsaqOjyQbf.Filters.Count)
								if (tsaqOjyQbf.Filters[id].GetType() == typeof(DynamicAmplify))
								{
									((DynamicAmplify)tsaqOjyQbf.Filters[id]).AttackTime = (uint)attackTime;
									((DynamicAmplify)tsaqOjyQbf.Filters[id]).MaxAmplification = (uint)maxAmplification;
									((DynamicAmplify)tsaqOjyQbf.Filters[id]).ReleaseTime = (uint)releaseTime;
								}
						if (KNcqjApA2O != null)
							if (id < KNcqjApA2O.Filters.Count)
								if (KNcqjApA2O.Filters[id].GetType() == typeof(DynamicAmplify))
								{
									((DynamicAmplify)KNcqjApA2O.Filters[id]).AttackTime = (uint)attackTime;
									((DynamicAmplify)KNcqjApA2O.Filters[id]).MaxAmplification = (uint)maxAmplification;
									((DynamicAmplify)KNcqjApA2O.Filters[id]).ReleaseTime = (uint)releaseTime;
								}
						if (kkxqPVpEkt != null)
							if (id < kkxqPVpEkt.Filters.Count)
								if (kkxqPVpEkt.Filters[id].GetType() == typeof(DynamicAmplify))
								{
									((DynamicAmplify)kkxqPVpEkt.Filters[id]).AttackTime = (uint)attackTime;
									((DynamicAmplify)kkxqPVpEkt.Filters[id]).MaxAmplification = (uint)maxAmplification;
									((DynamicAmplify)kkxqPVpEkt.Filters[id]).ReleaseTime = (uint)releaseTime;
								}

						break;
				}
			}
			catch (Exception ex)
			{
				// Without a Logger the exception is dropped with no trace.
				if (Logger != null)
				{
					Logger.Error(ex.Message, ex);
				}
			}
		}
	}
}
