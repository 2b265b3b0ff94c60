namespace VisioForge.MediaFramework.Classes
{
    using VisioForge.MediaFramework.Interfaces;

    /// <summary>
    /// The VP8/VP9 settings the editor's WebM output sets beside the capture's, and the two steps it calls to hand
    /// the settings over before the graph is built.
    /// </summary>
    public partial class DSWebMEncoder
    {
        public int VideoQuality { get; set; }

        public int VideoCPUUsed { get; set; }

        public int VideoARNRType { get; set; }

        public int VideoDecimate { get; set; }

        public bool VideoDropframeAllowed { get; set; }

        public int VideoDropframeThreshold { get; set; }

        public bool VideoErrorResilient { get; set; }

        public int VideoKeyframeMaxInterval { get; set; }

        public int VideoKeyframeMinInterval { get; set; }

        public int VideoMinQuantizer { get; set; }

        public int VideoMaxQuantizer { get; set; }

        public int VideoOvershootPct { get; set; }

        public int VideoUndershootPct { get; set; }

        public int VideoSpatialResamplingDownThreshold { get; set; }

        public int VideoStaticThreshold { get; set; }

        public int VideoTokenPartition { get; set; }

        /// <summary>
        /// Hands the audio settings to the Vorbis encoder.
        /// </summary>
        public void ApplyAudioParameters()
        {
            this.ApplyAudioSettings();
        }

        /// <summary>
        /// Hands all video settings to the VP8/VP9 encoder (after <see cref="InitIntf"/>).
        /// </summary>
        public void ApplyVPXCodec()
        {
            var settings = this.videoEncoder?.Filter as IVP8EncoderSettings;
            if (settings == null)
            {
                return;
            }

            this.ApplyVideoSettings();
            if (this.VideoKeyframeMaxInterval > 0)
            {
                settings.SetKeyframeMaxInterval(this.VideoKeyframeMaxInterval);
            }

            settings.SetKeyframeMinInterval(this.VideoKeyframeMinInterval);
            settings.SetQuality(this.VideoQuality);
            settings.SetCPUUsed(this.VideoCPUUsed);
            settings.SetARNRType(this.VideoARNRType);
            settings.SetDecimate(this.VideoDecimate);
            settings.SetDropframeThreshold(this.VideoDropframeAllowed ? this.VideoDropframeThreshold : 0);
            settings.SetErrorResilient(this.VideoErrorResilient ? 1 : 0);
            settings.SetMinQuantizer(this.VideoMinQuantizer);
            settings.SetMaxQuantizer(this.VideoMaxQuantizer);
            settings.SetOvershootPct(this.VideoOvershootPct);
            settings.SetUndershootPct(this.VideoUndershootPct);
            settings.SetResizeDownThreshold(this.VideoSpatialResamplingDownThreshold);
            settings.SetStaticThreshold(this.VideoStaticThreshold);
            settings.SetTokenPartitions(this.VideoTokenPartition);
        }
    }
}
