using System;
using System.Linq;
using VisioForge.Types;

namespace VisioForge.MediaFramework.DSP.DirectSound
{
    /// <summary>
    /// Echo effect from DirectSound.
    /// </summary>
    public class DSEcho : DMOBaseFilter
    {
        #region Properties
        /// <summary>
        /// Percentage mix of the wet (processed) sound mixed with the dry (original) sound.
        /// </summary>
        public float WetDryMix
        {
            get { return GetWetDryMix(); }
            set { SetWetDryMix(value); }
        }

        /// <summary>
        /// Percentage amount of output signal mixed back into the input.
        /// </summary>
        public float Feedback
        {
            get { return GetFeedback(); }
            set { SetFeedback(value); }
        }

        /// <summary>
        /// Delay for the left channel, in milliseconds.
        /// </summary>
        public float LeftDelay
        {
            get { return GetLeftDelay(); }
            set { SetLeftDelay(value); }
        }

        /// <summary>
        /// Delay for the right channel, in milliseconds.
        /// </summary>
        public float RightDelay
        {
            get { return GetRightDelay(); }
            set { SetRightDelay(value); }
        }

        /// <summary>
        /// Initial ping-pong direction.
        /// </summary>
        public int PanDelay
        {
            get { return GetPanDelay(); }
            set { SetPanDelay(value); }
        }
        #endregion

        #region Methods
        #region Init

        /// <summary>
        /// Init DMO filter.
        /// </summary>
        /// <param name="format">Sample format.</param>
        /// <param name="sampleRate">Sampling rate.</param>
        /// <param name="channels">Channels count.</param>
        public override void Init(AudioFormat format, int sampleRate, byte channels)
        {
            // The base Init sets fSampleRate, fBits, fChannels and fFloat, which InitDS uses next.
            base.Init(format, sampleRate, channels);

            // The DMO must exist before InitDS and the cast, both of which use pDMO.
            InitDMO(AudioEffects.Guids.GUID_DSFX_STANDARD_ECHO);
            
            InitDS(fSampleRate, fBits, fChannels, fFloat);

            // Bind the filter interface
            m_dsProcessFX = this.pDMO as VisioForge.Shared.IDirectSoundFXEcho;     

            // Update any new parameters
            if (needReset == true)
            {
                ApplyParameters();
            }
        }
        #endregion
        #region Setters

        /// <summary>
        /// Percentage mix of the wet (processed) sound mixed with the dry (original) sound.
        /// </summary>
        /// <param name="wetDryMix">Value.</param>
        private void SetWetDryMix(float wetDryMix)
        {
            // Wet/dry mix is a percentage clamped to 0..100; for example 120 becomes 100.
            if (wetDryMix > 100)
            {
                fWetDryMix = 100.0f;
            }
            else if (wetDryMix < 0)
            {
                fWetDryMix = 0.0f;
            }
            else
            {
                fWetDryMix = wetDryMix;
            }

            // Only marks the change; the engine receives it on the next Init or Process call.
            needReset = true;
        }
        #endregion
        #region Getters

        /// <summary>
        /// Percentage mix of the wet (processed) sound mixed with the dry (original) sound.
        /// </summary>
        /// <returns>Value.</returns>
        private float GetWetDryMix()
        {
            return fWetDryMix;
        }
        #endregion

        #region Setters

        /// <summary>
        /// Percentage amount of output signal mixed back into the input.
        /// </summary>
        /// <param name="feedback">Value.</param>
        private void SetFeedback(float feedback)
        {
            // Feedback is a percentage clamped to 0..100; for example -5 becomes 0.
            if (feedback > 100)
            {
                fFeedback = 100.0f;
            }
            else if (feedback < 0)
            {
                fFeedback = 0.0f;
            }
            else
            {
                fFeedback = feedback;
            }

            needReset = true;
        }
        #endregion
        #region Getters

        /// <summary>
        /// Percentage amount of output signal mixed back into the input.
        /// </summary>
        /// <returns>Value.</returns>
        private float GetFeedback()
        {
            return fFeedback;
        }
        #endregion

        #region Setters

        /// <summary>
        /// Delay for the left channel, in milliseconds.
        /// </summary>
        /// <param name="leftDelay">>Value.</param>
        private void SetLeftDelay(float leftDelay)
        {
            // The left delay is clamped to 1..2000 milliseconds; for example 0 becomes 1 and 3000
            // becomes 2000.
            if (leftDelay > 2000)
            {
                fLeftDelay = 2000;
            }
            else if (leftDelay < 1)
            {
                fLeftDelay = 1;
            }
            else
            {
                fLeftDelay = leftDelay;
            }
            
            needReset = true;
        }
        #endregion
        #region Getters

        /// <summary>
        /// Delay for the left channel, in milliseconds.
        /// </summary>
        /// <returns>>Value.</returns>
        private float GetLeftDelay()
        {
            return fLeftDelay;
        }
        #endregion

        #region Setters

        /// <summary>
        /// Delay for the right channel, in milliseconds.
        /// </summary>
        /// <param name="rightDelay">Value.</param>
        private void SetRightDelay(float rightDelay)
        {
            // The right delay uses the same 1..2000 millisecond range as the left delay.
            if (rightDelay > 2000)
            {
                fRightDelay = 2000;
            }
            else if (rightDelay < 1)
            {
                fRightDelay = 1;
            }
            else
            {
                fRightDelay = rightDelay;
            }

            needReset = true;
        }
        #endregion
        #region Getters

        /// <summary>
        /// Delay for the right channel, in milliseconds.
        /// </summary>
        /// <returns>Value.</returns>
        private float GetRightDelay()
        {
            return fRightDelay;
        }
        #endregion

        #region Setters

        /// <summary>
        /// Initial ping-pong direction.
        /// </summary>
        /// <param name="panDelay">Value.</param>
        private void SetPanDelay(int panDelay)
        {
            // PanDelay is limited to 0 or 1; for example 5 becomes 1 and -3 becomes 0.
            if (panDelay < 0)
            {
                iPanDelay = 0;
            }
            else if (panDelay > 1)
            {
                iPanDelay = 1;
            }
            else
            {
                iPanDelay = panDelay;
            }
            
            needReset = true;
        }
        #endregion
        #region Getters

        /// <summary>
        /// Initial ping-pong direction.
        /// </summary>
        /// <returns>Value.</returns>
        private int GetPanDelay()
        {
            return iPanDelay;
        }
        #endregion

        #region other

        /// <summary>
        /// Get parameters from DirectSound.
        /// </summary>
        private void GetParameters()
        {
            VisioForge.Shared.DSFXEcho Param = new VisioForge.Shared.DSFXEcho();
            // Overwrites all five fields with the engine's values.
            m_dsProcessFX.GetAllParameters(out Param);

            fWetDryMix = Param.WetDryMix;
            fFeedback = Param.Feedback;
            fLeftDelay = Param.LeftDelay;
            fRightDelay = Param.RightDelay;
            iPanDelay = Param.PanDelay;
        }

        /// <summary>
        /// Apply parameters to filter.
        /// </summary>
        private void ApplyParameters()
        {
            VisioForge.Shared.DSFXEcho Param = new VisioForge.Shared.DSFXEcho();
            // Starts from the engine's current struct, so members not assigned below keep their
            // engine values.
            m_dsProcessFX.GetAllParameters(out Param);

            Param.WetDryMix = fWetDryMix;
            Param.Feedback = fFeedback;
            Param.LeftDelay = fLeftDelay;
            Param.RightDelay = fRightDelay;
            Param.PanDelay = iPanDelay;

            // All five echo values go to the engine in one call through UnmanagedDS.SetParams.
            UnmanagedDS.SetParams(m_dsProcessFX, Param);

            // Reads back what the engine holds, so the getters return the engine's values after an
            // apply.
            GetParameters();
        }
        #endregion

        #region Process

        /// <summary>
        /// Process sample.
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="bufferSize"></param>
        /// <param name="currentTime"></param>
        /// <returns></returns>
        public override bool Process(IntPtr buffer, int bufferSize, long currentTime)
        {
            // Update any new parameters
            if (needReset == true)
            {
                // Pending echo settings are applied before base.Process, so this block already
                // uses them.
                ApplyParameters();
                // Cleared only after the apply, so a later setter call is still picked up on the
                // next block.
                needReset = false;
            }

            return base.Process(buffer, bufferSize, currentTime);
        }
        #endregion
        #endregion

        #region Constructors

        /// <summary>
        /// Constructs Echo filter.
        /// </summary>
        /// <param name="enabled">Enable or disable filter.</param>
        public DSEcho(bool enabled) : base(enabled)
        {
        }
        #endregion

        /// <summary>
        /// These defaults (50% mix, 50% feedback, 500 ms delays) are what the getters return until
        /// the first apply or setter call.
        /// </summary>
        private float fWetDryMix = 50.0f;
        private float fFeedback = 50.0f;
        private float fLeftDelay = 500.0f;
        private float fRightDelay = 500.0f;
        private int iPanDelay = 1;
        /// <summary>
        /// Starts false, so Init sends nothing to the engine unless a setter was called first.
        /// </summary>
        private bool needReset = false;
        private VisioForge.Shared.IDirectSoundFXEcho m_dsProcessFX;
    }
}
