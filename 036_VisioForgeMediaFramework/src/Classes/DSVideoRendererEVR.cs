namespace VisioForge.MediaFramework.Classes
{
    using System;

    using DirectShowLib;

    using MediaFoundation;
    using MediaFoundation.EVR;
    using MediaFoundation.Misc;

    using Serilog;

    using VisioForge.Types;

    /// <summary>
    /// The Enhanced Video Renderer: one stream per input, drawing into the screen window, with its
    /// deinterlacing and the video's position in the window.
    /// </summary>
    public class DSVideoRendererEVR : DSVideoRendererBase
    {
        private IMFVideoDisplayControl displayControl;

        private IMFVideoMixerControl2 mixerControl;

        public DSVideoRendererEVR(ILogger logger)
            : base(logger)
        {
        }

        public EVRDeinterlaceMode DeinterlaceEVRMode { get; set; }

        public override void Init(IFilterGraph2 filterGraph, int pipCount)
        {
            if (this.UseOSD)
            {
                this.OSDInit(filterGraph);
            }

            this._videoRenderer = FilterGraphTools.AddFilterFromClsid(filterGraph, new DSFilterInitInfo(new Guid("FA10746C-9B63-4b6c-BC49-FC300EA5F256"), "EVR"), null);
            if (this._videoRenderer == null)
            {
                this.Logger?.Error("Unable to add EVR.");
                return;
            }

            // The streams are set before any pin connects.
            (this._videoRenderer as IEVRFilterConfig)?.SetNumberOfStreams(pipCount + 1);

            if (!(this._videoRenderer is IMFGetService service))
            {
                this.Logger?.Error("Unable to query IMFGetService interface.");
                return;
            }

            service.GetService(MFServices.MR_VIDEO_RENDER_SERVICE, typeof(IMFVideoDisplayControl).GUID, out object display);
            this.displayControl = display as IMFVideoDisplayControl;
            if (this.displayControl != null && this.ScreenHandle != IntPtr.Zero)
            {
                this.displayControl.SetVideoWindow(this.ScreenHandle);
            }

            service.GetService(MFServices.MR_VIDEO_MIXER_SERVICE, typeof(IMFVideoMixerControl2).GUID, out object mixer);
            this.mixerControl = mixer as IMFVideoMixerControl2;
        }

        /// <summary>
        /// Applies the deinterlacing and shows the whole frame over the window, keeping its shape
        /// unless the stretch mode is Fit.
        /// </summary>
        public override void Update(IFilterGraph2 filterGraph)
        {
            if (this.displayControl == null)
            {
                return;
            }

            if (this.mixerControl != null)
            {
                MFVideoMixPrefs prefs;
                switch (this.DeinterlaceEVRMode)
                {
                    case EVRDeinterlaceMode.FrameLinearInterpolation:
                        prefs = MFVideoMixPrefs.ForceHalfInterlace;
                        break;
                    case EVRDeinterlaceMode.FrameMedianFiltering:
                        prefs = MFVideoMixPrefs.ForceBob;
                        break;
                    case EVRDeinterlaceMode.Field:
                        prefs = MFVideoMixPrefs.AllowDropToHalfInterlace;
                        break;
                    case EVRDeinterlaceMode.Bob:
                        prefs = MFVideoMixPrefs.AllowDropToBob;
                        break;
                    default:
                        prefs = MFVideoMixPrefs.None;
                        break;
                }

                if (this.mixerControl.SetMixingPrefs(prefs) != 0)
                {
                    this.Logger?.Error("Unable to set EVR deinterlace mode.");
                }
            }

            var source = new MFVideoNormalizedRect { left = 0, top = 0, right = 1, bottom = 1 };
            var screen = new MFRect { left = 0, top = 0, right = this.Width, bottom = this.Height };
            this.displayControl.SetVideoPosition(source, screen);
            this.displayControl.SetAspectRatioMode(this.Stretch == VFVideoRendererStretchMode.Fit ? MFVideoAspectRatioMode.None : MFVideoAspectRatioMode.PreservePicture);
        }

        public override void Clear()
        {
            this.displayControl = null;
            this.mixerControl = null;
            this._videoRenderer = null;
        }
    }
}
