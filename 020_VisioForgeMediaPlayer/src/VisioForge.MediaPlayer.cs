/*
 * Builds the audio side of a DirectShow playback graph with up to four parallel audio outputs.
 * Each output has a renderer, an optional effects filter and an optional sample grabber, kept in
 * numbered fields. AddAudioRenderers decides how many outputs are needed and adds that many
 * renderers. AddAudioFiles opens extra audio files and routes each into the slot after the
 * source's own audio streams, ConnectAudioRenderers links the main source or the effects filters
 * to the renderers, and AudioConfigure then collects the stream-select and volume interfaces.
 * FAudioStreamsCount and the dsAudioRendererN fields are shared state set by AddAudioRenderers and
 * read by the other methods, which catch, log and do not rethrow their own exceptions.
 */
namespace VisioForge.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : System.IDisposable
    {
        /// <summary>
        /// Opens each extra audio file as its own source filter and wires it to the output slot
        /// numbered after the main source's audio streams. Returns false when the list is empty or
        /// an exception is caught, and true otherwise, even if some files were skipped or matched
        /// no slot.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool AddAudioFiles()
        {
            // Declared outside the try so the loop can reuse it; it is cleared after each opened
            // file is passed to ReleaseCOM.
            DirectShowLib.IBaseFilter sourceFilter = null;
            try
            {
                // An empty list gives false, the same result as a caught exception, so the return
                // value alone cannot tell "nothing to add" from an error.
                if (GetStringListCount(FAudioFiles) == 0)
                {
                    return false;
                }

                // Walks FAudioFiles by index; the index itself, not a count of files opened
                // successfully, chooses each file's slot.
                for (int fileIndex = 0; fileIndex < FAudioFiles.Count; fileIndex++)
                {
                    // The filters are named "Audio File 1", "Audio File 2" and so on, one-based,
                    // so the names follow the list order.
                    int hr = dsFilterGraph.AddSourceFilter((string)ToStringValue(FAudioFiles[fileIndex]),
                        string.Format("Audio File {0}", fileIndex + 1), out sourceFilter);
                    // A file that cannot be opened (nonzero HRESULT or no filter returned) is
                    // skipped without logging; its slot stays unused because later files still
                    // compute their slot from their own index.
                    if (sourceFilter == null || hr != 0)
                    {
                        continue;
                    }

                    // Slot number equals the source's audio stream count plus the one-based file
                    // position. Example: a source with 2 audio streams and 2 files gives slots 3
                    // and 4. With 4 source streams, every file lands on slot 5 or higher, matches
                    // no case below, and is not rendered.
                    int streamNumber = FInfo.Audio_Streams_Count() + fileIndex + 1;
                    // With effects on, the file feeds the slot's effects filter, and that filter's
                    // output is then rendered into the slot's renderer; without effects the file
                    // goes straight to the renderer.
                    if (Audio_Effects_Enabled)
                    {
                        switch (streamNumber)
                        {
                            case 1:
                                AudioRenderStream(sourceFilter, ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioEffects1).Filter);
                                // Null category and no intermediate filter, with the audio media
                                // type requested: the capture graph builder links the effects
                                // output directly to renderer 1.
                                dsCaptureBuilder.RenderStream(
                                    (DirectShowLib.DsGuid)null, (DirectShowLib.DsGuid)ToDsGuid(DirectShowLib.MediaType.Audio),
                                    ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioEffects1).Filter,
                                    (DirectShowLib.IBaseFilter)null, dsAudioRenderer1);
                                break;
                            case 2:
                                AudioRenderStream(sourceFilter, ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioEffects2).Filter);
                                RenderCaptureStream(dsCaptureBuilder, null, (DirectShowLib.DsGuid)DirectShowLib.MediaType.Audio,
                                    ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioEffects2).Filter, null,
                                    dsAudioRenderer2);
                                break;
                            case 3:
                                AudioRenderStream(sourceFilter, ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioEffects3).Filter);
                                dsCaptureBuilder.RenderStream(
                                    (DirectShowLib.DsGuid)null, (DirectShowLib.DsGuid)DirectShowLib.MediaType.Audio,
                                    ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioEffects3).Filter,
                                    (DirectShowLib.IBaseFilter)null, dsAudioRenderer3);
                                break;
                            case 4:
                                AudioRenderStream(sourceFilter, ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioEffects4).Filter);
                                RenderCaptureStream(dsCaptureBuilder, null,
                                    (DirectShowLib.DsGuid)DirectShowLib.MediaType.Audio,
                                    ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioEffects4).Filter, null,
                                    dsAudioRenderer4);
                                break;
                        }
                    }
                    else
                    {
                        // Without effects the file source is rendered straight to the renderer of
                        // its slot, and no sample grabber is inserted.
                        switch (streamNumber)
                        {
                            case 1:
                                AudioRenderStream(sourceFilter, dsAudioRenderer1);
                                break;
                            case 2:
                                AudioRenderStream(sourceFilter, dsAudioRenderer2);
                                break;
                            case 3:
                                AudioRenderStream(sourceFilter, dsAudioRenderer3);
                                break;
                            case 4:
                                AudioRenderStream(sourceFilter, dsAudioRenderer4);
                                break;
                        }
                    }

                    // Reached for every opened file, whether or not its slot number matched a
                    // case, so each source filter reference is handed to ReleaseCOM.
                    VisioForge.MediaFramework.Helpers.DSHelper.ReleaseCOM(sourceFilter);
                    // Cleared so the next iteration starts with null.
                    sourceFilter = null;
                }

                return true;
            }
            catch
            {
                Logger.Error((string)GetAdditionalAudioFilesError());
                return false;
            }
        }

        /// <summary>
        /// Gathers the control interfaces that later code uses for stream selection and volume once
        /// the graph has been built. A caught exception is logged, and fields already set before it
        /// keep their values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AudioConfigure()
        {
            try
            {
                // DV sources and sources without video skip the splitter lookup, leaving
                // dsSplitter and dsStreamSelect as they were.
                if (Source_Mode != VisioForge.Types.VFMediaPlayerSource.DV && FInfo.Video_Streams_Count() > 0)
                {
                    string splitterName;
                    // FindSplitter yields a name and the filter is then looked up in the graph by
                    // that name; the null check below covers a lookup that finds nothing.
                    VisioForge.MediaFramework.Helpers.DSHelper.FindSplitter(
                        (DirectShowLib.IGraphBuilder)dsFilterGraph, out splitterName);
                    dsFilterGraph.FindFilterByName(splitterName, out dsSplitter);
                    if (dsSplitter != null)
                    {
                        // The as cast gives null when the splitter does not expose
                        // IAMStreamSelect, so dsStreamSelect can be null even when a splitter is
                        // present.
                        dsStreamSelect = dsSplitter as DirectShowLib.IAMStreamSelect;
                    }
                }

                // Each renderer that exists is queried for IBasicAudio, the DirectShow volume and
                // balance interface; a renderer without it leaves its settings field null.
                if (dsAudioRenderer1 != null)
                {
                    dsAudioSettings1 = dsAudioRenderer1 as DirectShowLib.IBasicAudio;
                }

                if (dsAudioRenderer2 != null)
                {
                    dsAudioSettings2 = dsAudioRenderer2 as DirectShowLib.IBasicAudio;
                }

                if (dsAudioRenderer3 != null)
                {
                    dsAudioSettings3 = dsAudioRenderer3 as DirectShowLib.IBasicAudio;
                }

                if (dsAudioRenderer4 != null)
                {
                    dsAudioSettings4 = dsAudioRenderer4 as DirectShowLib.IBasicAudio;
                }
            }
            catch
            {
                Logger.Error((string)GetConfigureAudioRenderersError());
            }
        }

        /// <summary>
        /// Decides how many audio outputs the graph needs and adds one audio renderer per output,
        /// up to four, all taken from the device named by Audio_Output_Device. Returns false only
        /// when an exception is caught.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool AddAudioRenderers()
        {
            try
            {
                // These three source modes are treated as carrying exactly one audio output, and
                // extra audio files are not counted for them.
                if (Source_Mode == VisioForge.Types.VFMediaPlayerSource.DV
                    || Source_Mode == VisioForge.Types.VFMediaPlayerSource.FileSource
                    || Source_Mode == VisioForge.Types.VFMediaPlayerSource.ASF_Reader)
                {
                    FAudioStreamsCount = 1;
                }
                else
                {
                    // For other modes the count is the source's audio streams plus the extra
                    // files. Example: 3 source streams and 2 files give 5, which adds renderers 1
                    // to 4; nothing here handles a fifth output.
                    FAudioStreamsCount = FInfo.Audio_Streams_Count() +
                        GetStringListCount(FAudioFiles);
                }

                // Renderers are added cumulatively: a count of 2 adds renderers 1 and 2, while a
                // count of 0 adds none and leaves all four fields as they were.
                if (FAudioStreamsCount > 0)
                {
                    dsAudioRenderer1 = (DirectShowLib.IBaseFilter)AddFilterByNameToGraph(
                        dsFilterGraph,
                        DirectShowLib.FilterCategory.AudioRendererCategory,
                        Audio_Output_Device);
                }

                if (FAudioStreamsCount > 1)
                {
                    dsAudioRenderer2 = VisioForge.MediaFramework.FilterGraphTools.AddFilterByName(
                        dsFilterGraph,
                        DirectShowLib.FilterCategory.AudioRendererCategory,
                        Audio_Output_Device);
                }

                if (FAudioStreamsCount > 2)
                {
                    dsAudioRenderer3 = VisioForge.MediaFramework.FilterGraphTools.AddFilterByName(
                        dsFilterGraph,
                        DirectShowLib.FilterCategory.AudioRendererCategory,
                        Audio_Output_Device);
                }

                if (FAudioStreamsCount > 3)
                {
                    dsAudioRenderer4 = (DirectShowLib.IBaseFilter)AddFilterByNameToGraph(
                        dsFilterGraph,
                        DirectShowLib.FilterCategory.AudioRendererCategory,
                        Audio_Output_Device);
                }
            }
            catch
            {
                // An exception part way leaves the renderers added before it in place and
                // FAudioStreamsCount already set.
                LogError(Logger, GetAddAudioRenderersError());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Links audio renderers 1 up to FAudioStreamsCount, at most four, to their upstream
        /// filter, inserting the matching sample grabber when it has a filter. Failures are logged
        /// per output and the method moves on to the next one; nothing is returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ConnectAudioRenderers()
        {
            try
            {
                // Effects mode: each renderer is fed from its own effects filter, dsSource is not
                // used, and each output gets a single render call with no fallback and no success
                // check.
                if (Audio_Effects_Enabled)
                {
                    if (FAudioStreamsCount > 0)
                    {
                        DirectShowLib.IBaseFilter grabberFilter1 = null;
                        // The grabber is used only when both the wrapper and its Filter exist;
                        // otherwise null is passed and the path runs straight to the renderer.
                        if (dsAudioSampleGrabber1 != null && ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioSampleGrabber1).Filter != null)
                        {
                            grabberFilter1 = ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioSampleGrabber1).Filter;
                        }

                        RenderCaptureStream(dsCaptureBuilder, null,
                            (DirectShowLib.DsGuid)DirectShowLib.MediaType.Audio,
                            ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioEffects1).Filter, grabberFilter1,
                            dsAudioRenderer1);
                        // Grabber setup runs only when a grabber was inserted, right after the
                        // render call and regardless of that call's result.
                        if (grabberFilter1 != null)
                        {
                            dsAudioSampleGrabber1.ApplyParameters();
                            dsAudioSampleGrabber1.FillMediaType();
                        }
                    }

                    if (FAudioStreamsCount > 1)
                    {
                        DirectShowLib.IBaseFilter grabberFilter2 = null;
                        if (dsAudioSampleGrabber2 != null && ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioSampleGrabber2).Filter != null)
                        {
                            grabberFilter2 = ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioSampleGrabber2).Filter;
                        }

                        dsCaptureBuilder.RenderStream((DirectShowLib.DsGuid)null, (DirectShowLib.DsGuid)DirectShowLib.MediaType.Audio,
                            ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioEffects2).Filter, grabberFilter2, dsAudioRenderer2);
                        if (grabberFilter2 != null)
                        {
                            ApplySampleGrabberParameters(dsAudioSampleGrabber2);
                            dsAudioSampleGrabber2.FillMediaType();
                        }
                    }

                    if (FAudioStreamsCount > 2)
                    {
                        DirectShowLib.IBaseFilter grabberFilter3 = null;
                        if (dsAudioSampleGrabber3 != null && ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioSampleGrabber3).Filter != null)
                        {
                            grabberFilter3 = ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioSampleGrabber3).Filter;
                        }

                        dsCaptureBuilder.RenderStream((DirectShowLib.DsGuid)null, (DirectShowLib.DsGuid)DirectShowLib.MediaType.Audio,
                            ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioEffects3).Filter, grabberFilter3, dsAudioRenderer3);
                        if (grabberFilter3 != null)
                        {
                            ApplySampleGrabberParameters(dsAudioSampleGrabber3);
                            dsAudioSampleGrabber3.FillMediaType();
                        }
                    }

                    if (FAudioStreamsCount > 3)
                    {
                        DirectShowLib.IBaseFilter grabberFilter4 = null;
                        if (dsAudioSampleGrabber4 != null && ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioSampleGrabber4).Filter != null)
                        {
                            grabberFilter4 = ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioSampleGrabber4).Filter;
                        }

                        RenderCaptureStream(dsCaptureBuilder, null,
                            (DirectShowLib.DsGuid)DirectShowLib.MediaType.Audio,
                            ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioEffects4).Filter, grabberFilter4,
                            dsAudioRenderer4);
                        if (grabberFilter4 != null)
                        {
                            dsAudioSampleGrabber4.ApplyParameters();
                            FillGrabberMediaType(dsAudioSampleGrabber4);
                        }
                    }

                    // Returning here keeps the direct-from-source logic below from running in
                    // effects mode.
                    return;
                }

                // Shared by the four blocks below; each block assigns both before reading them.
                int hr;
                bool connected;

                // Each output tries up to three renders from dsSource: first the audio media type,
                // then the stream media type, then any type (null). A try counts as success only
                // when it returns S_OK and the renderer reports a connection.
                if (FAudioStreamsCount > 0)
                {
                    DirectShowLib.IBaseFilter grabberFilter1 = null;
                    if (dsAudioSampleGrabber1 != null && ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioSampleGrabber1).Filter != null)
                    {
                        grabberFilter1 = ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioSampleGrabber1).Filter;
                    }

                    // Every output starts from dsSource; which source pin ends up at which
                    // renderer is left to the capture graph builder.
                    hr = dsCaptureBuilder.RenderStream((DirectShowLib.DsGuid)null,
                        (DirectShowLib.DsGuid)ToDsGuid(DirectShowLib.MediaType.Audio), dsSource, grabberFilter1, dsAudioRenderer1);
                    connected = VisioForge.Shared.Helpers.FilterHelper.IsFilterConnected(dsAudioRenderer1, false);
                    // The connection check catches a zero HRESULT that still leaves this renderer
                    // unconnected; that case falls through to the next try.
                    if (hr == 0 && connected)
                    {
                        if (grabberFilter1 != null)
                        {
                            ApplySampleGrabberParameters(dsAudioSampleGrabber1);
                            dsAudioSampleGrabber1.FillMediaType();
                        }
                    }
                    else
                    {
                        // Second try, reached when the audio-typed render failed or left the
                        // renderer unconnected.
                        hr = dsCaptureBuilder.RenderStream((DirectShowLib.DsGuid)null,
                            (DirectShowLib.DsGuid)ToDsGuid(DirectShowLib.MediaType.Stream), dsSource, grabberFilter1, dsAudioRenderer1);
                        connected = CheckFilterConnected(dsAudioRenderer1, false);
                        if (hr == 0 && connected)
                        {
                            if (grabberFilter1 != null)
                            {
                                dsAudioSampleGrabber1.ApplyParameters();
                                FillGrabberMediaType(dsAudioSampleGrabber1);
                            }
                        }
                        else
                        {
                            // Last try lets the builder use any media type. Its connection is not
                            // checked and grabber parameters are not applied here even on success;
                            // only a nonzero HRESULT is logged.
                            hr = dsCaptureBuilder.RenderStream((DirectShowLib.DsGuid)null, (DirectShowLib.DsGuid)null,
                                dsSource, grabberFilter1, dsAudioRenderer1);
                            if (hr != 0)
                            {
                                LogError(Logger, GetConnectAudioRendererError());
                            }
                        }
                    }
                }

                // Output 2 runs the same three-step sequence with dsAudioRenderer2 and grabber 2.
                if (FAudioStreamsCount > 1)
                {
                    DirectShowLib.IBaseFilter grabberFilter2 = null;
                    if (dsAudioSampleGrabber2 != null && ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioSampleGrabber2).Filter != null)
                    {
                        grabberFilter2 = ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioSampleGrabber2).Filter;
                    }

                    hr = RenderCaptureStream(dsCaptureBuilder, null,
                        (DirectShowLib.DsGuid)DirectShowLib.MediaType.Audio, dsSource, grabberFilter2, dsAudioRenderer2);
                    connected = CheckFilterConnected(dsAudioRenderer2, false);
                    if (hr == 0 && connected)
                    {
                        if (grabberFilter2 != null)
                        {
                            dsAudioSampleGrabber2.ApplyParameters();
                            dsAudioSampleGrabber2.FillMediaType();
                        }
                    }
                    else
                    {
                        hr = dsCaptureBuilder.RenderStream((DirectShowLib.DsGuid)null,
                            (DirectShowLib.DsGuid)ToDsGuid(DirectShowLib.MediaType.Stream), dsSource, grabberFilter2, dsAudioRenderer2);
                        connected = VisioForge.Shared.Helpers.FilterHelper.IsFilterConnected(dsAudioRenderer2, false);
                        if (hr == 0 && connected)
                        {
                            if (grabberFilter2 != null)
                            {
                                ApplySampleGrabberParameters(dsAudioSampleGrabber2);
                                dsAudioSampleGrabber2.FillMediaType();
                            }
                        }
                        else
                        {
                            hr = dsCaptureBuilder.RenderStream((DirectShowLib.DsGuid)null, (DirectShowLib.DsGuid)null,
                                dsSource, grabberFilter2, dsAudioRenderer2);
                            if (hr != 0)
                            {
                                LogError(Logger, GetConnectAudioRendererError());
                            }
                        }
                    }
                }

                // Output 3 repeats the sequence with renderer 3 and grabber 3; its final failure
                // logs the resource text directly.
                if (FAudioStreamsCount > 2)
                {
                    DirectShowLib.IBaseFilter grabberFilter3 = null;
                    if (dsAudioSampleGrabber3 != null && ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioSampleGrabber3).Filter != null)
                    {
                        grabberFilter3 = ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioSampleGrabber3).Filter;
                    }

                    hr = dsCaptureBuilder.RenderStream((DirectShowLib.DsGuid)null,
                        (DirectShowLib.DsGuid)DirectShowLib.MediaType.Audio, dsSource, grabberFilter3, dsAudioRenderer3);
                    connected = VisioForge.Shared.Helpers.FilterHelper.IsFilterConnected(dsAudioRenderer3, false);
                    if (hr == 0 && connected)
                    {
                        if (grabberFilter3 != null)
                        {
                            dsAudioSampleGrabber3.ApplyParameters();
                            dsAudioSampleGrabber3.FillMediaType();
                        }
                    }
                    else
                    {
                        hr = RenderCaptureStream(dsCaptureBuilder, null,
                            ToDsGuid(DirectShowLib.MediaType.Stream), dsSource, grabberFilter3, dsAudioRenderer3);
                        connected = CheckFilterConnected(dsAudioRenderer3, false);
                        if (hr == 0 && connected)
                        {
                            if (grabberFilter3 != null)
                            {
                                dsAudioSampleGrabber3.ApplyParameters();
                                FillGrabberMediaType(dsAudioSampleGrabber3);
                            }
                        }
                        else
                        {
                            hr = dsCaptureBuilder.RenderStream((DirectShowLib.DsGuid)null, (DirectShowLib.DsGuid)null,
                                dsSource, grabberFilter3, dsAudioRenderer3);
                            if (hr != 0)
                            {
                                Logger.Error(VisioForge.MediaPlayer.Resources.Resources.Unable_to_connect_audio_renderer_to_source);
                            }
                        }
                    }
                }

                // Output 4 repeats the sequence with renderer 4 and grabber 4.
                if (FAudioStreamsCount > 3)
                {
                    DirectShowLib.IBaseFilter grabberFilter4 = null;
                    if (dsAudioSampleGrabber4 != null && ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioSampleGrabber4).Filter != null)
                    {
                        grabberFilter4 = ((VisioForge.MediaFramework.Classes.DSBaseFilter)dsAudioSampleGrabber4).Filter;
                    }

                    hr = RenderCaptureStream(dsCaptureBuilder, null,
                        ToDsGuid(DirectShowLib.MediaType.Audio), dsSource, grabberFilter4, dsAudioRenderer4);
                    connected = CheckFilterConnected(dsAudioRenderer4, false);
                    if (hr == 0 && connected)
                    {
                        if (grabberFilter4 != null)
                        {
                            ApplySampleGrabberParameters(dsAudioSampleGrabber4);
                            dsAudioSampleGrabber4.FillMediaType();
                        }
                    }
                    else
                    {
                        hr = dsCaptureBuilder.RenderStream((DirectShowLib.DsGuid)null,
                            (DirectShowLib.DsGuid)ToDsGuid(DirectShowLib.MediaType.Stream), dsSource, grabberFilter4, dsAudioRenderer4);
                        connected = VisioForge.Shared.Helpers.FilterHelper.IsFilterConnected(dsAudioRenderer4, false);
                        if (hr == 0 && connected)
                        {
                            if (grabberFilter4 != null)
                            {
                                ApplySampleGrabberParameters(dsAudioSampleGrabber4);
                                dsAudioSampleGrabber4.FillMediaType();
                            }
                        }
                        else
                        {
                            // Final try with any media type for output 4; a nonzero result is
                            // logged and the method ends normally.
                            hr = RenderCaptureStream(dsCaptureBuilder, null, null, dsSource, grabberFilter4, dsAudioRenderer4);
                            if (hr != 0)
                            {
                                Logger.Error((string)GetConnectAudioRendererError());
                            }
                        }
                    }
                }
            }
            catch
            {
                // An exception skips every output not yet handled; outputs already connected stay
                // as they are.
                Logger.Error((string)GetConnectAudioRenderersError());
            }
        }
    }
}
