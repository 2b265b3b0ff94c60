namespace VisioForge.MediaFramework.AudioEffects
{
    /// <summary>
    /// The settings the editor's slave sets under its own names: the fades, the echo's pan delay (the capture slave's
    /// DS_Echo_Pan_Delay) and the equalizer preset by name (SetEqualizer_Preset).
    /// </summary>
    public partial class VFDSPFilter
    {
        public bool Fades_Separate { get => this.GetFades_Separate(); set => this.fadesEffect?.set_Seperate(value); }

        /// <summary>Start and stop volume of the fade on the current channel.</summary>
        public int Fades_StartVolume { get => this.GetFades_StartVolume(); set => this.fadesEffect?.set_StartVolume(this.Channel, value); }

        public int Fades_StopVolume { get => this.GetFades_StopVolume(); set => this.fadesEffect?.set_StopVolume(this.Channel, value); }

        public int DS_Echo_PanDelay { set => this.DS_Echo_Pan_Delay = value; }

        public string Equalizer_Preset { set => this.SetEqualizer_Preset(value); }
    }
}
