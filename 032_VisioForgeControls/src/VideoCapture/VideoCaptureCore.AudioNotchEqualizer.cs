/*
 * Adjusts notch and equalizer filters that already sit in up to four per-stream audio effect
 * processors. Each setter takes a stream index (0 to 3, or -1 for every stream) and a filter
 * position id. It then reads that position in each selected processor's Filters and changes the
 * filter only if it is exactly the expected type. A missing processor, an id past the end or a
 * wrong filter type is skipped without error. Exceptions are logged rather than thrown. The preset
 * list comes straight from EqualizerEffect and needs no processor.
 */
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
		/// Sets the cutoff and the Separate flag on a Notch filter at position id. cutOff is cast
		/// to uint before SetCutoff. With streamIndex 2 only the third processor is touched. With
		/// -1, each non-null processor whose Filters[id] is a Notch gets the same values.
		/// </summary>
		public void Audio_Effects_Notch(int streamIndex, int id, int cutOff, bool separate)
		{
			try
			{
				// Indices at or above audioEffectsStreamsCount are ignored. -1 still passes and selects every
				// stream. Other values below -1 match no branch and change nothing.
				if (streamIndex >= audioEffectsStreamsCount)
				{
					return;
				}
				if (streamIndex == -1 || streamIndex == 0)
				{
					if (audioEffectsProcessor != null)
					{
						if (id < audioEffectsProcessor.Filters.Count)
						{
							// The exact-type comparison means a subclass of Notch at this position
							// is left unchanged.
							if (audioEffectsProcessor.Filters[id].GetType() == typeof(Notch))
							{
								((Notch)audioEffectsProcessor.Filters[id]).SetCutoff((uint)cutOff);
								((Notch)audioEffectsProcessor.Filters[id]).Separate = separate;
							}
						}
					}
				}
				if (streamIndex == -1 || streamIndex == 1)
				{
					if (audioEffectsProcessor2 != null)
					{
						if (id < audioEffectsProcessor2.Filters.Count && audioEffectsProcessor2.Filters[id].GetType() == typeof(Notch))
						{
							((Notch)audioEffectsProcessor2.Filters[id]).SetCutoff((uint)cutOff);
							((Notch)audioEffectsProcessor2.Filters[id]).Separate = separate;
						}
					}
				}
				if (streamIndex == -1 || streamIndex == 2)
				{
					if (audioEffectsProcessor3 != null)
					{
						if (id < audioEffectsProcessor3.Filters.Count && audioEffectsProcessor3.Filters[id].GetType() == typeof(Notch))
						{
							((Notch)audioEffectsProcessor3.Filters[id]).SetCutoff((uint)cutOff);
							((Notch)audioEffectsProcessor3.Filters[id]).Separate = separate;
						}
					}
				}
				// The fourth stream is handled with early returns; as this is the last block,
				// returning here skips nothing else.
				if (streamIndex != -1 && streamIndex != 3)
				{
					return;
				}
				if (audioEffectsProcessor4 == null)
				{
					return;
				}
				if (id < audioEffectsProcessor4.Filters.Count && audioEffectsProcessor4.Filters[id].GetType() == typeof(Notch))
				{
					((Notch)audioEffectsProcessor4.Filters[id]).SetCutoff((uint)cutOff);
					((Notch)audioEffectsProcessor4.Filters[id]).Separate = separate;
				}
			}
			catch (Exception exception)
			{
				// Errors go to the logger when one is set; with no logger the exception is dropped
				// and the call just returns.
				ILogger logger = this.logger;
				logger?.Error(exception.Message, exception);
			}
		}

		/// <summary>
		/// Returns the preset names from EqualizerEffect; no stream or processor state is read, so
		/// this works before any processor exists.
		/// </summary>
		public List<string> Audio_Effects_Equalizer_Presets()
		{
			return EqualizerEffect.PresetsList();
		}

		/// <summary>
		/// Applies a named preset to an EqualizerEffect at position id, using the same stream
		/// selection and skip rules as Audio_Effects_Notch.
		/// </summary>
		public void Audio_Effects_Equalizer_Preset_Set(int streamIndex, int id, EqualizerPreset preset)
		{
			try
			{
				if (streamIndex >= audioEffectsStreamsCount)
				{
					return;
				}
				if (streamIndex == -1 || streamIndex == 0)
				{
					if (audioEffectsProcessor != null)
					{
						if (id < audioEffectsProcessor.Filters.Count)
						{
							if (audioEffectsProcessor.Filters[id].GetType() == typeof(EqualizerEffect))
							{
								((EqualizerEffect)audioEffectsProcessor.Filters[id]).Preset = preset;
							}
						}
					}
				}
				if (streamIndex == -1 || streamIndex == 1)
				{
					if (audioEffectsProcessor2 != null)
					{
						if (id < audioEffectsProcessor2.Filters.Count && audioEffectsProcessor2.Filters[id].GetType() == typeof(EqualizerEffect))
						{
							((EqualizerEffect)audioEffectsProcessor2.Filters[id]).Preset = preset;
						}
					}
				}
				if (streamIndex == -1 || streamIndex == 2)
				{
					if (audioEffectsProcessor3 != null)
					{
						if (id < audioEffectsProcessor3.Filters.Count && audioEffectsProcessor3.Filters[id].GetType() == typeof(EqualizerEffect))
						{
							((EqualizerEffect)audioEffectsProcessor3.Filters[id]).Preset = preset;
						}
					}
				}
				if (streamIndex != -1 && streamIndex != 3)
				{
					return;
				}
				if (audioEffectsProcessor4 == null)
				{
					return;
				}
				if (id < audioEffectsProcessor4.Filters.Count && audioEffectsProcessor4.Filters[id].GetType() == typeof(EqualizerEffect))
				{
					((EqualizerEffect)audioEffectsProcessor4.Filters[id]).Preset = preset;
				}
			}
			catch (Exception exception)
			{
				ILogger logger = this.logger;
				logger?.Error(exception.Message, exception);
			}
		}

		/// <summary>
		/// Sets the maximum gain in dB (20 by default) and the Separate flag on an EqualizerEffect
		/// at position id.
		/// </summary>
		public void Audio_Effects_Equalizer(int streamIndex, int id, bool separate, float maxGainDB = 20f)
		{
			try
			{
				if (streamIndex >= audioEffectsStreamsCount)
				{
					return;
				}
				if (streamIndex == -1 || streamIndex == 0)
				{
					// Unlike the other setters, a null processor here ends the whole call. With
					// streamIndex -1, a missing first processor therefore leaves the second, third
					// and fourth unchanged.
					if (audioEffectsProcessor == null)
					{
						return;
					}
					if (id < audioEffectsProcessor.Filters.Count)
					{
						if (audioEffectsProcessor.Filters[id].GetType() == typeof(EqualizerEffect))
						{
							((EqualizerEffect)audioEffectsProcessor.Filters[id]).MaxGain = maxGainDB;
							((EqualizerEffect)audioEffectsProcessor.Filters[id]).Separate = separate;
						}
					}
				}
				if (streamIndex == -1 || streamIndex == 1)
				{
					// Same early exit: with -1 and no second processor, streams 2 and 3 keep their
					// previous settings.
					if (audioEffectsProcessor2 == null)
					{
						return;
					}
					if (id < audioEffectsProcessor2.Filters.Count && audioEffectsProcessor2.Filters[id].GetType() == typeof(EqualizerEffect))
					{
						((EqualizerEffect)audioEffectsProcessor2.Filters[id]).MaxGain = maxGainDB;
						((EqualizerEffect)audioEffectsProcessor2.Filters[id]).Separate = separate;
					}
				}
				if (streamIndex == -1 || streamIndex == 2)
				{
					if (audioEffectsProcessor3 == null)
					{
						return;
					}
					if (id < audioEffectsProcessor3.Filters.Count)
					{
						if (audioEffectsProcessor3.Filters[id].GetType() == typeof(EqualizerEffect))
						{
							((EqualizerEffect)audioEffectsProcessor3.Filters[id]).MaxGain = maxGainDB;
							((EqualizerEffect)audioEffectsProcessor3.Filters[id]).Separate = separate;
						}
					}
				}
				// Reached for streams 0 to 2 only when their processors exist; any index other
				// than -1 or 3 stops here.
				if (streamIndex != -1 && streamIndex != 3)
				{
					return;
				}
				if (audioEffectsProcessor4 == null)
				{
					return;
				}
				if (id < audioEffectsProcessor4.Filters.Count && audioEffectsProcessor4.Filters[id].GetType() == typeof(EqualizerEffect))
				{
					((EqualizerEffect)audioEffectsProcessor4.Filters[id]).MaxGain = maxGainDB;
					((EqualizerEffect)audioEffectsProcessor4.Filters[id]).Separate = separate;
				}
			}
			catch (Exception exception)
			{
				ILogger logger = this.logger;
				logger?.Error(exception.Message, exception);
			}
		}
	}
}
