/*
 * Wraps the standard DirectSound flanger DMO as an audio filter. Each public property clamps its
 * value into a fixed range, stores it in a field and marks the settings dirty. Init creates the
 * effect, then either pushes settings made earlier or loads the effect's current values into the
 * fields. Process sends dirty settings before handing each buffer to the base filter. Every send
 * is followed by a read-back, so the fields end up holding what the effect reports.
 */
using VisioForge.Shared;
using VisioForge.Types;
namespace VisioForge.MediaFramework.DSP.DirectSound
{
	public class DSFlanger : DMOBaseFilter
	{
		/// <summary>
		/// Cached settings, written by the setters and overwritten by GetParameters; the getters
		/// return these and never query the effect.
		/// </summary>
		private float wetDryMix;
		private float depth;
		private float feedback;
		private float frequency;
		private DSFlangerWaveForm waveform;
		private float delay;
		private int phase;
		/// <summary>
		/// Set by every setter and cleared only in Process after a send, so several changes between
		/// buffers go out as one send.
		/// </summary>
		private bool parametersChanged;
		/// <summary>
		/// Null until Init; the as-cast also yields null if the created object lacks this
		/// interface.
		/// </summary>
		private IDirectSoundFXFlanger flanger;
		public float WetDryMix
		{
			get
			{
				return GetWetDryMix();
			}
			set
			{
				SetWetDryMix(value);
			}
		}

		public float Depth
		{
			get
			{
				return GetDepth();
			}
			set
			{
				SetDepth(value);
			}
		}

		public float Feedback
		{
			get
			{
				return GetFeedback();
			}
			set
			{
				SetFeedback(value);
			}
		}

		public float Frequency
		{
			get
			{
				return GetFrequency();
			}
			set
			{
				SetFrequency(value);
			}
		}

		public DSFlangerWaveForm Waveform
		{
			get
			{
				return GetWaveform();
			}
			set
			{
				SetWaveform(value);
			}
		}

		public float Delay
		{
			get
			{
				return GetDelay();
			}
			set
			{
				SetDelay(value);
			}
		}

		public int Phase
		{
			get
			{
				return GetPhase();
			}
			set
			{
				SetPhase(value);
			}
		}

		public DSFlanger(bool enabled)
			: base(enabled)
		{
		}

		public override void Init(AudioFormat format, int sampleRate, byte channels)
		{
			base.Init(format, sampleRate, channels);
			InitDMO(AudioEffects.Guids.GUID_DSFX_STANDARD_FLANGER);
			InitDS(fSampleRate, fBits, fChannels, fFloat);
			flanger = pDMO as IDirectSoundFXFlanger;
			// Settings made before Init are held here, because the effect object does not exist
			// until InitDMO. Without them the fields take the effect's values, which a later setter
			// then sends back unchanged beside its own.
			if (parametersChanged)
			{
				// parametersChanged is not cleared here, so the first Process call sends the same
				// values again.
				ApplyParameters();
			}
			else if (flanger != null)
			{
				GetParameters();
			}
		}

		private void SetWetDryMix(float dryMix)
		{
			float value;
			// Range 0 to 100, e.g. 130 is stored as 100 and -5 as 0.
			if (dryMix > 100f)
			{
				value = 100f;
			}
			else if (dryMix < 0f)
			{
				value = 0f;
			}
			else
			{
				value = dryMix;
			}
			wetDryMix = value;
			parametersChanged = true;
		}

		private float GetWetDryMix()
		{
			return wetDryMix;
		}

		private void SetDepth(float depth)
		{
			float value;
			if (depth > 100f)
			{
				value = 100f;
			}
			else if (depth < 0f)
			{
				value = 0f;
			}
			else
			{
				value = depth;
			}
			this.depth = value;
			parametersChanged = true;
		}

		private float GetDepth()
		{
			return depth;
		}

		private void SetFeedback(float feedback)
		{
			// Unlike the other settings this one accepts negatives: 150 is stored as 99 and -120
			// as -99.
			if (feedback > 99f)
			{
				this.feedback = 99f;
			}
			else if (feedback < -99f)
			{
				this.feedback = -99f;
			}
			else
			{
				this.feedback = feedback;
			}
			parametersChanged = true;
		}

		private float GetFeedback()
		{
			return feedback;
		}

		private void SetFrequency(float frequency)
		{
			// Range 0 to 10, e.g. 12.5 is stored as 10.
			float value;
			if (frequency > 10f)
			{
				value = 10f;
			}
			else if (frequency < 0f)
			{
				value = 0f;
			}
			else
			{
				value = frequency;
			}
			this.frequency = value;
			parametersChanged = true;
		}

		private float GetFrequency()
		{
			return frequency;
		}

		private void SetWaveform(DSFlangerWaveForm waveform)
		{
			DSFlangerWaveForm value;
			// Compared by enum order: anything after Sin becomes Sin and anything before Triangle
			// becomes Triangle.
			if (waveform > DSFlangerWaveForm.Sin)
			{
				value = DSFlangerWaveForm.Sin;
			}
			else if (waveform < DSFlangerWaveForm.Triangle)
			{
				value = DSFlangerWaveForm.Triangle;
			}
			else
			{
				value = waveform;
			}
			this.waveform = value;
			parametersChanged = true;
		}

		private DSFlangerWaveForm GetWaveform()
		{
			return waveform;
		}

		private void SetDelay(float delay)
		{
			float value;
			// Range 0 to 4, e.g. 6 is stored as 4.
			if (delay > 4f)
			{
				value = 4f;
			}
			else if (delay < 0f)
			{
				value = 0f;
			}
			else
			{
				value = delay;
			}
			this.delay = value;
			parametersChanged = true;
		}

		private float GetDelay()
		{
			return delay;
		}

		private void SetPhase(int phase)
		{
			int value;
			// Integer range 0 to 4, e.g. -1 is stored as 0.
			if (phase > 4)
			{
				value = 4;
			}
			else if (phase < 0)
			{
				value = 0;
			}
			else
			{
				value = phase;
			}
			this.phase = value;
			parametersChanged = true;
		}

		private int GetPhase()
		{
			return phase;
		}

		private void GetParameters()
		{
			DSFXFlanger parameters;
			// Copies the effect's values into the fields with no clamping; the waveform integer is
			// cast straight to the enum.
			flanger.GetAllParameters(out parameters);
			wetDryMix = parameters.WetDryMix;
			depth = parameters.Depth;
			feedback = parameters.Feedback;
			frequency = parameters.Frequency;
			waveform = (DSFlangerWaveForm)parameters.Waveform;
			delay = parameters.Delay;
			phase = parameters.Phase;
		}

		private void ApplyParameters()
		{
			DSFXFlanger parameters;
			// Starts from the effect's current structure, then overwrites all seven members with
			// the cached values.
			flanger.GetAllParameters(out parameters);
			parameters.WetDryMix = wetDryMix;
			parameters.Depth = depth;
			parameters.Feedback = feedback;
			parameters.Frequency = frequency;
			parameters.Waveform = (int)waveform;
			parameters.Delay = delay;
			parameters.Phase = phase;
			UnmanagedDS.SetParams(flanger, parameters);
			// Reading back after the send makes the getters show what the effect reports, not just
			// what was requested.
			GetParameters();
		}

		public override bool Process(nint buffer, int bufferSize, long currentTime)
		{
			// Pending settings are sent on the processing path, so a property change takes effect
			// from the next buffer.
			if (parametersChanged)
			{
				ApplyParameters();
				parametersChanged = false;
			}
			return base.Process(buffer, bufferSize, currentTime);
		}
	}
}
