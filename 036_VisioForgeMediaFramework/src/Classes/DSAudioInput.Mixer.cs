namespace VisioForge.MediaFramework.Classes
{
    using System.Runtime.InteropServices;

    using DirectShowLib;

    /// <summary>
    /// The audio capture device's mixer: level (0..1, -1 for automatic gain), tone, pan, mono, loudness and the
    /// line's on/off, through the filter's IAMAudioInputMixer. A device without a mixer keeps its settings and reads
    /// back 0/false.
    /// </summary>
    public partial class DSAudioInput
    {
        private IAMAudioInputMixer Mixer => this.Filter as IAMAudioInputMixer;

        public void VolumeSet(double level) => this.Mixer?.put_MixLevel(level);

        public double VolumeGet()
        {
            double level = 0;
            this.Mixer?.get_MixLevel(out level);
            return level;
        }

        public void BassSet(double bass) => this.Mixer?.put_Bass(bass);

        public double BassGet()
        {
            double bass = 0;
            this.Mixer?.get_Bass(out bass);
            return bass;
        }

        public void TrebleSet(double treble) => this.Mixer?.put_Treble(treble);

        public double TrebleGet()
        {
            double treble = 0;
            this.Mixer?.get_Treble(out treble);
            return treble;
        }

        public void PanSet(double pan) => this.Mixer?.put_Pan(pan);

        public double PanGet()
        {
            double pan = 0;
            this.Mixer?.get_Pan(out pan);
            return pan;
        }

        public void MonoSet(bool mono) => this.Mixer?.put_Mono(mono);

        public bool MonoGet()
        {
            bool mono = false;
            this.Mixer?.get_Mono(out mono);
            return mono;
        }

        public void LoudnessSet(bool loudness) => this.Mixer?.put_Loudness(loudness);

        public bool LoudnessGet()
        {
            bool loudness = false;
            this.Mixer?.get_Loudness(out loudness);
            return loudness;
        }

        public void EnabledSet(bool enabled) => this.Mixer?.put_Enable(enabled);

        public bool EnabledGet()
        {
            bool enabled = false;
            this.Mixer?.get_Enable(out enabled);
            return enabled;
        }

        /// <summary>
        /// All the mixer's values at once.
        /// </summary>
        public VisioForge.Types.AudioMixerValues GetMixerValues()
        {
            return new VisioForge.Types.AudioMixerValues
            {
                MixLevel = this.VolumeGet(),
                Enabled = this.EnabledGet(),
                Bass = this.BassGet(),
                Loudness = this.LoudnessGet(),
                Mono = this.MonoGet(),
                Pan = this.PanGet(),
            };
        }

        /// <summary>
        /// Takes the device out of the graph it was added to and lets its filter go.
        /// </summary>
        public void RemoveInstance()
        {
            if (this.Filter == null)
            {
                return;
            }

            if (this.Filter.QueryFilterInfo(out FilterInfo info) == 0 && info.pGraph != null)
            {
                info.pGraph.RemoveFilter(this.Filter);
                Marshal.ReleaseComObject(info.pGraph);
            }

            Marshal.ReleaseComObject(this.Filter);
            this.Filter = null;
        }
    }
}
