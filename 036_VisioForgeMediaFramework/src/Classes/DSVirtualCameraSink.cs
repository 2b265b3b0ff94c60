namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Collections.Generic;

    using DirectShowLib;

    using VisioForge.MediaFramework.Interfaces;

    /// <summary>
    /// Sends the video (and audio) to the virtual camera and virtual audio card, or, as a network
    /// streamer, to the network streamer sinks. The sinks take the license key through
    /// <see cref="IVFVirtualCamera"/>.
    /// </summary>
    public partial class DSVirtualCameraSink : DSMostSimpleBaseFilter, IDisposable
    {
        // The virtual camera filters are not on this machine: as in DSFilterInitInfoConsts, each
        // CLSID is made from the filter's name (name-based GUID).
        private static readonly DSFilterInitInfo VideoSink = new DSFilterInitInfo(new Guid("b5a22ec0-3b84-3c18-92e6-7ca0923bbd62"), "VFVirtualCameraVideoSink");

        private static readonly DSFilterInitInfo AudioSink = new DSFilterInitInfo(new Guid("2ded6e36-03d3-32b8-b499-4a2f25541670"), "VFVirtualCameraAudioSink");

        private DSBaseFilter videoSink;

        private DSBaseFilter audioSink;

        private IFilterGraph2 graph;

        private bool disposed;

        public DSVirtualCameraSink()
        {
        }

        public DSVirtualCameraSink(Serilog.ILogger logger)
            : base(logger)
        {
        }

        public bool AudioEnabled { get; set; }

        public string LicenseKey { get; set; }

        /// <summary>
        /// Sends to the network streamer sinks instead of the virtual camera.
        /// </summary>
        public bool NetworkStreamer { get; set; }

        /// <summary>
        /// Adds the video sink and, with audio, the audio sink.
        /// </summary>
        public bool Init(IFilterGraph2 filterGraph)
        {
            if (filterGraph == null)
            {
                return false;
            }

            this.graph = filterGraph;
            this.videoSink = new DSBaseFilter(this.Logger);
            if (!this.videoSink.InitCLSID(filterGraph, this.NetworkStreamer ? DSFilterInitInfoConsts.VFNetworkStreamerVideoSink : VideoSink))
            {
                Logger?.Error("Unable to add virtual camera video sink.");
                return false;
            }

            if (this.AudioEnabled)
            {
                this.audioSink = new DSBaseFilter(this.Logger);
                if (!this.audioSink.InitCLSID(filterGraph, this.NetworkStreamer ? DSFilterInitInfoConsts.VFNetworkStreamerAudioSink : AudioSink))
                {
                    Logger?.Error("Unable to add virtual camera audio sink.");
                    this.audioSink = null;
                    this.AudioEnabled = false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gives the sinks the license key; false when the video sink has no virtual camera
        /// interface.
        /// </summary>
        public bool InitIntf()
        {
            var video = this.videoSink?.Filter as IVFVirtualCamera;
            if (video == null)
            {
                return false;
            }

            video.set_license(this.LicenseKey);
            (this.audioSink?.Filter as IVFVirtualCamera)?.set_license(this.LicenseKey);
            return true;
        }

        public int ConnectVideoIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            if (filterGraph == null || outputPin == null || this.videoSink == null)
            {
                return -1;
            }

            return this.videoSink.ConnectIn(filterGraph, outputPin);
        }

        public int ConnectAudioIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            if (filterGraph == null || outputPin == null || this.audioSink == null)
            {
                return -1;
            }

            return this.audioSink.ConnectIn(filterGraph, outputPin);
        }

        public void Clear() => this.Clear(null);

        public override void Clear(List<IntPtr> dllCache)
        {
            EncoderGraphHelper.Remove(this.graph, this.videoSink, dllCache);
            EncoderGraphHelper.Remove(this.graph, this.audioSink, dllCache);
            this.videoSink = this.audioSink = null;
        }

        public void Dispose()
        {
            if (!this.disposed)
            {
                this.Clear(null);
                this.disposed = true;
            }

            GC.SuppressFinalize(this);
        }
    }
}
