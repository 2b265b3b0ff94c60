namespace VisioForge.MediaFramework.Classes
{
    using VisioForge.Types;
    using VisioForge.Types.VideoEffects;

    /// <summary>
    /// The slave's effect as the effects processor (MFPVideoEffectsProcessor) takes one: its type, time span and
    /// values under the effect interfaces' names (Value/ValueStop: the first value and its stop value, Minimum/Maximum:
    /// the two values of the colour filters).
    /// </summary>
    public partial class VFMFPVideoEffect : IVFVideoEffectLightness, IVFVideoEffectDarkness, IVFVideoEffectContrast,
        IVFVideoEffectPosterize, IVFVideoEffectSolorize, IVFVideoEffectSaturation, IVFVideoEffectMosaic,
        IVFVideoEffectFilterRed, IVFVideoEffectFilterGreen, IVFVideoEffectFilterBlue
    {
        private VFVideoStreamType stream;

        public int Value
        {
            get => this.ValueI1;
            set => this.ValueI1 = value;
        }

        public int ValueStop
        {
            get => this.ValueI1Stop;
            set => this.ValueI1Stop = value;
        }

        public byte Minimum
        {
            get => (byte)this.ValueI1;
            set => this.ValueI1 = value;
        }

        public byte Maximum
        {
            get => (byte)this.ValueI2;
            set => this.ValueI2 = value;
        }

        long IVFVideoEffect.StartTime
        {
            get => this.StartTime;
            set => this.StartTime = value;
        }

        long IVFVideoEffect.StopTime
        {
            get => this.StopTime;
            set => this.StopTime = value;
        }

        bool IVFVideoEffect.Enabled
        {
            get => this.Enabled;
            set => this.Enabled = value;
        }

        string IVFVideoEffect.Name
        {
            get => this.ID.ToString(System.Globalization.CultureInfo.InvariantCulture);
            set
            {
                if (int.TryParse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out int id))
                {
                    this.ID = id;
                }
            }
        }

        VFVideoStreamType IVFVideoEffect.Stream
        {
            get => this.stream;
            set => this.stream = value;
        }

        public VFVideoEffectType GetEffectType() => this.Type;
    }
}
