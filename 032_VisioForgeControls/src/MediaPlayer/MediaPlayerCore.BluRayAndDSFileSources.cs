/*
 * Builds the source end of a DirectShow playback graph for four kinds of input: Blu-ray through
 * the LAV splitter and decoders, timeshift recordings through a DSSBESource wrapper, ASF/WMV files
 * through the WM ASF Reader with decoder DMOs, and other files through a custom splitter or the
 * graph's own source-filter choice. Each path opens currentFilenameOrURL inside playerGraph and
 * sets the shared fields mainSourceFilter, videoOutputFilter and audioOutputFilter for the rest of
 * the class. The Blu-ray and SBE paths also record stream presence and read frame size and rate
 * from the decoded video pin. AddFileSourceDS is the entry for ordinary files and hands .wmv and
 * .asf off to AddFileSourceWMV.
 */
namespace VisioForge.Controls.MediaPlayer
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;

    using VisioForge.MediaFramework.Classes;
    using DirectShowLib;
    using VisioForge.Shared.Helpers;
    using VisioForge.Types;
    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.Interfaces;

    /// <summary>
    /// Class for media player capabilities
    /// </summary>
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        #region Filters support

        /// <summary>
        /// Builds a splitter-to-LAV-video-decoder chain and a splitter-to-LAV-audio-decoder chain.
        /// Returns false only when the splitter rejects the file; in that case it releases the
        /// splitter and clears mainSourceFilter. A decoder that fails to connect is only logged,
        /// and the method still returns true.
        /// </summary>
        private bool AddBluRaySource()
        {
            IFileSourceFilter iFileSource = null;

            IPin destinationPin0;
            IPin destinationPin1; ;

            var hr = 0;

            // The splitter is reported through OnSourceFilterAdded before Load is called, so the
            // add notification fires even if loading then fails.
            mainSourceFilter = (IBaseFilter)FilterGraphTools.AddFilterFromClsid(playerGraph, DSFilterInitInfoConsts.LAVSplitterSource, null);
            OnSourceFilterAdded(mainSourceFilter);

            iFileSource = mainSourceFilter as IFileSourceFilter;
            // If the filter lacks IFileSourceFilter, nothing is loaded and streamSelector keeps
            // its old value, yet the pin search below still runs.
            if (iFileSource != null)
            {
                if (iFileSource.Load(currentFilenameOrURL, null) != 0)
                {
                    Logger?.Error("Blu-Ray: Unable to load source file or stream: " + currentFilenameOrURL);
                    Marshal.ReleaseComObject(mainSourceFilter);
                    mainSourceFilter = null;
                    return false;
                }

                // Holds the splitter's IAMStreamSelect, or null when the splitter does not
                // implement it.
                streamSelector = mainSourceFilter as IAMStreamSelect;
            }

            // Only the first free video output pin is used, and it is connected to the decoder
            // input pin that GetPin finds at index 1.
            destinationPin0 = FilterHelper.GetFreePinWithMediaType(mainSourceFilter, PinDirection.Output, MediaType.Video, Logger);
            if (destinationPin0 != null)
            {
                videoOutputFilter = FilterGraphTools.AddFilterFromClsid(playerGraph, DSFilterInitInfoConsts.LAVVideoDecoder, null);

                FilterHelper.GetPin(videoOutputFilter, PinDirection.Input, 1, out destinationPin1);
                hr = playerGraph.Connect(destinationPin0, destinationPin1);

                if (hr != 0)
                {
                    Logger?.Error("Blu-Ray: Unable to connect LAV Video Decoder to LAV Splitter.");
                }
                else
                {
                    // Width, height and frame rate are read from the decoder's output pin after
                    // the connection, not from the splitter pin.
                    var videoPin = FilterHelper.GetFreePinWithMediaType(videoOutputFilter, PinDirection.Output, MediaType.Video, Logger);
                    if (videoPin != null)
                    {
                        videoStreamPresent = true;
                        PinHelper.GetPinVideoInfo(videoPin, out currentVideoWidth, out currentVideoHeight, out currentVideoFrameRate);
                        Marshal.ReleaseComObject(videoPin);
                    }
                }

                Marshal.ReleaseComObject(destinationPin0);
            }

            // Audio follows the same pattern. totalAudioStreams is set to 1 because only this one
            // pin gets connected.
            destinationPin0 = FilterHelper.GetFreePinWithMediaType(mainSourceFilter, PinDirection.Output, MediaType.Audio, Logger);
            if (destinationPin0 != null)
            {
                audioOutputFilter = FilterGraphTools.AddFilterFromClsid(playerGraph, DSFilterInitInfoConsts.LAVAudioDecoder, null);

                FilterHelper.GetPin(audioOutputFilter, PinDirection.Input, 1, out destinationPin1);

                if (playerGraph.Connect(destinationPin0, destinationPin1) != 0)
                {
                    Logger?.Error("Blu-Ray: Unable to connect LAV Video Decoder to LAV Splitter.");
                }
                else
                {
                    audioStreamPresent = true;
                    totalAudioStreams = 1;
                }
                // Nulled after release so the released wrapper is not touched again.
                Marshal.ReleaseComObject(destinationPin0);
                destinationPin0 = null;
            }

            return true;
        }

        /// <summary>
        /// Passes graph construction to DSSBESource.Init with playerGraph and graphControl, then
        /// adopts the wrapper's filters. A non-zero Init result is logged and returns false before
        /// any field below is set.
        /// </summary>
        private bool AddSBESource()
        {
            IPin destinationPin0;

            blackListedFilters.Clear();

            sbeSourceFilter = new DSSBESource(Logger)
            {
                VideoRenderer = Video_Renderer.VideoRendererInternal, 
                UseVideoDecoder = true 
            };

            var res = sbeSourceFilter.Init(currentFilenameOrURL, null, null, null, playerGraph, graphControl);

            if (res != 0)
            {
                if (Logger != null)
                {
                    Logger.Error("Unable to init timeshift source.");
                }

                return false;
            }

            // Video comes from the wrapper's decoder, while audio is taken directly from the
            // source filter, so the audio pin search runs on mainSourceFilter.
            mainSourceFilter = sbeSourceFilter.Filter;
            videoOutputFilter = sbeSourceFilter.VideoDecoder.Filter;
            audioOutputFilter = mainSourceFilter;

            // Video presence and format come from the decoder output. For audio only presence is
            // checked, and totalAudioStreams is left untouched.
            destinationPin0 = FilterHelper.GetFreePinWithMediaType(videoOutputFilter, PinDirection.Output, MediaType.Video, Logger);
            if (destinationPin0 != null)
            {
                videoStreamPresent = true;
                PinHelper.GetPinVideoInfo(destinationPin0, out currentVideoWidth, out currentVideoHeight, out currentVideoFrameRate);
                Marshal.ReleaseComObject(destinationPin0);
            }

            destinationPin0 = FilterHelper.GetFreePinWithMediaType(audioOutputFilter, PinDirection.Output, MediaType.Audio, Logger);
            if (destinationPin0 != null)
            {
                audioStreamPresent = true;
                Marshal.ReleaseComObject(destinationPin0);
            }

            return true;
        }

        /// <summary>
        /// Uses the WM ASF Reader as the source and inserts a WMVideo or WMAudio Decoder DMO only
        /// when the pin subtype is one of the listed Windows Media formats. Otherwise the reader's
        /// own pin serves as the output. If loading fails, mainSourceFilter stays set but neither
        /// output field is assigned.
        /// </summary>
        private void AddFileSourceWMV()
        {
            var guid = new Guid("187463A0-5BB7-11D3-ACBE-0080C75E246E");

            mainSourceFilter = FilterGraphTools.AddFilterFromClsid(playerGraph, new DSFilterInitInfo(guid, "WM ASF Reader"), null);

            // The reader is announced with Guid.Empty as its class id.
            filterAddedEvent?.Invoke(this, new FilterEventArgs("SRC", mainSourceFilter, Guid.Empty));

            var sourceFilter = mainSourceFilter as IFileSourceFilter;
            if (sourceFilter != null)
            {
                if (sourceFilter.Load(currentFilenameOrURL, null) != 0)
                {
                    Logger?.Error("Unable to load file for WM ASF Source");
                    return;
                }
            }
            else
            {
                Logger?.Error("Unable to get IFileSourceFilter for WM ASF Source");
                return;
            }

            var pin0 = FilterHelper.GetFreePinWithMediaType(mainSourceFilter, PinDirection.Output, MediaType.Video, Logger); // video
            if (pin0 != null)
            {
                AMMediaType mt;
                PinHelper.GetPinMediaType(pin0, out mt);

                // For example, a WMV3 pin gets the DMO inserted and videoOutputFilter becomes the
                // DMO. Any other subtype, or a null media type, leaves the reader itself as the
                // video output.
                if (mt != null && (mt.subType == MediaSubType.WMV1 || mt.subType == MediaSubType.WMV2 || mt.subType == MediaSubType.WMV3 || mt.subType == MediaSubType.MSS1 ||
                    mt.subType == MediaSubType.MSS2 || mt.subType == MediaSubType.WMVA))
                {
                    videoOutputFilter = (IBaseFilter)FilterGraphTools.AddFilterByName(playerGraph, FilterCategory.LegacyAmFilterCategory, "WMVideo Decoder DMO");

                    filterAddedEvent?.Invoke(this, new FilterEventArgs("WMVideo Decoder DMO", videoOutputFilter, Guid.Empty));

                    IPin destinationPin0;
                    FilterHelper.GetPin(videoOutputFilter, PinDirection.Input, 1, out destinationPin0);

                    // ConnectDirect is tried first, without intermediate filters. If it fails,
                    // Connect lets the graph insert converters. Only when both fail is an error
                    // logged, and videoOutputFilter still points at the DMO.
                    if (playerGraph.ConnectDirect(pin0, destinationPin0, null) != 0)
                    {
                        if (playerGraph.Connect(pin0, destinationPin0) != 0)
                        {
                            Logger?.Error("Unable to connect WMVideo Decoder DMO to ASF Reader.");
                        }
                    }

                    Marshal.ReleaseComObject(destinationPin0);
                }
                else
                {
                    videoOutputFilter = mainSourceFilter;
                }

                // The media type obtained above is freed in both branches before the pin is
                // released.
                DsUtils.FreeAMMediaType(mt);

                Marshal.ReleaseComObject(pin0);
            }

            var pin1 = FilterHelper.GetFreePinWithMediaType(mainSourceFilter, PinDirection.Output, MediaType.Audio, Logger);
            // A file with no audio pin stops here, which skips the audio decoder and the null
            // renderer step.
            if (pin1 == null)
            {
                return;
            }

            AMMediaType audioMt;
            PinHelper.GetPinMediaType(pin1, out audioMt);

            if (audioMt != null && (audioMt.subType == MediaSubType.WMAudio_Lossless || audioMt.subType == MediaSubType.WMAudioV8 || audioMt.subType == MediaSubType.WMAudioV9 ||
                audioMt.subType == MediaSubType.WMSP1))
            {
                audioOutputFilter = (IBaseFilter)FilterGraphTools.AddFilterByName(playerGraph, FilterCategory.LegacyAmFilterCategory, "WMAudio Decoder DMO");

                filterAddedEvent?.Invoke(this, new FilterEventArgs("WMAudio Decoder DMO", audioOutputFilter, Guid.Empty));

                IPin destinationPin;
                FilterHelper.GetPin(audioOutputFilter, PinDirection.Input, 1, out destinationPin);

                if (playerGraph.ConnectDirect(pin1, destinationPin, null) != 0)
                {
                    if (playerGraph.Connect(pin1, destinationPin) != 0)
                    {
                        Logger?.Error("Unable to connect WMAudio Decoder DMO to ASF Reader.");
                    }
                }

                Marshal.ReleaseComObject(destinationPin);
                destinationPin = null;
            }
            else
            {
                audioOutputFilter = mainSourceFilter;
            }

            DsUtils.FreeAMMediaType(audioMt);

            Marshal.ReleaseComObject(pin1);
            pin1 = null;

            // With audio playback on, the method returns and audioOutputFilter is left
            // unconnected. With it off, the audio output is terminated in a Null Renderer.
            if (Audio_PlayAudio)
            {
                return;
            }

            audioRenderer1 = (IBaseFilter)FilterGraphTools.AddFilterByName(playerGraph, FilterCategory.LegacyAmFilterCategory, "Null Renderer");
            if (audioRenderer1 != null)
            {
                // A failed connection is only logged.
                if (FilterGraphTools.ConnectFilters(audioRenderer1, audioOutputFilter, playerGraph) != 0)
                {
                    Logger?.Error("Unable to connect WM Audio Decoder to Null renderer.");
                }
            }
        }

        /// <summary>
        /// Picks the source for ordinary files. A non-empty Custom_Splitter takes priority over the
        /// extension check. Names containing "LAV Splitter" use LAV Splitter Source as both reader
        /// and splitter. Any other name puts File source (Async.) in front and lets
        /// AddCustomSplitter follow it.
        /// </summary>
        private void AddFileSourceDS()
        {
            var asyncGuid = new Guid("E436EBB5-524F-11CE-9F53-0020AF0BA770");

            if (!string.IsNullOrEmpty(Custom_Splitter))
            {
                if (Custom_Splitter.Contains("LAV Splitter"))
                {
                    var lavSplitterGuid = new Guid("B98D13E7-55DB-4385-A33D-09FD1BA26338");

                    mainSourceFilter = FilterGraphTools.AddFilterFromClsid(playerGraph, new DSFilterInitInfo(lavSplitterGuid, "LAV Splitter Source"), null);

                    filterAddedEvent?.Invoke(this, new FilterEventArgs("LAV Splitter Source", mainSourceFilter, lavSplitterGuid));

                    var lav_source = mainSourceFilter as IFileSourceFilter;
                    lav_source?.Load(currentFilenameOrURL, null);

                    videoOutputFilter = mainSourceFilter;
                    audioOutputFilter = mainSourceFilter;
                }
                else
                {
                    mainSourceFilter = FilterGraphTools.AddFilterFromClsid(playerGraph, new DSFilterInitInfo(asyncGuid, "File source (Async.)"), null);

                    filterAddedEvent?.Invoke(this, new FilterEventArgs("File source (Async.)", mainSourceFilter, asyncGuid));

                    var file_source = mainSourceFilter as IFileSourceFilter;
                    file_source?.Load(currentFilenameOrURL, null);

                    // mainSourceFilter is passed by ref, and both output fields are assigned after
                    // this call, so they point at whatever filter AddCustomSplitter leaves in it.
                    AddCustomSplitter(ref mainSourceFilter);

                    videoOutputFilter = mainSourceFilter;
                    audioOutputFilter = mainSourceFilter;
                }

                return;
            }

            // The extension is lowercased first, so Path.GetExtension("clip.ASF") gives ".ASF",
            // which becomes ".asf" and takes the WMV path.
            var filter_ext = Path.GetExtension(currentFilenameOrURL).ToLowerInvariant();
            if (filter_ext.Equals(".wmv") || filter_ext.Equals(".asf"))
            {
                AddFileSourceWMV();
                return;
            }

            // For all other files the graph chooses a source filter itself from the file and names
            // it "SRC". Both output fields then refer to that one filter, and its pins are left
            // unconnected.
            playerGraph.AddSourceFilter(currentFilenameOrURL, "SRC", out mainSourceFilter);

            videoOutputFilter = mainSourceFilter;
            audioOutputFilter = mainSourceFilter;
        }

        #endregion
    }
}
