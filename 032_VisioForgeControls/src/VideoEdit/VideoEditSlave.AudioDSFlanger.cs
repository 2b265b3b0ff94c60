/*
 * Sets the flanger parameters of the effect filter numbered id, on one audio stream or on all of
 * them. The eight effect lists are gathered into an array, the stream index picks one of them or
 * -1 picks all, and each picked list that holds a filter at id gets all seven values.
 */
using System;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.VideoEdit
{
	public sealed partial class VideoEditSlave : IDisposable
	{
		public void Audio_Effects_DS_Flanger(int streamIndex, int id, float delay, float depth, float feedback, float frequency, int phase, bool waveformTriangle, float wetDryMix)
		{
			if (Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(1092))
			{
				try
				{
					// Index 0 holds the first field; indexes 1 to 7 hold the numbered stream
					// lists.
					DSAudioEffects[] effects = new DSAudioEffects[]
					{
						this.Bv9JHJlWTR,
						this.audioStreamEffects1,
						this.audioStreamEffects2,
						this.audioStreamEffects3,
						this.audioStreamEffects4,
						this.audioStreamEffects5,
						this.audioStreamEffects6,
						this.audioStreamEffects7
					};

					// Valid values run from -1 to 7; anything else changes nothing.
					if (streamIndex < -1 || streamIndex >= effects.Length)
					{
						return;
					}

					for (int i = 0; i < effects.Length; i++)
					{
						if (streamIndex != -1 && streamIndex != i)
						{
							continue;
						}

						DSAudioEffects effect = effects[i];
						// Lists with too few filters are skipped, so one call can update some
						// streams and leave others unchanged.
						if (id >= effect.Filters_Count())
						{
							continue;
						}

						var filter = effect.Filters_Get(id);
						filter.DS_Flanger_Delay = delay;
						filter.DS_Flanger_Depth = depth;
						filter.DS_Flanger_Feedback = feedback;
						filter.DS_Flanger_Frequency = frequency;
						filter.DS_Flanger_Phase = phase;
						filter.DS_Flanger_Waveform_Triangle = waveformTriangle;
						filter.DS_Flanger_WetDryMix = wetDryMix;
					}
				}
				catch
				{
				}
			}
		}
	}
}
