/*
 * Builds the front of a DirectShow playback graph that reads media from a memory stream rather
 * than a file, and sets up the optional barcode reader and custom audio decoders.
 * AddMemorySourceDS creates the AsyncEx source filter, either through COM registration or by
 * loading its module from the CustomRedist folders. It then hands the filter Source_Stream through
 * ApplyAsyncEx and adds it to playerGraph. When ppabOifQMZp0hKLqOEa allows it, the method also
 * inserts the LAV splitter and LAV decoders. The videoOutputFilter and audioOutputFilter fields it
 * leaves behind are the points that later rendering starts from, and AddAudioDecoders relies on
 * audioOutputFilter already being set. Every module handle loaded along the way is collected in
 * loadedModules.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using VisioForge.Shared.Interfaces;
using VisioForge.Shared;
using System.IO;
using Serilog;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Interfaces;
using Size = System.Drawing.Size;

#pragma warning disable 0067, 1570

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// DirectShow media player main component.
    /// </summary>
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        /// <summary>
        /// Add memory source filter.
        /// </summary>
        /// <returns></returns>
        private bool AddMemorySourceDS()
        {
            // Only the catch block turns this to false; the explicit failure checks below return
            // false directly instead.
            var result = true;
            try
            {
                string filename;

                // On this path the filter comes from the COM registration for the CLSID, and no
                // filterAddedEvent is raised for it.
                if (!CustomRedist_Enabled)
                {
                    this.mainSourceFilter = (IBaseFilter)Activator.CreateInstance(Type.GetTypeFromCLSID(DSFilterInitInfoConsts.AsyncEx.CLSID));
                }
                else
                {
                    Guid cLSID_AsyncReader = DSFilterInitInfoConsts.AsyncEx.CLSID;
                    filename = DSFilterInitInfoConsts.AsyncEx.FilenameX86;

                    // The module file name follows the bitness of the running process, not of the
                    // operating system.
                    if (DSHelper.IsX64App())
                    {
                        filename = DSFilterInitInfoConsts.AsyncEx.FilenameX64;
                    }

                    IntPtr hModule = IntPtr.Zero;

                    var folders = CustomRedist.GetPaths();

                    string last = string.Empty;

                    // Folders are tried in the order GetPaths returns them, and the first one that
                    // loads wins. For example, with folders A and B where only B loads, last
                    // becomes B. If none load, hModule stays IntPtr.Zero and last stays empty, so
                    // the path passed on is just the file name.
                    foreach (var item in folders)
                    {
                        hModule = LoadFilterModule(Path.Combine(item, filename), Logger);

                        if (hModule != IntPtr.Zero)
                        {
                            last = item;
                            break;
                        }
                    }

                    this.mainSourceFilter = (IBaseFilter)ComHelper.CreateInstance(hModule, Path.Combine(last, filename), cLSID_AsyncReader);
                    // The handle joins the LAV module handles that are added to the same list
                    // further down.
                    this.loadedModules.Add(hModule);

                    filterAddedEvent?.Invoke(this, new FilterEventArgs("AsyncEx", this.mainSourceFilter, DSFilterInitInfoConsts.AsyncEx.CLSID));
                }

                // A creation call that throws, or a cast that fails, does not reach this check; it
                // goes to the catch block instead.
                if (this.mainSourceFilter == null)
                {
                    Logger?.Error(Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.Unable_to_create_AsyncEx_filter);
                    Logger?.Error((string)qC3F9PfbnGv0ZC7kBsp());
                    return false;
                }

                // The as cast yields null rather than throwing when the filter lacks
                // IAsyncExControl, which is what the check below relies on.
                this.asyncExSourceControl = (this.mainSourceFilter as IAsyncExControl);

                if (this.asyncExSourceControl == null)
                {
                    Logger?.Error(Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.Unable_to_get_AsyncEx_filter_interface);
                    return false;
                }

                // The stream is set before the filter enters the graph. ApplyAsyncEx only logs its
                // failures, so this method continues even when no stream was configured.
                ApplyAsyncEx();

                this.playerGraph.AddFilter(this.mainSourceFilter, "AsyncEx filter");

                if (!string.IsNullOrEmpty(Custom_Splitter))
                {
                    // The filter is passed by ref, so this call can replace mainSourceFilter
                    // before it is copied into both output fields below.
                    this.AddCustomSplitter(ref this.mainSourceFilter);
                }

                // Both outputs start at the source (or the custom splitter). The LAV branch
                // replaces each one with a decoder only when the splitter exposes a matching
                // output pin.
                this.videoOutputFilter = this.mainSourceFilter;
                this.audioOutputFilter = this.mainSourceFilter;

                if (ppabOifQMZp0hKLqOEa(CustomRedist_Enabled))
                {
                    this.sourceSplitter = FilterGraphTools.AddFilterFromClsidOrFile(Logger, (IGraphBuilder)this.playerGraph, DSFilterInitInfoConsts.LAVSplitter, out IntPtr splitterModule, "LAV Splitter");
                    this.loadedModules.Add(splitterModule);

                    filterAddedEvent?.Invoke(this, new FilterEventArgs("LAV Splitter", this.sourceSplitter, DSFilterInitInfoConsts.LAVSplitter.CLSID));

                    // A nonzero result is only logged; decoder setup still goes ahead on an
                    // unconnected splitter.
                    if (FilterGraphTools.ConnectFilters(this.sourceSplitter, this.mainSourceFilter, playerGraph) != 0)
                    {
                        Logger?.Error("Unable to connect LAV Splitter to memory source.");
                    }

                    // If the splitter has no free video pin, videoOutputFilter keeps pointing at
                    // the source filter.
                    var outPin = (IPin)FindFreePinByMediaType(this.sourceSplitter, PinDirection.Output, MediaType.Video, this.Logger);

                    if (outPin != null)
                    {
                        this.videoOutputFilter = FilterGraphTools.AddFilterFromClsidOrFile(Logger, (IGraphBuilder)this.playerGraph, DSFilterInitInfoConsts.LAVVideoDecoder, out IntPtr videoDecoderModule, null);
                        this.loadedModules.Add(videoDecoderModule);

                        filterAddedEvent?.Invoke(this, new FilterEventArgs("LAV Video Decoder", this.videoOutputFilter, DSFilterInitInfoConsts.LAVVideoDecoder.CLSID));

                        FilterHelper.GetPin(this.videoOutputFilter, PinDirection.Input, 1, out IPin inPin);

                        // Because of the short-circuit, Connect runs only after ConnectDirect
                        // returns nonzero. Connect lets the graph insert intermediate filters, and
                        // the error is logged only when both attempts fail.
                        if (this.playerGraph.ConnectDirect(outPin, inPin, null) != 0 && this.playerGraph.Connect(outPin, inPin) != 0)
                        {
                            Logger?.Error("Unable to connect LAV Video Decoder to LAV Splitter.");
                        }

                        // Releases the splitter pin reference obtained from FindFreePinByMediaType
                        // once it has been used for the connection.
                        Marshal.ReleaseComObject(outPin);
                        outPin = null;
                    }

                    var outPin2 = (IPin)FindFreePinByMediaType(this.sourceSplitter, PinDirection.Output, MediaType.Audio, this.Logger);

                    if (outPin2 != null)
                    {
                        this.audioOutputFilter = FilterGraphTools.AddFilterFromClsidOrFile(Logger, (IGraphBuilder)this.playerGraph, DSFilterInitInfoConsts.LAVAudioDecoder, out IntPtr audioDecoderModule, null);
                        this.loadedModules.Add(audioDecoderModule);

                        filterAddedEvent?.Invoke(this, new FilterEventArgs("LAV Audio Decoder", this.audioOutputFilter, DSFilterInitInfoConsts.LAVAudioDecoder.CLSID));

                        // This is applied to the decoder before its input pin is fetched and
                        // connected to the splitter.
                        VisioForge.MediaFramework.Helpers.LAVHelper.AudioSet16BitOnly(audioOutputFilter);

                        FilterHelper.GetPin(this.audioOutputFilter, PinDirection.Input, 1, out IPin inPin2);

                        if (this.playerGraph.ConnectDirect(outPin2, inPin2, null) != 0 && playerGraph.Connect(outPin2, inPin2) != 0)
                        {
                            Logger?.Error("Unable to connect LAV Audio Decoder to LAV Splitter.");
                        }

                        Marshal.ReleaseComObject(outPin2);
                        outPin2 = null;
                    }
                }

                // The presence flags are copied from the caller's properties, not detected from
                // the built graph. The early return paths skip this assignment.
                this.audioStreamPresent = Source_Stream_AudioPresent;
                this.videoStreamPresent = Source_Stream_VideoPresent;
            }
            catch
            {
                // Any exception ends up here, and the exception itself is discarded; only the
                // fixed message is logged.
                if (Logger != null)
                {
                    Logger.Error(Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.AsyncEx_filter_unknown_error);
                }

                result = false;
            }

            return result;
        }

        /// <summary>
        /// Applies the asynchronous ex.
        /// </summary>
        private void ApplyAsyncEx()
        {
            // This does nothing until asyncExSourceControl has been assigned, so it must run after
            // the interface cast in AddMemorySourceDS.
            if (this.asyncExSourceControl != null)
            {
                if (Source_Stream == null)
                {
                    Logger?.Error(Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.Source_stream_not_found);
                    return;
                }

                // Any nonzero HRESULT counts as failure and is logged with the same message used
                // for a missing stream.
                if (asyncExSourceControl.SetLoadFromStream(Source_Stream, Source_Stream_Size) != 0)
                {
                    if (Logger != null)
                    {
                        this.Logger.Error(Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.Source_stream_not_found);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the barcode reader.
        /// </summary>
        private void AddBarcodeReader()
        {
            // Each call creates a new reader and overwrites the field, so settings are taken from
            // the properties at call time.
            frameBarcodeReader = new BarcodeReaderVF()
            {
                Enabled = this.Barcode_Reader_Enabled,
                BarcodeType = this.Barcode_Reader_Type
            };

            // This adds the delegate's current invocation list, so if barcodeDetectedEvent is null
            // nothing is subscribed, and handlers added to the event later are not reached through
            // this reader.
            this.frameBarcodeReader.OnBarcode += barcodeDetectedEvent;
        }

        /// <summary>
        /// Adds the audio decoders.
        /// </summary>
        private void AddAudioDecoders()
        {
            // Each step adds one more decoder, so values above four still add only four. All of
            // them use the same Custom_Audio_Decoder name and render from audioOutputFilter. That field
            // must already be set, as AddMemorySourceDS does.
            if (this.totalAudioStreams > 0)
            {
                // The decoder is looked up by the Custom_Audio_Decoder name within
                // LegacyAmFilterCategory and is then initialised against playerGraph.
                this.customAudioDecoder1 = new DSCatFilter(Logger)
                {
                    FilterCategory = FilterCategory.LegacyAmFilterCategory,
                    Name = Custom_Audio_Decoder
                };

                if (this.customAudioDecoder1.Init(this.playerGraph))
                {
                    // Audio is rendered from audioOutputFilter into this decoder, and the return
                    // value of RenderStream is not checked.
                    this.captureBuilder.RenderStream(null, MediaType.Audio, this.audioOutputFilter, null, customAudioDecoder1.Filter);
                }
                else
                {
                    // A decoder that fails to initialise is disposed and its field set to null, so
                    // later code sees null for that slot.
                    Logger?.Error("Unable to init custom audio decoder " + Custom_Audio_Decoder);
                    this.customAudioDecoder1.Dispose();
                    this.customAudioDecoder1 = null;
                }
            }

            // For example, totalAudioStreams of 2 creates decoders 1 and 2 only, while 0 or a
            // negative value creates none.
            if (this.totalAudioStreams > 1)
            {
                this.customAudioDecoder2 = new DSCatFilter(Logger)
                {
                    FilterCategory = FilterCategory.LegacyAmFilterCategory,
                    Name = Custom_Audio_Decoder
                };

                if (this.customAudioDecoder2.Init(this.playerGraph))
                {
                    this.captureBuilder.RenderStream(null, MediaType.Audio, this.audioOutputFilter, null, customAudioDecoder2.Filter);
                }
                else
                {
                    Logger?.Error("Unable to init custom audio decoder " + Custom_Audio_Decoder);
                    this.customAudioDecoder2.Dispose();
                    this.customAudioDecoder2 = null;
                }
            }

            if (this.totalAudioStreams > 2)
            {
                this.customAudioDecoder3 = new DSCatFilter(Logger)
                {
                    FilterCategory = FilterCategory.LegacyAmFilterCategory,
                    Name = Custom_Audio_Decoder
                };

                if (this.customAudioDecoder3.Init(this.playerGraph))
                {
                    this.captureBuilder.RenderStream(null, MediaType.Audio, this.audioOutputFilter, null, customAudioDecoder3.Filter);
                }
                else
                {
                    Logger?.Error("Unable to init custom audio decoder " + Custom_Audio_Decoder);
                    this.customAudioDecoder3.Dispose();
                    this.customAudioDecoder3 = null;
                }
            }

            if (this.totalAudioStreams > 3)
            {
                this.customAudioDecoder4 = new DSCatFilter(Logger)
                {
                    FilterCategory = FilterCategory.LegacyAmFilterCategory,
                    Name = Custom_Audio_Decoder
                };

                if (this.customAudioDecoder4.Init(this.playerGraph))
                {
                    this.captureBuilder.RenderStream(null, MediaType.Audio, audioOutputFilter, null, customAudioDecoder4.Filter);
                }
                else
                {
                    Logger?.Error("Unable to init custom audio decoder " + Custom_Audio_Decoder);
                    this.customAudioDecoder4.Dispose();
                    this.customAudioDecoder4 = null;
                }
            }
        }
    }
}
