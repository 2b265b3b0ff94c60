/*
 * Updates settings of audio filters that already sit in up to four per-stream audio processors: a
 * low-pass cutoff, a notch cutoff, or an equalizer preset. Each setter takes a stream index and a
 * filter position and checks the index against audioGroupCount. It then visits whichever of the
 * fields audioProcessor0 through audioProcessor3 the index selects. A filter changes only when its
 * processor exists, the position is below that processor's filter count, and the filter's runtime
 * type is exactly the expected class. Nothing is returned: mismatches are skipped silently, and
 * exceptions are logged through coreLogger when it is set.
 */
using System;
using System.Collections.Generic;
using VisioForge.MediaFramework.DSP;
using Serilog;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
	public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
	{
		/// <summary>
		/// The filter at position id must already exist, because this method only retunes it. With
		/// audioGroupCount at 5, streamIndex 4 passes the guard but matches none of the four
		/// blocks, so nothing changes.
		/// </summary>
		public void Audio_Effects_LowPass(int streamIndex, int id, int cutOff, bool separate)
		{
			try
			{
				// Only -1 passes below zero, and it runs all four blocks whatever audioGroupCount
				// holds. Any other index at or above audioGroupCount returns with nothing changed.
				if ((streamIndex < 0 || streamIndex >= this.audioGroupCount) && streamIndex != -1)
				{
					return;
				}

				if (streamIndex == -1 || streamIndex == 0)
				{
					// The check uses exact type equality, so a subclass of Lowpass at this
					// position is skipped. A negative id passes the Count check and goes on to the
					// indexer, and anything that throws lands in the catch below. cutOff is cast
					// to uint without clamping; in an unchecked context, -1 becomes 4294967295.
					if (this.audioProcessor0 != null && id < this.audioProcessor0.Filters.Count && this.audioProcessor0.Filters[id].GetType() == typeof(Lowpass))
					{
						((Lowpass)this.audioProcessor0.Filters[id]).SetCutoff((uint)cutOff);
						((Lowpass)this.audioProcessor0.Filters[id]).Separate = separate;
					}
				}

				if (streamIndex == -1 || streamIndex == 1)
				{
					if (this.audioProcessor1 != null && id < this.audioProcessor1.Filters.Count && this.audioProcessor1.Filters[id].GetType() == typeof(Lowpass))
					{
						((Lowpass)this.audioProcessor1.Filters[id]).SetCutoff((uint)cutOff);
						((Lowpass)this.audioProcessor1.Filters[id]).Separate = separate;
					}
				}

				if (streamIndex == -1 || streamIndex == 2)
				{
					if (this.audioProcessor2 != null && id < this.audioProcessor2.Filters.Count && this.audioProcessor2.Filters[id].GetType() == typeof(Lowpass))
					{
						((Lowpass)this.audioProcessor2.Filters[id]).SetCutoff((uint)cutOff);
						((Lowpass)this.audioProcessor2.Filters[id]).Separate = separate;
					}
				}

				if (streamIndex == -1 || streamIndex == 3)
				{
					if (this.audioProcessor3 != null && id < this.audioProcessor3.Filters.Count && this.audioProcessor3.Filters[id].GetType() == typeof(Lowpass))
					{
						((Lowpass)this.audioProcessor3.Filters[id]).SetCutoff((uint)cutOff);
						((Lowpass)this.audioProcessor3.Filters[id]).Separate = separate;
					}
				}
			}
			catch (Exception ex)
			{
				// Failures are only logged, never rethrown. With no coreLogger the error is
				// dropped, and the caller has no way to tell the update failed.
				ILogger logger = this.coreLogger;
				if (logger != null)
				{
					logger.Error<Exception>(ex.Message, ex);
				}
			}
		}
		/// <summary>
		/// Follows the same flow as Audio_Effects_LowPass, but the filter at position id must be
		/// exactly a Notch before its cutoff and Separate flag are set.
		/// </summary>
		public void Audio_Effects_Notch(int streamIndex, int id, int cutOff, bool separate)
		{
			try
			{
				if ((streamIndex < 0 || streamIndex >= this.audioGroupCount) && streamIndex != -1)
				{
					return;
				}

				if (streamIndex == -1 || streamIndex == 0)
				{
					if (this.audioProcessor0 != null && id < this.audioProcessor0.Filters.Count && this.audioProcessor0.Filters[id].GetType() == typeof(Notch))
					{
						((Notch)this.audioProcessor0.Filters[id]).SetCutoff((uint)cutOff);
						((Notch)this.audioProcessor0.Filters[id]).Separate = separate;
					}
				}

				if (streamIndex == -1 || streamIndex == 1)
				{
					if (this.audioProcessor1 != null && id < this.audioProcessor1.Filters.Count && this.audioProcessor1.Filters[id].GetType() == typeof(Notch))
					{
						((Notch)this.audioProcessor1.Filters[id]).SetCutoff((uint)cutOff);
						((Notch)this.audioProcessor1.Filters[id]).Separate = separate;
					}
				}

				if (streamIndex == -1 || streamIndex == 2)
				{
					if (this.audioProcessor2 != null && id < this.audioProcessor2.Filters.Count && this.audioProcessor2.Filters[id].GetType() == typeof(Notch))
					{
						((Notch)this.audioProcessor2.Filters[id]).SetCutoff((uint)cutOff);
						((Notch)this.audioProcessor2.Filters[id]).Separate = separate;
					}
				}

				if (streamIndex == -1 || streamIndex == 3)
				{
					if (this.audioProcessor3 != null && id < this.audioProcessor3.Filters.Count && this.audioProcessor3.Filters[id].GetType() == typeof(Notch))
					{
						((Notch)this.audioProcessor3.Filters[id]).SetCutoff((uint)cutOff);
						((Notch)this.audioProcessor3.Filters[id]).Separate = separate;
					}
				}
			}
			catch (Exception ex)
			{
				ILogger logger = this.coreLogger;
				if (logger != null)
				{
					logger.Error<Exception>(ex.Message, ex);
				}
			}
		}
		/// <summary>
		/// Returns whatever EqualizerEffect.PresetsList yields. It adds no filtering and does not
		/// depend on any stream or processor state.
		/// </summary>
		public List<string> Audio_Effects_Equalizer_Presets()
		{
			return EqualizerEffect.PresetsList();
		}
		/// <summary>
		/// Replaces only the Preset property of an existing EqualizerEffect. It does not add an
		/// equalizer to a processor that lacks one at position id.
		/// </summary>
		public void Audio_Effects_Equalizer_Preset_Set(int streamIndex, int id, EqualizerPreset preset)
		{
			try
			{
				// With index -1, each processor is handled on its own. A processor that is null,
				// too short, or holds another filter type at id is skipped, and the remaining
				// processors are still updated.
				if ((streamIndex < 0 || streamIndex >= this.audioGroupCount) && streamIndex != -1)
				{
					return;
				}

				if (streamIndex == -1 || streamIndex == 0)
				{
					if (this.audioProcessor0 != null && id < this.audioProcessor0.Filters.Count && this.audioProcessor0.Filters[id].GetType() == typeof(EqualizerEffect))
					{
						((EqualizerEffect)this.audioProcessor0.Filters[id]).Preset = preset;
					}
				}

				if (streamIndex == -1 || streamIndex == 1)
				{
					if (this.audioProcessor1 != null && id < this.audioProcessor1.Filters.Count && this.audioProcessor1.Filters[id].GetType() == typeof(EqualizerEffect))
					{
						((EqualizerEffect)this.audioProcessor1.Filters[id]).Preset = preset;
					}
				}

				if (streamIndex == -1 || streamIndex == 2)
				{
					if (this.audioProcessor2 != null && id < this.audioProcessor2.Filters.Count && this.audioProcessor2.Filters[id].GetType() == typeof(EqualizerEffect))
					{
						((EqualizerEffect)this.audioProcessor2.Filters[id]).Preset = preset;
					}
				}

				if (streamIndex == -1 || streamIndex == 3)
				{
					if (this.audioProcessor3 != null && id < this.audioProcessor3.Filters.Count && this.audioProcessor3.Filters[id].GetType() == typeof(EqualizerEffect))
					{
						((EqualizerEffect)this.audioProcessor3.Filters[id]).Preset = preset;
					}
				}
			}
			catch (Exception ex)
			{
				ILogger logger = this.coreLogger;
				if (logger != null)
				{
					logger.Error<Exception>(ex.Message, ex);
				}
			}
		}
	}
}
