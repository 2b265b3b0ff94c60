namespace VisioForge.MediaFramework.AudioEffects
{
    using System;

    using VisioForge.MediaFramework.DSP;

    public partial class VFDSPFilter : IDisposable
    {
        // The effect interfaces of the audio effects filter, one per DCFilterType (the DMO effects
        // are read through IDirectSoundFX* casts of the same objects).
        private IDCAmplify amplifyEffect;

        private IDCBandPass bandPassEffect;

        private IDCChannelOrder channelOrderEffect;

        private IDCDownMix downMixEffect;

        private IDCDynamicAmplify dynamicAmplifyEffect;

        private IDCEchoDelay echoDelayEffect;

        private IDCEqualizer equalizerEffect;

        private IDCFlanger flangerEffect;

        private IDCHighPass highPassEffect;

        private IDCLowPass lowPassEffect;

        private IDCNotch notchEffect;

        private IDCPhaseInvert phaseInvertEffect;

        private IDCPhaser phaserEffect;

        private IDCPitchScale pitchScaleEffect;

        private IDCPitchShift pitchShiftEffect;

        private IDCSound3D sound3DEffect;

        private IDCTempo tempoEffect;

        private IDCTrebleEnhancer trebleEnhancerEffect;

        private IDCTrueBass trueBassEffect;

        private IDCParametricEQ parametricEQEffect;

        private IDCFades fadesEffect;

        private IDCDMO dmoChorusEffect;

        private IDCDMO dmoCompressorEffect;

        private IDCDMO dmoDistortionEffect;

        private IDCDMO dmoEchoEffect;

        private IDCDMO dmoFlangerEffect;

        private IDCDMO dmoGargleEffect;

        private IDCDMO dmoI3DL2ReverbEffect;

        private IDCDMO dmoParamEQEffect;

        private IDCDMO dmoWavesReverbEffect;

        public void Dispose()
        {
        }

        /// <summary>
        /// Channel the per-channel getters read (the callers' Audio_Effects_SetCurrentChannel).
        /// </summary>
        public byte Channel { get; set; }

        public DCFilterType FilterType { get; set; }
    }
}
