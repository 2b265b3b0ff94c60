namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Runtime.InteropServices;

    using DirectShowLib;

    using VisioForge.Types;

    /// <summary>
    /// What the capture slave's start (VideoCaptureSlave's source, screen, teardown and call-proxy pieces) sets and calls on the video capture source:
    /// preview, the Decklink input choice, the device's connection state and the format step.
    /// </summary>
    public partial class DSVideoCaptureSource
    {
        /// <summary>The source only previews (no recording): the opposite of <see cref="VideoCaptureMode"/>.</summary>
        public bool Preview
        {
            get => !this.VideoCaptureMode;
            set => this.VideoCaptureMode = !value;
        }

        /// <summary>The Decklink card's video input.</summary>
        public DecklinkInput DecklinkInput { get; set; }

        /// <summary>Analogue input with the 7.5 IRE setup (USA).</summary>
        public bool DecklinkInputIREUSA { get; set; }

        /// <summary>Component levels by SMPTE.</summary>
        public bool DecklinkInputSMPTE { get; set; }

        /// <summary>Where the Decklink card takes the captured timecode from.</summary>
        public DecklinkCaptureTimecodeSource DecklinkCaptureTimecodeSource { get; set; }

        /// <summary>The device filter is in the graph and gives a video output pin.</summary>
        public bool IsVideoCaptureConnected => this.videoInFilter?.Filter != null && this.outputVideoPin != null;

        /// <summary>
        /// Puts the named format (with <paramref name="useBest"/> or an unknown name: the largest the device lists) on
        /// the video output pin, at <paramref name="frameRate"/> when above 0, and reads the size and rate back.
        /// </summary>
        public bool ApplyVideoFormat(string format, bool useBest, double frameRate)
        {
            if (!(this.outputVideoPin is IAMStreamConfig streamConfig))
            {
                return false;
            }

            if (this.videoFormatList.Count == 0)
            {
                this.GetVideoFormatsAll();
            }

            int index = useBest ? -1 : this.videoFormatNameList.IndexOf(format ?? string.Empty);
            if (index < 0)
            {
                for (int i = 0; i < this.videoFormatList.Count; i++)
                {
                    if (index < 0 || Area(this.videoFormatList[i]) > Area(this.videoFormatList[index]))
                    {
                        index = i;
                    }
                }
            }

            if (index < 0 || index >= this.videoFormatList.Count || streamConfig.GetFormat(out AMMediaType mediaType) != 0 || mediaType == null)
            {
                return false;
            }

            VFVideoCaptureFormat chosen = this.videoFormatList[index];
            mediaType.majorType = chosen.MajorType;
            mediaType.subType = chosen.SubType;
            if (mediaType.formatType == FormatType.VideoInfo && mediaType.formatPtr != IntPtr.Zero)
            {
                var header = (VideoInfoHeader)Marshal.PtrToStructure(mediaType.formatPtr, typeof(VideoInfoHeader));
                if (chosen.Width > 0 && chosen.Height > 0)
                {
                    header.BmiHeader.Width = chosen.Width;
                    header.BmiHeader.Height = chosen.Height;
                }

                if (frameRate > 0)
                {
                    header.AvgTimePerFrame = (long)(10000000 / frameRate);
                }

                Marshal.StructureToPtr(header, mediaType.formatPtr, false);
            }

            int hr = streamConfig.SetFormat(mediaType);
            DsUtils.FreeAMMediaType(mediaType);
            if (hr != 0)
            {
                classLogger?.Error("Unable to set video format: " + format);
                return false;
            }

            PinHelper.GetPinVideoInfo(this.outputVideoPin, out this.videoInputWidth, out this.videoInputHeight, out this.videoInputFrameRate);
            return true;
        }

        /// <summary>The format step of the start, as <see cref="ApplyVideoFormat"/>.</summary>
        public void SetVideoFormat(string format, bool useBest, double frameRate) => this.ApplyVideoFormat(format, useBest, frameRate);

        private static int Area(VFVideoCaptureFormat format) => format.Width * format.Height;

        /// <summary>Stops the device filter (a source read for its settings outside a running graph).</summary>
        public void Stop() => this.videoInFilter?.Filter?.Stop();
    }
}
