/*
 * Builds the DirectShow source part of the playback graph for two cases: a MIDI path, where a
 * source filter feeds a parser whose metadata is sent out by event, and a LAV path, where the LAV
 * Splitter Source loads the file and LAV video and audio decoders, plus an optional subtitle
 * filter, are attached to its output pins. Both paths read currentFilenameOrURL and playerGraph,
 * which must already be set. They fill the shared fields mainSourceFilter, videoOutputFilter,
 * audioOutputFilter and the stream-presence flags, and the rest of the player continues connecting
 * from those chain ends. Each module handle from the LAV loader goes into loadedModules, and each
 * added filter is announced through filterAddedEvent.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

using VisioForge.MediaFramework.Interfaces.LAV;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using Serilog;
using VisioForge.Types;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Helpers;
using VisioForge.MediaFramework.Interfaces;

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// Media Player.
    /// </summary>
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        /// <summary>
        /// Sets up an audio-only chain for MIDI content. The parser becomes audioOutputFilter, so
        /// later audio connection starts from its output.
        /// </summary>
        private void AddMIDISource()
        {
            // The stream flags are set before any filter is added, so they keep these values even
            // if connection fails below.
            this.videoStreamPresent = false;
            this.audioStreamPresent = true;
            this.totalAudioStreams = 1;
            // Effects and the sample grabber are turned off for this path, whatever the caller had
            // set.
            this.Audio_Effects_Enabled = false;
            this.Audio_Sample_Grabber_Enabled = false;

            // add source
            this.playerGraph.AddSourceFilter(this.currentFilenameOrURL, "SRC", out this.mainSourceFilter);

            // A null videoOutputFilter tells later graph building that there is no video branch to
            // render.
            this.videoOutputFilter = null;

            Guid midiParserClsid = new Guid("D51BD5A2-7548-11CF-A520-0080C77EF58A");
            // The filter is created from the CLSID above and named "MIDI Parser" in the graph. It
            // is stored as the audio end of the chain.
            this.audioOutputFilter = (IBaseFilter)FilterGraphTools.AddFilterFromClsid(this.playerGraph, new DSFilterInitInfo(midiParserClsid, "MIDI Parser"), null);

            // now connect
            int hrConnect = FilterGraphTools.ConnectFilters(this.audioOutputFilter, this.mainSourceFilter, this.playerGraph);
            // Any nonzero HRESULT counts as failure. The failure is only logged, and the method
            // returns without reporting it to the caller.
            if (hrConnect != 0)
            {
                ILogger logger = this.Logger;
                if (logger != null)
                {
                    logger.Error("Unable to connect MIDI Parser.");
                }

                return;
            }

            // Reading metadata is skipped when nobody subscribes to the info event.
            if (this.midiFileInfoEvent == null)
            {
                return;
            }

            // Metadata is only available if the parser exposes IAMMediaContent; otherwise no event
            // is raised.
            IAMMediaContent content = this.audioOutputFilter as IAMMediaContent;

            if (content != null)
            {
                MIDIInfo info = new MIDIInfo();

                // The same out variable is reused for every getter. Each value is copied into info
                // right after its call, before the next getter overwrites it.
                string value;

                content.get_AuthorName(out value);
                info.Author = value;
                content.get_BaseURL(out value);
                info.BaseURL = value;
                content.get_Copyright(out value);
                info.Copyright = value;
                content.get_Description(out value);
                info.Description = value;
                content.get_LogoIconURL(out value);
                info.LogoIconURL = value;
                content.get_LogoURL(out value);
                info.LogoURL = value;
                content.get_MoreInfoBannerImage(out value);
                info.MoreInfoBannerImage = value;
                content.get_MoreInfoBannerURL(out value);
                info.MoreInfoBannerURL = value;
                content.get_MoreInfoText(out value);
                info.MoreInfoText = value;
                content.get_MoreInfoURL(out value);
                info.MoreInfoURL = value;
                content.get_Rating(out value);
                info.Rating = value;
                content.get_Title(out value);
                info.Title = value;
                content.get_WatermarkURL(out value);
                info.WatermarkURL = value;

                // The handler is copied to a local first, so a subscriber removed between the
                // check and the call cannot cause a null invocation.
                EventHandler<MIDIInfoEventArgs> onMidiInfoEvent = this.midiFileInfoEvent;
                if (onMidiInfoEvent != null)
                {
                    onMidiInfoEvent(this, new MIDIInfoEventArgs(info));
                }
            }
        }

        /// <summary>
        /// Looks for a subtitle file next to the media file by swapping the extension. For example,
        /// "movie.mkv" is checked as "movie.ssa", then "movie.ass", then "movie.srt", and the
        /// method returns true at the first one found.
        /// </summary>
        private bool IsSubtitleFileAvailable()
        {
            string[] fileExts = { ".ssa", ".ass", ".srt" };

            string curExt = Path.GetExtension(this.currentFilenameOrURL);

            // A path without an extension, such as a URL without a suffix, has nothing to replace,
            // so no subtitle file is assumed.
            if (string.IsNullOrEmpty(curExt))
            {
                return false;
            }

            for (int i = 0; i < fileExts.Length; i++)
            {
                string fileExt = fileExts[i];

                // string.Replace swaps every occurrence of the extension text in the path, not
                // only the trailing one.
                if (File.Exists(this.currentFilenameOrURL.Replace(curExt, fileExt)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds the LAV chain. It returns false only if the splitter cannot be created or cannot
        /// load the source. Decoder connection failures are only logged and still return true.
        /// </summary>
        private bool AddFileSourceLAV()
        {
            // add source
            // always use LAV Splitter to play file
            IntPtr zeroE = IntPtr.Zero;
            // The out parameter gets a module handle from the loader, which is kept in
            // loadedModules.
            this.mainSourceFilter = FilterGraphTools.AddFilterFromClsidOrFile(this.Logger, this.playerGraph, DSFilterInitInfoConsts.LAVSplitterSource, out zeroE, $"LAV Splitter Source ({this.currentFilenameOrURL})");

            this.loadedModules.Add(zeroE);

            EventHandler<FilterEventArgs> filterAdd = this.filterAddedEvent;

            if (filterAdd != null)
            {
                // The event is raised before the null check below, so handlers can receive a null
                // filter.
                filterAdd(this, new FilterEventArgs("LAV Splitter Source", this.mainSourceFilter, DSFilterInitInfoConsts.LAVSplitterSource.CLSID));
            }

            if (this.mainSourceFilter == null)
            {
                this.Logger?.Error("LAV Splitter Source not found.");
                return false;
            }

            // Runs before Load so that the splitter accepts every input format it supports.
            LAVHelper.EnableAllFormats(this.mainSourceFilter);

            IFileSourceFilter fileSource = this.mainSourceFilter as IFileSourceFilter;

            // If the filter does not expose IFileSourceFilter, no load is attempted, and the
            // method goes on without an error.
            if (fileSource != null && fileSource.Load(this.currentFilenameOrURL, null) != 0)
            {
                this.Logger?.Error("Unable to load source file or stream: " + this.currentFilenameOrURL);

                // On load failure the splitter's COM reference is released and the field is
                // cleared, so no half-built source remains.
                global::VisioForge.Shared.ComHelper.ReleaseComObject(this.mainSourceFilter);
                this.mainSourceFilter = null;

                return false;
            }

            string fileExt = Path.GetExtension(this.currentFilenameOrURL)?.ToLowerInvariant();

            // Only a warning is logged. Playback of these formats continues through LAV anyway.
            if (fileExt == ".wmv" || fileExt == ".asf")
            {
                this.Logger?.Error("Please use File DirectShow (DS) mode to play ASF and WMV files. LAV can cause problems with seeking.");
            }

            IPin videoPin = FilterHelper.GetFreePinWithMediaType(this.mainSourceFilter, PinDirection.Output, MediaType.Video, this.Logger);

            if (videoPin != null)
            {
                this.videoStreamPresent = true;

                // Width, height and frame rate come from the splitter's video pin before any
                // decoder exists.
                PinHelper.GetPinVideoInfo(videoPin, out this.currentVideoWidth, out this.currentVideoHeight, out this.currentVideoFrameRate);

                this.videoOutputFilter = FilterGraphTools.AddFilterFromClsidOrFile(this.Logger, this.playerGraph, DSFilterInitInfoConsts.LAVVideoDecoder, out zeroE, null);
                this.loadedModules.Add(zeroE);

                EventHandler<FilterEventArgs> filterEventAdd1 = this.filterAddedEvent;

                if (filterEventAdd1 != null)
                {
                    filterEventAdd1(this, new FilterEventArgs("LAV Video Decoder", this.videoOutputFilter, DSFilterInitInfoConsts.LAVVideoDecoder.CLSID));
                }

                var lav = this.videoOutputFilter as ILAVVideoSettings;

                if (lav != null)
                {
                    // GPU acceleration is chosen only in FileGPU mode. Any other source mode
                    // forces software decoding.
                    if (this.Source_Mode == VFMediaPlayerSource.FileGPU)
                    {
                        var fileGpuMode = this.Source_GPU_Mode;
                        switch (fileGpuMode)
                        {
                            case VFMediaPlayerSourceGPUDecoder.LAV_CUVID:
                                lav.SetHWAccel(LAVHWAccel.CUDA);
                                break;
                            case VFMediaPlayerSourceGPUDecoder.LAV_QuickSync:
                                lav.SetHWAccel(LAVHWAccel.QuickSync);
                                break;
                            case VFMediaPlayerSourceGPUDecoder.LAV_DXVA2CopyBack:
                                lav.SetHWAccel(LAVHWAccel.DXVA2CopyBack);
                                break;
                            case VFMediaPlayerSourceGPUDecoder.LAV_DXVA2:
                                lav.SetHWAccel(LAVHWAccel.DXVA2Native);
                                break;
                            case VFMediaPlayerSourceGPUDecoder.LAV_D3D11:
                                lav.SetHWAccel(LAVHWAccel.D3D11);
                                break;
                            default:
                                // A GPU decoder value with no LAV counterpart stops graph building
                                // with an exception.
                                throw new ArgumentOutOfRangeException();
                        }
                    }
                    else
                    {
                        lav.SetHWAccel(LAVHWAccel.None);
                    }

                    if (this.GetCustomProperty("LAV_VIDEO_DECODER_RGB_OUTPUT_CONVERSION_DISABLE") == "1")
                    {
                        // Applied only when the custom property is exactly the string "1".
                        lav.SetRGBOutputRange(0);
                    }
                }

                IPin decoderInput;

                FilterHelper.GetPin(this.videoOutputFilter, PinDirection.Input, 1, out decoderInput);

                // A direct pin connection is tried first. If it fails, Connect falls back to
                // DirectShow intelligent connect, which may insert intermediate filters.
                if (this.playerGraph.ConnectDirect(videoPin, decoderInput, null) != 0)
                {
                    if (this.playerGraph.Connect(videoPin, decoderInput) != 0)
                    {
                        this.Logger?.Error("Unable to connect LAV Video Decoder to LAV Splitter.");
                    }
                }

                // The local pin reference is released as soon as it has been used. The filters
                // keep their own references through the connection.
                global::VisioForge.Shared.ComHelper.ReleaseComObject(videoPin);
                videoPin = null;

                // The subtitle filter is added only when a side-by-side subtitle file exists and
                // the filter name is found in directShowFilterNames.
                if (this.IsSubtitleFileAvailable() && this.directShowFilterNames.Contains("VSFilter (auto-loading version)"))
                {
                    var vsFilter = FilterGraphTools.AddFilterFromClsidOrFile(this.Logger, this.playerGraph, DSFilterInitInfoConsts.VSFilterAuto, out zeroE, null);

                    this.loadedModules.Add(zeroE);

                    EventHandler<FilterEventArgs> filterEventAdd2 = this.filterAddedEvent;
                    if (filterEventAdd2 != null)
                    {
                        filterEventAdd2(this, new FilterEventArgs("VSFilter (auto-loading version)", vsFilter, DSFilterInitInfoConsts.VSFilterAuto.CLSID));
                    }

                    // The subtitle filter goes after the video decoder. If connected, it replaces
                    // videoOutputFilter, so later renderer connection starts from it. The local
                    // decoder reference is released, but the decoder stays in the graph.
                    if (vsFilter != null)
                    {
                        if (FilterGraphTools.ConnectFilters(vsFilter, this.videoOutputFilter, this.playerGraph) == 0)
                        {
                            global::VisioForge.Shared.ComHelper.ReleaseComObject(this.videoOutputFilter);
                            this.videoOutputFilter = null;

                            this.videoOutputFilter = vsFilter;
                            vsFilter = null;
                        }
                    }
                }
            }

            // now connect
            if (this.Audio_PlayAudio)
            {
                // Audio decoding is set up only when audio playback is enabled and the splitter
                // has a free audio output pin.
                IPin soundPin = FilterHelper.GetFreePinWithMediaType(this.mainSourceFilter, PinDirection.Output, MediaType.Audio, this.Logger);

                if (soundPin != null)
                {
                    this.audioStreamPresent = true;

                    this.audioOutputFilter = FilterGraphTools.AddFilterFromClsidOrFile(this.Logger, this.playerGraph, DSFilterInitInfoConsts.LAVAudioDecoder, out zeroE, null);

                    this.loadedModules.Add(zeroE);

                    EventHandler<FilterEventArgs> filterEventAdd3 = this.filterAddedEvent;
                    if (filterEventAdd3 != null)
                    {
                        filterEventAdd3(this, new FilterEventArgs("LAV Audio Decoder", this.audioOutputFilter, DSFilterInitInfoConsts.LAVAudioDecoder.CLSID));
                    }

                    // The audio decoder is limited to 16-bit output before its input is connected.
                    this.SetLAVAudio16BitOnly(this.audioOutputFilter);

                    IPin audioDecoderInput;

                    FilterHelper.GetPin(this.audioOutputFilter, PinDirection.Input, 1, out audioDecoderInput);

                    if (this.playerGraph.ConnectDirect(soundPin, audioDecoderInput, null) != 0)
                    {
                        if (this.playerGraph.Connect(soundPin, audioDecoderInput) != 0)
                        {
                            this.Logger?.Error("Unable to connect LAV Audio Decoder to LAV Splitter.");
                        }
                    }

                    global::VisioForge.Shared.ComHelper.ReleaseComObject(soundPin);
                    soundPin = null;
                }
            }

            // This is null when the splitter does not implement IAMStreamSelect. Otherwise stream
            // switching works through this same splitter instance.
            this.streamSelector = this.mainSourceFilter as IAMStreamSelect;

            return true;
        }
    }
}
