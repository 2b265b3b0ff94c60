/*
 * Wires audio renderer filters into the player's DirectShow graph. ConnectAudioRenderers first
 * settles how many audio streams exist, taking them from the source mode or file info, or by
 * probing the source splitter for an audio output pin. It then connects one renderer channel per
 * stream. Each channel runs from its first available upstream filter through an optional sample
 * grabber, and all graph building goes through the shared captureBuilder. AudioRenderStream is a
 * separate helper that joins two filters directly and reports success as 0.
 */
using System;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        /// <summary>
        /// Connects up to four audio renderers, each optionally through its sample grabber. The
        /// number of channels wired is streamCount minus extraAudioFiles.Count. For example, 3 streams
        /// with a Count of 1 wire only the first two.
        /// </summary>
        private void ConnectAudioRenderers()
        {
            try
            {
                // A non-zero totalAudioStreams is kept as is. These source modes are always treated as
                // having one audio stream.
                if (totalAudioStreams == 0)
                {
                    if (Source_Mode == VFMediaPlayerSource.MMS_WMV_DS
                        || Source_Mode == VFMediaPlayerSource.LAV
                        || Source_Mode == VFMediaPlayerSource.HTTP_RTSP_VLC
                        || Source_Mode == VFMediaPlayerSource.Memory_DS
                        || Source_Mode == VFMediaPlayerSource.File_FFMPEG)
                    {
                        totalAudioStreams = 1;
                    }
                    else
                    {
                        totalAudioStreams = sourceFileInfo.Audio_Streams_Count();
                    }
                }

                // A count that is still zero falls back to probing the splitter, where any audio
                // output pin counts as one stream.
                if (totalAudioStreams == 0)
                {
                    if (sourceSplitter == null)
                    {
                        // The splitter is looked up by name only when none is cached, and the
                        // result is stored in the sourceSplitter field for later calls.
                        DSHelper.FindSplitter(playerGraph, out string splitter);
                        playerGraph.FindFilterByName(splitter, out sourceSplitter);
                    }

                    if (sourceSplitter != null)
                    {
                        IPin pin = FilterHelper.GetPinWithMediaTypeAndSubtype(sourceSplitter, PinDirection.Output, MediaType.Audio, Guid.Empty, false, false);
                        if (pin != null)
                        {
                            // The pin is only tested for existence, so its COM reference is
                            // released at once rather than held.
                            Marshal.ReleaseComObject(pin);
                            totalAudioStreams = 1;
                        }
                    }
                }

                // Copying the count into a local lets the streamSelector cap below leave the
                // totalAudioStreams field unchanged.
                int streamCount = totalAudioStreams;
                // When streamSelector is set, at most one channel is connected.
                if (streamSelector != null && streamCount > 0)
                {
                    streamCount = 1;
                }

                // A channel counts as connected only when RenderStream returns 0 and the renderer
                // is actually connected. The Audio major type is tried first, then Stream. A null
                // grabberFilter makes RenderStream join source and renderer directly.
                void ConnectChannel(IBaseFilter sourceFilter, DSSampleGrabber sampleGrabber, IBaseFilter rendererFilter)
                {
                    IBaseFilter grabberFilter = sampleGrabber?.Filter;

                    bool connected =
                        (captureBuilder.RenderStream(null, MediaType.Audio, sourceFilter, grabberFilter, rendererFilter) == 0
                         && FilterHelper.IsFilterConnected(rendererFilter, false))
                        || (captureBuilder.RenderStream(null, MediaType.Stream, sourceFilter, grabberFilter, rendererFilter) == 0
                         && FilterHelper.IsFilterConnected(rendererFilter, false));

                    if (connected)
                    {
                        // Grabber parameters and media type are applied only after a successful
                        // connection, when the pins have been joined.
                        if (grabberFilter != null)
                        {
                            sampleGrabber.ApplyParameters();
                            sampleGrabber.FillMediaType();
                        }
                    }
                    else if (captureBuilder.RenderStream(null, null, sourceFilter, grabberFilter, rendererFilter) != 0)
                    {
                        Logger?.Error("Unable to connect audio renderer to source.");
                    }
                }

                // For example, with a stream selector streamCount is 1, so a Count of 0 wires
                // channel 1 alone and a Count of 1 wires no channel.
                if (streamCount - extraAudioFiles.Count > 0)
                {
                    // The first non-null candidate wins, with audioOutputFilter as the default.
                    IBaseFilter sourceFilter = audioChannelMapper1?.Filter ?? audioEnhancer1?.Filter ?? customAudioDecoder1?.Filter ?? audioOutputFilter;
                    ConnectChannel(sourceFilter, audioSampleGrabber1, audioRenderer1);
                }

                if (streamCount - extraAudioFiles.Count > 1)
                {
                    IBaseFilter sourceFilter = audioChannelMapper2?.Filter ?? audioEnhancer2?.Filter ?? customAudioDecoder2?.Filter ?? audioOutputFilter;
                    ConnectChannel(sourceFilter, audioSampleGrabber2, audioRenderer2);
                }

                if (streamCount - extraAudioFiles.Count > 2)
                {
                    IBaseFilter sourceFilter = audioChannelMapper3?.Filter ?? audioEnhancer3?.Filter ?? customAudioDecoder3?.Filter ?? audioOutputFilter;
                    ConnectChannel(sourceFilter, audioSampleGrabber3, audioRenderer3);
                }

                if (streamCount - extraAudioFiles.Count > 3)
                {
                    IBaseFilter sourceFilter = audioChannelMapper4?.Filter ?? audioEnhancer4?.Filter ?? customAudioDecoder4?.Filter ?? audioOutputFilter;
                    ConnectChannel(sourceFilter, audioSampleGrabber4, audioRenderer4);
                }
            }
            catch
            {
                Logger?.Error("Unable to connect audio renderer to source.");
            }
        }

        /// <summary>
        /// Tries the Stream, untyped and Audio hints in that order, which differs from
        /// ConnectChannel, and stops at the first call that both returns 0 and leaves destFilter
        /// connected. No sample grabber is inserted.
        /// </summary>
        private int AudioRenderStream(IBaseFilter sourceFilter, IBaseFilter destFilter)
        {
            int num = -2147467259;
            try
            {
                if (captureBuilder.RenderStream(null, MediaType.Stream, sourceFilter, null, destFilter) == 0
                    && FilterHelper.IsFilterConnected(destFilter, false))
                {
                    return 0;
                }

                if (captureBuilder.RenderStream(null, null, sourceFilter, null, destFilter) == 0
                    && FilterHelper.IsFilterConnected(destFilter, false))
                {
                    return 0;
                }

                if (captureBuilder.RenderStream(null, MediaType.Audio, sourceFilter, null, destFilter) == 0
                    && FilterHelper.IsFilterConnected(destFilter, false))
                {
                    return 0;
                }
            }
            catch
            {
                // Exceptions are swallowed here, so the caller sees only the failure code below.
                Logger?.Error("Unable to render audio stream.");
            }

            // Reached only when none of the three attempts produced a connected destFilter.
            return num;
        }
    }
}
