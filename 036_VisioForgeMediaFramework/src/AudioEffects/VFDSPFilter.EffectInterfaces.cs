namespace VisioForge.MediaFramework.AudioEffects
{
    using System;

    using VisioForge.MediaFramework.DSP;

    public partial class VFDSPFilter : IDisposable
    {
        // The effect interfaces of the audio effects filter, one per DCFilterType (the DMO effects
        // are read through IDirectSoundFX* casts of the same objects).
        private IDCAmplify bJyFc0A65l6;

        private IDCBandPass aDKFcsqeZe6;

        private IDCChannelOrder saRFcy6155x;

        private IDCDownMix HeUFc9kdIm1;

        private IDCDynamicAmplify ElGFcGhBXqG;

        private IDCEchoDelay tf8FcaKwbbf;

        private IDCEqualizer E8ZFc27VqQY;

        private IDCFlanger esrFcT9wFVx;

        private IDCHighPass iCRFc4xibt3;

        private IDCLowPass TkNFcq2OkVm;

        private IDCNotch lypFcYAwRFN;

        private IDCPhaseInvert gdHFBDESfFT;

        private IDCPhaser tpvFBFufw06;

        private IDCPitchScale u2cFBRFPEnl;

        private IDCPitchShift MpTFBndiaic;

        private IDCSound3D MCQFBl4eokl;

        private IDCTempo kRoFBe59HxX;

        private IDCTrebleEnhancer tTnFBSrn1C4;

        private IDCTrueBass FI9FBC9ehFU;

        private IDCParametricEQ InfFczroNf9;

        private IDCFades PNkFcrNPG94;

        private IDCDMO qqhFcgVuLh9;

        private IDCDMO sWTFchVmdFK;

        private IDCDMO sf4Fc1OGD82;

        private IDCDMO IOIFcHq5KQl;

        private IDCDMO VeXFcvba2ms;

        private IDCDMO wmKFcUvpWVQ;

        private IDCDMO Mv8FcMiyZcf;

        private IDCDMO NZSFc6US5Xk;

        private IDCDMO gE9FcAkYvNm;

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
