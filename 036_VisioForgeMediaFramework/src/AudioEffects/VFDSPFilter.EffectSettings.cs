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
                case DCFilterType.Amplify: this.amplifyEffect = (IDCAmplify)effect; break;
                case DCFilterType.BandPass: this.bandPassEffect = (IDCBandPass)effect; break;
                case DCFilterType.ChannelOrder: this.channelOrderEffect = (IDCChannelOrder)effect; break;
                case DCFilterType.DownMix: this.downMixEffect = (IDCDownMix)effect; break;
                case DCFilterType.DynamicAmplify: this.dynamicAmplifyEffect = (IDCDynamicAmplify)effect; break;
                case DCFilterType.EchoDelay: this.echoDelayEffect = (IDCEchoDelay)effect; break;
                case DCFilterType.Equalizer: this.equalizerEffect = (IDCEqualizer)effect; break;
                case DCFilterType.Flanger: this.flangerEffect = (IDCFlanger)effect; break;
                case DCFilterType.HighPass: this.highPassEffect = (IDCHighPass)effect; break;
                case DCFilterType.LowPass: this.lowPassEffect = (IDCLowPass)effect; break;
                case DCFilterType.Notch: this.notchEffect = (IDCNotch)effect; break;
                case DCFilterType.PhaseInvert: this.phaseInvertEffect = (IDCPhaseInvert)effect; break;
                case DCFilterType.Phaser: this.phaserEffect = (IDCPhaser)effect; break;
                case DCFilterType.PitchScale: this.pitchScaleEffect = (IDCPitchScale)effect; break;
                case DCFilterType.PitchShift: this.pitchShiftEffect = (IDCPitchShift)effect; break;
                case DCFilterType.Sound3D: this.sound3DEffect = (IDCSound3D)effect; break;
                case DCFilterType.Tempo: this.tempoEffect = (IDCTempo)effect; break;
                case DCFilterType.TrebleEnhancer: this.trebleEnhancerEffect = (IDCTrebleEnhancer)effect; break;
                case DCFilterType.TrueBass: this.trueBassEffect = (IDCTrueBass)effect; break;
                case DCFilterType.DMOChorus: this.dmoChorusEffect = (IDCDMO)effect; break;
                case DCFilterType.DMOCompressor: this.dmoCompressorEffect = (IDCDMO)effect; break;
                case DCFilterType.DMODistortion: this.dmoDistortionEffect = (IDCDMO)effect; break;
                case DCFilterType.DMOEcho: this.dmoEchoEffect = (IDCDMO)effect; break;
                case DCFilterType.DMOFlanger: this.dmoFlangerEffect = (IDCDMO)effect; break;
                case DCFilterType.DMOGargle: this.dmoGargleEffect = (IDCDMO)effect; break;
                case DCFilterType.DMOI3DL2Reverb: this.dmoI3DL2ReverbEffect = (IDCDMO)effect; break;
                case DCFilterType.DMOParamEQ: this.dmoParamEQEffect = (IDCDMO)effect; break;
                case DCFilterType.DMOWavesReverb: this.dmoWavesReverbEffect = (IDCDMO)effect; break;
                case DCFilterType.ParametricEQ: this.parametricEQEffect = (IDCParametricEQ)effect; break;
                case DCFilterType.Fades: this.fadesEffect = (IDCFades)effect; break;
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
                    case DCFilterType.Amplify: this.amplifyEffect?.set_Enabled(value); break;
                    case DCFilterType.BandPass: this.bandPassEffect?.set_Enabled(value); break;
                    case DCFilterType.ChannelOrder: this.channelOrderEffect?.set_Enabled(value); break;
                    case DCFilterType.DownMix: this.downMixEffect?.set_Enabled(value); break;
                    case DCFilterType.DynamicAmplify: this.dynamicAmplifyEffect?.set_Enabled(value); break;
                    case DCFilterType.EchoDelay: this.echoDelayEffect?.set_Enabled(value); break;
                    case DCFilterType.Equalizer: this.equalizerEffect?.set_Enabled(value); break;
                    case DCFilterType.Flanger: this.flangerEffect?.set_Enabled(value); break;
                    case DCFilterType.HighPass: this.highPassEffect?.set_Enabled(value); break;
                    case DCFilterType.LowPass: this.lowPassEffect?.set_Enabled(value); break;
                    case DCFilterType.Notch: this.notchEffect?.set_Enabled(value); break;
                    case DCFilterType.PhaseInvert: this.phaseInvertEffect?.set_Enabled(value); break;
                    case DCFilterType.Phaser: this.phaserEffect?.set_Enabled(value); break;
                    case DCFilterType.PitchScale: this.pitchScaleEffect?.set_Enabled(value); break;
                    case DCFilterType.PitchShift: this.pitchShiftEffect?.set_Enabled(value); break;
                    case DCFilterType.Sound3D: this.sound3DEffect?.set_Enabled(value); break;
                    case DCFilterType.Tempo: this.tempoEffect?.set_Enabled(value); break;
                    case DCFilterType.TrebleEnhancer: this.trebleEnhancerEffect?.set_Enabled(value); break;
                    case DCFilterType.TrueBass: this.trueBassEffect?.set_Enabled(value); break;
                    case DCFilterType.DMOChorus: this.dmoChorusEffect?.set_Enabled(value); break;
                    case DCFilterType.DMOCompressor: this.dmoCompressorEffect?.set_Enabled(value); break;
                    case DCFilterType.DMODistortion: this.dmoDistortionEffect?.set_Enabled(value); break;
                    case DCFilterType.DMOEcho: this.dmoEchoEffect?.set_Enabled(value); break;
                    case DCFilterType.DMOFlanger: this.dmoFlangerEffect?.set_Enabled(value); break;
                    case DCFilterType.DMOGargle: this.dmoGargleEffect?.set_Enabled(value); break;
                    case DCFilterType.DMOI3DL2Reverb: this.dmoI3DL2ReverbEffect?.set_Enabled(value); break;
                    case DCFilterType.DMOParamEQ: this.dmoParamEQEffect?.set_Enabled(value); break;
                    case DCFilterType.DMOWavesReverb: this.dmoWavesReverbEffect?.set_Enabled(value); break;
                    case DCFilterType.ParametricEQ: this.parametricEQEffect?.set_Enabled(value); break;
                    case DCFilterType.Fades: this.fadesEffect?.set_Enabled(value); break;
                }
            }
        }

        public int Amplify_Volume { set => this.amplifyEffect?.set_Volume(this.Channel, (uint)value); }

        public bool Amplify_Separate { set => this.amplifyEffect?.set_Seperate(value); }

        public float BandPass_CutOffHigh { set => this.bandPassEffect?.set_CutoffHigh(this.Channel, value); }

        public float BandPass_CutOffLow { set => this.bandPassEffect?.set_CutoffLow(this.Channel, value); }

        public bool BandPass_Separate { set => this.bandPassEffect?.set_Seperate(value); }

        public int ChannelOrder_Order { set => this.channelOrderEffect?.set_Order(this.Channel, (byte)value); }

        public int DynamicAmplify_AttackTime { get => this.GetDynamicAmplify_AttackTime(); set => this.dynamicAmplifyEffect?.set_AttackTime((uint)value); }

        public int DynamicAmplify_MaxAmplification { get => this.GetDynamicAmplify_MaxAmplification(); set => this.dynamicAmplifyEffect?.set_MaxAmplification((uint)value); }

        public int DynamicAmplify_ReleaseTime { get => this.GetDynamicAmplify_ReleaseTime(); set => this.dynamicAmplifyEffect?.set_ReleaseTime((uint)value); }

        /// <summary>
        /// The amplification the dynamic amplifier applies now; 0 when not attached.
        /// </summary>
        public double DynamicAmplify_CurrentAmplification
        {
            get
            {
                float amplification = 0f;
                this.dynamicAmplifyEffect?.get_CurrentAmplification(out amplification);
                return amplification;
            }
        }

        public int EchoDelay_Delay { get => this.GetEchoDelay_Delay(); set => this.echoDelayEffect?.set_Delay((ushort)value); }

        public int EchoDelay_DelayAmp { get => this.GetEchoDelay_DelayAmp(); set => this.echoDelayEffect?.set_DelayAmp((ushort)value); }

        public bool EchoDelay_Highpass { get => this.GetEchoDelay_Highpass(); set => this.echoDelayEffect?.set_Highpass(value); }

        public bool EchoDelay_KillMain { get => this.GetEchoDelay_KillMain(); set => this.echoDelayEffect?.set_KillMain(value); }

        public byte EchoDelay_NumDelays { get => this.GetEchoDelay_NumDelays(); set => this.echoDelayEffect?.set_NumDelays(value); }

        public DCFFTSize Equalizer_FFTSize { get => this.GetEqualizer_FFTSize(); set => this.equalizerEffect?.set_FFTSize(value); }

        public bool Equalizer_Separate { get => this.GetEqualizer_Separate(); set => this.equalizerEffect?.set_Seperate(value); }

        /// <summary>
        /// Gain of one equalizer band of the current channel; 0 when not attached.
        /// </summary>
        public int GetEqualizer_Band(int band)
        {
            sbyte gain = 0;
            this.equalizerEffect?.get_Band(this.Channel, (ushort)band, out gain);
            return gain;
        }

        public void SetEqualizer_Band(int band, int value)
        {
            this.equalizerEffect?.set_Band(this.Channel, (ushort)band, (sbyte)value);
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

        public float Flanger_Delay { set => this.flangerEffect?.set_Delay(this.Channel, value); }

        public float Flanger_Frequency { set => this.flangerEffect?.set_Frequency(this.Channel, value); }

        public bool Flanger_PhaseInvert { set => this.flangerEffect?.set_PhaseInvert(this.Channel, value); }

        public bool Flanger_Separate { get => this.GetFlanger_Separate(); set => this.flangerEffect?.set_Seperate(value); }

        public int HighPass_CutOff { set => this.highPassEffect?.set_Cutoff(this.Channel, (uint)value); }

        public bool HighPass_Separate { get => this.GetHighPass_Separate(); set => this.highPassEffect?.set_Seperate(value); }

        public int LowPass_CutOff { set => this.lowPassEffect?.set_Cutoff(this.Channel, (uint)value); }

        public bool LowPass_Separate { get => this.GetLowPass_Separate(); set => this.lowPassEffect?.set_Seperate(value); }

        public int Notch_CutOff { set => this.notchEffect?.set_Cutoff(this.Channel, (uint)value); }

        public bool Notch_Separate { get => this.GetNotch_Separate(); set => this.notchEffect?.set_Seperate(value); }

        public float ParametricEQ_Frequency { set => this.parametricEQEffect?.set_Frequency(this.Channel, value); }

        public float ParametricEQ_Gain { set => this.parametricEQEffect?.set_Gain(this.Channel, value); }

        public float ParametricEQ_Q { set => this.parametricEQEffect?.set_Q(this.Channel, value); }

        public bool ParametricEQ_Separate { get => this.GetParametricEQ_Separate(); set => this.parametricEQEffect?.set_Seperate(value); }

        public bool PhaseInvert_Invert { set => this.phaseInvertEffect?.set_Invert(this.Channel, value); }

        public bool PhaseInvert_Separate { get => this.GetPhaseInvert_Separate(); set => this.phaseInvertEffect?.set_Seperate(value); }

        public byte Phaser_Depth { set => this.phaserEffect?.set_Depth(this.Channel, value); }

        public byte Phaser_DryWetRatio { set => this.phaserEffect?.set_DryWetRatio(this.Channel, value); }

        public byte Phaser_Feedback { set => this.phaserEffect?.set_Feedback(this.Channel, value); }

        public float Phaser_Frequency { set => this.phaserEffect?.set_Frequency(this.Channel, value); }

        public bool Phaser_Separate { get => this.GetPhaser_Separate(); set => this.phaserEffect?.set_Seperate(value); }

        public byte Phaser_Stages { set => this.phaserEffect?.set_Stages(this.Channel, value); }

        public float Phaser_StartPhase { set => this.phaserEffect?.set_StartPhase(this.Channel, value); }

        public DCFFTSize PitchScale_FFTSize { get => this.GetPitchScale_FFTSize(); set => this.pitchScaleEffect?.set_FFTSize(value); }

        public int PitchScale_Pitch { set => this.pitchScaleEffect?.set_Pitch(this.Channel, (ushort)value); }

        public byte PitchScale_Quality { set => this.pitchScaleEffect?.set_Quality(this.Channel, value); }

        public bool PitchScale_Separate { set => this.pitchScaleEffect?.set_Seperate(value); }

        public int PitchShift_Pitch { set => this.pitchShiftEffect?.set_Pitch((uint)value); }

        public int Sound3D_Volume { set => this.sound3DEffect?.set_Volume((ushort)value); }

        public int Tempo_Tempo { set => this.tempoEffect?.set_Tempo(value); }

        public int TrebleEnhancer_Frequency { set => this.trebleEnhancerEffect?.set_Frequency(value); }

        public bool TrebleEnhancer_Separate { set => this.trebleEnhancerEffect?.set_Seperate(value); }

        public int TrebleEnhancer_Volume { set => this.trebleEnhancerEffect?.set_Volume(this.Channel, (ushort)value); }

        public int TrueBass_Frequency { set => this.trueBassEffect?.set_Frequency(value); }

        public bool TrueBass_Separate { set => this.trueBassEffect?.set_Seperate(value); }

        public int TrueBass_Volume { set => this.trueBassEffect?.set_Volume(this.Channel, (ushort)value); }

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
            set => (this.dmoI3DL2ReverbEffect as IDirectSoundFXI3DL2Reverb)?.SetPreset(Array.IndexOf(AudioEffectsConsts.ReverbPresetNames(), value));
        }

        public int DS_Reverb_Quality { get => this.GetDS_Reverb_Quality(); set => (this.dmoI3DL2ReverbEffect as IDirectSoundFXI3DL2Reverb)?.SetQuality(value); }

        public float DS_WavesReverb_HighFreqRTRatio { get => this.GetDS_WavesReverb_HighFreqRTRatio(); set => this.EditWavesReverb((ref DSFXWavesReverb p) => p.fHighFreqRTRatio = value); }

        public float DS_WavesReverb_InGain { get => this.GetDS_WavesReverb_InGain(); set => this.EditWavesReverb((ref DSFXWavesReverb p) => p.fInGain = value); }

        public float DS_WavesReverb_ReverbMix { get => this.GetDS_WavesReverb_ReverbMix(); set => this.EditWavesReverb((ref DSFXWavesReverb p) => p.fReverbMix = value); }

        public float DS_WavesReverb_ReverbTime { get => this.GetDS_WavesReverb_ReverbTime(); set => this.EditWavesReverb((ref DSFXWavesReverb p) => p.fReverbTime = value); }

        private void EditChorus(Edit<DSFXChorus> edit)
        {
            if (this.dmoChorusEffect is IDirectSoundFXChorus fx)
            {
                fx.GetAllParameters(out var p);
                edit(ref p);
                fx.SetAllParameters(p);
            }
        }

        private void EditCompressor(Edit<DSFXCompressor> edit)
        {
            if (this.dmoCompressorEffect is IDirectSoundFXCompressor fx)
            {
                fx.GetAllParameters(out var p);
                edit(ref p);
                fx.SetAllParameters(p);
            }
        }

        private void EditDistortion(Edit<DSFXDistortion> edit)
        {
            if (this.dmoDistortionEffect is IDirectSoundFXDistortion fx)
            {
                fx.GetAllParameters(out var p);
                edit(ref p);
                fx.SetAllParameters(p);
            }
        }

        private void EditEcho(Edit<DSFXEcho> edit)
        {
            if (this.dmoEchoEffect is IDirectSoundFXEcho fx)
            {
                fx.GetAllParameters(out var p);
                edit(ref p);
                fx.SetAllParameters(p);
            }
        }

        private void EditFlanger(Edit<DSFXFlanger> edit)
        {
            if (this.dmoFlangerEffect is IDirectSoundFXFlanger fx)
            {
                fx.GetAllParameters(out var p);
                edit(ref p);
                fx.SetAllParameters(p);
            }
        }

        private void EditGargle(Edit<DSFXGargle> edit)
        {
            if (this.dmoGargleEffect is IDirectSoundFXGargle fx)
            {
                fx.GetAllParameters(out var p);
                edit(ref p);
                fx.SetAllParameters(p);
            }
        }

        private void EditParamEq(Edit<DSFXParamEq> edit)
        {
            if (this.dmoParamEQEffect is IDirectSoundFXParamEq fx)
            {
                fx.GetAllParameters(out var p);
                edit(ref p);
                fx.SetAllParameters(p);
            }
        }

        private void EditReverb(Edit<DSFXI3DL2Reverb> edit)
        {
            if (this.dmoI3DL2ReverbEffect is IDirectSoundFXI3DL2Reverb fx)
            {
                fx.GetAllParameters(out var p);
                edit(ref p);
                fx.SetAllParameters(p);
            }
        }

        private void EditWavesReverb(Edit<DSFXWavesReverb> edit)
        {
            if (this.dmoWavesReverbEffect is IDirectSoundFXWavesReverb fx)
            {
                fx.GetAllParameters(out var p);
                edit(ref p);
                fx.SetAllParameters(p);
            }
        }
    }
}
