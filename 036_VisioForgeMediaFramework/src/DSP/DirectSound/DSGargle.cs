/*
 * Wraps the standard DirectSound gargle DMO as an audio filter with two settings, a rate and a
 * wave shape. The property setters hold both in fields and mark them dirty. Init creates the
 * effect and pushes settings made beforehand. Process sends dirty settings before passing each
 * buffer to the base filter, and each send reads the effect's values back into the fields.
 */
using VisioForge.Shared;
using VisioForge.Types;
namespace VisioForge.MediaFramework.DSP.DirectSound
{
	public class DSGargle : DMOBaseFilter
	{
		private int rateHz;
		private DSGargleWaveForm waveShape;
		private bool parametersChanged;
		private IDirectSoundFXGargle gargle;
		public int RateHz
		{
			get
			{
				return GetRateHz();
			}
			set
			{
				SetRateHz(value);
			}
		}

		public DSGargleWaveForm WaveShape
		{
			get
			{
				return GetWaveShape();
			}
			set
			{
				SetWaveShape(value);
			}
		}

		public DSGargle(bool enabled)
			: base(enabled)
		{
		}

		public override void Init(AudioFormat format, int sampleRate, byte channels)
		{
			base.Init(format, sampleRate, channels);
			InitDMO(AudioEffects.Guids.GUID_DSFX_STANDARD_GARGLE);
			InitDS(fSampleRate, fBits, fChannels, fFloat);
			gargle = pDMO as IDirectSoundFXGargle;
			// With no read-back when nothing was set, RateHz reads 0 until the first send.
			if (parametersChanged)
			{
				ApplyParameters();
			}
		}

		private void SetRateHz(int rate)
		{
			int value;
			// Range 1 to 1000, e.g. 0 becomes 1 and 5000 becomes 1000.
			if (rate > 1000)
			{
				value = 1000;
			}
			else if (rate < 1)
			{
				value = 1;
			}
			else
			{
				value = rate;
			}
			rateHz = value;
			parametersChanged = true;
		}

		private int GetRateHz()
		{
			return rateHz;
		}

		private void SetWaveShape(DSGargleWaveForm waveShape)
		{
			// Only an upper bound: values after SQUARE become SQUARE, and lower values pass
			// unchanged.
			this.waveShape = ((waveShape > DSGargleWaveForm.SQUARE) ? DSGargleWaveForm.SQUARE : waveShape);
			parametersChanged = true;
		}

		private DSGargleWaveForm GetWaveShape()
		{
			return waveShape;
		}

		private void GetParameters()
		{
			DSFXGargle parameters;
			gargle.GetAllParameters(out parameters);
			rateHz = parameters.RateHz;
			waveShape = (DSGargleWaveForm)parameters.WaveShape;
		}

		private void ApplyParameters()
		{
			DSFXGargle parameters;
			gargle.GetAllParameters(out parameters);
			// rateHz is still 0 only if WaveShape alone was set, since the setter never stores
			// below 1. In that case the effect keeps its own rate.
			if (rateHz > 0)
			{
				parameters.RateHz = rateHz;
			}
			parameters.WaveShape = (int)waveShape;
			UnmanagedDS.SetParams(gargle, parameters);
			GetParameters();
		}

		public override bool Process(nint buffer, int bufferSize, long currentTime)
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
