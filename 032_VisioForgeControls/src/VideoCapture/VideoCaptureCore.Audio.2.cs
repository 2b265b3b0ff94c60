using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using VisioForge.MediaFramework.DSP;
using Serilog;
using VisioForge.Types;
namespace VisioForge.Controls.VideoCapture
{
	public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
	{
		/// <summary>
		/// Sets the cutoff and Separate flag of the notch filter at slot id on one stream (0 to 3),
		/// or on all four when streamIndex is -1.
		/// </summary>
		public void Audio_Effects_Notch(int streamIndex, int id, int cutOff, bool separate)
		{
			try
			{
				// Indices at or above VA8HkoulLA are ignored. -1 still passes and selects every
				// stream. Other values below -1 match no branch and change nothing.
				if (streamIndex >= VA8HkoulLA)
				{
					return;
				}
				if (streamIndex == -1 || streamIndex == 0)
				{
					if (KrfMumwNsZ != null)
					{
						if (id < KrfMumwNsZ.Filters.Count)
						{
							// The type must match exactly. A subclass of Notch at this slot is
							// left unchanged.
							if (KrfMumwNsZ.Filters[id].GetType() == typeof(Notch))
							{
								((Notch)KrfMumwNsZ.Filters[id]).SetCutoff((uint)cutOff);
								((Notch)KrfMumwNsZ.Filters[id]).Separate = separate;
							}
						}
					}
				}
				if (streamIndex == -1 || streamIndex == 1)
				{
					if (xNKMVVDkft != null)
					{
						if (id < xNKMVVDkft.Filters.Count && xNKMVVDkft.Filters[id].GetType() == typeof(Notch))
						{
							((Notch)xNKMVVDkft.Filters[id]).SetCutoff((uint)cutOff);
							((Notch)xNKMVVDkft.Filters[id]).Separate = separate;
						}
					}
				}
				if (streamIndex == -1 || streamIndex == 2)
				{
					if (twdMZNxaWV != null)
					{
						if (id < twdMZNxaWV.Filters.Count && twdMZNxaWV.Filters[id].GetType() == typeof(Notch))
						{
							((Notch)twdMZNxaWV.Filters[id]).SetCutoff((uint)cutOff);
							((Notch)twdMZNxaWV.Filters[id]).Separate = separate;
						}
					}
				}
				// Stream 3 is handled last, so returning early here skips no other stream.
				if (streamIndex != -1 && streamIndex != 3)
				{
					return;
				}
				if (hEBMyZCqJR == null)
				{
					return;
				}
				if (id < hEBMyZCqJR.Filters.Count && hEBMyZCqJR.Filters[id].GetType() == typeof(Notch))
				{
					((Notch)hEBMyZCqJR.Filters[id]).SetCutoff((uint)cutOff);
					((Notch)hEBMyZCqJR.Filters[id]).Separate = separate;
				}
			}
			catch (Exception exception)
			{
				// Failures are only logged, never rethrown. When no logger is set, the error is
				// dropped silently.
				ILogger logger = ay3sxBWpDT;
				logger?.Error(exception.Message, exception);
			}
		}

		/// <summary>
		/// The preset names come straight from EqualizerEffect; no stream has to exist to list
		/// them.
		/// </summary>
		public List<string> Audio_Effects_Equalizer_Presets()
		{
			return EqualizerEffect.PresetsList();
		}

		/// <summary>
		/// Applies a preset to the equalizer at slot id. Streams are chosen by the same rules as
		/// the notch method.
		/// </summary>
		public void Audio_Effects_Equalizer_Preset_Set(int streamIndex, int id, EqualizerPreset preset)
		{
			try
			{
				if (streamIndex >= VA8HkoulLA)
				{
					return;
				}
				if (streamIndex == -1 || streamIndex == 0)
				{
					if (KrfMumwNsZ != null)
					{
						if (id < KrfMumwNsZ.Filters.Count)
						{
							if (KrfMumwNsZ.Filters[id].GetType() == typeof(EqualizerEffect))
							{
								((EqualizerEffect)KrfMumwNsZ.Filters[id]).Preset = preset;
							}
						}
					}
				}
				if (streamIndex == -1 || streamIndex == 1)
				{
					if (xNKMVVDkft != null)
					{
						if (id < xNKMVVDkft.Filters.Count && xNKMVVDkft.Filters[id].GetType() == typeof(EqualizerEffect))
						{
							((EqualizerEffect)xNKMVVDkft.Filters[id]).Preset = preset;
						}
					}
				}
				if (streamIndex == -1 || streamIndex == 2)
				{
					if (twdMZNxaWV != null)
					{
						if (id < twdMZNxaWV.Filters.Count && twdMZNxaWV.Filters[id].GetType() == typeof(EqualizerEffect))
						{
							((EqualizerEffect)twdMZNxaWV.Filters[id]).Preset = preset;
						}
					}
				}
				if (streamIndex != -1 && streamIndex != 3)
				{
					return;
				}
				if (hEBMyZCqJR == null)
				{
					return;
				}
				if (id < hEBMyZCqJR.Filters.Count && hEBMyZCqJR.Filters[id].GetType() == typeof(EqualizerEffect))
				{
					((EqualizerEffect)hEBMyZCqJR.Filters[id]).Preset = preset;
				}
			}
			catch (Exception exception)
			{
				ILogger logger = ay3sxBWpDT;
				logger?.Error(exception.Message, exception);
			}
		}

		/// <summary>
		/// Sets the equalizer's gain limit and Separate flag. maxGainDB defaults to 20 dB.
		/// </summary>
		public void Audio_Effects_Equalizer(int streamIndex, int id, bool separate, float maxGainDB = 20f)
		{
			try
			{
				if (streamIndex >= VA8HkoulLA)
				{
					return;
				}
				if (streamIndex == -1 || streamIndex == 0)
				{
					if (KrfMumwNsZ == null)
					{
						return;
					}
					if (id < KrfMumwNsZ.Filters.Count)
					{
						if (KrfMumwNsZ.Filters[id].GetType() == typeof(EqualizerEffect))
						{
							((EqualizerEffect)KrfMumwNsZ.Filters[id]).MaxGain = maxGainDB;
							((EqualizerEffect)KrfMumwNsZ.Filters[id]).Separate = separate;
						}
					}
				}
				if (streamIndex == -1 || streamIndex == 1)
				{
					if (xNKMVVDkft == null)
					{
						return;
					}
					if (id < xNKMVVDkft.Filters.Count && xNKMVVDkft.Filters[id].GetType() == typeof(EqualizerEffect))
					{
						((EqualizerEffect)xNKMVVDkft.Filters[id]).MaxGain = maxGainDB;
						((EqualizerEffect)xNKMVVDkft.Filters[id]).Separate = separate;
					}
				}
				if (streamIndex == -1 || streamIndex == 2)
				{
					if (twdMZNxaWV == null)
					{
						return;
					}
					if (id < twdMZNxaWV.Filters.Count)
					{
						if (twdMZNxaWV.Filters[id].GetType() == typeof(EqualizerEffect))
						{
							((EqualizerEffect)twdMZNxaWV.Filters[id]).MaxGain = maxGainDB;
							((EqualizerEffect)twdMZNxaWV.Filters[id]).Separate = separate;
						}
					}
				}
				if (streamIndex != -1 && streamIndex != 3)
				{
					return;
				}
				if (hEBMyZCqJR == null)
				{
					return;
				}
				if (id < hEBMyZCqJR.Filters.Count && hEBMyZCqJR.Filters[id].GetType() == typeof(EqualizerEffect))
				{
					((EqualizerEffect)hEBMyZCqJR.Filters[id]).MaxGain = maxGainDB;
					((EqualizerEffect)hEBMyZCqJR.Filters[id]).Separate = separate;
				}
			}
			catch (Exception exception)
			{
				ILogger logger = ay3sxBWpDT;
				logger?.Error(exception.Message, exception);
			}
		}
	}
}
