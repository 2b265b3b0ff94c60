using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework.Interfaces;
using DirectShowLib;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Audio channel mapper filter
    /// </summary>
    public class DSAudioChannelMapper : DSBaseFilter
    {
        private bool disposed;

        private IVFAudioChannelMapper filter;

        /// <summary>
        /// May be null, in which case Apply leaves the filter unconfigured.
        /// </summary>
        private readonly AudioChannelMapperSettings settings;

        /// <summary>
        /// Initializes a new instance of the <see cref="DSAudioChannelMapper"/> class.
        /// </summary>
        /// <param name="settings">The channel mapper settings</param>
        /// <param name="logger">The logger</param>
        public DSAudioChannelMapper(AudioChannelMapperSettings settings, global::Serilog.ILogger logger) : base(logger)
        {
            Name = "Audio Channel Mapper";
            this.settings = settings;
        }

        /// <summary>
        /// Releases the unmanaged resources used by the filter and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"><b>true</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls release the COM interface only once, while the
            // base class still sees every call.
            if (!disposed)
            {
                Clear(null);
                disposed = true;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Clears the filter.
        /// </summary>
        public void Clear(List<IntPtr> dllCache)
        {
            if (filter != null)
            {
                // Releasing here drops the reference held through the cast interface, and nulling
                // the field prevents a second release on a later Clear.
                Marshal.ReleaseComObject(filter);
                filter = null;
            }

            base.Clear(dllCache);
        }

        /// <summary>
        /// Initializes filter.
        /// </summary>
        /// <param name="filterGraph">Filter graph.</param>
        /// <returns>Returns true if the filter was initialized properly, false otherwise.</returns>
        public bool Init(IFilterGraph2 filterGraph)
        {
            InitCLSID(filterGraph, DSFilterInitInfoConsts.VFAudioChannelMapper);

            if (Filter != null)
            {
                // The cast yields null when the created filter lacks the channel mapper interface,
                // which is handled just below.
                filter = Filter as IVFAudioChannelMapper;
            }
            else
            {
                return false;
            }

            if (filter == null)
            {
                Logger?.Warning("Unable to get audio channel mapper interface.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Applies settings.
        /// </summary>
        public void Apply()
        {
            if (filter == null)
            {
                return;
            }

            if (settings == null)
            {
                return;
            }

            // The output channel count is set before any route so that every target channel index
            // refers to an existing output channel.
            filter.set_output_channels_count(settings.OutputChannelsCount);

            var routes = settings.Routes;
            for (int i = 0; i < routes.Length; i++)
            {
                var item = routes[i];
                // Volume is keyed by target channel, so when several routes share a target, the
                // last route's volume is the one that stays.
                filter.set_map(item.SourceChannel, item.TargetChannel);
                filter.set_volume(item.TargetChannel, item.TargetChannelVolume);
            }
        }
    }
}
