using System;
using VisioForge.MediaFramework.DSP;
using Serilog;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
		public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
		{
			/// <summary>
			/// Applies a 3D sound volume to the filter at position id in one audio chain, or in all
			/// four when streamIndex is -1. Out-of-range input is ignored silently and exceptions
			/// are only logged, so callers get no failure signal.
			/// </summary>
			public void Audio_Effects_Sound3D(int streamIndex, int id, int volume)
			{
				try
				{
					// Only -1 or 0 up to F283eIbxsf - 1 gets past this. Any other value returns
					// without changing anything.
					if ((streamIndex >= this.F283eIbxsf || streamIndex < 0) && streamIndex != -1)
					{
						return;
					}

					// Each of the four chains is checked on its own, so a null chain or a short
					// filter list skips only that chain. An exception in one chain leaves the
					// later chains unchanged, because control jumps to the catch.
					if (streamIndex == -1)
					{
						// The exact type comparison means a subclass of Sound3D at this position
						// is not updated. A negative id passes the count check, and whatever the
						// indexer then throws ends in the catch below.
						if (this.eMCzWLdXR != null && id < this.eMCzWLdXR.Filters.Count && this.eMCzWLdXR.Filters[id].GetType() == typeof(Sound3D))
						{
							((Sound3D)this.eMCzWLdXR.Filters[id]).Volume = (uint)volume;
						}

						if (this.s3I3YSHc5x != null && id < this.s3I3YSHc5x.Filters.Count && this.s3I3YSHc5x.Filters[id].GetType() == typeof(Sound3D))
						{
							((Sound3D)this.s3I3YSHc5x.Filters[id]).Volume = (uint)volume;
						}

						if (this.SMt33byQ6s != null && id < this.SMt33byQ6s.Filters.Count && this.SMt33byQ6s.Filters[id].GetType() == typeof(Sound3D))
						{
							((Sound3D)this.SMt33byQ6s.Filters[id]).Volume = (uint)volume;
						}

						if (this.jBi3KkN7ef != null && id < this.jBi3KkN7ef.Filters.Count && this.jBi3KkN7ef.Filters[id].GetType() == typeof(Sound3D))
						{
							((Sound3D)this.jBi3KkN7ef.Filters[id]).Volume = (uint)volume;
						}

						return;
					}

					// An index that passes the guard but is above 3 matches no case and does
					// nothing.
					switch (streamIndex)
					{
					case 0:
						if (this.eMCzWLdXR != null && id < this.eMCzWLdXR.Filters.Count && this.eMCzWLdXR.Filters[id].GetType() == typeof(Sound3D))
						{
							((Sound3D)this.eMCzWLdXR.Filters[id]).Volume = (uint)volume;
						}
						break;
					case 1:
						if (this.s3I3YSHc5x != null && id < this.s3I3YSHc5x.Filters.Count && this.s3I3YSHc5x.Filters[id].GetType() == typeof(Sound3D))
						{
							((Sound3D)this.s3I3YSHc5x.Filters[id]).Volume = (uint)volume;
						}
						break;
					case 2:
						if (this.SMt33byQ6s != null && id < this.SMt33byQ6s.Filters.Count && this.SMt33byQ6s.Filters[id].GetType() == typeof(Sound3D))
						{
							((Sound3D)this.SMt33byQ6s.Filters[id]).Volume = (uint)volume;
						}
						break;
					case 3:
						if (this.jBi3KkN7ef != null && id < this.jBi3KkN7ef.Filters.Count && this.jBi3KkN7ef.Filters[id].GetType() == typeof(Sound3D))
						{
							((Sound3D)this.jBi3KkN7ef.Filters[id]).Volume = (uint)volume;
						}
						break;
					}
				}
				catch (Exception ex)
				{
					// With no logger set, the exception is swallowed with no trace.
					ILogger ilogger = this.mVqdKCY8OM;
					if (ilogger != null)
					{
						ilogger.Error(ex.Message, ex);
					}
				}
			}

			/// <summary>
			/// Sets the tempo value of the filter at position id. It follows the same stream
			/// selection, guard and logging rules as Audio_Effects_Sound3D.
			/// </summary>
			public void Audio_Effects_Tempo(int streamIndex, int id, int tempo)
			{
				try
				{
					if ((streamIndex >= this.F283eIbxsf || streamIndex < 0) && streamIndex != -1)
					{
						return;
					}

					if (streamIndex == -1)
					{
						// Only a filter whose runtime type is exactly Tempo is changed. The value
						// is passed through without any range check here.
						if (this.eMCzWLdXR != null && id < this.eMCzWLdXR.Filters.Count && this.eMCzWLdXR.Filters[id].GetType() == typeof(Tempo))
						{
							((Tempo)this.eMCzWLdXR.Filters[id]).Value = tempo;
						}

						if (this.s3I3YSHc5x != null && id < this.s3I3YSHc5x.Filters.Count && this.s3I3YSHc5x.Filters[id].GetType() == typeof(Tempo))
						{
							((Tempo)this.s3I3YSHc5x.Filters[id]).Value = tempo;
						}

						if (this.SMt33byQ6s != null && id < this.SMt33byQ6s.Filters.Count && this.SMt33byQ6s.Filters[id].GetType() == typeof(Tempo))
						{
							((Tempo)this.SMt33byQ6s.Filters[id]).Value = tempo;
						}

						if (this.jBi3KkN7ef != null && id < this.jBi3KkN7ef.Filters.Count && this.jBi3KkN7ef.Filters[id].GetType() == typeof(Tempo))
						{
							((Tempo)this.jBi3KkN7ef.Filters[id]).Value = tempo;
						}

						return;
					}

					switch (streamIndex)
					{
					case 0:
						if (this.eMCzWLdXR != null && id < this.eMCzWLdXR.Filters.Count && this.eMCzWLdXR.Filters[id].GetType() == typeof(Tempo))
						{
							((Tempo)this.eMCzWLdXR.Filters[id]).Value = tempo;
						}
						break;
					case 1:
						if (this.s3I3YSHc5x != null && id < this.s3I3YSHc5x.Filters.Count && this.s3I3YSHc5x.Filters[id].GetType() == typeof(Tempo))
						{
							((Tempo)this.s3I3YSHc5x.Filters[id]).Value = tempo;
						}
						break;
					case 2:
						if (this.SMt33byQ6s != null && id < this.SMt33byQ6s.Filters.Count && this.SMt33byQ6s.Filters[id].GetType() == typeof(Tempo))
						{
							((Tempo)this.SMt33byQ6s.Filters[id]).Value = tempo;
						}
						break;
					case 3:
						if (this.jBi3KkN7ef != null && id < this.jBi3KkN7ef.Filters.Count && this.jBi3KkN7ef.Filters[id].GetType() == typeof(Tempo))
						{
							((Tempo)this.jBi3KkN7ef.Filters[id]).Value = tempo;
						}
						break;
					}
				}
				catch (Exception ex)
				{
					ILogger ilogger = this.mVqdKCY8OM;
					if (ilogger != null)
					{
						ilogger.Error(ex.Message, ex);
					}
				}
			}

			/// <summary>
			/// Sets frequency, separation and volume on a TrebleEnhancer filter. It uses the same
			/// stream selection and error handling as the other effect setters.
			/// </summary>
			public void Audio_Effects_TrebleEnhancer(int streamIndex, int id, int frequency, bool separate, int volume)
			{
				try
				{
					if ((streamIndex >= this.F283eIbxsf || streamIndex < 0) && streamIndex != -1)
					{
						return;
					}

					if (streamIndex == -1)
					{
						if (this.eMCzWLdXR != null && id < this.eMCzWLdXR.Filters.Count && this.eMCzWLdXR.Filters[id].GetType() == typeof(TrebleEnhancer))
						{
							((TrebleEnhancer)this.eMCzWLdXR.Filters[id]).SetFrequency(frequency);
							((TrebleEnhancer)this.eMCzWLdXR.Filters[id]).Separate = separate;
							((TrebleEnhancer)this.eMCzWLdXR.Filters[id]).SetVolume((ushort)volume);
						}

						if (this.s3I3YSHc5x != null && id < this.s3I3YSHc5x.Filters.Count && this.s3I3YSHc5x.Filters[id].GetType() == typeof(TrebleEnhancer))
						{
							((TrebleEnhancer)this.s3I3YSHc5x.Filters[id]).SetFrequency(frequency);
							((TrebleEnhancer)this.s3I3YSHc5x.Filters[id]).Separate = separate;
							((TrebleEnhancer)this.s3I3YSHc5x.Filters[id]).SetVolume((ushort)volume);
						}

						if (this.SMt33byQ6s != null && id < this.SMt33byQ6s.Filters.Count && this.SMt33byQ6s.Filters[id].GetType() == typeof(TrebleEnhancer))
						{
							((TrebleEnhancer)this.SMt33byQ6s.Filters[id]).SetFrequency(frequency);
							((TrebleEnhancer)this.SMt33byQ6s.Filters[id]).Separate = separate;
							((TrebleEnhancer)this.SMt33byQ6s.Filters[id]).SetVolume((ushort)volume);
						}

						if (this.jBi3KkN7ef != null && id < this.jBi3KkN7ef.Filters.Count && this.jBi3KkN7ef.Filters[id].GetType() == typeof(TrebleEnhancer))
						{
							((TrebleEnhancer)this.jBi3KkN7ef.Filters[id]).SetFrequency(frequency);
							((TrebleEnhancer)this.jBi3KkN7ef.Filters[id]).Separate = separate;
							((TrebleEnhancer)this.jBi3KkN7ef.Filters[id]).SetVolume((ushort)volume);
						}

						return;
					}

					switch (streamIndex)
					{
					case 0:
						if (this.eMCzWLdXR != null && id < this.eMCzWLdXR.Filters.Count && this.eMCzWLdXR.Filters[id].GetType() == typeof(TrebleEnhancer))
						{
							((TrebleEnhancer)this.eMCzWLdXR.Filters[id]).SetFrequency(frequency);
							((TrebleEnhancer)this.eMCzWLdXR.Filters[id]).Separate = separate;
							((TrebleEnhancer)this.eMCzWLdXR.Filters[id]).SetVolume((ushort)volume);
						}
						break;
					case 1:
						if (this.s3I3YSHc5x != null && id < this.s3I3YSHc5x.Filters.Count && this.s3I3YSHc5x.Filters[id].GetType() == typeof(TrebleEnhancer))
						{
							((TrebleEnhancer)this.s3I3YSHc5x.Filters[id]).SetFrequency(frequency);
							((TrebleEnhancer)this.s3I3YSHc5x.Filters[id]).Separate = separate;
							((TrebleEnhancer)this.s3I3YSHc5x.Filters[id]).SetVolume((ushort)volume);
						}
						break;
					case 2:
						if (this.SMt33byQ6s != null && id < this.SMt33byQ6s.Filters.Count && this.SMt33byQ6s.Filters[id].GetType() == typeof(TrebleEnhancer))
						{
							((TrebleEnhancer)this.SMt33byQ6s.Filters[id]).SetFrequency(frequency);
							((TrebleEnhancer)this.SMt33byQ6s.Filters[id]).Separate = separate;
							((TrebleEnhancer)this.SMt33byQ6s.Filters[id]).SetVolume((ushort)volume);
						}
						break;
					case 3:
						if (this.jBi3KkN7ef != null && id < this.jBi3KkN7ef.Filters.Count && this.jBi3KkN7ef.Filters[id].GetType() == typeof(TrebleEnhancer))
						{
							((TrebleEnhancer)this.jBi3KkN7ef.Filters[id]).SetFrequency(frequency);
							((TrebleEnhancer)this.jBi3KkN7ef.Filters[id]).Separate = separate;
							((TrebleEnhancer)this.jBi3KkN7ef.Filters[id]).SetVolume((ushort)volume);
						}
						break;
					}
				}
				catch (Exception ex)
				{
					ILogger ilogger = this.mVqdKCY8OM;
					if (ilogger != null)
					{
						ilogger.Error(ex.Message, ex);
					}
				}
			}
	}
}
