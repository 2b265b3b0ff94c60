/*
 * Builds the audio half of a DirectShow playback graph: it creates up to four audio renderers,
 * either on the chosen output device or as null renderers, and wires any extra audio files into
 * them, optionally through a matching effects filter for each slot. It also caches the
 * stream-selection interface from the splitter and the volume interface from each renderer. The
 * methods share _audioStreamCount, _splitter and the _audioRenderer1..4 fields. The renderer
 * fields hold filters only after _AddRenderers or _AddNullRenderers has run, so the file-routing
 * and interface methods depend on that step. Each method catches any exception and logs one error,
 * so a failure leaves the graph partly built instead of throwing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using DirectShowLib;

using NLog;

using VisioForge.Controls.MediaPlayer;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Tools;
using VisioForge.Tools.MediaInfo;
using VisioForge.Types;


namespace VisioForge.Controls.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Adds external audio files and connects them to the audio renderers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _AddAudioInputFiles()
        {
            try
            {
                // With no extra files there is nothing to add, so the graph is left as it is.
                if (_additionalAudioFiles.Count == 0)
                {
                    return;
                }

                for (int i = 0; i < _additionalAudioFiles.Count; i++)
                {
                    IBaseFilter fsrc2;

                    // Each extra file gets its own source filter, named with a 1-based index:
                    // "AUDIO 1", "AUDIO 2", and so on.
                    int hr = _playerGraph.AddSourceFilter(_additionalAudioFiles[i], "AUDIO " + (i + 1), out fsrc2);
                    if (fsrc2 == null)
                    {
                        continue;
                    }

                    // Any nonzero HRESULT skips the file, including success codes other than S_OK.
                    if (hr != 0)
                    {
                        continue;
                    }

                    // Extra files take the renderer slots after the main source's audio streams.
                    // For example, a source with one audio stream puts the first extra file (i =
                    // 0) in slot 1 + 0 + 1 = 2, which is renderer 2. A slot above 4 matches no
                    // case, so that file's source stays in the graph unconnected.
                    int aud_stream_start_pin = _mediaInfo.Audio_Streams_Count() + i + 1;

                    // With effects on, the file is first rendered into the effects filter for its
                    // slot. That filter's audio output is then rendered to the renderer with the
                    // same number.
                    if (Audio_Effects_Enabled)
                    {
                        switch (aud_stream_start_pin)
                        {
                            case 1:
                                RenderFilterToRenderer(fsrc2, _audioEffects0.Filter);
                                _captureBuilder.RenderStream(null, MediaType.Audio, _audioEffects0.Filter, null, _audioRenderer1);
                                break;
                            case 2:
                                RenderFilterToRenderer(fsrc2, _audioEffects1.Filter);
                                _captureBuilder.RenderStream(null, MediaType.Audio, _audioEffects1.Filter, null, _audioRenderer2);
                                break;
                            case 3:
                                RenderFilterToRenderer(fsrc2, _audioEffects2.Filter);
                                _captureBuilder.RenderStream(null, MediaType.Audio, _audioEffects2.Filter, null, _audioRenderer3);
                                break;
                            case 4:
                                RenderFilterToRenderer(fsrc2, _audioEffects3.Filter);
                                _captureBuilder.RenderStream(null, MediaType.Audio, _audioEffects3.Filter, null, _audioRenderer4);
                                break;
                        }
                    }
                    else
                    {
                        switch (aud_stream_start_pin)
                        {
                            case 1:
                                RenderFilterToRenderer(fsrc2, _audioRenderer1);
                                break;
                            case 2:
                                RenderFilterToRenderer(fsrc2, _audioRenderer2);
                                break;
                            case 3:
                                RenderFilterToRenderer(fsrc2, _audioRenderer3);
                                break;
                            case 4:
                                RenderFilterToRenderer(fsrc2, _audioRenderer4);
                                break;
                        }
                    }

                    // This releases only the local reference to the source filter; the graph holds
                    // its own reference to the filters added to it.
                    Marshal.ReleaseComObject(fsrc2);
                }
            }
            catch
            {
                ClassLogger.Error("Failed to add video renderer.");
            }
        }

        /// <summary>
        /// Retrieves control interfaces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _InitInterfaces()
        {
            try
            {
                // For FileWithEVR sources, no splitter is looked up, so _splitterStreamSelect is
                // not set here.
                if (Source_Mode != VFMediaPlayerSource.FileWithEVR)
                {
                    if (_mediaInfo.Audio_Streams_Count() > 0)
                    {
                        // The splitter is looked up by name only when it hasn't been found
                        // already; otherwise the cached one is reused.
                        if (_splitter == null)
                        {
                            string splitterName;
                            DSHelper.FindSplitter((IGraphBuilder)_playerGraph, out splitterName);
                            _playerGraph.FindFilterByName(splitterName, out _splitter);
                        }

                        if (_splitter != null)
                        {
                            // The as cast yields null when the splitter does not support stream
                            // selection, so the field can be null even when a splitter exists.
                            _splitterStreamSelect = _splitter as IAMStreamSelect;
                        }
                    }
                }

                if (_audioRenderer1 != null)
                {
                    // Each renderer's IBasicAudio is cached for volume and balance control; a
                    // renderer without that interface leaves its field null.
                    _audioRendererBasicAudio1 = _audioRenderer1 as IBasicAudio;
                }

                if (_audioRenderer2 != null)
                {
                    _audioRendererBasicAudio2 = _audioRenderer2 as IBasicAudio;
                }

                if (_audioRenderer3 != null)
                {
                    _audioRendererBasicAudio3 = _audioRenderer3 as IBasicAudio;
                }

                if (_audioRenderer4 != null)
                {
                    _audioRendererBasicAudio4 = _audioRenderer4 as IBasicAudio;
                }
            }
            catch
            {
                ClassLogger.Error("Failed to init some MP interfaces.");
            }
        }

        /// <summary>
        /// Creates the audio renderers, one for each audio stream.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _AddRenderers()
        {
            try
            {
                // An empty device name falls back to the default DirectSound renderer. It is
                // written back to the property, so later reads see the real name.
                if (string.IsNullOrEmpty(Audio_Output_Device))
                {
                    Audio_Output_Device = "Default DirectSound Device";
                }

                // A count already set is kept. Otherwise the listed disc and file modes always get
                // one renderer, and other modes get one renderer per stream plus one per extra
                // file. For example, 2 streams and 1 extra file give 3.
                if (_audioStreamCount == 0)
                {
                    if (Source_Mode == VFMediaPlayerSource.DVD || Source_Mode == VFMediaPlayerSource.File || Source_Mode == VFMediaPlayerSource.FileAsDVD || Source_Mode == VFMediaPlayerSource.BDMV || Source_Mode == VFMediaPlayerSource.BluRayISOPath || Source_Mode == VFMediaPlayerSource.FileWithEVR)
                    {
                        _audioStreamCount = 1;
                    }
                    else
                    {
                        _audioStreamCount = _mediaInfo.Audio_Streams_Count() + _additionalAudioFiles.Count;
                    }
                }

                // If the count is still zero, the splitter is probed directly for an audio output
                // pin. This catches audio that the media info did not report.
                if (_audioStreamCount == 0)
                {
                    IPin pin = null;

                    if (_splitter == null)
                    {
                        string splitterName;
                        DSHelper.FindSplitter((IGraphBuilder)_playerGraph, out splitterName);
                        _playerGraph.FindFilterByName(splitterName, out _splitter);
                    }

                    if (_splitter != null)
                    {
                        pin = DSHelper.GetPinWithMediaTypeAndSubtype(_splitter, PinDirection.Output, MediaType.Audio, Guid.Empty, false, false);

                        if (pin != null)
                        {
                            // Only whether the pin exists matters, so it is released at once.
                            Marshal.ReleaseComObject(pin);
                            pin = null;

                            // audio stream is present, no filters available (including ASIO)
                            _audioStreamCount = 1;
                        }
                    }
                }

                // The thresholds add up: a count of 3 creates renderers 1 to 3. Any count above 4
                // still creates only four renderers.
                if (_audioStreamCount > 0)
                {
                    _audioRenderer1 = FilterGraphTools.AddFilterByName(_playerGraph, FilterCategory.AudioRendererCategory, Audio_Output_Device);
                }

                if (_audioStreamCount > 1)
                {
                    _audioRenderer2 = FilterGraphTools.AddFilterByName(_playerGraph, FilterCategory.AudioRendererCategory, Audio_Output_Device);
                }

                if (_audioStreamCount > 2)
                {
                    _audioRenderer3 = FilterGraphTools.AddFilterByName(_playerGraph, FilterCategory.AudioRendererCategory, Audio_Output_Device);
                }

                if (_audioStreamCount > 3)
                {
                    _audioRenderer4 = FilterGraphTools.AddFilterByName(_playerGraph, FilterCategory.AudioRendererCategory, Audio_Output_Device);
                }
            }
            catch
            {
                ClassLogger.Error("Failed to add audio renderer.");
            }
        }

        /// <summary>
        /// Creates null renderers in place of the audio renderers, one for each audio stream.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _AddNullRenderers()
        {
            try
            {
                // Unlike _AddRenderers, the count is always recomputed here, overwriting any
                // earlier value. There is no splitter fallback, so zero reported streams and no
                // extra files means no renderers.
                if (Source_Mode == VFMediaPlayerSource.DVD || Source_Mode == VFMediaPlayerSource.File || Source_Mode == VFMediaPlayerSource.FileAsDVD || Source_Mode == VFMediaPlayerSource.BDMV || Source_Mode == VFMediaPlayerSource.BluRayISOPath || Source_Mode == VFMediaPlayerSource.FileWithEVR)
                {
                    _audioStreamCount = 1;
                }
                else
                {
                    _audioStreamCount = _mediaInfo.Audio_Streams_Count() + _additionalAudioFiles.Count;
                }

                if (_audioStreamCount > 0)
                {
                    // Null renderers take the slots that device renderers would fill and discard
                    // the samples, so the graph's audio branches still connect without sound
                    // output.
                    _audioRenderer1 = FilterGraphTools.AddFilterByName(_playerGraph, FilterCategory.LegacyAmFilterCategory, "Null Renderer");
                }

                if (_audioStreamCount > 1)
                {
                    _audioRenderer2 = FilterGraphTools.AddFilterByName(_playerGraph, FilterCategory.LegacyAmFilterCategory, "Null Renderer");
                }

                if (_audioStreamCount > 2)
                {
                    _audioRenderer3 = FilterGraphTools.AddFilterByName(_playerGraph, FilterCategory.LegacyAmFilterCategory, "Null Renderer");
                }

                if (_audioStreamCount > 3)
                {
                    _audioRenderer4 = FilterGraphTools.AddFilterByName(_playerGraph, FilterCategory.LegacyAmFilterCategory, "Null Renderer");
                }
            }
            catch
            {
                ClassLogger.Error("Failed to add null audio renderer.");
            }
        }
    }
}
