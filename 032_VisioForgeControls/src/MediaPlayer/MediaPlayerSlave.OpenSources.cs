/*
 * Builds the source end of a DirectShow playback graph, either for local files in several source
 * modes or for network streams by two separate paths. Each open method adds a source filter to
 * _playerGraph and stores it in _sourceBaseFilter. It then sets _sourceOutputFilter to the filter
 * whose output later stages attach to, and records _hasVideo and _hasAudio from source pins or
 * _mediaInfo. OpenFileSource and OpenNetworkSourceFFMPEG log a failure and return false;
 * OpenNetworkSource only logs it and returns. _playerGraph and _mediaInfo are read here and must
 * exist before these calls.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

using DirectShowLib;

using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.Tools;
using VisioForge.Tools.MediaInfo;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// Media (audio/video) player.
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Picks one branch: stream selection first, then Source_Mode among File_DS,
        /// Encrypted_File_DS, File_FFMPEG, Custom and File_VLC. Any other mode adds no filter but
        /// still runs the stream detection at the end and returns true. Inside a branch, a missing
        /// filter, a missing interface or a negative Load result returns false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool OpenFileSource()
        {
            // num holds the HRESULT of the last graph call. Connect is tested against 0, while
            // Load results are tested only for being negative.
            int num = 0;
            IPin pPin;

            IFileSourceFilter ppFileSourceFilter;

            IntPtr ZeroStringMediaType;

            // Stream selection takes precedence over Source_Mode. A nonzero Video_Stream_Index or
            // any entry in _videoStreamsMaps sends every source mode through this branch.
            if (Video_Stream_Index > 0 || _videoStreamsMaps.Count > 0)
            {
                // video stream selection

                _playerGraph.AddSourceFilter(_sourceFilename, "SRC", out _sourceBaseFilter);

                // The output pin is chosen by Video_Stream_Index, so index 0 still works here when
                // _videoStreamsMaps triggered the branch.
                DSHelper.GetFilterVideoOutputPin(_sourceBaseFilter, out pPin, Video_Stream_Index);

                _colorSpaceConverter = VisioForge.MediaFramework.FilterGraphTools.AddFilterByName(_playerGraph, FilterCategory.LegacyAmFilterCategory, "Color Space Converter");

                IPin pInPin;
                DSHelper.GetPin(_colorSpaceConverter, PinDirection.Input, 1, out pInPin);

                num = _playerGraph.Connect(pPin, pInPin);
                // Any nonzero result counts as failure here, so a positive success code from
                // Connect also returns false.
                if (num != 0)
                {
                    ClassLogger.Error("Unable to connect color cpace converter to source filter (video stream selection mode)" + num);
                    return false;
                }

                // The converter, not the source filter, becomes _sourceOutputFilter, so later stages attach
                // after it.
                _sourceOutputFilter = _colorSpaceConverter;
                // AddSecondaryWindows is called only in this branch, after _sourceOutputFilter
                // points at the converter.
                AddSecondaryWindows();
            }
            else if (Source_Mode == VisioForge.Types.VFMediaPlayerSource.File_DS)
            {
                // Without a custom splitter, AddSourceFilter lets the graph choose the source
                // filter for the file, and that filter is also the output filter.
                if (String.IsNullOrEmpty(Custom_Splitter))
                {
                    _playerGraph.AddSourceFilter(_sourceFilename, "SRC", out _sourceBaseFilter);
                    _sourceOutputFilter = _sourceBaseFilter;
                }
                else
                {
                    // With a custom splitter, an async file source opens the file.
                    // ConnectCustomSplitter takes _sourceBaseFilter by ref and may replace it before it
                    // is stored in _sourceOutputFilter.
                    _sourceBaseFilter = VisioForge.MediaFramework.FilterGraphTools.AddFilterFromClsid(_playerGraph, new Guid("E436EBB5-524F-11CE-9F53-0020AF0BA770"), "File source (Async.)");

                    // If the added filter lacks IFileSourceFilter, including when
                    // AddFilterFromClsid returned null, the file is not loaded but the splitter is
                    // still added.
                    ppFileSourceFilter = _sourceBaseFilter as IFileSourceFilter;
                    if (ppFileSourceFilter != null)
                    {
                        ppFileSourceFilter.Load(_sourceFilename, null);
                    }

                    AddCustomSplitter(ref _sourceBaseFilter);

                    _sourceOutputFilter = _sourceBaseFilter;
                }
            }
            else if (Source_Mode == VisioForge.Types.VFMediaPlayerSource.Encrypted_File_DS)
            {
                // The graph chooses the source filter here too. The decryptor is a separate
                // filter, and RenderStream links the source filter to it.
                _playerGraph.AddSourceFilter(_sourceFilename, "SRC", out _sourceBaseFilter);

                // add AV file decryptor
                _sourceOutputFilter = VisioForge.MediaFramework.FilterGraphTools.AddFilterFromClsid(_playerGraph,
                    new Guid("D2C761F0-9988-4F79-9B0E-FB2B79C65851"), "Decryptor");

                // The password goes over as a UTF-16 buffer in COM task memory, with its length
                // given in bytes at two per character; an 8-character password gives 16. The
                // buffer is freed as soon as put_Password returns.
                IVFCryptoConfig config = _sourceOutputFilter as IVFCryptoConfig;
                if (config != null)
                {
                    // set encryption/decryption password
                    ZeroStringMediaType = Marshal.StringToCoTaskMemUni(Encryption_Password);
                    config.put_Password(ZeroStringMediaType, Encryption_Password.Length * 2);
                    Marshal.FreeCoTaskMem(ZeroStringMediaType);
                }

                num = _captureBuilder.RenderStream(null, null, _sourceBaseFilter, null, _sourceOutputFilter);

                // count audio streams of the decryptor
                VFPinList pins = new VFPinList(_sourceOutputFilter);
                // Each pin in the list that PinHaveThisType reports as audio adds one. With three
                // such pins, _audioStreamCount becomes 3, and the check after the branches then
                // sets _hasAudio.
                _audioStreamCount = 0;
                for (int i = 0; i < pins.Count(); i++)
                {
                    if (DSHelper.PinHaveThisType(pins[i], DirectShowLib.MediaType.Audio))
                    {
                        _audioStreamCount++;
                    }
                }

                // The list is cleared and dropped once counted and is not kept past this branch.
                pins.Clear();
                pins = null;
            }
            else if (Source_Mode == VisioForge.Types.VFMediaPlayerSource.File_FFMPEG)
            {
                // FFMPEG source

                _sourceBaseFilter = VisioForge.MediaFramework.FilterGraphTools.AddFilterFromClsid(_playerGraph, new Guid("F15FF9D9-F69A-43E6-92F7-13268D10F938"), "SRC");
                // A filter that could not be added is logged. A filter lacking IVFRegisterInt or
                // IFileSourceFilter returns false without a log entry.
                if (_sourceBaseFilter == null)
                {
                    ClassLogger.Error("Unable to add FFMPEG source filter.");
                    return false;
                }

                IVFRegisterInt VisioForgeRegisterInt = _sourceBaseFilter as IVFRegisterInt;
                if (VisioForgeRegisterInt == null)
                {
                    return false;
                }

                // SetRegistered is called before any configuration or file load on this filter.
                VisioForgeRegisterInt.SetRegistered();

                IVFPushConfig pushConfig = _sourceBaseFilter as IVFPushConfig;
                // When video effects or the grabber for effects are enabled, the source gets the
                // FFmpeg filter string vflip, which flips frames vertically.
                if (pushConfig != null && (Video_Effects_Enabled || Video_Sample_Grabber_UseForVideoEffects))
                {
                    pushConfig.SetVideoFFMPEGFilters("vflip");
                }

                ppFileSourceFilter = _sourceBaseFilter as IFileSourceFilter;
                if (ppFileSourceFilter == null)
                {
                    return false;
                }

                // Only a negative Load result aborts. An exception from Load is caught and
                // ignored, and the filter is still stored as the output; the Custom and File_VLC
                // branches handle Load the same way.
                try
                {
                    num = ppFileSourceFilter.Load(_sourceFilename, null);
                    if (num < 0)
                    {
                        ClassLogger.Error("Unable to open source file");
                        return false;
                    }
                }
                catch
                {
                }

                _sourceOutputFilter = _sourceBaseFilter;
            }
            else if (Source_Mode == VisioForge.Types.VFMediaPlayerSource.Custom)
            {
                // custom source

                if (String.IsNullOrEmpty(Source_Custom_CLSID))
                {
                    ClassLogger.Error("CustomSource mode specified but source filter CLSID not set.");
                    return false;
                }

                // new Guid parses Source_Custom_CLSID and throws FormatException if the text is
                // not in a GUID format. The same text is put into the filter name and the log
                // messages.
                _sourceBaseFilter = VisioForge.MediaFramework.FilterGraphTools.AddFilterFromClsid(_playerGraph, new Guid(Source_Custom_CLSID), "Custom Source Filter - " + Source_Custom_CLSID);
                if (_sourceBaseFilter == null)
                {
                    ClassLogger.Error("Unable to add Custom Source Filter - " + Source_Custom_CLSID);
                    return false;
                }

                // Unlike the File_DS custom splitter path, a custom source without
                // IFileSourceFilter is rejected here.
                ppFileSourceFilter = _sourceBaseFilter as IFileSourceFilter;
                if (ppFileSourceFilter == null)
                {
                    ClassLogger.Error("Custom Source Filter do not support IFileSourceFilter interface.");
                    return false;
                }

                try
                {
                    num = ppFileSourceFilter.Load(_sourceFilename, null);
                    if (num < 0)
                    {
                        ClassLogger.Error("Unable to open source file");
                        return false;
                    }
                }
                catch
                {
                }

                _sourceOutputFilter = _sourceBaseFilter;
            }
            else if (Source_Mode == VisioForge.Types.VFMediaPlayerSource.File_VLC)
            {
                // VLC source
                _sourceBaseFilter = VisioForge.MediaFramework.FilterGraphTools.AddFilterFromClsid(_playerGraph, new Guid("3FC97748-7CB6-4195-89DE-0717582A4863"), "SRC");
                if (_sourceBaseFilter == null)
                {
                    ClassLogger.Error("Unable to add VLC source filter.");
                    return false;
                }

                ppFileSourceFilter = _sourceBaseFilter as IFileSourceFilter;
                if (ppFileSourceFilter == null)
                {
                    return false;
                }

                try
                {
                    num = ppFileSourceFilter.Load(_sourceFilename, null);
                    if (num < 0)
                    {
                        ClassLogger.Error("Unable to open source file");
                        return false;
                    }
                }
                catch
                {
                }

                // Besides _mediaInfo, this mode checks the source for free video and audio output
                // pins. Each pin found is released at once, because only its presence is recorded.
                _sourceOutputFilter = _sourceBaseFilter;

                IPin Pin = DSHelper.GetFreePinByMediaType(_sourceBaseFilter, PinDirection.Output, DirectShowLib.MediaType.Video);
                if (Pin != null)
                {
                    _hasVideo = true;
                    Marshal.ReleaseComObject(Pin);
                    Pin = null;
                }

                Pin = DSHelper.GetFreePinByMediaType(_sourceBaseFilter, PinDirection.Output, DirectShowLib.MediaType.Audio);
                if (Pin != null)
                {
                    _hasAudio = true;
                    Marshal.ReleaseComObject(Pin);
                    Pin = null;
                }

                // Having neither pin is only logged. The method goes on, and the checks below may
                // still set both flags.
                if (!_hasVideo && !_hasAudio)
                {
                    ClassLogger.Error("Unable to open source file (2)");
                }
            }

            // detect audio and video streams

            if (_mediaInfo.Audio_Streams_Count() > 0 || _additionalAudioFiles.Count > 0 || _audioStreamCount > 0)
            {
                // Audio counts as present if media info reports audio streams, extra audio files
                // were added, or the decryptor showed audio pins.
                _hasAudio = true;
            }

            // Video is also assumed for MPEG-family format names and for every encrypted source,
            // whether or not media info counted any video streams.
            if (_mediaInfo.Video_Streams_Count() > 0 ||
                _mediaInfo.FileFormat == "VOB" ||
                _mediaInfo.FileFormat == "MPG" ||
                _mediaInfo.FileFormat.Contains("MPS") ||
                _mediaInfo.FileFormat == "MPEG" ||
                _mediaInfo.FileFormat == "MPEG 1/2" ||
                Source_Mode == VisioForge.Types.VFMediaPlayerSource.Encrypted_File_DS)
            {
                _hasVideo = true;
            }

            // When nothing was detected, both flags are forced true rather than leaving the source
            // with no streams.
            if (!_hasAudio && !_hasVideo)
            {
                _hasVideo = true;
                _hasAudio = true;
            }

            return true;
        }

        /// <summary>
        /// Opens _sourceFilename as a network URL through DSNetworkSourceFFMPEG, and only in a
        /// 32-bit process. The base and output filter fields are set before InitIntf, so if
        /// InitIntf fails they still point at the added filter. Any exception inside the try is
        /// logged and turns into false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool OpenNetworkSourceFFMPEG()
        {
            IPin targetPin;

            if (Environment.Is64BitProcess)
            {
                ClassLogger.Error("IP capture not available for x64 build. Please use x86 build, it will work on x64 OS too without any problems or limitations.");
                return false;
            }

            try
            {
                DSNetworkSourceFFMPEG source = new VisioForge.MediaFramework.Classes.DSNetworkSourceFFMPEG();
                source.URL = _sourceFilename;
                // ForcedFrameRate 0 and IndependentGraph false are set before Init, which receives
                // the player graph.
                source.ForcedFrameRate = 0;
                source.IndependentGraph = false;
                _ffmpegNetworkSource = source;

                // The lambda reads _onNetworkSourceStop on each stop event, so a handler assigned
                // later is still called, and a null handler is skipped.
                _ffmpegNetworkSource.OnStop += (sender, e) => _onNetworkSourceStop?.Invoke(sender, e);

                if (!_ffmpegNetworkSource.Init(_playerGraph))
                {
                    ClassLogger.Error("Unable to open network stream. Please check URL. Remember, you're need direct video URL, not just IP address.");
                    return false;
                }

                _sourceBaseFilter = _ffmpegNetworkSource.Filter;
                _sourceOutputFilter = _sourceBaseFilter;

                if (!_ffmpegNetworkSource.InitIntf())
                {
                    ClassLogger.Error("Unable to open network stream. Please check URL. Remember, you're need direct video URL, not just IP address.");
                    return false;
                }

                // The output pins are queried only after Apply has run with the player graph.
                _ffmpegNetworkSource.Apply(true, _playerGraph);

                // get source info

                targetPin = _ffmpegNetworkSource.GetFreePinByMediaType(PinDirection.Output, DirectShowLib.MediaType.Video);

                // Width and height come from the video pin. With no video pin both are set to 0
                // and _hasVideo keeps its earlier value.
                if (targetPin != null)
                {
                    _hasVideo = true;
                    DSHelper.GetPinVideoInfo(targetPin, out _videowidth, out _videoheight);

                    Marshal.ReleaseComObject(targetPin);
                }
                else
                {
                    _videowidth = 0;
                    _videoheight = 0;
                }

                targetPin = _ffmpegNetworkSource.GetFreePinByMediaType(PinDirection.Output, DirectShowLib.MediaType.Audio);

                // Only audio presence is recorded, and the pin is released right away.
                if (targetPin != null)
                {
                    _hasAudio = true;
                    Marshal.ReleaseComObject(targetPin);
                }
            }
            catch (System.Exception ex) // can be C++ exception, but .net catch it
            {
                ClassLogger.Error("Unable to open network stream for a some reasons: " + ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Follows the same steps as the FFMPEG variant but uses DSNetworkSource with automatic
        /// source type and UseFFMPEG off. It returns nothing: each failure is logged and the method
        /// returns, leaving set whatever fields were already assigned. It has no 64-bit check, and
        /// exceptions from these calls reach the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OpenNetworkSource()
        {
            IPin tpin;

            // The source object is created and stored before the empty URL check, so
            // _dsNetworkSource is non-null even when nothing is opened.
            _dsNetworkSource = new VisioForge.MediaFramework.Classes.DSNetworkSource();

            if (String.IsNullOrEmpty(_sourceFilename))
            {
                ClassLogger.Error(Languages.Localization.P4tJy0EDpc);
                return;
            }

            _dsNetworkSource.SourceType = VFIPSource.Auto;
            _dsNetworkSource.URL = _sourceFilename;
            _dsNetworkSource.UseFFMPEG = false;

            if (!_dsNetworkSource.Init(_playerGraph))
            {
                ClassLogger.Error(Languages.Localization.RPfrQ6Gf4J9gd4H973T());
                return;
            }

            _sourceBaseFilter = _dsNetworkSource.Filter;
            _sourceOutputFilter = _sourceBaseFilter;

            // When InitIntf fails, _sourceBaseFilter and _sourceOutputFilter already point at the
            // new filter.
            if (!_dsNetworkSource.InitIntf())
            {
                ClassLogger.Error(Languages.Localization.k21geDRI4SCCT6Faq6T());
                return;
            }

            _dsNetworkSource.Apply();

            tpin = _dsNetworkSource.GetFreePinByMediaType(PinDirection.Output, DirectShowLib.MediaType.Video);

            if (tpin != null)
            {
                _hasVideo = true;
                DSHelper.GetPinVideoInfo(tpin, out _videowidth, out _videoheight);

                Marshal.ReleaseComObject(tpin);
            }
            else
            {
                // With no video pin, the size is set to 0 and _hasVideo keeps its earlier value.
                _videowidth = 0;
                _videoheight = 0;
                // Unlike the FFMPEG path, _frameRate is zeroed as well when there is no video pin.
                _frameRate = 0;
            }

            tpin = _dsNetworkSource.GetFreePinByMediaType(PinDirection.Output, DirectShowLib.MediaType.Audio);

            if (tpin != null)
            {
                _hasAudio = true;

                Marshal.ReleaseComObject(tpin);
            }
        }
    }
}
