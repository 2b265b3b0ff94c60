/*
 * Pushes new settings into DSP filters already placed in up to four audio processor chains: a 3D
 * sound volume, a tempo value, or treble enhancer settings. Each method picks which processors to
 * touch from streamIndex, finds the filter at position id in each processor's Filters list, and
 * changes it only when its exact runtime type is the expected one. Nothing is created, added or
 * reordered, so the filters must already be in place. Any exception inside a method is logged
 * through coreLogger and not rethrown, so callers get no error signal.
 */
using System;
using VisioForge.MediaFramework.DSP;
using Serilog;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
		public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
		{
			/// <summary>
			/// Sets the Volume of the Sound3D filter at position id. The int is cast to uint
			/// without a range check, so in an unchecked context -1 becomes 4294967295. If id is
			/// out of range, or the filter there has another type, the call silently does nothing.
			/// </summary>
			public void Audio_Effects_Sound3D(int streamIndex, int id, int volume)
			{
				try
				{
					// Only -1 or 0 up to audioGroupCount - 1 gets past this. Any other value returns
					// without changing anything.
					if ((streamIndex >= this.audioGroupCount || streamIndex < 0) && streamIndex != -1)
					{
						// A value such as 5 also returns here when audioGroupCount is 4 or less.
						return;
					}

					// -1 means every processor. Only null checks limit this branch, not
					// audioGroupCount, so all four processors that exist are updated.
					if (streamIndex == -1)
					{
						// The type test is an exact GetType match, so a class derived from Sound3D
						// at this position is skipped. The && order keeps the Filters lookup from
						// running on a null processor or on an id at or past Count.
						if (this.audioProcessor0 != null && id < this.audioProcessor0.Filters.Count && this.audioProcessor0.Filters[id].GetType() == typeof(Sound3D))
						{
							((Sound3D)this.audioProcessor0.Filters[id]).Volume = (uint)volume;
						}

						if (this.audioProcessor1 != null && id < this.audioProcessor1.Filters.Count && this.audioProcessor1.Filters[id].GetType() == typeof(Sound3D))
						{
							((Sound3D)this.audioProcessor1.Filters[id]).Volume = (uint)volume;
						}

						if (this.audioProcessor2 != null && id < this.audioProcessor2.Filters.Count && this.audioProcessor2.Filters[id].GetType() == typeof(Sound3D))
						{
							((Sound3D)this.audioProcessor2.Filters[id]).Volume = (uint)volume;
						}

						if (this.audioProcessor3 != null && id < this.audioProcessor3.Filters.Count && this.audioProcessor3.Filters[id].GetType() == typeof(Sound3D))
						{
							((Sound3D)this.audioProcessor3.Filters[id]).Volume = (uint)volume;
						}

						return;
					}

					// Only indices 0 to 3 have a case. A valid index of 4 or more, when
					// audioGroupCount is larger than 4, falls through the switch and changes
					// nothing.
					switch (streamIndex)
					{
					case 0:
						if (this.audioProcessor0 != null && id < this.audioProcessor0.Filters.Count && this.audioProcessor0.Filters[id].GetType() == typeof(Sound3D))
						{
							((Sound3D)this.audioProcessor0.Filters[id]).Volume = (uint)volume;
						}
						break;
					case 1:
						if (this.audioProcessor1 != null && id < this.audioProcessor1.Filters.Count && this.audioProcessor1.Filters[id].GetType() == typeof(Sound3D))
						{
							((Sound3D)this.audioProcessor1.Filters[id]).Volume = (uint)volume;
						}
						break;
					case 2:
						if (this.audioProcessor2 != null && id < this.audioProcessor2.Filters.Count && this.audioProcessor2.Filters[id].GetType() == typeof(Sound3D))
						{
							((Sound3D)this.audioProcessor2.Filters[id]).Volume = (uint)volume;
						}
						break;
					case 3:
						if (this.audioProcessor3 != null && id < this.audioProcessor3.Filters.Count && this.audioProcessor3.Filters[id].GetType() == typeof(Sound3D))
						{
							((Sound3D)this.audioProcessor3.Filters[id]).Volume = (uint)volume;
						}
						break;
					}
				}
				catch (Exception ex)
				{
					// The logger is copied to a local before the null check, so the check and the
					// call use the same reference.
					ILogger ilogger = this.coreLogger;
					if (ilogger != null)
					{
						ilogger.Error(ex.Message, ex);
					}
				}
			}

			/// <summary>
			/// Sets the Value of the Tempo filter at position id, following the same routing and
			/// type rules as Audio_Effects_Sound3D. The int is assigned as passed, with no cast or
			/// range check here.
			/// </summary>
			public void Audio_Effects_Tempo(int streamIndex, int id, int tempo)
			{
				try
				{
					if ((streamIndex >= this.audioGroupCount || streamIndex < 0) && streamIndex != -1)
					{
						return;
					}

					if (streamIndex == -1)
					{
						// Each of the four checks runs on its own, so a Tempo at this id in one
						// processor is updated even when another processor is null or holds a
						// different filter there.
						if (this.audioProcessor0 != null && id < this.audioProcessor0.Filters.Count && this.audioProcessor0.Filters[id].GetType() == typeof(Tempo))
						{
							((Tempo)this.audioProcessor0.Filters[id]).Value = tempo;
						}

						if (this.audioProcessor1 != null && id < this.audioProcessor1.Filters.Count && this.audioProcessor1.Filters[id].GetType() == typeof(Tempo))
						{
							((Tempo)this.audioProcessor1.Filters[id]).Value = tempo;
						}

						if (this.audioProcessor2 != null && id < this.audioProcessor2.Filters.Count && this.audioProcessor2.Filters[id].GetType() == typeof(Tempo))
						{
							((Tempo)this.audioProcessor2.Filters[id]).Value = tempo;
						}

						if (this.audioProcessor3 != null && id < this.audioProcessor3.Filters.Count && this.audioProcessor3.Filters[id].GetType() == typeof(Tempo))
						{
							((Tempo)this.audioProcessor3.Filters[id]).Value = tempo;
						}

						return;
					}

					// As in the Sound3D method, indices of 4 or more that pass the guard match no
					// case.
					switch (streamIndex)
					{
					case 0:
						if (this.audioProcessor0 != null && id < this.audioProcessor0.Filters.Count && this.audioProcessor0.Filters[id].GetType() == typeof(Tempo))
						{
							((Tempo)this.audioProcessor0.Filters[id]).Value = tempo;
						}
						break;
					case 1:
						if (this.audioProcessor1 != null && id < this.audioProcessor1.Filters.Count && this.audioProcessor1.Filters[id].GetType() == typeof(Tempo))
						{
							((Tempo)this.audioProcessor1.Filters[id]).Value = tempo;
						}
						break;
					case 2:
						if (this.audioProcessor2 != null && id < this.audioProcessor2.Filters.Count && this.audioProcessor2.Filters[id].GetType() == typeof(Tempo))
						{
							((Tempo)this.audioProcessor2.Filters[id]).Value = tempo;
						}
						break;
					case 3:
						if (this.audioProcessor3 != null && id < this.audioProcessor3.Filters.Count && this.audioProcessor3.Filters[id].GetType() == typeof(Tempo))
						{
							((Tempo)this.audioProcessor3.Filters[id]).Value = tempo;
						}
						break;
					}
				}
				catch (Exception ex)
				{
					// Errors go only to the log, so a failed tempo change looks the same to the
					// caller as a success.
					ILogger ilogger = this.coreLogger;
					if (ilogger != null)
					{
						ilogger.Error(ex.Message, ex);
					}
				}
			}

			/// <summary>
			/// Updates the TrebleEnhancer at position id in three steps: frequency, then the
			/// separate flag, then volume. Volume is cast to ushort with no range check, so 70000
			/// becomes 4464 and -1 becomes 65535 in an unchecked context. If one setter throws, the
			/// steps before it stay applied and later ones are skipped.
			/// </summary>
			public void Audio_Effects_TrebleEnhancer(int streamIndex, int id, int frequency, bool separate, int volume)
			{
				try
				{
					if ((streamIndex >= this.audioGroupCount || streamIndex < 0) && streamIndex != -1)
					{
						return;
					}

					if (streamIndex == -1)
					{
						// The list entry is cast again for each of the three setters. All three
						// act on the same object only while the list is not changed between the
						// calls.
						if (this.audioProcessor0 != null && id < this.audioProcessor0.Filters.Count && this.audioProcessor0.Filters[id].GetType() == typeof(TrebleEnhancer))
						{
							((TrebleEnhancer)this.audioProcessor0.Filters[id]).SetFrequency(frequency);
							((TrebleEnhancer)this.audioProcessor0.Filters[id]).Separate = separate;
							((TrebleEnhancer)this.audioProcessor0.Filters[id]).SetVolume((ushort)volume);
						}

						if (this.audioProcessor1 != null && id < this.audioProcessor1.Filters.Count && this.audioProcessor1.Filters[id].GetType() == typeof(TrebleEnhancer))
						{
							((TrebleEnhancer)this.audioProcessor1.Filters[id]).SetFrequency(frequency);
							((TrebleEnhancer)this.audioProcessor1.Filters[id]).Separate = separate;
							((TrebleEnhancer)this.audioProcessor1.Filters[id]).SetVolume((ushort)volume);
						}

						if (this.audioProcessor2 != null && id < this.audioProcessor2.Filters.Count && this.audioProcessor2.Filters[id].GetType() == typeof(TrebleEnhancer))
						{
							((TrebleEnhancer)this.audioProcessor2.Filters[id]).SetFrequency(frequency);
							((TrebleEnhancer)this.audioProcessor2.Filters[id]).Separate = separate;
							((TrebleEnhancer)this.audioProcessor2.Filters[id]).SetVolume((ushort)volume);
						}

						if (this.audioProcessor3 != null && id < this.audioProcessor3.Filters.Count && this.audioProcessor3.Filters[id].GetType() == typeof(TrebleEnhancer))
						{
							((TrebleEnhancer)this.audioProcessor3.Filters[id]).SetFrequency(frequency);
							((TrebleEnhancer)this.audioProcessor3.Filters[id]).Separate = separate;
							((TrebleEnhancer)this.audioProcessor3.Filters[id]).SetVolume((ushort)volume);
						}

						return;
					}

					// Single-stream path: only the processor named by streamIndex is touched.
					switch (streamIndex)
					{
					case 0:
						if (this.audioProcessor0 != null && id < this.audioProcessor0.Filters.Count && this.audioProcessor0.Filters[id].GetType() == typeof(TrebleEnhancer))
						{
							((TrebleEnhancer)this.audioProcessor0.Filters[id]).SetFrequency(frequency);
							((TrebleEnhancer)this.audioProcessor0.Filters[id]).Separate = separate;
							((TrebleEnhancer)this.audioProcessor0.Filters[id]).SetVolume((ushort)volume);
						}
						break;
					case 1:
						if (this.audioProcessor1 != null && id < this.audioProcessor1.Filters.Count && this.audioProcessor1.Filters[id].GetType() == typeof(TrebleEnhancer))
						{
							((TrebleEnhancer)this.audioProcessor1.Filters[id]).SetFrequency(frequency);
							((TrebleEnhancer)this.audioProcessor1.Filters[id]).Separate = separate;
							((TrebleEnhancer)this.audioProcessor1.Filters[id]).SetVolume((ushort)volume);
						}
						break;
					case 2:
						if (this.audioProcessor2 != null && id < this.audioProcessor2.Filters.Count && this.audioProcessor2.Filters[id].GetType() == typeof(TrebleEnhancer))
						{
							((TrebleEnhancer)this.audioProcessor2.Filters[id]).SetFrequency(frequency);
							((TrebleEnhancer)this.audioProcessor2.Filters[id]).Separate = separate;
							((TrebleEnhancer)this.audioProcessor2.Filters[id]).SetVolume((ushort)volume);
						}
						break;
					case 3:
						if (this.audioProcessor3 != null && id < this.audioProcessor3.Filters.Count && this.audioProcessor3.Filters[id].GetType() == typeof(TrebleEnhancer))
						{
							((TrebleEnhancer)this.audioProcessor3.Filters[id]).SetFrequency(frequency);
							((TrebleEnhancer)this.audioProcessor3.Filters[id]).Separate = separate;
							((TrebleEnhancer)this.audioProcessor3.Filters[id]).SetVolume((ushort)volume);
						}
						break;
					}
				}
				catch (Exception ex)
				{
					// Same logging path as the other two methods. A partial update, where the
					// frequency was already set before a later setter threw, is logged but not
					// undone.
					ILogger ilogger = this.coreLogger;
					if (ilogger != null)
					{
						ilogger.Error(ex.Message, ex);
					}
				}
			}
	}
}
