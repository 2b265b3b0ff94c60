using System;
using VisioForge.Shared;
using VisioForge.Types;
namespace VisioForge.MediaFramework.DSP.DirectSound
{
	/// <summary>
	/// Wraps the standard DirectSound parametric equalizer DMO (one band). Settings are kept here,
	/// clamped to the DMO's ranges, and pushed to the effect before the next buffer.
	/// </summary>
	public class DSParamEQ : DMOBaseFilter
	{
		private DSFXParamEq parameters = new DSFXParamEq { fCenter = 8000f, fBandwidth = 12f, fGain = 0f };
		private bool parametersChanged;
		private IDirectSoundFXParamEq paramEq;

		public DSParamEQ(bool enabled)
			: base(enabled)
		{
		}

		/// <summary>Centre frequency, 80..16000 Hz.</summary>
		public float Center
		{
			get { return parameters.fCenter; }
			set { parameters.fCenter = Math.Max(80f, Math.Min(16000f, value)); parametersChanged = true; }
		}

		/// <summary>Bandwidth in semitones, 1..36.</summary>
		public float Bandwidth
		{
			get { return parameters.fBandwidth; }
			set { parameters.fBandwidth = Math.Max(1f, Math.Min(36f, value)); parametersChanged = true; }
		}

		/// <summary>Gain in dB, -15..15.</summary>
		public float Gain
		{
			get { return parameters.fGain; }
			set { parameters.fGain = Math.Max(-15f, Math.Min(15f, value)); parametersChanged = true; }
		}

		public override void Init(AudioFormat format, int sampleRate, byte channels)
		{
			base.Init(format, sampleRate, channels);
			InitDMO(AudioEffects.Guids.GUID_DSFX_STANDARD_PARAMEQ);
			InitDS(fSampleRate, fBits, fChannels, fFloat);
			paramEq = pDMO as IDirectSoundFXParamEq;
			if (parametersChanged)
			{
				ApplyParameters();
			}
		}

		private void ApplyParameters()
		{
			if (paramEq == null)
			{
				return;
			}

			UnmanagedDS.SetParams(paramEq, parameters);
			paramEq.GetAllParameters(out parameters);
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
