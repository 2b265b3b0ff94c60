/*
 * Builds the audio output side of the player's DirectShow graph. It fills up to four renderer
 * slots (audioRenderer1 to audioRenderer4) with the chosen output device, a null renderer or a
 * MIDI renderer, sized by totalAudioStreams. AddAudioFiles then loads each extra audio file and
 * routes it to the slot matching its stream number. AudioConfigure reads the filled slots for
 * IBasicAudio volume control and takes a stream selector from the source splitter. The
 * renderer-adding methods must run before these two, since both only use slots that are already
 * set; sourceSplitter and streamSelector are found lazily and kept for later calls.
 */
using System;
using System.Runtime.InteropServices;

using VisioForge.MediaFramework.MediaInfo;
using VisioForge.Shared;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using Serilog;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// Media player class. Plays any audio/video file or stream with native DirectShow formats.
    /// </summary>
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        /// <summary>
        /// Each extra file's stream number counts on from the source's own audio streams. For
        /// example, with 2 streams in the source, the first extra file (i = 0) gets streamId 3 and
        /// goes to audioRenderer3. A file whose number is above 4 still gets a source filter in the
        /// graph but is not connected to any renderer.
        /// </summary>
        private void AddAudioFiles()
        {
            try
            {
                if (extraAudioFiles.Count == 0) return;

                for (int i = 0; i < extraAudioFiles.Count; ++i)
                {
                    IBaseFilter tFile;
                    // The filter name carries the 1-based file index, so each extra file gets a
                    // distinct name in the graph.
                    int r = playerGraph.AddSourceFilter(extraAudioFiles[i], "AUDIO " + (i + 1), out tFile);

                    // A failed add (nonzero HRESULT or no filter) skips only this file. Because i
                    // still advances, later files keep their stream numbers.
                    if (tFile == null || r != 0)
                    {
                        continue;
                    }

                    int streams = sourceFileInfo.Audio_Streams_Count();

                    int streamId = streams + i + 1;

                    if (streamId == 1)
                    {
                        AudioRenderStream(tFile, audioRenderer1);
                    }
                    else if (streamId == 2)
                    {
                        AudioRenderStream(tFile, audioRenderer2);
                    }
                    else if (streamId == 3)
                    {
                        AudioRenderStream(tFile, audioRenderer3);
                    }
                    else if (streamId == 4)
                    {
                        AudioRenderStream(tFile, audioRenderer4);
                    }

                    // Drops this method's reference to the source filter. The filter itself stays
                    // in the graph.
                    Marshal.ReleaseComObject(tFile);
                    tFile = null;
                }
            }
            catch (Exception)
            {
                // Any exception ends the loop, so files after the failing one are not added. The
                // error is only logged, not rethrown.
                this.Logger?.Error("Unable to add audio files");
            }
        }

        /// <summary>
        /// Configures audio renderers.
        /// </summary>
        private void AudioConfigure()
        {
            try
            {
                // For every source mode except FileMultitoraw with at least one audio stream, the
                // splitter is looked up by name only if it is not already known. Its
                // IAMStreamSelect becomes the stream selector; the `as` cast yields null if the
                // splitter does not implement it.
                if (Source_Mode != VFMediaPlayerSource.FileMultitoraw)
                {
                    if (sourceFileInfo.Audio_Streams_Count() > 0)
                    {
                        if (sourceSplitter == null)
                        {
                            string splitter;
                            DSHelper.FindSplitter(playerGraph, out splitter);

                            playerGraph.FindFilterByName(splitter, out sourceSplitter);
                        }

                        if (sourceSplitter != null && streamSelector == null)
                        {
                            streamSelector = sourceSplitter as IAMStreamSelect;
                        }
                    }
                }

                // Each cast yields null for a renderer without IBasicAudio, so a volume field can
                // stay unset even when its renderer exists. Slots that were never filled are
                // skipped.
                if (audioRenderer1 != null)
                {
                    audioVolume1 = audioRenderer1 as IBasicAudio;
                }

                if (audioRenderer2 != null)
                {
                    audioVolume2 = audioRenderer2 as IBasicAudio;
                }

                if (audioRenderer3 != null)
                {
                    audioVolume3 = audioRenderer3 as IBasicAudio;
                }

                if (audioRenderer4 != null)
                {
                    audioVolume4 = audioRenderer4 as IBasicAudio;
                }
            }
            catch (Exception)
            {
                this.Logger?.Error("Unable to configure audio renderers");
            }
        }

        /// <summary>
        /// An explicit MIDI_Renderer name wins. Otherwise the first device in the MIDI renderer
        /// category is used. Only slot 1 is filled, and unlike the other methods here, exceptions
        /// are not caught.
        /// </summary>
        private void AddMIDIRenderer()
        {
            string renderer = MIDI_Renderer;

            if (string.IsNullOrEmpty(renderer))
            {
                var filters = DsDevice.GetDevicesOfCat(FilterCategory.MidiRendererCategory, true);

                if (filters.Length > 0)
                {
                    renderer = filters[0].FriendlyName;
                }
                else
                {
                    this.Logger?.Error("No MIDI renderers available.");

                    return;
                }
            }

            audioRenderer1 = FilterGraphTools.AddFilterByName(playerGraph, FilterCategory.MidiRendererCategory, renderer);

            if (audioRenderer1 == null)
            {
                this.Logger?.Error("Unable to add MIDI renderer: " + renderer);
            }
        }

        private void AddAudioRenderers()
        {
            try
            {
                // An empty device name falls back to this friendly name, which is then looked up
                // like any other.
                if (string.IsNullOrEmpty(this.Audio_OutputDevice))
                {
                    this.Audio_OutputDevice = "Default DirectSound Device";
                }

                // The count is computed only when it is still zero, so an earlier value is kept.
                // In the listed modes it is fixed at 1. Otherwise it is source streams plus extra
                // files, for example 2 + 1 = 3.
                if (totalAudioStreams == 0)
                {
                    if (this.Source_Mode == VFMediaPlayerSource.VMR9 || this.Source_Mode == VFMediaPlayerSource.Auto || this.Source_Mode == VFMediaPlayerSource.EVR || this.Source_Mode == VFMediaPlayerSource.VMR7DX9_FM || this.Source_Mode == VFMediaPlayerSource.FileMultitoraw)
                    {
                        totalAudioStreams = 1;
                    }
                    else
                    {
                        totalAudioStreams = sourceFileInfo.Audio_Streams_Count() + extraAudioFiles.Count;
                    }
                }

                // If the count is still zero, the splitter is probed for an audio output pin.
                // Finding one counts as a single stream.
                if (totalAudioStreams == 0)
                {
                    // find audio splitter

                    if (sourceSplitter == null)
                    {
                        string splitter;
                        DSHelper.FindSplitter(playerGraph, out splitter);

                        playerGraph.FindFilterByName(splitter, out sourceSplitter);
                    }

                    if (sourceSplitter != null)
                    {
                        IPin pin = FilterGraphTools.FindPinByMediaType(sourceSplitter, PinDirection.Output, MediaType.Audio, Guid.Empty, false, false);

                        if (pin != null)
                        {
                            // Only the pin's existence matters, so it is released right away.
                            global::VisioForge.Shared.ComHelper.ReleaseComObject(pin);
                            pin = null;

                            totalAudioStreams = 1;
                        }
                    }
                }

                if (sourceSplitter != null && this.streamSelector == null)
                {
                    this.streamSelector = sourceSplitter as IAMStreamSelect;
                }

                // CLSID used to create the null renderer directly when the device name is "null".
                var nullRendererGuid = new Guid("C1F400A4-3F08-11D3-9F0B-006008039E37");

                if (totalAudioStreams > 0)
                {
                    // "null" is matched case-insensitively. Any other name is looked up in the
                    // audio renderer category, and a failed lookup leaves the slot null.
                    string name = Audio_OutputDevice?.ToLowerInvariant();

                    if (name == "null")
                    {
                        audioRenderer1 = FilterGraphTools.AddFilterFromClsid(playerGraph, new DSFilterInitInfo(nullRendererGuid, "Null Renderer"), null);
                    }
                    else
                    {
                        audioRenderer1 = FilterGraphTools.AddFilterByName(playerGraph, FilterCategory.AudioRendererCategory, this.Audio_OutputDevice);
                    }
                }

                // When the splitter exposes stream selection, only slot 1 is filled here. Slots 2
                // to 4 keep whatever they held before.
                if (this.streamSelector != null)
                {
                    return;
                }

                // Slots 2 to 4 are added while the count exceeds the slot's index. A count above 4
                // adds nothing beyond slot 4.
                if (totalAudioStreams > 1)
                {
                    string name = Audio_OutputDevice?.ToLowerInvariant();

                    if (name == "null")
                    {
                        audioRenderer2 = FilterGraphTools.AddFilterFromClsid(playerGraph, new DSFilterInitInfo(nullRendererGuid, "Null Renderer"), null);
                    }
                    else
                    {
                        audioRenderer2 = FilterGraphTools.AddFilterByName(playerGraph, FilterCategory.AudioRendererCategory, this.Audio_OutputDevice);
                    }
                }

                if (totalAudioStreams > 2)
                {
                    string name = Audio_OutputDevice?.ToLowerInvariant();

                    if (name == "null")
                    {
                        audioRenderer3 = FilterGraphTools.AddFilterFromClsid(playerGraph, new DSFilterInitInfo(nullRendererGuid, "Null Renderer"), null);
                    }
                    else
                    {
                        audioRenderer3 = FilterGraphTools.AddFilterByName(playerGraph, FilterCategory.AudioRendererCategory, Audio_OutputDevice);
                    }
                }

                if (totalAudioStreams > 3)
                {
                    string name = Audio_OutputDevice?.ToLowerInvariant();

                    if (name == "null")
                    {
                        audioRenderer4 = FilterGraphTools.AddFilterFromClsid(playerGraph, new DSFilterInitInfo(nullRendererGuid, "Null Renderer"), null);
                    }
                    else
                    {
                        audioRenderer4 = FilterGraphTools.AddFilterByName(playerGraph, FilterCategory.AudioRendererCategory, Audio_OutputDevice);
                    }
                }
            }
            catch (Exception)
            {
                // Slots filled before the exception stay in the graph.
                this.Logger?.Error("Unable to add audio renderers");
            }
        }

        /// <summary>
        /// Unlike AddAudioRenderers, this always recomputes the count, ignores Audio_OutputDevice,
        /// and finds the null renderer by friendly name in the legacy filter category rather than
        /// by CLSID.
        /// </summary>
        private void AddAudioNullRenderers()
        {
            try
            {
                if (Source_Mode == VFMediaPlayerSource.VMR9 || Source_Mode == VFMediaPlayerSource.Auto || Source_Mode == VFMediaPlayerSource.EVR || Source_Mode == VFMediaPlayerSource.VMR7DX9_FM || Source_Mode == VFMediaPlayerSource.FileMultitoraw)
                {
                    totalAudioStreams = 1;
                }
                else
                {
                    totalAudioStreams = sourceFileInfo.Audio_Streams_Count() + this.extraAudioFiles.Count;
                }

                if (totalAudioStreams > 0)
                {
                    // Each slot gets its own null renderer instance, so every counted stream up to
                    // four has a sink.
                    audioRenderer1 = FilterGraphTools.AddFilterByName(playerGraph, FilterCategory.LegacyAmFilterCategory, "Null Renderer");
                }

                if (totalAudioStreams > 1)
                {
                    audioRenderer2 = FilterGraphTools.AddFilterByName(playerGraph, FilterCategory.LegacyAmFilterCategory, "Null Renderer");
                }

                if (totalAudioStreams > 2)
                {
                    audioRenderer3 = FilterGraphTools.AddFilterByName(playerGraph, FilterCategory.LegacyAmFilterCategory, "Null Renderer");
                }

                if (totalAudioStreams > 3)
                {
                    audioRenderer4 = FilterGraphTools.AddFilterByName(playerGraph, FilterCategory.LegacyAmFilterCategory, "Null Renderer");
                }
            }
            catch (Exception)
            {
                this.Logger?.Error("Unable to add audio renderers");
            }
        }
    }
}
