/*
 * Creates the DirectShow main video renderer for the capture graph and connects the source's
 * closed-caption pin to it. AddVideoRenderer disposes any previous renderer, builds a new one from
 * the renderer settings, attaches handlers and sizes its input pins. When the source has a CC
 * output pin, it reserves one extra pin for it. CheckAndConnectVBIRenderer then fills that pin,
 * and it relies on dsMainScreen already being set by AddVideoRenderer.
 */
namespace VisioForge.Controls.VideoCapture
{
    using System;
    using DirectShowLib;
    using VisioForge.Types;

    /// <summary>
    /// This control allows you to capture video from webcam, capture card, microphone, line-in.
    /// </summary>
    /// <remarks>This control is DirectShow-based.</remarks>
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        private void AddVideoRenderer()
        {
            TrackFeature("AddVideoRenderer", "Main");
            if (this.Video_Renderer == null)
            {
                this.Video_Renderer = new VideoRendererSettingsBase();
            }

            // The old renderer is disposed before it is replaced, so only one main renderer is
            // held at a time.
            if (dsMainScreen != null)
            {
                dsMainScreen.Dispose();
                dsMainScreen = null;
            }

            this.dsMainScreen = MediaFramework.Classes.DSVideoRendererBase.CreateRenderer(this.logger, this.videoRendererSettings.VideoRendererInternal, this.parentControl);
            // OSD use is copied from OSD_Enabled when the renderer is built, so a later change to
            // OSD_Enabled reaches the renderer only when it is rebuilt.
            this.dsMainScreen.UseOSD = this.OSD_Enabled;

            this.AddVideoHandlers();

            this.MainScreenFillParameters(0, 0);

            if (Mode == VFVideoCaptureMode.VideoPreview ||
                Mode == VFVideoCaptureMode.VideoCapture ||
                Mode == VFVideoCaptureMode.ScreenPreview ||
                Mode == VFVideoCaptureMode.ScreenCapture ||
                Mode == VFVideoCaptureMode.IPPreview ||
                Mode == VFVideoCaptureMode.IPCapture ||
                Mode == VFVideoCaptureMode.BDATVPreview ||
                Mode == VFVideoCaptureMode.BDATVCapture ||
                Mode == VFVideoCaptureMode.CustomPreview ||
                Mode == VFVideoCaptureMode.CustomCapture ||
                Mode == VFVideoCaptureMode.DecklinkSourcePreview ||
                Mode == VFVideoCaptureMode.DecklinkSourceCapture ||
                Mode == VFVideoCaptureMode.NDIPreview ||
                Mode == VFVideoCaptureMode.NDICapture)
            {
                // The renderer takes the input frame size before Init, so its pins are set up for
                // that size.
                this.dsMainScreen.VideoInWidth = this.VideoInWidth;
                this.dsMainScreen.VideoInHeight = this.VideoInHeight;

                // One input pin per entry in _mixerSources, plus one for closed captions: two entries
                // with a CC pin gives three pins.
                var num = this._mixerSources.Count;
                if (this.videoCaptureSource?.dsCCOutputPin != null)
                {
                    num++;
                }

                this.dsMainScreen.Init(this.filterGraph, num);
            }
            else if (this.videoPin != null)
            {
                // Outside the listed modes, the renderer is initialized with no input pins only
                // when videoPin is set; otherwise Init is never called.
                this.dsMainScreen.Init(this.filterGraph, 0);
            }
        }

        /// <summary>
        /// Does nothing when the source has no CC pin; otherwise connects that pin to the spare
        /// renderer input. Failures are only logged, never thrown, so the graph carries on without
        /// captions.
        /// </summary>
        private void CheckAndConnectVBIRenderer()
        {
            TrackFeature("CheckAndConnectVBIRenderer", "Main");
            if (this.videoCaptureSource?.dsCCOutputPin == null)
            {
                return;
            }

            if (this.Debug_Mode)
            {
                if (this.logger != null)
                {
                    this.logger.Debug("Connecting CC output pin to video renderer.");
                }
            }

            // GetFreePin gives null when no input is left, for instance if the renderer was
            // initialized with no CC pin counted.
            var dsvrb_closed_captions_screen = dsMainScreen.GetFreePin();
            if (dsvrb_closed_captions_screen != null)
            {
                // Any nonzero result from Connect is treated as a failed connection.
                if (this.filterGraph.Connect(this.videoCaptureSource.dsCCOutputPin, dsvrb_closed_captions_screen) != 0)
                {
                    if (this.logger != null)
                    {
                        this.logger.Error("Unable to connect video renderer to CC output pin.");
                    }
                }
            }
            else
            {
                if (this.logger != null)
                {
                    this.logger.Error("Unable to get free input pin from video renderer for CC.");
                }
            }
        }
    }
}
