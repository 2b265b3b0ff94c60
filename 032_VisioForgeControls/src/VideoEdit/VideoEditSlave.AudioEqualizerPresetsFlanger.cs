/*
 * Applies equalizer band values, equalizer presets and flanger settings to the audio filter at
 * position id in one of eight effect chains: Bv9JHJlWTR for stream 0 and audioStreamEffects1 to
 * audioStreamEffects7 for streams 1 to 7. Each setter first calls VFAutoLockLicense.Skip with its
 * own code. It then either walks all eight chains when streamIndex is -1 or picks one chain
 * through a switch. A chain is changed only when id is below its Filters_Count, so shorter chains
 * are passed over. The preset list is read from Bv9JHJlWTR alone, and the three setters swallow
 * every exception.
 */
namespace VisioForge.Controls.VideoEdit
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;

	using VisioForge.MediaFramework.AudioEffects;
	using VisioForge.MediaFramework.Classes;

	public sealed partial class VideoEditSlave : IDisposable
	{
		/// <summary>
		/// Sets the audio equalizer band value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Audio_Effects_Equalizer_Band_Set(int streamIndex, int id, int index, int value)
		{
			// The rest of the method runs only when Skip(1128) returns false; a true result ends
			// the call with no band changed.
			if (VFAutoLockLicense.Skip(1128))
			{
				return;
			}

			// The empty catch below discards any exception from the filter calls, so the caller
			// gets no error signal. An exception partway through the -1 path leaves the earlier
			// chains already updated and the later ones untouched.
			try
			{
				// -1 is a broadcast: every chain that has a filter at position id gets the same
				// band index and value. Example: with id 2, a chain whose Filters_Count is 3 is
				// updated, while a chain whose count is 1 is skipped because 2 < 1 fails.
				if (streamIndex == -1)
				{
					// The bound check compares id with this chain's own count, so each chain is
					// tested separately rather than against the first chain's size.
					if (id < this.Bv9JHJlWTR.Filters_Count())
					{
						this.Bv9JHJlWTR.Filters_Get(id).SetEqualizer_Band(index, value);
					}

					if (id < this.audioStreamEffects1.Filters_Count())
					{
						this.audioStreamEffects1.Filters_Get(id).SetEqualizer_Band(index, value);
					}

					if (id < this.audioStreamEffects2.Filters_Count())
					{
						this.audioStreamEffects2.Filters_Get(id).SetEqualizer_Band(index, value);
					}

					if (id < this.audioStreamEffects3.Filters_Count())
					{
						this.audioStreamEffects3.Filters_Get(id).SetEqualizer_Band(index, value);
					}

					if (id < this.audioStreamEffects4.Filters_Count())
					{
						this.audioStreamEffects4.Filters_Get(id).SetEqualizer_Band(index, value);
					}

					if (id < this.audioStreamEffects5.Filters_Count())
					{
						this.audioStreamEffects5.Filters_Get(id).SetEqualizer_Band(index, value);
					}

					if (id < this.audioStreamEffects6.Filters_Count())
					{
						this.audioStreamEffects6.Filters_Get(id).SetEqualizer_Band(index, value);
					}

					if (id < this.audioStreamEffects7.Filters_Count())
					{
						this.audioStreamEffects7.Filters_Get(id).SetEqualizer_Band(index, value);
					}
				}
				else
				{
					// Only values 0 to 7 pick a single chain. Any other streamIndex, such as -2 or
					// 8, matches no case, and because there is no default branch the call does
					// nothing.
					switch (streamIndex)
					{
						// Stream 0 maps to Bv9JHJlWTR, the same object that the broadcast branch
						// visits first and that supplies the preset list.
						case 0:
							if (id < this.Bv9JHJlWTR.Filters_Count())
							{
								this.Bv9JHJlWTR.Filters_Get(id).SetEqualizer_Band(index, value);
							}
							break;
						case 1:
							if (id < this.audioStreamEffects1.Filters_Count())
							{
								this.audioStreamEffects1.Filters_Get(id).SetEqualizer_Band(index, value);
							}
							break;
						case 2:
							if (id < this.audioStreamEffects2.Filters_Count())
							{
								this.audioStreamEffects2.Filters_Get(id).SetEqualizer_Band(index, value);
							}
							break;
						case 3:
							if (id < this.audioStreamEffects3.Filters_Count())
							{
								this.audioStreamEffects3.Filters_Get(id).SetEqualizer_Band(index, value);
							}
							break;
						case 4:
							if (id < this.audioStreamEffects4.Filters_Count())
							{
								this.audioStreamEffects4.Filters_Get(id).SetEqualizer_Band(index, value);
							}
							break;
						case 5:
							if (id < this.audioStreamEffects5.Filters_Count())
							{
								this.audioStreamEffects5.Filters_Get(id).SetEqualizer_Band(index, value);
							}
							break;
						case 6:
							if (id < this.audioStreamEffects6.Filters_Count())
							{
								this.audioStreamEffects6.Filters_Get(id).SetEqualizer_Band(index, value);
							}
							break;
						case 7:
							if (id < this.audioStreamEffects7.Filters_Count())
							{
								this.audioStreamEffects7.Filters_Get(id).SetEqualizer_Band(index, value);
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
		/// Returns list of audio equalizer presets.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<string> Audio_Effects_Equalizer_Presets()
		{
			// Returns the EqualizerPresets property of Bv9JHJlWTR as it is. There is no license
			// check and no try/catch here, so unlike the setters, any exception from this property
			// reaches the caller.
			return this.Bv9JHJlWTR.EqualizerPresets;
		}

		/// <summary>
		/// Sets the audio equalizer preset.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Audio_Effects_Equalizer_Preset_Set(int streamIndex, int id, string name)
		{
			// Unlike the band setter, the body here runs only when Skip(1132) returns true; a
			// false result returns with no preset applied.
			if (VFAutoLockLicense.Skip(1132))
			{
				try
				{
					// With -1, the preset name is assigned to filter id on each chain that is long
					// enough to hold it. The name is passed through unchecked, so the effect of an
					// unknown or null name depends on the filter's Equalizer_Preset setter.
					if (streamIndex == -1)
					{
						if (id < this.Bv9JHJlWTR.Filters_Count())
						{
							this.Bv9JHJlWTR.Filters_Get(id).Equalizer_Preset = name;
						}

						if (id < this.audioStreamEffects1.Filters_Count())
						{
							this.audioStreamEffects1.Filters_Get(id).Equalizer_Preset = name;
						}

						if (id < this.audioStreamEffects2.Filters_Count())
						{
							this.audioStreamEffects2.Filters_Get(id).Equalizer_Preset = name;
						}

						if (id < this.audioStreamEffects3.Filters_Count())
						{
							this.audioStreamEffects3.Filters_Get(id).Equalizer_Preset = name;
						}

						if (id < this.audioStreamEffects4.Filters_Count())
						{
							this.audioStreamEffects4.Filters_Get(id).Equalizer_Preset = name;
						}

						if (id < this.audioStreamEffects5.Filters_Count())
						{
							this.audioStreamEffects5.Filters_Get(id).Equalizer_Preset = name;
						}

						if (id < this.audioStreamEffects6.Filters_Count())
						{
							this.audioStreamEffects6.Filters_Get(id).Equalizer_Preset = name;
						}

						if (id < this.audioStreamEffects7.Filters_Count())
						{
							this.audioStreamEffects7.Filters_Get(id).Equalizer_Preset = name;
						}
					}
					else
					{
						// Only 0 to 7 select a chain; other values leave every filter unchanged,
						// with no error reported.
						switch (streamIndex)
						{
							case 0:
								if (id < this.Bv9JHJlWTR.Filters_Count())
								{
									this.Bv9JHJlWTR.Filters_Get(id).Equalizer_Preset = name;
								}
								break;
							case 1:
								if (id < this.audioStreamEffects1.Filters_Count())
								{
									this.audioStreamEffects1.Filters_Get(id).Equalizer_Preset = name;
								}
								break;
							case 2:
								if (id < this.audioStreamEffects2.Filters_Count())
								{
									this.audioStreamEffects2.Filters_Get(id).Equalizer_Preset = name;
								}
								break;
							case 3:
								if (id < this.audioStreamEffects3.Filters_Count())
								{
									this.audioStreamEffects3.Filters_Get(id).Equalizer_Preset = name;
								}
								break;
							case 4:
								if (id < this.audioStreamEffects4.Filters_Count())
								{
									this.audioStreamEffects4.Filters_Get(id).Equalizer_Preset = name;
								}
								break;
							case 5:
								if (id < this.audioStreamEffects5.Filters_Count())
								{
									this.audioStreamEffects5.Filters_Get(id).Equalizer_Preset = name;
								}
								break;
							case 6:
								if (id < this.audioStreamEffects6.Filters_Count())
								{
									this.audioStreamEffects6.Filters_Get(id).Equalizer_Preset = name;
								}
								break;
							case 7:
								if (id < this.audioStreamEffects7.Filters_Count())
								{
									this.audioStreamEffects7.Filters_Get(id).Equalizer_Preset = name;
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

		/// <summary>
		/// Sets the audio flanger effect properties.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Audio_Effects_Flanger(int streamIndex, int id, float delay, float frequency, bool phaseInvert, bool separate)
		{
			// As in the preset setter, the flanger values are applied only when Skip(1136) returns
			// true.
			if (VFAutoLockLicense.Skip(1136))
			{
				try
				{
					// The broadcast copies all four flanger values to filter id on each chain
					// whose Filters_Count exceeds id, visiting Bv9JHJlWTR first and
					// audioStreamEffects7 last.
					if (streamIndex == -1)
					{
						if (id < this.Bv9JHJlWTR.Filters_Count())
						{
							// The four properties are set one after another, each through a fresh
							// Filters_Get(id) call. If one assignment throws, the earlier
							// properties of that filter keep their new values, the later ones keep
							// their old values, and no further chain is visited.
							this.Bv9JHJlWTR.Filters_Get(id).Flanger_Delay = delay;
							this.Bv9JHJlWTR.Filters_Get(id).Flanger_Frequency = frequency;
							this.Bv9JHJlWTR.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
							this.Bv9JHJlWTR.Filters_Get(id).Flanger_Separate = separate;
						}

						if (id < this.audioStreamEffects1.Filters_Count())
						{
							this.audioStreamEffects1.Filters_Get(id).Flanger_Delay = delay;
							this.audioStreamEffects1.Filters_Get(id).Flanger_Frequency = frequency;
							this.audioStreamEffects1.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
							this.audioStreamEffects1.Filters_Get(id).Flanger_Separate = separate;
						}

						if (id < this.audioStreamEffects2.Filters_Count())
						{
							this.audioStreamEffects2.Filters_Get(id).Flanger_Delay = delay;
							this.audioStreamEffects2.Filters_Get(id).Flanger_Frequency = frequency;
							this.audioStreamEffects2.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
							this.audioStreamEffects2.Filters_Get(id).Flanger_Separate = separate;
						}

						if (id < this.audioStreamEffects3.Filters_Count())
						{
							this.audioStreamEffects3.Filters_Get(id).Flanger_Delay = delay;
							this.audioStreamEffects3.Filters_Get(id).Flanger_Frequency = frequency;
							this.audioStreamEffects3.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
							this.audioStreamEffects3.Filters_Get(id).Flanger_Separate = separate;
						}

						if (id < this.audioStreamEffects4.Filters_Count())
						{
							this.audioStreamEffects4.Filters_Get(id).Flanger_Delay = delay;
							this.audioStreamEffects4.Filters_Get(id).Flanger_Frequency = frequency;
							this.audioStreamEffects4.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
							this.audioStreamEffects4.Filters_Get(id).Flanger_Separate = separate;
						}

						if (id < this.audioStreamEffects5.Filters_Count())
						{
							this.audioStreamEffects5.Filters_Get(id).Flanger_Delay = delay;
							this.audioStreamEffects5.Filters_Get(id).Flanger_Frequency = frequency;
							this.audioStreamEffects5.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
							this.audioStreamEffects5.Filters_Get(id).Flanger_Separate = separate;
						}

						if (id < this.audioStreamEffects6.Filters_Count())
						{
							this.audioStreamEffects6.Filters_Get(id).Flanger_Delay = delay;
							this.audioStreamEffects6.Filters_Get(id).Flanger_Frequency = frequency;
							this.audioStreamEffects6.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
							this.audioStreamEffects6.Filters_Get(id).Flanger_Separate = separate;
						}

						if (id < this.audioStreamEffects7.Filters_Count())
						{
							this.audioStreamEffects7.Filters_Get(id).Flanger_Delay = delay;
							this.audioStreamEffects7.Filters_Get(id).Flanger_Frequency = frequency;
							this.audioStreamEffects7.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
							this.audioStreamEffects7.Filters_Get(id).Flanger_Separate = separate;
						}
					}
					else
					{
						// Values 0 to 7 select one chain for the same four assignments; any other
						// value falls through the switch with no effect.
						switch (streamIndex)
						{
							case 0:
								if (id < this.Bv9JHJlWTR.Filters_Count())
								{
									// The order of assignments matches the broadcast branch:
									// delay, frequency, phase inversion, then the separate flag.
									this.Bv9JHJlWTR.Filters_Get(id).Flanger_Delay = delay;
									this.Bv9JHJlWTR.Filters_Get(id).Flanger_Frequency = frequency;
									this.Bv9JHJlWTR.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
									this.Bv9JHJlWTR.Filters_Get(id).Flanger_Separate = separate;
								}
								break;
							case 1:
								if (id < this.audioStreamEffects1.Filters_Count())
								{
									this.audioStreamEffects1.Filters_Get(id).Flanger_Delay = delay;
									this.audioStreamEffects1.Filters_Get(id).Flanger_Frequency = frequency;
									this.audioStreamEffects1.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
									this.audioStreamEffects1.Filters_Get(id).Flanger_Separate = separate;
								}
								break;
							case 2:
								if (id < this.audioStreamEffects2.Filters_Count())
								{
									this.audioStreamEffects2.Filters_Get(id).Flanger_Delay = delay;
									this.audioStreamEffects2.Filters_Get(id).Flanger_Frequency = frequency;
									this.audioStreamEffects2.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
									this.audioStreamEffects2.Filters_Get(id).Flanger_Separate = separate;
								}
								break;
							case 3:
								if (id < this.audioStreamEffects3.Filters_Count())
								{
									this.audioStreamEffects3.Filters_Get(id).Flanger_Delay = delay;
									this.audioStreamEffects3.Filters_Get(id).Flanger_Frequency = frequency;
									this.audioStreamEffects3.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
									this.audioStreamEffects3.Filters_Get(id).Flanger_Separate = separate;
								}
								break;
							case 4:
								if (id < this.audioStreamEffects4.Filters_Count())
								{
									this.audioStreamEffects4.Filters_Get(id).Flanger_Delay = delay;
									this.audioStreamEffects4.Filters_Get(id).Flanger_Frequency = frequency;
									this.audioStreamEffects4.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
									this.audioStreamEffects4.Filters_Get(id).Flanger_Separate = separate;
								}
								break;
							case 5:
								if (id < this.audioStreamEffects5.Filters_Count())
								{
									this.audioStreamEffects5.Filters_Get(id).Flanger_Delay = delay;
									this.audioStreamEffects5.Filters_Get(id).Flanger_Frequency = frequency;
									this.audioStreamEffects5.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
									this.audioStreamEffects5.Filters_Get(id).Flanger_Separate = separate;
								}
								break;
							case 6:
								if (id < this.audioStreamEffects6.Filters_Count())
								{
									this.audioStreamEffects6.Filters_Get(id).Flanger_Delay = delay;
									this.audioStreamEffects6.Filters_Get(id).Flanger_Frequency = frequency;
									this.audioStreamEffects6.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
									this.audioStreamEffects6.Filters_Get(id).Flanger_Separate = separate;
								}
								break;
							// Stream 7 is the highest index handled. It uses audioStreamEffects7,
							// the last chain visited by the broadcast branch.
							case 7:
								if (id < this.audioStreamEffects7.Filters_Count())
								{
									this.audioStreamEffects7.Filters_Get(id).Flanger_Delay = delay;
									this.audioStreamEffects7.Filters_Get(id).Flanger_Frequency = frequency;
									this.audioStreamEffects7.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
									this.audioStreamEffects7.Filters_Get(id).Flanger_Separate = separate;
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
}
