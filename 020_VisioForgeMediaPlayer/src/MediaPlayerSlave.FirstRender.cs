using System;
using System.Runtime.InteropServices;
using DirectShowLib;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

namespace VisioForge.MediaPlayer
{
    /// <summary>
    /// First rendering of the video stream: source, then the custom decoder and the effects filter
    /// when there are any, then the screen's renderer; and the extra screens of MultiScreen.
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        private void FirstRenderNoEffects()
        {
            if (this.dsMainScreen.RenderToFilter(this.dsCaptureBuilder, this.dsSource, MediaType.Video) < 0)
            {
                Logger.Error(Resources.Resources.Unable_to_perform_first_rendering);
            }
        }

        private void FirstRenderWithEffects()
        {
            if (this.dsCaptureBuilder.RenderStream(null, MediaType.Video, this.dsSource, null, this.dsVideoEffects.Filter) < 0)
            {
                Logger.Error(Resources.Resources.Unable_to_perform_first_rendering);
                return;
            }

            if (this.dsMainScreen.RenderToFilter(this.dsCaptureBuilder, this.dsVideoEffects.Filter, MediaType.Video) < 0)
            {
                Logger.Error(Resources.Resources.Unable_to_connect_video_renderer);
            }
        }

        /// <summary>
        /// The decoder is rendered from the source before the renderer exists in the graph otherwise,
        /// so the screen's renderer is added here and connected behind the decoder.
        /// </summary>
        private void FirstRenderNoEffectsWithDecoder()
        {
            this.AddVideoRenderer();
            if (this.dsCaptureBuilder.RenderStream(null, MediaType.Video, this.dsSource, null, this.dsVideoDecoder.Filter) < 0)
            {
                Logger.Error(Resources.Resources.Unable_to_find_video_decoder);
                return;
            }

            if (this.dsMainScreen.RenderToFilter(this.dsCaptureBuilder, this.dsVideoDecoder.Filter, MediaType.Video) < 0)
            {
                Logger.Error(Resources.Resources.Unable_to_connect_video_renderer);
            }
        }

        private void FirstRenderWithEffectsWithDecoder()
        {
            this.AddVideoRenderer();
            if (this.dsCaptureBuilder.RenderStream(null, MediaType.Video, this.dsSource, null, this.dsVideoDecoder.Filter) < 0)
            {
                Logger.Error(Resources.Resources.Unable_to_find_video_decoder);
                return;
            }

            if (this.dsCaptureBuilder.RenderStream(null, MediaType.Video, this.dsVideoDecoder.Filter, null, this.dsVideoEffects.Filter) < 0)
            {
                Logger.Error(Resources.Resources.Unable_to_perform_first_rendering);
                return;
            }

            if (this.dsMainScreen.RenderToFilter(this.dsCaptureBuilder, this.dsVideoEffects.Filter, MediaType.Video) < 0)
            {
                Logger.Error(Resources.Resources.Unable_to_connect_video_renderer);
            }
        }

        /// <summary>
        /// Puts an infinite tee in front of the main renderer and gives every extra screen its own
        /// renderer behind the tee.
        /// </summary>
        private void ConfigureMultiscreen()
        {
            this.dsMainScreen.GetInPin(1, out IPin rendererIn);
            if (rendererIn == null || rendererIn.ConnectedTo(out IPin upstream) != 0 || upstream == null)
            {
                Logger.Error(Resources.Resources.Unable_to_get_video_renderer_input_pin_to_configure_multiscreen);
                return;
            }

            this.dsFilterGraph.Disconnect(upstream);
            this.dsFilterGraph.Disconnect(rendererIn);
            Marshal.ReleaseComObject(rendererIn);

            this.dsScreenInfTee = new DSInfTee();
            this.dsScreenInfTee.Init(this.dsFilterGraph);
            this.dsScreenInfTee.ConnectIn(this.dsFilterGraph, upstream);
            Marshal.ReleaseComObject(upstream);

            this.dsScreenInfTee.GetOutFreePin(out IPin teeOut);
            if (this.dsMainScreen.ConnectIn(this.dsFilterGraph, teeOut) < 0)
            {
                Logger.Error(Resources.Resources.Unable_to_connect_video_renderer_);
            }

            this.dsMainScreen.UpdateRenderer(this.dsFilterGraph);
            foreach (var screen in this.FScreens)
            {
                screen.Renderer = ToRendererInternal(this.Video_Renderer);
                screen.VideoInWidth = this.FVideoWidth;
                screen.VideoInHeight = this.FVideoHeight;
                screen.InitRenderer(this.dsFilterGraph, 1);
                this.dsScreenInfTee.GetOutFreePin(out teeOut);
                if (screen.ConnectIn(this.dsFilterGraph, teeOut) < 0)
                {
                    Logger.Error(Resources.Resources.Unable_to_connect_video_renderer_);
                }

                screen.UpdateRenderer(this.dsFilterGraph);
            }
        }
    }
}
