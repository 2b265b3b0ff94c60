namespace VisioForge.MediaFramework.Classes
{
    using VisioForge.Types;

    /// <summary>
    /// The player slave's uses of an effect: the video stream it applies to, and a reset to a new effect's state before
    /// the slave fills one in.
    /// </summary>
    public partial class VFMFPVideoEffect
    {
        public VFVideoStreamType Stream
        {
            get => this.stream;
            set => this.stream = value;
        }

        /// <summary>
        /// Puts every setting back to the state of a new effect.
        /// </summary>
        public void Clear()
        {
            this.ID = 0;
            this.Type = default;
            this.Enabled = false;
            this.StartTime = 0;
            this.StopTime = 0;
            this.ValueI1 = 0;
            this.ValueI1Stop = 0;
            this.ValueI2 = 0;
            this.ValueI2Stop = 0;
            this.ValueD1 = 0;
            this.ValueD1Stop = 0;
            this.Value3B = false;
            this.DeintBlend = default;
            this.DenoiseCAST = default;
            this.Pan = default;
            this.Zoom = default;
            this.ImageLogo = new ImageLogoSettings();
            this.TextLogo = new TextLogoSettings();
            this.stream = default;
        }
    }
}
