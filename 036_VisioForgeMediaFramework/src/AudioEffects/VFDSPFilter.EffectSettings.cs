namespace VisioForge.MediaFramework.AudioEffects
{
    using System;

    using VisioForge.MediaFramework.DSP;
    using VisioForge.Shared;

    /// <summary>
    /// The settings of one effect of the audio effects filter. Until the filter hands this effect its
    /// interface (Attach), only FilterType, EnabledDefault and the time window are kept; each other
    /// setter goes straight to the effect interface, per-channel values to the channel in Channel.
    /// </summary>
    public partial class VFDSPFilter
    {
        private delegate void Edit<T>(ref T parameters);

        /// <summary>
        /// Whether the effect starts enabled when the filter creates it.
        /// </summary>
        public bool EnabledDefault { get; set; }

        /// <summary>
        /// Time window in milliseconds; -1/-1 means the whole file.
        /// </summary>
        public int StartTime { get; set; }

        public int StopTime { get; set; }

        /// <summary>
        /// Takes the effect interface the filter created for this FilterType, and switches the effect
        /// on or off as EnabledDefault says.
        /// </summary>
        internal void Attach(object effect)
        {
            switch (this.FilterType)
            {
                case DCFilterType.Amplify: this.bJyFc0A65l6 = (IDCAmplify)effect; break;
                case DCFilterType.BandPass: this.aDKFcsqeZe6 = (IDCBandPass)effect; break;
                case DCFilterType.ChannelOrder: this.saRFcy6155x = (IDCChannelOrder)effect; break;
                case DCFilterType.DownMix: this.HeUFc9kdIm1 = (IDCDownMix)effect; break;
                case DCFilterType.DynamicAmplify: this.ElGFcGhBXqG = (IDCDynamicAmplify)effect; break;
                case DCFilterType.EchoDelay: this.tf8FcaKwbbf = (IDCEchoDelay)effect; break;
                case DCFilterType.Equalizer: this.E8ZFc27VqQY = (IDCEqualizer)effect; break;
                case DCFilterType.Flanger: this.esrFcT9wFVx = (IDCFlanger)effect; break;
                case DCFilterType.HighPass: this.iCRFc4xibt3 = (IDCHighPass)effect; break;
                case DCFilterType.LowPass: this.TkNFcq2OkVm = (IDCLowPass)effect; break;
                case DCFilterType.Notch: this.lypFcYAwRFN = (IDCNotch)effect; break;
                case DCFilterType.PhaseInvert: this.gdHFBDESfFT = (IDCPhaseInvert)effect; break;
                case DCFilterType.Phaser: this.tpvFBFufw06 = (IDCPhaser)effect; break;
                case DCFilterType.PitchScale: this.u2cFBRFPEnl = (IDCPitchScale)effect; break;
                case DCFilterType.PitchShift: this.MpTFBndiaic = (IDCPitchShift)effect; break;
                case DCFilterType.Sound3D: this.MCQFBl4eokl = (IDCSound3D)effect; break;
                case DCFilterType.Tempo: this.kRoFBe59HxX = (IDCTempo)effect; break;
                case DCFilterType.TrebleEnhancer: this.tTnFBSrn1C4 = (IDCTrebleEnhancer)effect; break;
                case DCFilterType.TrueBass: this.FI9FBC9ehFU = (IDCTrueBass)effect; break;
                case DCFilterType.DMOChorus: this.qqhFcgVuLh9 = (IDCDMO)effect; break;
                case DCFilterType.DMOCompressor: this.sWTFchVmdFK = (IDCDMO)effect; break;
                case DCFilterType.DMODistortion: this.sf4Fc1OGD82 = (IDCDMO)effect; break;
                case DCFilterType.DMOEcho: this.IOIFcHq5KQl = (IDCDMO)effect; break;
                case DCFilterType.DMOFlanger: this.VeXFcvba2ms = (IDCDMO)effect; break;
                case DCFilterType.DMOGargle: this.wmKFcUvpWVQ = (IDCDMO)effect; break;
                case DCFilterType.DMOI3DL2Reverb: this.Mv8FcMiyZcf = (IDCDMO)effect; break;
                case DCFilterType.DMOParamEQ: this.NZSFc6US5Xk = (IDCDMO)effect; break;
                case DCFilterType.DMOWavesReverb: this.gE9FcAkYvNm = (IDCDMO)effect; break;
                case DCFilterType.ParametricEQ: this.InfFczroNf9 = (IDCParametricEQ)effect; break;
                case DCFilterType.Fades: this.PNkFcrNPG94 = (IDCFades)effect; break;
            }

            this.Enabled = this.EnabledDefault;
        }

        /// <summary>
        /// Switches the effect of this FilterType on or off (no-op until attached).
        /// </summary>
        public bool Enabled
        {
            get => this.GetEnabled();
            set
            {
                switch (this.FilterType)
                {
                    case DCFilterType.Amplify: this.bJyFc0A65l6?.set_Enabled(value); break;
                    case DCFilterType.BandPass: this.aDKFcsqeZe6?.set_Enabled(value); break;
                    case DCFilterType.ChannelOrder: this.saRFcy6155x?.set_Enabled(value); break;
                    case DCFilterType.DownMix: this.HeUFc9kdIm1?.set_Enabled(value); break;
                    case DCFilterType.DynamicAmplify: this.ElGFcGhBXqG?.set_Enabled(value); break;
                    case DCFilterType.EchoDelay: this.tf8FcaKwbbf?.set_Enabled(value); break;
                    case DCFilterType.Equalizer: this.E8ZFc27VqQY?.set_Enabled(value); break;
                    case DCFilterType.Flanger: this.esrFcT9wFVx?.set_Enabled(value); break;
                    case DCFilterType.HighPass: this.iCRFc4xibt3?.set_Enabled(value); break;
                    case DCFilterType.LowPass: this.TkNFcq2OkVm?.set_Enabled(value); break;
                    case DCFilterType.Notch: this.lypFcYAwRFN?.set_Enabled(value); break;
                    case DCFilterType.PhaseInvert: this.gdHFBDESfFT?.set_Enabled(value); break;
                    case DCFilterType.Phaser: this.tpvFBFufw06?.set_Enabled(value); break;
                    case DCFilterType.PitchScale: this.u2cFBRFPEnl?.set_Enabled(value); break;
                    case DCFilterType.PitchShift: this.MpTFBndiaic?.set_Enabled(value); break;
                    case DCFilterType.Sound3D: this.MCQFBl4eokl?.set_Enabled(value); break;
                    case DCFilterType.Tempo: this.kRoFBe59HxX?.set_Enabled(value); break;
                    case DCFilterType.TrebleEnhancer: this.tTnFBSrn1C4?.set_Enabled(value); break;
                    case DCFilterType.TrueBass: this.FI9FBC9ehFU?.set_Enabled(value); break;
                    case DCFilterType.DMOChorus: this.qqhFcgVuLh9?.set_Enabled(value); break;
                    case DCFilterType.DMOCompressor: this.sWTFchVmdFK?.set_Enabled(value); break;
                    case DCFilterType.DMODistortion: this.sf4Fc1OGD82?.set_Enabled(value); break;
                    case DCFilterType.DMOEcho: this.IOIFcHq5KQl?.set_Enabled(value); break;
                    case DCFilterType.DMOFlanger: this.VeXFcvba2ms?.set_Enabled(value); break;
                    case DCFilterType.DMOGargle: this.wmKFcUvpWVQ?.set_Enabled(value); break;
                    case DCFilterType.DMOI3DL2Reverb: this.Mv8FcMiyZcf?.set_Enabled(value); break;
                    case DCFilterType.DMOParamEQ: this.NZSFc6US5Xk?.set_Enabled(value); break;
                    case DCFilterType.DMOWavesReverb: this.gE9FcAkYvNm?.set_Enabled(value); break;
                    case DCFilterType.ParametricEQ: this.InfFczroNf9?.set_Enabled(value); break;
                    case DCFilterType.Fades: this.PNkFcrNPG94?.set_Enabled(value); break;
                }
            }
        }

        public int Amplify_Volume { set => this.bJyFc0A65l6?.set_Volume(this.Channel, (uint)value); }

        public bool Amplify_Separate { set => this.bJyFc0A65l6?.set_Seperate(value); }

        public float BandPass_CutOffHigh { set => this.aDKFcsqeZe6?.set_CutoffHigh(this.Channel, value); }

        public float BandPass_CutOffLow { set => this.aDKFcsqeZe6?.set_CutoffLow(this.Channel, value); }

        public bool BandPass_Separate { set => this.aDKFcsqeZe6?.set_Seperate(value); }

        public int ChannelOrder_Order { set => this.saRFcy6155x?.set_Order(this.Channel, (byte)value); }

        public int DynamicAmplify_AttackTime { get => this.GetDynamicAmplify_AttackTime(); set => this.ElGFcGhBXqG?.set_AttackTime((uint)value); }

        public int DynamicAmplify_MaxAmplification { get => this.GetDynamicAmplify_MaxAmplification(); set => this.ElGFcGhBXqG?.set_MaxAmplification((uint)value); }

        public int DynamicAmplify_ReleaseTime { get => this.GetDynamicAmplify_ReleaseTime(); set => this.ElGFcGhBXqG?.set_ReleaseTime((uint)value); }

        /// <summary>
        /// The amplification the dynamic amplifier applies now; 0 when not attached.
        /// </summary>
        public double DynamicAmplify_CurrentAmplification
        {
            get
            {
                float amplification = 0f;
                this.ElGFcGhBXqG?.get_CurrentAmplification(out amplification);
                return amplification;
            }
        }

        public int EchoDelay_Delay { get => this.GetEchoDelay_Delay(); set => this.tf8FcaKwbbf?.set_Delay((ushort)value); }

        public int EchoDelay_DelayAmp { get => this.GetEchoDelay_DelayAmp(); set => this.tf8FcaKwbbf?.set_DelayAmp((ushort)value); }

        public bool EchoDelay_Highpass { get => this.GetEchoDelay_Highpass(); set => this.tf8FcaKwbbf?.set_Highpass(value); }

        public bool EchoDelay_KillMain { get => this.GetEchoDelay_KillMain(); set => this.tf8FcaKwbbf?.set_KillMain(value); }

        public byte EchoDelay_NumDelays { get => this.GetEchoDelay_NumDelays(); set => this.tf8FcaKwbbf?.set_NumDelays(value); }

        public DCFFTSize Equalizer_FFTSize { get => this.GetEqualizer_FFTSize(); set => this.E8ZFc27VqQY?.set_FFTSize(value); }

        public bool Equalizer_Separate { get => this.GetEqualizer_Separate(); set => this.E8ZFc27VqQY?.set_Seperate(value); }

        /// <summary>
        /// Gain of one equalizer band of the current channel; 0 when not attached.
        /// </summary>
        public int GetEqualizer_Band(int band)
        {
            sbyte gain = 0;
            this.E8ZFc27VqQY?.get_Band(this.Channel, (ushort)band, out gain);
            return gain;
        }

        public void SetEqualizer_Band(int band, int value)
        {
            this.E8ZFc27VqQY?.set_Band(this.Channel, (ushort)band, (sbyte)value);
        }

        /// <summary>
        /// Sets the first ten bands to a named preset (a name of <see cref="EqualizerPreset"/>).
        /// </summary>
        public void SetEqualizer_Preset(string name)
        {
            var preset = new EqualizerEffect(false) { Preset = (EqualizerPreset)Enum.Parse(typeof(EqualizerPreset), name, true) };
            for (int band = 0; band < 10; band++)
            {
                this.SetEqualizer_Band(band, preset.GetGain(band));
            }
        }

        public float Flanger_Delay { set => this.esrFcT9wFVx?.set_Delay(this.Channel, value); }

        public float Flanger_Frequency { set => this.esrFcT9wFVx?.set_Frequency(this.Channel, value); }

        public bool Flanger_PhaseInvert { set => this.esrFcT9wFVx?.set_PhaseInvert(this.Channel, value); }

        public bool Flanger_Separate { get => this.GetFlanger_Separate(); set => this.esrFcT9wFVx?.set_Seperate(value); }

        public int HighPass_CutOff { set => this.iCRFc4xibt3?.set_Cutoff(this.Channel, (uint)value); }

        public bool HighPass_Separate { get => this.GetHighPass_Separate(); set => this.iCRFc4xibt3?.set_Seperate(value); }

        public int LowPass_CutOff { set => this.TkNFcq2OkVm?.set_Cutoff(this.Channel, (uint)value); }

        public bool LowPass_Separate { get => this.GetLowPass_Separate(); set => this.TkNFcq2OkVm?.set_Seperate(value); }

        public int Notch_CutOff { set => this.lypFcYAwRFN?.set_Cutoff(this.Channel, (uint)value); }

        public bool Notch_Separate { get => this.GetNotch_Separate(); set => this.lypFcYAwRFN?.set_Seperate(value); }

        public float ParametricEQ_Frequency { set => this.InfFczroNf9?.set_Frequency(this.Channel, value); }

        public float ParametricEQ_Gain { set => this.InfFczroNf9?.set_Gain(this.Channel, value); }

        public float ParametricEQ_Q { set => this.InfFczroNf9?.set_Q(this.Channel, value); }

        public bool ParametricEQ_Separate { get => this.GetParametricEQ_Separate(); set => this.InfFczroNf9?.set_Seperate(value); }

        public bool PhaseInvert_Invert { set => this.gdHFBDESfFT?.set_Invert(this.Channel, value); }

        public bool PhaseInvert_Separate { get => this.GetPhaseInvert_Separate(); set => this.gdHFBDESfFT?.set_Seperate(value); }

        public byte Phaser_Depth { set => this.tpvFBFufw06?.set_Depth(this.Channel, value); }

        public byte Phaser_DryWetRatio { set => this.tpvFBFufw06?.set_DryWetRatio(this.Channel, value); }

        public byte Phaser_Feedback { set => this.tpvFBFufw06?.set_Feedback(this.Channel, value); }

        public float Phaser_Frequency { set => this.tpvFBFufw06?.set_Frequency(this.Channel, value); }

        public bool Phaser_Separate { get => this.GetPhaser_Separate(); set => this.tpvFBFufw06?.set_Seperate(value); }

        public byte Phaser_Stages { set => this.tpvFBFufw06?.set_Stages(this.Channel, value); }

        public float Phaser_StartPhase { set => this.tpvFBFufw06?.set_StartPhase(this.Channel, value); }

        public DCFFTSize PitchScale_FFTSize { get => this.GetPitchScale_FFTSize(); set => this.u2cFBRFPEnl?.set_FFTSize(value); }

        public int PitchScale_Pitch { set => this.u2cFBRFPEnl?.set_Pitch(this.Channel, (ushort)value); }

        public byte PitchScale_Quality { set => this.u2cFBRFPEnl?.set_Quality(this.Channel, value); }

        public bool PitchScale_Separate { set => this.u2cFBRFPEnl?.set_Seperate(value); }

        public int PitchShift_Pitch { set => this.MpTFBndiaic?.set_Pitch((uint)value); }

        public int Sound3D_Volume { set => this.MCQFBl4eokl?.set_Volume((ushort)value); }

        public int Tempo_Tempo { set => this.kRoFBe59HxX?.set_Tempo(value); }

        public int TrebleEnhancer_Frequency { set => this.tTnFBSrn1C4?.set_Frequency(value); }

        public bool TrebleEnhancer_Separate { set => this.tTnFBSrn1C4?.set_Seperate(value); }

        public int TrebleEnhancer_Volume { set => this.tTnFBSrn1C4?.set_Volume(this.Channel, (ushort)value); }

        public int TrueBass_Frequency { set => this.FI9FBC9ehFU?.set_Frequency(value); }

        public bool TrueBass_Separate { set => this.FI9FBC9ehFU?.set_Seperate(value); }

        public int TrueBass_Volume { set => this.FI9FBC9ehFU?.set_Volume(this.Channel, (ushort)value); }

        // The DirectSound effects take their whole parameter block at once: read it, change one value,
        // write it back.
        public float DS_Chorus_Delay { set => this.EditChorus((ref DSFXChorus p) => p.fDelay = value); }

        public float DS_Chorus_Depth { set => this.EditChorus((ref DSFXChorus p) => p.fDepth = value); }

        public float DS_Chorus_Feedback { set => this.EditChorus((ref DSFXChorus p) => p.fFeedback = value); }

        public float DS_Chorus_Frequency { set => this.EditChorus((ref DSFXChorus p) => p.fFrequency = value); }

        public int DS_Chorus_Phase { set => this.EditChorus((ref DSFXChorus p) => p.lPhase = value); }

        public bool DS_Chorus_Waveform_Triangle { set => this.EditChorus((ref DSFXChorus p) => p.lWaveform = value ? 0 : 1); }

        public float DS_Chorus_WetDryMix { set => this.EditChorus((ref DSFXChorus p) => p.fWetDryMix = value); }

        public float DS_Compressor_Attack { set => this.EditCompressor((ref DSFXCompressor p) => p.fAttack = value); }

        public float DS_Compressor_Gain { set => this.EditCompressor((ref DSFXCompressor p) => p.fGain = value); }

        public float DS_Compressor_PreDelay { set => this.EditCompressor((ref DSFXCompressor p) => p.fPredelay = value); }

        public float DS_Compressor_Ratio { set => this.EditCompressor((ref DSFXCompressor p) => p.fRatio = value); }

        public float DS_Compressor_Release { set => this.EditCompressor((ref DSFXCompressor p) => p.fRelease = value); }

        public float DS_Compressor_Threshold { set => this.EditCompressor((ref DSFXCompressor p) => p.fThreshold = value); }

        public float DS_Distortion_Edge { set => this.EditDistortion((ref DSFXDistortion p) => p.fEdge = value); }

        public float DS_Distortion_Gain { set => this.EditDistortion((ref DSFXDistortion p) => p.fGain = value); }

        public float DS_Distortion_PostEQBandwidth { set => this.EditDistortion((ref DSFXDistortion p) => p.fPostEQBandwidth = value); }

        public float DS_Distortion_PostEQCenterFrequency { set => this.EditDistortion((ref DSFXDistortion p) => p.fPostEQCenterFrequency = value); }

        public float DS_Distortion_PreLowpassCutoff { set => this.EditDistortion((ref DSFXDistortion p) => p.fPreLowpassCutoff = value); }

        public float DS_Echo_Feedback { set => this.EditEcho((ref DSFXEcho p) => p.fFeedback = value); }

        public float DS_Echo_LeftDelay { set => this.EditEcho((ref DSFXEcho p) => p.fLeftDelay = value); }

        public bool DS_Echo_PanDelay_UseMax { set => this.EditEcho((ref DSFXEcho p) => p.lPanDelay = value ? 1 : 0); }

        public float DS_Echo_RightDelay { set => this.EditEcho((ref DSFXEcho p) => p.fRightDelay = value); }

        public float DS_Echo_WetDryMix { set => this.EditEcho((ref DSFXEcho p) => p.fWetDryMix = value); }

        public float DS_Flanger_Delay { set => this.EditFlanger((ref DSFXFlanger p) => p.fDelay = value); }

        public float DS_Flanger_Depth { set => this.EditFlanger((ref DSFXFlanger p) => p.fDepth = value); }

        public float DS_Flanger_Feedback { set => this.EditFlanger((ref DSFXFlanger p) => p.fFeedback = value); }

        public float DS_Flanger_Frequency { get => this.GetDS_Flanger_Frequency(); set => this.EditFlanger((ref DSFXFlanger p) => p.fFrequency = value); }

        public int DS_Flanger_Phase { get => this.GetDS_Flanger_Phase(); set => this.EditFlanger((ref DSFXFlanger p) => p.lPhase = value); }

        public bool DS_Flanger_Waveform_Triangle { get => this.GetDS_Flanger_Waveform_Triangle(); set => this.EditFlanger((ref DSFXFlanger p) => p.lWaveform = value ? 0 : 1); }

        public float DS_Flanger_WetDryMix { get => this.GetDS_Flanger_WetDryMix(); set => this.EditFlanger((ref DSFXFlanger p) => p.fWetDryMix = value); }

        public int DS_Gargle_RateHz { get => this.GetDS_Gargle_RateHz(); set => this.EditGargle((ref DSFXGargle p) => p.dwRateHz = value); }

        public bool DS_Gargle_WaveForm_Triangle { get => this.GetDS_Gargle_WaveForm_Triangle(); set => this.EditGargle((ref DSFXGargle p) => p.dwWaveShape = value ? 0 : 1); }

        public float DS_ParamEQ_Bandwidth { get => this.GetDS_ParamEQ_Bandwidth(); set => this.EditParamEq((ref DSFXParamEq p) => p.fBandwidth = value); }

        public float DS_ParamEQ_Center { get => this.GetDS_ParamEQ_Center(); set => this.EditParamEq((ref DSFXParamEq p) => p.fCenter = value); }

        public float DS_ParamEQ_Gain { get => this.GetDS_ParamEQ_Gain(); set => this.EditParamEq((ref DSFXParamEq p) => p.fGain = value); }

        public float DS_Reverb_DecayHFRatio { get => this.GetDS_Reverb_DecayHFRatio(); set => this.EditReverb((ref DSFXI3DL2Reverb p) => p.flDecayHFRatio = value); }

        public float DS_Reverb_DecayTime { get => this.GetDS_Reverb_DecayTime(); set => this.EditReverb((ref DSFXI3DL2Reverb p) => p.flDecayTime = value); }

        public float DS_Reverb_Density { get => this.GetDS_Reverb_Density(); set => this.EditReverb((ref DSFXI3DL2Reverb p) => p.flDensity = value); }

        public float DS_Reverb_Diffusion { get => this.GetDS_Reverb_Diffusion(); set => this.EditReverb((ref DSFXI3DL2Reverb p) => p.flDiffusion = value); }

        public float DS_Reverb_HFReference { get => this.GetDS_Reverb_HFReference(); set => this.EditReverb((ref DSFXI3DL2Reverb p) => p.flHFReference = value); }

        public int DS_Reverb_Reflections { get => this.GetDS_Reverb_Reflections(); set => this.EditReverb((ref DSFXI3DL2Reverb p) => p.lReflections = value); }

        public float DS_Reverb_ReflectionsDelay { get => this.GetDS_Reverb_ReflectionsDelay(); set => this.EditReverb((ref DSFXI3DL2Reverb p) => p.flReflectionsDelay = value); }

        public int DS_Reverb_Reverb { get => this.GetDS_Reverb_Reverb(); set => this.EditReverb((ref DSFXI3DL2Reverb p) => p.lReverb = value); }

        public float DS_Reverb_ReverbDelay { get => this.GetDS_Reverb_ReverbDelay(); set => this.EditReverb((ref DSFXI3DL2Reverb p) => p.flReverbDelay = value); }

        public int DS_Reverb_Room { get => this.GetDS_Reverb_Room(); set => this.EditReverb((ref DSFXI3DL2Reverb p) => p.lRoom = value); }

        public int DS_Reverb_RoomHF { get => this.GetDS_Reverb_RoomHF(); set => this.EditReverb((ref DSFXI3DL2Reverb p) => p.lRoomHF = value); }

        public float DS_Reverb_RoomRolloffFactor { get => this.GetDS_Reverb_RoomRolloffFactor(); set => this.EditReverb((ref DSFXI3DL2Reverb p) => p.flRoomRolloffFactor = value); }

        /// <summary>
        /// A reverb preset by name (<see cref="AudioEffectsConsts.ReverbPresetNames"/>).
        /// </summary>
        public string DS_Reverb_Preset
        {
            get => this.GetDS_Reverb_Preset();
            set => (this.Mv8FcMiyZcf as IDirectSoundFXI3DL2Reverb)?.SetPreset(Array.IndexOf(AudioEffectsConsts.ReverbPresetNames(), value));
        }

        public int DS_Reverb_Quality { get => this.GetDS_Reverb_Quality(); set => (this.Mv8FcMiyZcf as IDirectSoundFXI3DL2Reverb)?.SetQuality(value); }

        public float DS_WavesReverb_HighFreqRTRatio { get => this.GetDS_WavesReverb_HighFreqRTRatio(); set => this.EditWavesReverb((ref DSFXWavesReverb p) => p.fHighFreqRTRatio = value); }

        public float DS_WavesReverb_InGain { get => this.GetDS_WavesReverb_InGain(); set => this.EditWavesReverb((ref DSFXWavesReverb p) => p.fInGain = value); }

        public float DS_WavesReverb_ReverbMix { get => this.GetDS_WavesReverb_ReverbMix(); set => this.EditWavesReverb((ref DSFXWavesReverb p) => p.fReverbMix = value); }

        public float DS_WavesReverb_ReverbTime { get => this.GetDS_WavesReverb_ReverbTime(); set => this.EditWavesReverb((ref DSFXWavesReverb p) => p.fReverbTime = value); }

        private void EditChorus(Edit<DSFXChorus> edit)
        {
            if (this.qqhFcgVuLh9 is IDirectSoundFXChorus fx)
            {
                fx.GetAllParameters(out var p);
                edit(ref p);
                fx.SetAllParameters(p);
            }
        }

        private void EditCompressor(Edit<DSFXCompressor> edit)
        {
            if (this.sWTFchVmdFK is IDirectSoundFXCompressor fx)
            {
                fx.GetAllParameters(out var p);
                edit(ref p);
                fx.SetAllParameters(p);
            }
        }

        private void EditDistortion(Edit<DSFXDistortion> edit)
        {
            if (this.sf4Fc1OGD82 is IDirectSoundFXDistortion fx)
            {
                fx.GetAllParameters(out var p);
                edit(ref p);
                fx.SetAllParameters(p);
            }
        }

        private void EditEcho(Edit<DSFXEcho> edit)
        {
            if (this.IOIFcHq5KQl is IDirectSoundFXEcho fx)
            {
                fx.GetAllParameters(out var p);
                edit(ref p);
                fx.SetAllParameters(p);
            }
        }

        private void EditFlanger(Edit<DSFXFlanger> edit)
        {
            if (this.VeXFcvba2ms is IDirectSoundFXFlanger fx)
            {
                fx.GetAllParameters(out var p);
                edit(ref p);
                fx.SetAllParameters(p);
            }
        }

        private void EditGargle(Edit<DSFXGargle> edit)
        {
            if (this.wmKFcUvpWVQ is IDirectSoundFXGargle fx)
            {
                fx.GetAllParameters(out var p);
                edit(ref p);
                fx.SetAllParameters(p);
            }
        }

        private void EditParamEq(Edit<DSFXParamEq> edit)
        {
            if (this.NZSFc6US5Xk is IDirectSoundFXParamEq fx)
            {
                fx.GetAllParameters(out var p);
                edit(ref p);
                fx.SetAllParameters(p);
            }
        }

        private void EditReverb(Edit<DSFXI3DL2Reverb> edit)
        {
            if (this.Mv8FcMiyZcf is IDirectSoundFXI3DL2Reverb fx)
            {
                fx.GetAllParameters(out var p);
                edit(ref p);
                fx.SetAllParameters(p);
            }
        }

        private void EditWavesReverb(Edit<DSFXWavesReverb> edit)
        {
            if (this.gE9FcAkYvNm is IDirectSoundFXWavesReverb fx)
            {
                fx.GetAllParameters(out var p);
                edit(ref p);
                fx.SetAllParameters(p);
            }
        }
    }
}
