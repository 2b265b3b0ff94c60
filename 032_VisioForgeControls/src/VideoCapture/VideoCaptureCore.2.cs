using System;

using VisioForge.MediaFramework.DSP;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
	public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
	{
		/// <summary>
		/// This method has no try block and no null check on the chains, so any failure is raised
		/// to the caller rather than logged.
		/// </summary>
		public void Audio_Effects_Add(int streamIndex, VFAudioEffectType effectType, bool enabled, TimeSpan startTime, TimeSpan stopTime)
		{
			// Index -1 selects every chain. Any other index must lie in the range 0 to VA8HkoulLA
			// minus 1. An index that passes this check but is above 3 matches no case and does
			// nothing.
			if ((streamIndex >= VA8HkoulLA || streamIndex < 0) && streamIndex != -1)
			{
				return;
			}

			if (streamIndex == -1)
			{
				// The casts truncate toward zero, so a time of 1500.7 ms is passed as 1500.
				KrfMumwNsZ.AddEffect(effectType, enabled, (long)startTime.TotalMilliseconds, (long)stopTime.TotalMilliseconds);
				xNKMVVDkft.AddEffect(effectType, enabled, (long)startTime.TotalMilliseconds, (long)stopTime.TotalMilliseconds);
				twdMZNxaWV.AddEffect(effectType, enabled, (long)startTime.TotalMilliseconds, (long)stopTime.TotalMilliseconds);
				hEBMyZCqJR.AddEffect(effectType, enabled, (long)startTime.TotalMilliseconds, (long)stopTime.TotalMilliseconds);

				return;
			}

			switch (streamIndex)
			{
				case 0:
					KrfMumwNsZ.AddEffect(effectType, enabled, (long)startTime.TotalMilliseconds, (long)stopTime.TotalMilliseconds);
					break;

				case 1:
					xNKMVVDkft.AddEffect(effectType, enabled, (long)startTime.TotalMilliseconds, (long)stopTime.TotalMilliseconds);
					break;

				case 2:
					twdMZNxaWV.AddEffect(effectType, enabled, (long)startTime.TotalMilliseconds, (long)stopTime.TotalMilliseconds);
					break;
				case 3:
					hEBMyZCqJR.AddEffect(effectType, enabled, (long)startTime.TotalMilliseconds, (long)stopTime.TotalMilliseconds);
					break;
			}
		}

		#region Audio processing - Amplify

		public void Audio_Effects_Amplify(int streamIndex, int id, int volume, bool separate)
		{
			try
			{
				if ((streamIndex >= VA8HkoulLA || streamIndex < 0) && streamIndex != -1) // not exists
				{
					return;
				}

				// Each chain is checked on its own, so a null or shorter chain is skipped and the
				// others are still set. An exception on one chain stops the loop, so earlier
				// chains keep the new values and later chains do not.
				if (streamIndex == -1)
				{
					// The type test is exact, so a subclass of Amplify at this index is skipped as
					// well. A negative volume wraps when cast to uint in an unchecked context, so
					// -1 becomes 4294967295.
					if (KrfMumwNsZ != null && id < KrfMumwNsZ.Filters.Count && KrfMumwNsZ.Filters[id].GetType() == typeof(Amplify))
					{
						((Amplify)KrfMumwNsZ.Filters[id]).Separate = separate;
						((Amplify)KrfMumwNsZ.Filters[id]).SetVolume((uint)volume);
					}

					if (xNKMVVDkft != null && id < xNKMVVDkft.Filters.Count && xNKMVVDkft.Filters[id].GetType() == typeof(Amplify))
					{
						((Amplify)xNKMVVDkft.Filters[id]).Separate = separate;
						((Amplify)xNKMVVDkft.Filters[id]).SetVolume((uint)volume);
					}

					if (twdMZNxaWV != null && id < twdMZNxaWV.Filters.Count && twdMZNxaWV.Filters[id].GetType() == typeof(Amplify))
					{
						((Amplify)twdMZNxaWV.Filters[id]).Separate = separate;
						((Amplify)twdMZNxaWV.Filters[id]).SetVolume((uint)volume);
					}

					if (hEBMyZCqJR != null && id < hEBMyZCqJR.Filters.Count && hEBMyZCqJR.Filters[id].GetType() == typeof(Amplify))
					{
						((Amplify)hEBMyZCqJR.Filters[id]).Separate = separate;
						((Amplify)hEBMyZCqJR.Filters[id]).SetVolume((uint)volume);
					}

					return;
				}

				switch (streamIndex)
				{
					case 0:
						// A negative id passes this bound check, and the indexer then throws. The
						// catch below logs that exception, so nothing is changed.
						if (KrfMumwNsZ != null && id < KrfMumwNsZ.Filters.Count)
						{
							if (KrfMumwNsZ.Filters[id].GetType() == typeof(Amplify))
							{
								((Amplify)KrfMumwNsZ.Filters[id]).Separate = separate;
								((Amplify)KrfMumwNsZ.Filters[id]).SetVolume((uint)volume);
							}
						}
						break;

					case 1:
						if (xNKMVVDkft != null && id < xNKMVVDkft.Filters.Count)
						{
							if (xNKMVVDkft.Filters[id].GetType() == typeof(Amplify))
							{
								((Amplify)xNKMVVDkft.Filters[id]).Separate = separate;
								((Amplify)xNKMVVDkft.Filters[id]).SetVolume((uint)volume);
							}
						}
						break;

					case 2:
						if (twdMZNxaWV != null && id < twdMZNxaWV.Filters.Count)
						{
							if (twdMZNxaWV.Filters[id].GetType() == typeof(Amplify))
							{
								((Amplify)twdMZNxaWV.Filters[id]).Separate = separate;
								((Amplify)twdMZNxaWV.Filters[id]).SetVolume((uint)volume);
							}
						}
						break;
					case 3:
						if (hEBMyZCqJR != null && id < hEBMyZCqJR.Filters.Count)
						{
							if (hEBMyZCqJR.Filters[id].GetType() == typeof(Amplify))
							{
								((Amplify)hEBMyZCqJR.Filters[id]).Separate = separate;
								((Amplify)hEBMyZCqJR.Filters[id]).SetVolume((uint)volume);
							}
						}
						break;
				}
			}
			catch (Exception ex)
			{
				// When ay3sxBWpDT is null, the exception is dropped without any trace.
				ay3sxBWpDT?.Error(ex.Message, ex);
			}
		}

		#endregion

		#region Audio processing - Bandpass

		/// <summary>
		/// Updates the band-pass effect at position id on the selected chain. If the effect at that
		/// position is not a Bandpass, the call does nothing.
		/// </summary>
		public void Audio_Effects_BandPass(int streamIndex, int id, float cutOffHigh, float cutOffLow, bool separate)
		{
			try
			{
				if ((streamIndex >= VA8HkoulLA || streamIndex < 0) && streamIndex != -1)
				{
					return;
				}

				if (streamIndex == -1)
				{
					if (KrfMumwNsZ != null && id < KrfMumwNsZ.Filters.Count)
					{
						// Separate is set first, then the high cutoff, then the low one. If a
						// later call throws, the earlier settings stay applied.
						if (KrfMumwNsZ.Filters[id].GetType() == typeof(Bandpass))
						{
							((Bandpass)KrfMumwNsZ.Filters[id]).Separate = separate;
							((Bandpass)KrfMumwNsZ.Filters[id]).SetCutoffHigh(cutOffHigh);
							((Bandpass)KrfMumwNsZ.Filters[id]).SetCutoffLow(cutOffLow);
						}
					}

					if (xNKMVVDkft != null && id < xNKMVVDkft.Filters.Count)
					{
						if (xNKMVVDkft.Filters[id].GetType() == typeof(Bandpass))
						{
							((Bandpass)xNKMVVDkft.Filters[id]).Separate = separate;
							((Bandpass)xNKMVVDkft.Filters[id]).SetCutoffHigh(cutOffHigh);
							((Bandpass)xNKMVVDkft.Filters[id]).SetCutoffLow(cutOffLow);
						}
					}

					if (twdMZNxaWV != null && id < twdMZNxaWV.Filters.Count)
					{
						if (twdMZNxaWV.Filters[id].GetType() == typeof(Bandpass))
						{
							((Bandpass)twdMZNxaWV.Filters[id]).Separate = separate;
							((Bandpass)twdMZNxaWV.Filters[id]).SetCutoffHigh(cutOffHigh);
							((Bandpass)twdMZNxaWV.Filters[id]).SetCutoffLow(cutOffLow);
						}
					}

					if (hEBMyZCqJR != null && id < hEBMyZCqJR.Filters.Count)
					{
						if (hEBMyZCqJR.Filters[id].GetType() == typeof(Bandpass))
						{
							((Bandpass)hEBMyZCqJR.Filters[id]).Separate = separate;
							((Bandpass)hEBMyZCqJR.Filters[id]).SetCutoffHigh(cutOffHigh);
							((Bandpass)hEBMyZCqJR.Filters[id]).SetCutoffLow(cutOffLow);
						}
					}

					return;
				}

				switch (streamIndex)
				{
					case 0:
						if (KrfMumwNsZ != null && id < KrfMumwNsZ.Filters.Count)
						{
							if (KrfMumwNsZ.Filters[id].GetType() == typeof(Bandpass))
							{
								((Bandpass)KrfMumwNsZ.Filters[id]).Separate = separate;
								((Bandpass)KrfMumwNsZ.Filters[id]).SetCutoffHigh(cutOffHigh);
								((Bandpass)KrfMumwNsZ.Filters[id]).SetCutoffLow(cutOffLow);
							}
						}
						break;

					case 1:
						if (xNKMVVDkft != null && id < xNKMVVDkft.Filters.Count)
						{
							if (xNKMVVDkft.Filters[id].GetType() == typeof(Bandpass))
							{
								((Bandpass)xNKMVVDkft.Filters[id]).Separate = separate;
								((Bandpass)xNKMVVDkft.Filters[id]).SetCutoffHigh(cutOffHigh);
								((Bandpass)xNKMVVDkft.Filters[id]).SetCutoffLow(cutOffLow);
							}
						}
						break;

					case 2:
						if (twdMZNxaWV != null && id < twdMZNxaWV.Filters.Count)
						{
							if (twdMZNxaWV.Filters[id].GetType() == typeof(Bandpass))
							{
								((Bandpass)twdMZNxaWV.Filters[id]).Separate = separate;
								((Bandpass)twdMZNxaWV.Filters[id]).SetCutoffHigh(cutOffHigh);
								((Bandpass)twdMZNxaWV.Filters[id]).SetCutoffLow(cutOffLow);
							}
						}

						break;
					case 3:
						if (hEBMyZCqJR != null && id < hEBMyZCqJR.Filters.Count)
						{
							if (hEBMyZCqJR.Filters[id].GetType() == typeof(Bandpass))
							{
								((Bandpass)hEBMyZCqJR.Filters[id]).Separate = separate;
								((Bandpass)hEBMyZCqJR.Filters[id]).SetCutoffHigh(cutOffHigh);
								((Bandpass)hEBMyZCqJR.Filters[id]).SetCutoffLow(cutOffLow);
							}
						}

						break;
				}
			}
			catch (Exception ex)
			{
				ay3sxBWpDT?.Error(ex.Message, ex);
			}
		}
		#endregion
	}
}
