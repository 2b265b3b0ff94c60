/*
 * Reads a media file's duration and stream formats by building a DirectShow filter graph around it
 * and then tearing the graph down. The graph is first built automatically with RenderFile. If that
 * fails, the code renders the source filter's output pins one by one, and after that tries
 * explicit video and audio renderers. Duration comes from the graph's IMediaSeeking interface.
 * Stream formats come from the source filter's output pins, or from the filter it feeds, and are
 * passed to AddMediaType. When IAMStreamSelect reports more streams than pins were collected, the
 * pin lists are cleared and rebuilt from that interface instead.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;

using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using VisioForge.Shared.SerilogAdds;
using VisioForge.Types;

using Guid = System.Guid;

namespace VisioForge.MediaFramework.MediaInfo
{
    public partial class VFMediaInfoReader : SimpleLogger
    {
        #region Methods

        /// <summary>
        /// Every return path, and any exception, still passes through the finally block, so the
        /// graph is always emptied and its COM references released. Failures are only logged; the
        /// reader's fields then keep whatever values were set before the failure.
        /// </summary>
        protected void ReadFullFileInfoEx()
        {
            // These locals are declared outside the try block so that the finally block can
            // release whichever of them were actually created.
            IFilterGraph2 graphBuilder = null;
            ICaptureGraphBuilder2 captureGraphBuilder = null;
            IAMStreamSelect streamSelect = null;
            IBaseFilter sourceFilter = null;
            IMediaSeeking mediaSeek = null;
            IBaseFilter renderFilter = null;
            IBaseFilter audioRenderer = null;

            try
            {
                // rendered records that a pin or stream connected during the fallback paths, and
                // graphOk decides whether duration and formats are read at all. hasStreams tells
                // whether a filter whose formats include audio, video or text has been found.
                bool rendered = false;
                bool graphOk = false;
                bool hasStreams = false;
                List<AMMediaType> mediaTypes;

                graphBuilder = (IFilterGraph2)new FilterGraph();

                captureGraphBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();

                // Attaching the capture builder to the same graph is what lets the later
                // RenderStream calls insert filters into graphBuilder.
                var hr = captureGraphBuilder.SetFiltergraph(graphBuilder);

                // The seeking interface is queried from the graph object itself, so it reports the
                // length of the whole graph and not of one pin.
                mediaSeek = graphBuilder as IMediaSeeking;

                hr = graphBuilder.RenderFile(Filename, null);

                // Besides plain success, the positive partial-render codes also count as usable: a
                // file that has only video, or whose audio could not be rendered, still gives its
                // duration and formats.
                if (hr == 0)
                {
                    graphOk = true;
                }
                else if (hr == 0x00040258) // VFW_S_AUDIO_NOT_RENDERED
                {
                    Logger?.Debug("ReadFullFileInfoEx: VFW_S_AUDIO_NOT_RENDERED");
                    graphOk = true;
                }
                else if (hr == 0x00040242) // VFW_S_PARTIAL_RENDER
                {
                    Logger?.Debug("ReadFullFileInfoEx: VFW_S_PARTIAL_RENDER");
                    graphOk = true;
                }
                else if (hr == 0x00040257) // VFW_S_VIDEO_NOT_RENDERED
                {
                    Logger?.Debug("ReadFullFileInfoEx: VFW_S_VIDEO_NOT_RENDERED");
                    graphOk = true;
                }
                else
                {
                    // Automatic rendering failed, so the file is loaded through an explicit source
                    // filter named "SOURCE". Each of its output pins is then rendered separately.
                    hr = graphBuilder.AddSourceFilter(Filename, "SOURCE", out sourceFilter);

                    if (hr != 0 && sourceFilter != null)
                    {
                        Logger?.Error("VFMediaInfoReader: Unable to add source file");
                        return;
                    }

                    // Count total number of pins
                    int numouts = FilterHelper.GetPinCount(sourceFilter, PinDirection.Output);

                    // Render pins
                    for (int l = 0; l < numouts; l++)
                    {
                        // The helper is called with indexes 1 through numouts, so here the pin
                        // index counts from one.
                        FilterHelper.GetPin(sourceFilter, PinDirection.Output, l + 1, out var pTmp);

                        if (pTmp != null)
                        {
                            // One connected pin is enough to treat the graph as usable, even if
                            // the other pins fail to render.
                            hr = graphBuilder.Render(pTmp);

                            if (hr == 0)
                            {
                                rendered = true;
                            }

                            // The graph keeps the connection that Render made, so the local pin
                            // reference can be dropped straight away.
                            VisioForge.Shared.ComHelper.ReleaseComObject(pTmp);
                        }
                    }

                    if (rendered)
                    {
                        graphOk = true;
                    }
                    else
                    {
                        // The last resort places explicit renderers in the graph, a filter added
                        // by CLSID under the name "VMR9" and the audio renderer named "Default
                        // DirectSound Device", and connects the source to them.
                        renderFilter = FilterGraphTools.AddFilterFromClsid(graphBuilder, new DSFilterInitInfo(new Guid("51b4abf3-748f-4e3b-a276-c828330e926a"), "VMR9"), null);
                        audioRenderer = FilterGraphTools.AddFilterByName(graphBuilder, FilterCategory.AudioRendererCategory, "Default DirectSound Device");

                        // The Stream major type is tried first, and the Video type only if that
                        // fails.
                        hr = captureGraphBuilder.RenderStream(null, MediaType.Stream, sourceFilter, null, renderFilter);
                        if (hr == 0)
                        {
                            rendered = true;
                        }
                        else
                        {
                            hr = captureGraphBuilder.RenderStream(null, MediaType.Video, sourceFilter, null, renderFilter);
                            if (hr == 0)
                            {
                                rendered = true;
                            }
                        }

                        // Audio follows the same order. A success on the Audio attempt does not
                        // set rendered, but it leaves hr at 0, which case 0 below accepts.
                        hr = captureGraphBuilder.RenderStream(null, MediaType.Stream, sourceFilter, null, audioRenderer);
                        if (hr == 0)
                        {
                            rendered = true;
                        }
                        else
                        {
                            hr = captureGraphBuilder.RenderStream(null, MediaType.Audio, sourceFilter, null, audioRenderer);
                        }

                        // hr here reflects only the last audio attempt. If it failed, RenderFile
                        // is tried once more, even when video connected.
                        if (hr != 0)
                        {
                            hr = graphBuilder.RenderFile(Filename, null);
                        }

                        if (rendered)
                        {
                            graphOk = true;
                        }
                        else
                        {
                            // This switch is reached only when nothing set rendered. Each code is
                            // logged, and only 0 and the three partial-render success codes mark
                            // the graph usable.
                            switch (hr)
                            {
                                case 0:
                                    graphOk = true;
                                    break;

                                case 0x00040242: // VFW_S_PARTIAL_RENDER
                                    Logger?.Debug("ReadFullFileInfoEx: VFW_S_PARTIAL_RENDER");
                                    graphOk = true;
                                    break;

                                case 0x0004022D: // VFW_S_DUPLICATE_NAME
                                    Logger?.Debug("ReadFullFileInfoEx: VFW_S_DUPLICATE_NAME");
                                    graphOk = false;
                                    break;

                                case 0x00040257: // VFW_S_VIDEO_NOT_RENDERED
                                    Logger?.Debug("ReadFullFileInfoEx: VFW_S_VIDEO_NOT_RENDERED");
                                    graphOk = true;
                                    break;

                                case 0x00040258: // VFW_S_AUDIO_NOT_RENDERED
                                    Logger?.Debug("ReadFullFileInfoEx: VFW_S_AUDIO_NOT_RENDERED");
                                    graphOk = true;
                                    break;

                                case unchecked((int)0x80000003): // E_INVALIDARG
                                    Logger?.Debug("ReadFullFileInfoEx: E_INVALIDARG");
                                    graphOk = false;
                                    break;

                                case unchecked((int)0x80004003): // E_POINTER
                                    Logger?.Debug("ReadFullFileInfoEx: E_POINTER");
                                    graphOk = false;
                                    break;

                                case unchecked((int)0x80004004): // E_ABORT
                                    Logger?.Debug("ReadFullFileInfoEx: E_ABORT");
                                    graphOk = false;
                                    break;

                                case unchecked((int)0x80040216): // VFW_E_NOT_FOUND
                                    Logger?.Debug("ReadFullFileInfoEx: VFW_E_NOT_FOUND");
                                    graphOk = false;
                                    break;

                                case unchecked((int)0x80040217): // VFW_E_CANNOT_CONNECT
                                    Logger?.Debug("ReadFullFileInfoEx: VFW_E_CANNOT_CONNECT");
                                    graphOk = false;
                                    break;

                                case unchecked((int)0x80040218): // VFW_E_CANNOT_RENDER
                                    Logger?.Debug("ReadFullFileInfoEx: VFW_E_CANNOT_RENDER");
                                    graphOk = false;
                                    break;

                                case unchecked((int)0x8004022F): // VFW_E_INVALID_FILE_FORMAT
                                    Logger?.Debug("ReadFullFileInfoEx: VFW_E_INVALID_FILE_FORMAT");
                                    graphOk = false;
                                    break;

                                case unchecked((int)0x80040240): // VFW_E_UNKNOWN_FILE_TYPE
                                    Logger?.Debug("ReadFullFileInfoEx: VFW_E_UNKNOWN_FILE_TYPE");
                                    graphOk = false;
                                    break;

                                case unchecked((int)0x80040241): // VFW_E_CANNOT_LOAD_SOURCE_FILTER
                                    Logger?.Debug("ReadFullFileInfoEx: VFW_E_CANNOT_LOAD_SOURCE_FILTER");
                                    graphOk = false;
                                    break;

                                case unchecked((int)0x80040265): // VFW_E_UNSUPPORTED_STREAM
                                    Logger?.Debug("ReadFullFileInfoEx: VFW_E_UNSUPPORTED_STREAM");
                                    graphOk = false;
                                    break;

                                default:
                                    Logger?.Debug("ReadFullFileInfoEx: 0x" + hr.ToString("x8"));
                                    graphOk = false;
                                    break;
                            }
                        }
                    }
                }

                // In debug mode the built graph is saved as a .grf file and as a text dump in
                // Debug_Dir, for inspection.
                if (Debug_Mode && !string.IsNullOrEmpty(Debug_Dir))
                {
                    FilterGraphTools.SaveGraphFile(graphBuilder, Debug_Dir + "\\media_info_graph.grf");
                    FilterGraphTools.SaveGraphAsText(graphBuilder, Debug_Dir + "\\media_info_graph.txt", Logger);
                }

                if (graphOk)
                {
                    if (mediaSeek != null)
                    {
                        // DirectShow reports media time in 100-nanosecond units. Some sources
                        // return a duration of 0, so the stop position from GetPositions is used
                        // instead.
                        mediaSeek.GetDuration(out long end);

                        if (end == 0)
                        {
                            mediaSeek.GetPositions(out long pos, out end);
                        }

                        // Worked example: end = 1,234,567,890 gives 123,456 ms and 123.456 s. Both
                        // duration strings are then built from 123 whole seconds, since the casts
                        // truncate.
                        if (end > 0)
                        {
                            _durationMilliseconds = end / 10000;
                            _streamDurationMilliseconds = end / 10000;
                            _durationSeconds = _durationMilliseconds / 1000d;
                            _durationString = SecondsToString((int)_durationSeconds);
                            _streamDurationString = SecondsToString((int)(_streamDurationMilliseconds / 1000));
                        }
                    }

                    // When RenderFile built the graph, no source filter reference was kept, so a
                    // filter added under the file name is looked up. If none is found, the method
                    // stops after the duration has been set.
                    if (sourceFilter == null)
                    {
                        hr = graphBuilder.FindFilterByName(Filename, out sourceFilter);

                        if (hr != 0 || sourceFilter == null)
                        {
                            return;
                        }
                    }

                    // Get pin media type
                    FilterHelper.GetFilterFormats(sourceFilter, PinDirection.Output, out mediaTypes);

                    // A source that only outputs a raw byte stream has no audio or video formats
                    // of its own. In that case, the filter connected to its first output pin, such
                    // as a splitter, is examined next.
                    foreach (var mediaType in mediaTypes)
                    {
                        if (mediaType.majorType == MediaType.Video || mediaType.majorType == MediaType.Audio)
                        {
                            hasStreams = true;
                            break;
                        }
                    }

                    if (!hasStreams)
                    {
                        FilterHelper.GetPin(sourceFilter, PinDirection.Output, 1, out var pTmp);

                        if (pTmp != null)
                        {
                            pTmp.ConnectedTo(out var connTo);

                            if (connTo != null)
                            {
                                connTo.QueryPinInfo(out var cInfo);

                                if (cInfo.filter != null)
                                {
                                    // The old source reference is released before being replaced.
                                    // The downstream filter reference returned in cInfo is then
                                    // owned by sourceFilter and released in the finally block.
                                    VisioForge.Shared.ComHelper.ReleaseComObject(sourceFilter);
                                    sourceFilter = cInfo.filter;

                                    FilterHelper.GetFilterFormats(sourceFilter, PinDirection.Output, out mediaTypes);

                                    foreach (var mediaType in mediaTypes)
                                    {
                                        // This second check also accepts text formats, which the
                                        // first check on the raw source did not.
                                        if (mediaType.majorType == MediaType.Video || mediaType.majorType == MediaType.Audio || mediaType.majorType == MediaType.Texts)
                                        {
                                            hasStreams = true;
                                            break;
                                        }
                                    }

                                    if (!hasStreams)
                                    {
                                        // If the splitter's formats include the major type the
                                        // code calls timed text, its first output pin is rendered
                                        // if needed. The formats are then taken from the filter
                                        // that pin feeds.
                                        var timedTextType = new Guid("60891713-c24f-4767-b6c9-6ca05b3338fc");

                                        foreach (var aType in mediaTypes)
                                        {
                                            if (aType.majorType == timedTextType)
                                            {
                                                // Timed text
                                                FilterHelper.GetPin(sourceFilter, PinDirection.Output, 1, out var textPin);

                                                if (textPin != null)
                                                {
                                                    textPin.ConnectedTo(out var textConnTo);

                                                    if (textConnTo == null)
                                                    {
                                                        // An unconnected text pin is rendered first, so that
                                                        // a downstream filter exists whose formats can be
                                                        // read.
                                                        graphBuilder.Render(textPin);
                                                        textPin.ConnectedTo(out textConnTo);
                                                    }

                                                    if (textConnTo != null)
                                                    {
                                                        textConnTo.QueryPinInfo(out var textInfo);

                                                        if (textInfo.filter != null)
                                                        {
                                                            FilterHelper.GetFilterFormats(textInfo.filter, PinDirection.Output, out mediaTypes);
                                                            // Freeing the pin info releases its filter
                                                            // reference, which is needed only for reading the
                                                            // formats above.
                                                            DsUtils.FreePinInfo(ref textInfo);
                                                            hasStreams = true;
                                                        }
                                                    }
                                                }

                                                // Only the first timed-text format found is
                                                // followed. The loop ends whether or not a
                                                // downstream filter was reached.
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (hasStreams)
                    {
                        // add audio, video and text streams
                        foreach (var mediaType in mediaTypes)
                        {
                            // Only audio, video and text formats are passed to AddMediaType. Each
                            // of these is freed right after it has been added.
                            if (mediaType.majorType == MediaType.Video || mediaType.majorType == MediaType.Audio || mediaType.majorType == MediaType.Texts)
                            {
                                AddMediaType(mediaType, null);
                                DsUtils.FreeAMMediaType(mediaType);
                            }
                        }

                        mediaTypes.Clear();

                        // The stream selector comes from the source filter if it provides
                        // IAMStreamSelect, and otherwise from the graph itself.
                        streamSelect = sourceFilter as IAMStreamSelect;
                        if (streamSelect == null)
                        {
                            streamSelect = graphBuilder as IAMStreamSelect;
                        }
                    }
                }

                // When the graph was unusable or had no streams, streamSelect is still null, so
                // the method ends here.
                if (streamSelect == null)
                {
                    return;
                }

                streamSelect.Count(out int cStreams);

                if (cStreams <= 0)
                {
                    return;
                }

                // Stream selection takes over only when it reports more streams than the three pin
                // lists hold together. Example: 1 video pin and 1 audio pin make 2, and a Count of
                // 3 (say, a second audio track) goes on to the rebuild.
                if (cStreams <= (Audio_Pins.Count + Video_Pins.Count + Texts_Pins.Count))
                {
                    return;
                }

                // All three lists are cleared before the loop, so that entries from the pin scan
                // are not mixed with those from stream selection.
                Audio_Streams_AllInOne = true;
                Video_Pins.Clear();
                Audio_Pins.Clear();
                Texts_Pins.Clear();

                for (int i = 0; i < cStreams; i++)
                {
                    // Only the media type is used. The remaining outputs, such as language, group
                    // and name, are ignored.
                    streamSelect.Info(i, out var mediaType, out var selectInfoFlags, out var lcid, out var group, out var name, out var ppObject, out var ppUnk);

                    if (mediaType != null)
                    {
                        AddMediaType(mediaType, null);
                    }

                    DsUtils.FreeAMMediaType(mediaType);
                }
            }
            catch (Exception e)
            {
                // Exceptions are swallowed and logged at debug level, so the caller keeps whatever
                // fields were set before the failure.
                LogDebug(e);
            }
            finally
            {
                // The filters are removed from the graph before the interface references are
                // released, which takes the graph apart while it is still referenced.
                VisioForge.Shared.MFP.MFP.DSRemoveAllFilters(graphBuilder);

                if (sourceFilter != null)
                {
                    VisioForge.Shared.ComHelper.ReleaseComObject(sourceFilter);
                    sourceFilter = null;
                }

                if (renderFilter != null)
                {
                    VisioForge.Shared.ComHelper.ReleaseComObject(renderFilter);
                    renderFilter = null;
                }

                if (audioRenderer != null)
                {
                    VisioForge.Shared.ComHelper.ReleaseComObject(audioRenderer);
                    audioRenderer = null;
                }

                if (mediaSeek != null)
                {
                    VisioForge.Shared.ComHelper.ReleaseComObject(mediaSeek);
                    mediaSeek = null;
                }

                if (captureGraphBuilder != null)
                {
                    VisioForge.Shared.ComHelper.ReleaseComObject(captureGraphBuilder);
                    captureGraphBuilder = null;
                }

                if (graphBuilder != null)
                {
                    VisioForge.Shared.ComHelper.ReleaseComObject(graphBuilder);
                    graphBuilder = null;
                }
            }
        }

        #endregion
    
        /// <summary>
        /// Writes an exception the reader steps over to the debug log.
        /// </summary>
        private void LogDebug(Exception e)
        {
            // Only the exception message is logged, with no stack trace, and nothing is logged
            // when Logger is null.
            Logger?.Debug(e.Message);
        }

        // The graph's length is the one AddMediaType falls back on when a stream has none of its own (mediaDet
        // is null here): the video fields for video streams, the audio fields for audio streams.
        private string _streamDurationString { get => streamDurationString; set => streamDurationString = value; }

        /// <summary>
        /// These properties only forward to the fields of the same name without the underscore;
        /// they hold no state of their own.
        /// </summary>
        private string _durationString { get => durationString; set => durationString = value; }

        /// <summary>
        /// Set to the same value as _durationMilliseconds, since the graph has a single overall
        /// length.
        /// </summary>
        private long _streamDurationMilliseconds { get => streamDurationMilliseconds; set => streamDurationMilliseconds = value; }

        private long _durationMilliseconds { get => durationMilliseconds; set => durationMilliseconds = value; }
        /// <summary>
        /// Holds fractional seconds (milliseconds / 1000d). The duration strings are built from its
        /// truncated whole-second value.
        /// </summary>
        private double _durationSeconds { get => durationSeconds; set => durationSeconds = value; }

}
}
