namespace VisioForge.MediaFramework.Classes
{
    using VisioForge.Types;

    /// <summary>
    /// The FFMPEG edit slave's effects, made with their type, time span (ms) and values: an int and a double first
    /// value, an int second one and a flag.
    /// </summary>
    public partial class VFMFPVideoEffect
    {
        public VFMFPVideoEffect()
        {
        }

        public VFMFPVideoEffect(VFVideoEffectType type, long startTime, long stopTime, int valueI1, int valueI2, double valueD1, bool value3B)
        {
            this.Type = type;
            this.Enabled = true;
            this.StartTime = startTime;
            this.StopTime = stopTime;
            this.ValueI1 = valueI1;
            this.ValueI2 = valueI2;
            this.ValueD1 = valueD1;
            this.Value3B = value3B;
        }
    }
}
