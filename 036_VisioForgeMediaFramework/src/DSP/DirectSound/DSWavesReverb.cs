using System;
using VisioForge.Shared;
using VisioForge.Types;
namespace VisioForge.MediaFramework.DSP.DirectSound
{
	/// <summary>
	/// Wraps the DirectSound waves reverb DMO. Settings are kept here, clamped to the DMO's ranges,
	/// and pushed to the effect before the next buffer.
	/// </summary>
	public class DSWavesReverb : DMOBaseFilter
	{
		private DSFXWavesReverb parameters = new DSFXWavesReverb { fInGain = 0f, fReverbMix = 0f, fReverbTime = 1000f, fHighFreqRTRatio = 0.001f };
		private bool parametersChanged;
		private IDirectSoundFXWavesReverb reverb;

		public DSWavesReverb(bool enabled)
			: base(enabled)
		{
		}

		/// <summary>Input gain in dB, -96..0.</summary>
		public float InGain
		{
			get { return parameters.fInGain; }
			set { parameters.fInGain = Math.Max(-96f, Math.Min(0f, value)); parametersChanged = true; }
		}

		/// <summary>Reverb mix in dB, -96..0.</summary>
		public float ReverbMix
		{
			get { return parameters.fReverbMix; }
			set { parameters.fReverbMix = Math.Max(-96f, Math.Min(0f, value)); parametersChanged = true; }
		}

		/// <summary>Reverb time in ms, 0.001..3000.</summary>
		public float ReverbTime
		{
			get { return parameters.fReverbTime; }
			set { parameters.fReverbTime = Math.Max(0.001f, Math.Min(3000f, value)); parametersChanged = true; }
		}

		/// <summary>High-frequency to reverb time ratio, 0.001..0.999.</summary>
		public float HighFreqRTRatio
		{
			get { return parameters.fHighFreqRTRatio; }
			set { parameters.fHighFreqRTRatio = Math.Max(0.001f, Math.Min(0.999f, value)); parametersChanged = true; }
		}

		public override void Init(AudioFormat format, int sampleRate, byte channels)
		{
			base.Init(format, sampleRate, channels);
			InitDMO(AudioEffects.Guids.GUID_DSFX_WAVES_REVERB);
			InitDS(fSampleRate, fBits, fChannels, fFloat);
			reverb = pDMO as IDirectSoundFXWavesReverb;
			if (parametersChanged)
			{
				ApplyParameters();
			}
		}

		private void ApplyParameters()
		{
			if (reverb == null)
			{
				return;
			}

			UnmanagedDS.SetParams(reverb, parameters);
			reverb.GetAllParameters(out parameters);
		}

		public override bool Process(IntPtr buffer, int bufferSize, long currentTime)
		{
			if (parametersChanged)
			{
				ApplyParameters();
				parametersChanged = false;
			}
			return base.Process(buffer, bufferSize, currentTime);
		}
	}
}
