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
		/// Sets the cutoff and the Separate flag on the low-pass effect at position id in each
		/// selected stream. cutOff is passed on as uint.
		/// </summary>
		public void Audio_Effects_LowPass(int streamIndex, int id, int cutOff, bool separate)
		{
			try
			{
				// Only -1 passes below zero, and it runs all four blocks whatever F283eIbxsf
				// holds. Any other index at or above F283eIbxsf returns with nothing changed.
				if ((streamIndex < 0 || streamIndex >= this.F283eIbxsf) && streamIndex != -1)
				{
					return;
				}

				if (streamIndex == -1 || streamIndex == 0)
				{
					// The test uses the exact type, so an effect derived from Lowpass is left
					// alone. A null processor or an id past the end of Filters is skipped without
					// error.
					if (this.eMCzWLdXR != null && id < this.eMCzWLdXR.Filters.Count && this.eMCzWLdXR.Filters[id].GetType() == typeof(Lowpass))
					{
						((Lowpass)this.eMCzWLdXR.Filters[id]).SetCutoff((uint)cutOff);
						((Lowpass)this.eMCzWLdXR.Filters[id]).Separate = separate;
					}
				}

				if (streamIndex == -1 || streamIndex == 1)
				{
					if (this.s3I3YSHc5x != null && id < this.s3I3YSHc5x.Filters.Count && this.s3I3YSHc5x.Filters[id].GetType() == typeof(Lowpass))
					{
						((Lowpass)this.s3I3YSHc5x.Filters[id]).SetCutoff((uint)cutOff);
						((Lowpass)this.s3I3YSHc5x.Filters[id]).Separate = separate;
					}
				}

				if (streamIndex == -1 || streamIndex == 2)
				{
					if (this.SMt33byQ6s != null && id < this.SMt33byQ6s.Filters.Count && this.SMt33byQ6s.Filters[id].GetType() == typeof(Lowpass))
					{
						((Lowpass)this.SMt33byQ6s.Filters[id]).SetCutoff((uint)cutOff);
						((Lowpass)this.SMt33byQ6s.Filters[id]).Separate = separate;
					}
				}

				if (streamIndex == -1 || streamIndex == 3)
				{
					if (this.jBi3KkN7ef != null && id < this.jBi3KkN7ef.Filters.Count && this.jBi3KkN7ef.Filters[id].GetType() == typeof(Lowpass))
					{
						((Lowpass)this.jBi3KkN7ef.Filters[id]).SetCutoff((uint)cutOff);
						((Lowpass)this.jBi3KkN7ef.Filters[id]).Separate = separate;
					}
				}
			}
			catch (Exception ex)
			{
				ILogger logger = this.mVqdKCY8OM;
				if (logger != null)
				{
					// Errors are logged, not rethrown, and are dropped when no logger is set. With
					// -1, a failure on one stream leaves the later streams unchanged.
					logger.Error<Exception>(ex.Message, ex);
				}
			}
		}
		public void Audio_Effects_Notch(int streamIndex, int id, int cutOff, bool separate)
		{
			try
			{
				if ((streamIndex < 0 || streamIndex >= this.F283eIbxsf) && streamIndex != -1)
				{
					return;
				}

				if (streamIndex == -1 || streamIndex == 0)
				{
					// Only an effect whose exact type is Notch is changed. Other kinds at this id
					// are ignored.
					if (this.eMCzWLdXR != null && id < this.eMCzWLdXR.Filters.Count && this.eMCzWLdXR.Filters[id].GetType() == typeof(Notch))
					{
						((Notch)this.eMCzWLdXR.Filters[id]).SetCutoff((uint)cutOff);
						((Notch)this.eMCzWLdXR.Filters[id]).Separate = separate;
					}
				}

				if (streamIndex == -1 || streamIndex == 1)
				{
					if (this.s3I3YSHc5x != null && id < this.s3I3YSHc5x.Filters.Count && this.s3I3YSHc5x.Filters[id].GetType() == typeof(Notch))
					{
						((Notch)this.s3I3YSHc5x.Filters[id]).SetCutoff((uint)cutOff);
						((Notch)this.s3I3YSHc5x.Filters[id]).Separate = separate;
					}
				}

				if (streamIndex == -1 || streamIndex == 2)
				{
					if (this.SMt33byQ6s != null && id < this.SMt33byQ6s.Filters.Count && this.SMt33byQ6s.Filters[id].GetType() == typeof(Notch))
					{
						((Notch)this.SMt33byQ6s.Filters[id]).SetCutoff((uint)cutOff);
						((Notch)this.SMt33byQ6s.Filters[id]).Separate = separate;
					}
				}

				if (streamIndex == -1 || streamIndex == 3)
				{
					if (this.jBi3KkN7ef != null && id < this.jBi3KkN7ef.Filters.Count && this.jBi3KkN7ef.Filters[id].GetType() == typeof(Notch))
					{
						((Notch)this.jBi3KkN7ef.Filters[id]).SetCutoff((uint)cutOff);
						((Notch)this.jBi3KkN7ef.Filters[id]).Separate = separate;
					}
				}
			}
			catch (Exception ex)
			{
				ILogger logger = this.mVqdKCY8OM;
				if (logger != null)
				{
					logger.Error<Exception>(ex.Message, ex);
				}
			}
		}
		public List<string> Audio_Effects_Equalizer_Presets()
		{
			return EqualizerEffect.PresetsList();
		}
		/// <summary>
		/// Applies the preset to the equalizer at position id, with the same stream rules and error
		/// handling as the filter setters.
		/// </summary>
		public void Audio_Effects_Equalizer_Preset_Set(int streamIndex, int id, EqualizerPreset preset)
		{
			try
			{
				if ((streamIndex < 0 || streamIndex >= this.F283eIbxsf) && streamIndex != -1)
				{
					return;
				}

				if (streamIndex == -1 || streamIndex == 0)
				{
					if (this.eMCzWLdXR != null && id < this.eMCzWLdXR.Filters.Count && this.eMCzWLdXR.Filters[id].GetType() == typeof(EqualizerEffect))
					{
						((EqualizerEffect)this.eMCzWLdXR.Filters[id]).Preset = preset;
					}
				}

				if (streamIndex == -1 || streamIndex == 1)
				{
					if (this.s3I3YSHc5x != null && id < this.s3I3YSHc5x.Filters.Count && this.s3I3YSHc5x.Filters[id].GetType() == typeof(EqualizerEffect))
					{
						((EqualizerEffect)this.s3I3YSHc5x.Filters[id]).Preset = preset;
					}
				}

				if (streamIndex == -1 || streamIndex == 2)
				{
					if (this.SMt33byQ6s != null && id < this.SMt33byQ6s.Filters.Count && this.SMt33byQ6s.Filters[id].GetType() == typeof(EqualizerEffect))
					{
						((EqualizerEffect)this.SMt33byQ6s.Filters[id]).Preset = preset;
					}
				}

				if (streamIndex == -1 || streamIndex == 3)
				{
					if (this.jBi3KkN7ef != null && id < this.jBi3KkN7ef.Filters.Count && this.jBi3KkN7ef.Filters[id].GetType() == typeof(EqualizerEffect))
					{
						((EqualizerEffect)this.jBi3KkN7ef.Filters[id]).Preset = preset;
					}
				}
			}
			catch (Exception ex)
			{
				ILogger logger = this.mVqdKCY8OM;
				if (logger != null)
				{
					logger.Error<Exception>(ex.Message, ex);
				}
			}
		}
	}
}
