using System;
using VisioForge.Shared;
using VisioForge.Types;
namespace VisioForge.MediaFramework.DSP.DirectSound
{
	/// <summary>
	/// Wraps the standard DirectSound chorus DMO. Settings are kept here, clamped to the DMO's
	/// ranges, and pushed to the effect before the next buffer.
	/// </summary>
	public class DSChorus : DMOBaseFilter
	{
		private DSFXChorus parameters = new DSFXChorus { fWetDryMix = 50f, fDepth = 10f, fFeedback = 25f, fFrequency = 1.1f, lWaveform = 1, fDelay = 16f, lPhase = 3 };
		private bool parametersChanged;
		private IDirectSoundFXChorus chorus;

		public DSChorus(bool enabled)
			: base(enabled)
		{
		}

		/// <summary>0..100 percent.</summary>
		public float WetDryMix
		{
			get { return parameters.fWetDryMix; }
			set { parameters.fWetDryMix = Math.Max(0f, Math.Min(100f, value)); parametersChanged = true; }
		}

		/// <summary>0..100 percent.</summary>
		public float Depth
		{
			get { return parameters.fDepth; }
			set { parameters.fDepth = Math.Max(0f, Math.Min(100f, value)); parametersChanged = true; }
		}

		/// <summary>-99..99 percent.</summary>
		public float Feedback
		{
			get { return parameters.fFeedback; }
			set { parameters.fFeedback = Math.Max(-99f, Math.Min(99f, value)); parametersChanged = true; }
		}

		/// <summary>0..10 Hz.</summary>
		public float Frequency
		{
			get { return parameters.fFrequency; }
			set { parameters.fFrequency = Math.Max(0f, Math.Min(10f, value)); parametersChanged = true; }
		}

		/// <summary>0..20 ms.</summary>
		public float Delay
		{
			get { return parameters.fDelay; }
			set { parameters.fDelay = Math.Max(0f, Math.Min(20f, value)); parametersChanged = true; }
		}

		public DSChorusWaveForm Waveform
		{
			get { return (DSChorusWaveForm)parameters.lWaveform; }
			set { parameters.lWaveform = (int)value; parametersChanged = true; }
		}

		public DSChorusPhase Phase
		{
			get { return (DSChorusPhase)parameters.lPhase; }
			set { parameters.lPhase = (int)value; parametersChanged = true; }
		}

		public override void Init(AudioFormat format, int sampleRate, byte channels)
		{
			base.Init(format, sampleRate, channels);
			InitDMO(AudioEffects.Guids.GUID_DSFX_STANDARD_CHORUS);
			InitDS(fSampleRate, fBits, fChannels, fFloat);
			chorus = pDMO as IDirectSoundFXChorus;
			if (parametersChanged)
			{
				ApplyParameters();
			}
		}

		private void ApplyParameters()
		{
			// With no DMO the settings stay here until one exists.
			if (chorus == null)
			{
				return;
			}

			UnmanagedDS.SetParams(chorus, parameters);
			chorus.GetAllParameters(out parameters);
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
