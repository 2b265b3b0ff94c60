namespace VisioForge.MediaFramework.Classes
{
    using DirectShowLib;

    using VisioForge.Types;

    /// <summary>
    /// What the capture engine adds to the Media Foundation encoder: the HLS segmenting of a live
    /// stream and the separate capture steps (start, stop, pause and resume of the file while the
    /// graph runs), all through the filter's <see cref="VisioForge.Shared.MFT.IMFMuxConfig"/>.
    /// </summary>
    public partial class DSMFEncoder
    {
        /// <summary>
        /// HLS segments (folder, length, count); null writes a single file.
        /// </summary>
        public VFHLSSettings HLS { get; set; }

        /// <summary>
        /// Hands the HLS settings to the filter; false without settings or interface.
        /// </summary>
        public bool ApplyHLS()
        {
            if (this.HLS == null || (this.Config == null && !this.InitIntf()))
            {
                return false;
            }

            return this.Config.SetHLSMuxerSettings(this.HLS) == 0;
        }

        /// <summary>
        /// Adds the filter, hands it its settings (with the separate capture mode: on, and started at
        /// once or not) and connects the video and audio pins that are given; false when the filter
        /// can't be added or configured.
        /// </summary>
        public bool Init(IFilterGraph2 filterGraph, IPin videoPin, IPin audioPin, bool separateCapture, bool separateCaptureAutostart)
        {
            if (!this.Init(filterGraph))
            {
                return false;
            }

            if (this.HLS != null)
            {
                this.ApplyHLS();
            }

            this.Config.SeparateCaptureSetMode(separateCapture, separateCaptureAutostart);
            if (!this.Apply())
            {
                Logger?.Error("MF encoder: Unable to apply settings.");
                return false;
            }

            if (videoPin != null && this.VideoEnabled && this.ConnectVideoIn(filterGraph, videoPin) != 0)
            {
                Logger?.Error("MF encoder: Unable to connect video.");
                return false;
            }

            if (audioPin != null && this.AudioEnabled && this.ConnectAudioIn(filterGraph, audioPin) != 0)
            {
                Logger?.Error("MF encoder: Unable to connect audio.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Starts writing <paramref name="filename"/> while the graph runs; returns the HRESULT.
        /// </summary>
        public int SeparateCaptureStart(string filename)
        {
            this.Filename = filename;
            return this.Config == null ? -1 : this.Config.SeparateCaptureStartNewFile(filename);
        }

        public int SeparateCaptureStop() => this.Config == null ? -1 : this.Config.SeparateCaptureStop();

        public int SeparateCapturePause() => this.Config == null ? -1 : this.Config.SeparateCapturePause();

        public int SeparateCaptureResume() => this.Config == null ? -1 : this.Config.SeparateCaptureResume();
    }
}
