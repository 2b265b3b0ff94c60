/*
 * Wraps a DirectSound compressor DMO as an audio filter and keeps six parameter values that
 * callers set through clamping properties. Each setter clamps its value, stores it, sets its bit
 * in FSetMask and flags a pending change. Init creates the DMO, binds the compressor interface and
 * applies any pending values. Process applies pending values before handing each buffer to the
 * base class. ApplyParameters merges only the fields that were set into the effect's current
 * settings, then reads all six back into the cached fields.
 */
using System;

namespace VisioForge.MediaFramework.DSP.DirectSound
{
    public class DSCompressor : DMOBaseFilter
    {
        private System.Single m_Gain;
        private System.Single m_Attack;
        private System.Single m_Release;
        private System.Single m_Threshold;
        private System.Single m_Ratio;
        private System.Single m_PreDelay;

        /// <summary>
        /// Every setter sets this flag, and only Process clears it. Values set before Init
        /// therefore stay pending until Init applies them.
        /// </summary>
        private bool FParamsChanged = false;

        /// <summary>
        /// One bit per setter that has run; fields never set keep the value read from the effect.
        /// </summary>
        private int FSetMask = 0;

        /// <summary>
        /// Stays null until Init runs. ApplyParameters and GetParameters call through it, so Init
        /// must run before Process applies any pending change.
        /// </summary>
        private VisioForge.Shared.IDirectSoundFXCompressor fDSCompressor;

        /// <summary>
        /// The six cached values start at 0. Until an apply reads them back from the effect, a
        /// getter for a parameter that was never set returns 0.
        /// </summary>
        public DSCompressor(System.Boolean enabled) : base(enabled)
        {
            FParamsChanged = false;
        }

        // Gain ranges from -60.0 to 60.0.
        public System.Single Gain
        {
            get => GetGain();
            set
            {
                SetGain(value);
            }
        }

        // Attack ranges from 0.01 to 500.0.
        public System.Single Attack
        {
            get => GetAttack();
            set
            {
                SetAttack(value);
            }
        }

        // Release ranges from 50.0 to 3000.0.
        public System.Single Release
        {
            get => GetRelease();
            set
            {
                SetRelease(value);
            }
        }

        // Threshold ranges from -60.0 to 0.0.
        public System.Single Threshold
        {
            get => GetThreshold();
            set
            {
                SetThreshold(value);
            }
        }

        // Ratio ranges from 1.0 to 100.0.
        public System.Single Ratio
        {
            get => GetRatio();
            set
            {
                SetRatio(value);
            }
        }

        // PreDelay ranges from 0.0 to 4.0.
        public System.Single PreDelay
        {
            get => GetPredelay();
            set
            {
                SetPredelay(value);
            }
        }

        public override void Init(
            VisioForge.Types.AudioFormat format,
            System.Int32 sampleRate,
            System.Byte channels
            )
        {
            base.Init(
                format,
                sampleRate,
                channels
                );

            // InitDS then configures the new DMO with the format fields that the base class holds
            // after base.Init.
            InitDMO(AudioEffects.Guids.GUID_DSFX_STANDARD_COMPRESSOR);

            InitDS(
                fSampleRate,
                fBits,
                fChannels,
                fFloat
                );

            // The "as" cast gives null if the DMO does not expose the compressor interface.
            fDSCompressor = pDMO as VisioForge.Shared.IDirectSoundFXCompressor;

            // Init does not clear the flag, so the first Process call applies the same values once
            // more.
            if (FParamsChanged)
            {
                ApplyParameters();
            }
        }

        private void SetGain(
            System.Single gain
            )
        {
            System.Single FGain;
            // Out-of-range input is clamped to the nearest bound. For example, 75 is stored as 60,
            // -80 as -60, and 12.5 stays unchanged.
            if (gain > 60)
                FGain = 60.0f;
            else if (gain < -60)
                FGain = -60.0f;
            else
                FGain = gain;
            m_Gain = FGain;
            // Each setter sets its own bit: Gain 1, Attack 2, Release 4, Threshold 8, Ratio 16,
            // PreDelay 32.
            FSetMask |= 1;
            FParamsChanged = true;
        }

        private System.Single GetGain()
        {
            return m_Gain;
        }

        private void SetAttack(System.Single attack)
        {
            System.Single FAttack;
            // The same clamping applies here: 0.001 becomes 0.01 and 800 becomes 500.
            if (attack > 500)
                FAttack = 500;
            else if (attack < 0.01f)
                FAttack = 0.01f;
            else
                FAttack = attack;
            m_Attack = FAttack;
            FSetMask |= 2;
            FParamsChanged = true;
        }

        private System.Single GetAttack()
        {
            return m_Attack;
        }

        private void SetRelease(System.Single release)
        {
            System.Single FRelease;
            if (release > 3000)
                FRelease = 3000;
            else if (release < 50)
                FRelease = 50;
            else
                FRelease = release;
            m_Release = FRelease;
            FSetMask |= 4;
            FParamsChanged = true;
        }

        private System.Single GetRelease()
        {
            return m_Release;
        }

        private void SetThreshold(System.Single threshold)
        {
            System.Single FThreshold;
            // Threshold can only be zero or negative, so a positive input such as 3 is stored as
            // 0.
            if (threshold > 0)
                FThreshold = 0;
            else if (threshold < -60)
                FThreshold = -60;
            else
                FThreshold = threshold;
            m_Threshold = FThreshold;
            FSetMask |= 8;
            FParamsChanged = true;
        }

        private System.Single GetThreshold()
        {
            return m_Threshold;
        }

        private void SetRatio(System.Single ratio)
        {
            System.Single FRatio;
            if (ratio > 100)
                FRatio = 100;
            else if (ratio < 1)
                FRatio = 1;
            else
                FRatio = ratio;
            m_Ratio = FRatio;
            FSetMask |= 16;
            FParamsChanged = true;
        }

        private System.Single GetRatio()
        {
            return m_Ratio;
        }

        private void SetPredelay(System.Single predelay)
        {
            System.Single FPreDelay;
            if (predelay > 4)
                FPreDelay = 4;
            else if (predelay < 0)
                FPreDelay = 0;
            else
                FPreDelay = predelay;

            m_PreDelay = FPreDelay;
            FSetMask |= 32;
            FParamsChanged = true;
        }

        private System.Single GetPredelay()
        {
            return m_PreDelay;
        }

        /// <summary>
        /// Overwrites all six cached fields with the effect's values, whether or not each one was
        /// set.
        /// </summary>
        private void GetParameters()
        {
            VisioForge.Shared.DSFXCompressor FParam;
            fDSCompressor.GetAllParameters(out FParam);
            m_Gain = FParam.Gain;
            m_Attack = FParam.Attack;
            m_Release = FParam.Release;
            m_Threshold = FParam.Threshold;
            m_Ratio = FParam.Ratio;
            m_PreDelay = FParam.Predelay;
        }

        private void ApplyParameters()
        {
            VisioForge.Shared.DSFXCompressor FParam = new VisioForge.Shared.DSFXCompressor();
            // Reads the current settings first so every field of the struct holds a value from the
            // effect before the cached ones that were set overwrite it.
            fDSCompressor.GetAllParameters(out FParam);
            // For example, if only Ratio was set to 4, FSetMask is 16. The struct then sends 4 for
            // Ratio, and the other five fields keep the values just read from the effect.
            if ((FSetMask & 1) != 0) FParam.Gain = m_Gain;
            if ((FSetMask & 2) != 0) FParam.Attack = m_Attack;
            if ((FSetMask & 4) != 0) FParam.Release = m_Release;
            if ((FSetMask & 8) != 0) FParam.Threshold = m_Threshold;
            if ((FSetMask & 16) != 0) FParam.Ratio = m_Ratio;
            if ((FSetMask & 32) != 0) FParam.Predelay = m_PreDelay;

            // After this step, GetParameters reads the effect's values back. The getters then
            // return those values, including any the effect adjusted and the ones never set.
            UnmanagedDS.SetParams(fDSCompressor, FParam);
            GetParameters();
        }

        public override System.Boolean Process(
            System.IntPtr buffer,
            System.Int32 bufferSize,
            System.Int64 currentTime
            )
        {
            // Checking the flag here means a change made between buffers takes effect on the next
            // buffer. FSetMask is never cleared, so every later apply rewrites all fields that
            // were ever set, using their read-back values.
            if (FParamsChanged)
            {
                ApplyParameters();
                FParamsChanged = false;
            }
            return base.Process(
                buffer,
                bufferSize,
                currentTime
                );
        }
    }
}
