namespace VisioForge.MediaFramework.AudioEffects
{
    /// <summary>
    /// Audio effect type.
    /// </summary>
    public enum DCFilterType
    {
        /// <summary>
        /// No effect
        /// </summary>
        None = 0,

        /// <summary>
        /// Amplify effect
        /// </summary>
        Amplify = 1,

        /// <summary>
        /// Band pass effect
        /// </summary>
        BandPass = 2,

        /// <summary>
        /// Channel order effect
        /// </summary>
        ChannelOrder = 3,

        /// <summary>
        /// Down mix effect
        /// </summary>
        DownMix = 4,

        /// <summary>
        /// Dynamic amplify effect
        /// </summary>
        DynamicAmplify = 5,

        /// <summary>
        /// Echo delay effect
        /// </summary>
        EchoDelay = 6,

        /// <summary>
        /// Equalizer effect
        /// </summary>
        Equalizer = 7,

        /// <summary>
        /// Flange effect
        /// </summary>
        Flanger = 8,

        /// <summary>
        /// High pass filter
        /// </summary>
        HighPass = 9,

        /// <summary>
        /// Low pass filter
        /// </summary>
        LowPass = 10,

        /// <summary>
        /// Notch effect
        /// </summary>
        Notch = 11,

        /// <summary>
        /// Phase invert effect
        /// </summary>
        PhaseInvert = 12,

        /// <summary>
        /// Phaser effect
        /// </summary>
        Phaser = 13,

        /// <summary>
        /// Pitch scale effect
        /// </summary>
        PitchScale = 14,

        /// <summary>
        /// Pitch shift effect
        /// </summary>
        PitchShift = 15,

        /// <summary>
        /// Sound3D effect
        /// </summary>
        Sound3D = 16,

        /// <summary>
        /// Tempo effect
        /// </summary>
        Tempo = 17,

        /// <summary>
        /// Treble enhancer effect
        /// </summary>
        TrebleEnhancer = 18,

        /// <summary>
        /// True bass effect
        /// </summary>
        TrueBass = 19,

        /// <summary>
        /// DMO chorus
        /// </summary>
        DMOChorus = 20,

        /// <summary>
        /// DMO compresor
        /// </summary>
        DMOCompressor = 21,

        /// <summary>
        /// DMO distortion
        /// </summary>
        DMODistortion = 22,

        /// <summary>
        /// DMO echo
        /// </summary>
        DMOEcho = 23,

        /// <summary>
        /// DMO flanger
        /// </summary>
        DMOFlanger = 24,

        /// <summary>
        /// DMO gargle
        /// </summary>
        DMOGargle = 25,

        /// <summary>
        /// DMO I3DL2 reverberation family of environmental reverberation effects.
        /// </summary>
        DMOI3DL2Reverb = 26,

        /// <summary>
        /// DMO parametric equalizer
        /// </summary>
        DMOParamEQ = 27,

        /// <summary>
        /// DMO Waves Reverb audio effect that adds reverberation to an audio source
        /// </summary>
        DMOWavesReverb = 28,

        /// <summary>
        /// Parametric equalizer
        /// </summary>
        ParametricEQ = 29,

        /// <summary>
        /// Fade audio effect
        /// </summary>
        Fades = 30
    }
}
