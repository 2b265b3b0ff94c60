namespace VisioForge.MediaFramework.Classes
{
    using VisioForge.Types;
    using VisioForge.Types.OutputFormat;

    /// <summary>
    /// The FFMPEG encoder filter of the capture engine: the legacy FFMPEG encoder wrapper, also taking
    /// its output settings as one <see cref="VFFFMPEGOutput"/>.
    /// </summary>
    public partial class DSFFMPEGEncoder : DSFFMPEGLegacyEncoder
    {
        private VFFFMPEGOutput settings;

        public DSFFMPEGEncoder()
            : base(null)
        {
        }

        public DSFFMPEGEncoder(Serilog.ILogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// Output settings; setting them takes over their output format.
        /// </summary>
        public VFFFMPEGOutput Settings
        {
            get => this.settings;
            set
            {
                this.settings = value;
                if (value != null)
                {
                    this.OutputFormat = value.OutputFormat;
                }
            }
        }
    }
}
