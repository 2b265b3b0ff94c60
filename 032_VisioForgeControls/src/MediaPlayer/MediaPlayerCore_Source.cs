/*
 * Builds the source side of a DirectShow playback graph in one of four ways: an async file reader
 * feeding a v8 or v9 decryptor, an FFmpeg source filter, a custom source filter chosen by CLSID,
 * or a VLC source filter. Each method sets mainSourceFilter, loads currentFilenameOrURL into a
 * filter, and returns false on the failures it checks. On success it points videoOutputFilter and
 * audioOutputFilter at the filter whose output pins carry the video and audio onward. The methods
 * share playerGraph, filterAddedEvent and the logger, and the encrypted path also uses
 * captureBuilder.
 */
namespace VisioForge.Controls.MediaPlayer
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading;

    using VisioForge.MediaFramework.Interfaces;
    using VisioForge.Shared;
    using DirectShowLib;
    using VisioForge.Shared.Helpers;
    using Serilog;
    using VisioForge.Types;
    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.Classes;

    using DSBaseFilter = VisioForge.MediaFramework.Classes.DSBaseFilter;
    using DSFilterInitInfo = VisioForge.MediaFramework.Classes.DSFilterInitInfo;
    using DSFilterInitInfoConsts = VisioForge.MediaFramework.Interfaces.DSFilterInitInfoConsts;
    using DSSimpleBaseFilter = VisioForge.MediaFramework.Classes.DSSimpleBaseFilter;
    using FilterGraphTools = VisioForge.MediaFramework.FilterGraphTools;
    using MFP = VisioForge.Shared.MFP.MFP;

    /// <summary>
    /// Represents the media player core.
    /// </summary>
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        /// <summary>
        /// Opens the encrypted file with a generic async file reader and connects it to a
        /// decryptor, trying v8 before v9. Returns true once a decryptor is in the graph, with its
        /// audio pins counted in totalAudioStreams.
        /// </summary>
        private bool AddFileSourceEncryptedDS()
        {
            // Adds the file source by its CLSID; the decryptor connected below is what reads its
            // output.
            mainSourceFilter = FilterGraphTools.AddFilterFromClsid(playerGraph, new DSFilterInitInfo(new Guid("E436EBB5-524F-11CE-9F53-0020AF0BA770"), "File source (async.)"), null);

            // The cast assumes the filter exposes IFileSourceFilter, and a null media type leaves
            // the type to the filter; any nonzero HRESULT, not only an error code, ends the
            // method.
            int hr = (mainSourceFilter as IFileSourceFilter).Load(currentFilenameOrURL, null);

            if (hr != 0)
            {
                Logger?.Error("Unable to open encrypted file: " + currentFilenameOrURL);
                return false;
            }

            // Cleared so that the v9 branch and the later null check can tell whether a decryptor
            // is in place.
            videoOutputFilter = null;

            // Raised with an empty GUID for this filter, unlike the other sources, which pass
            // their own CLSID.
            if (filterAddedEvent != null)
            {
                filterAddedEvent(this, new FilterEventArgs("SRC", mainSourceFilter, Guid.Empty));
            }

            // A null key ends the method after the source is added and loaded, but before any
            // decryptor is added.
            if (Encryption_Key == null)
            {
                Logger?.Error("Encryption key is null!");
                return false;
            }

            // Decryptor v8
            if (FilterGraphTools.IsThisComObjectInstalled(DSFilterInitInfoConsts.VFVideoDecryptor8.CLSID))
            {
                // The key is applied before connecting; a decryptor without IVFCryptoConfig is
                // still connected, just with no key applied.
                videoOutputFilter = FilterGraphTools.AddFilterFromClsid(playerGraph, DSFilterInitInfoConsts.VFVideoDecryptor8, null);

                // try to apply encoding key (for encrypted files)
                if (videoOutputFilter is IVFCryptoConfig cryptoConfig8)
                {
                    ApplyCryptoConfig(cryptoConfig8);
                }

                // A direct pin connection is tried first; if it fails, RenderStream with the
                // decryptor as sink lets the builder try a path from the source.
                hr = DSHelper.ConnectFilters(mainSourceFilter, videoOutputFilter, playerGraph);
                if (hr != 0)
                {
                    hr = captureBuilder.RenderStream(null, null, mainSourceFilter, null, videoOutputFilter);
                }

                // A failed v8 decryptor is removed from the graph and released, and the field is
                // cleared so the v9 branch can run.
                if (hr != 0)
                {
                    Logger?.Debug("Source filter NOT connected to decryptor 8 filter, trying v9.");

                    FilterGraphTools.DSRemoveFilter(playerGraph, videoOutputFilter);
                    Marshal.ReleaseComObject(videoOutputFilter);
                    videoOutputFilter = null;
                }
                else
                {
                    Logger?.Debug("Source filter connected to decryptor 8 filter.");
                }
            }

            // Decryptor v9
            if (videoOutputFilter == null && FilterGraphTools.IsThisComObjectInstalled(DSFilterInitInfoConsts.VFVideoDecryptor9.CLSID))
            {
                // Runs only when v8 is not installed or could not be connected; this branch uses
                // RenderStream alone, with no direct connect first.
                videoOutputFilter = FilterGraphTools.AddFilterFromClsid(playerGraph, DSFilterInitInfoConsts.VFVideoDecryptor9, null);

                // try to apply encoding key (for encrypted files)
                if (videoOutputFilter is IVFCryptoConfig cryptoConfig9)
                {
                    ApplyCryptoConfig(cryptoConfig9);
                }

                hr = captureBuilder.RenderStream(null, null, mainSourceFilter, null, videoOutputFilter);
                // A failed render is only logged, so videoOutputFilter keeps the v9 filter and the
                // method goes on to count pins.
                if (hr != 0)
                {
                    Logger?.Debug("Source filter NOT connected to decryptor 9 filter");
                }
            }

            if (videoOutputFilter == null)
            {
                Logger?.Error("Unable to create corresponding decryptor v8/v9 for source file. Enable logging to know more.");
                return false;
            }

            // Find audio pin
            VFPinList SourcePins = new VFPinList(videoOutputFilter); // out_pin
            totalAudioStreams = 0;
            int PinIndex = 0;
            while (PinIndex < SourcePins.Count())
            {
                if (PinHelper.PinHaveThisType(SourcePins[PinIndex], MediaType.Audio))
                {
                    totalAudioStreams++;
                }

                PinIndex++;
            }

            SourcePins.Dispose();
            SourcePins = null;

            // The same decryptor serves as both outputs, so later code takes video and audio from
            // its pins.
            audioOutputFilter = videoOutputFilter;

            return true;
        }

        /// <summary>
        /// Adds the FFmpeg source, loads the file into it and sets videoOutputFilter and audioOutputFilter to
        /// that source filter itself.
        /// </summary>
        private bool AddFileSourceFFMPEG()
        {
            int hr = 0;
            IntPtr p;

            // The module handle from p is added to loadedModules before the null check, whatever
            // the outcome.
            mainSourceFilter = FilterGraphTools.AddFilterFromClsidOrFile(Logger, playerGraph, DSFilterInitInfoConsts.VFFFMPEGSource, out p, "FFMPEG Source (" + currentFilenameOrURL + ")");

            loadedModules.Add(p);

            // The event is raised even when the filter could not be added, in which case it
            // carries a null filter.
            if (filterAddedEvent != null)
            {
                filterAddedEvent(this, new FilterEventArgs("FFMPEG Source", mainSourceFilter, DSFilterInitInfoConsts.VFFFMPEGSource.CLSID));
            }

            if (mainSourceFilter == null)
            {
                Logger?.Error("Unable to add FFMPEG source filter.");
                return false;
            }

            // A filter without IVFRegisterInt makes the method fail, but it stays in the graph.
            IVFRegisterInt registerInt = mainSourceFilter as IVFRegisterInt;
            if (registerInt == null)
            {
                return false;
            }

            registerInt.SetRegistered();
            registerInt = null;

            // Query the source filter for the IFileSourceFilter interface.
            IFileSourceFilter fileSourceFilter = mainSourceFilter as IFileSourceFilter;

            // A filter without IFileSourceFilter skips loading and still counts as success; an
            // exception from Load is logged at debug level and also falls through to success.
            if (fileSourceFilter != null)
            {
                try
                {
                    hr = fileSourceFilter.Load(currentFilenameOrURL, null);
                    if (hr != 0)
                    {
                        Logger?.Error("Unable to load source file or stream: " + currentFilenameOrURL);

                        // Only this path releases the source; mainSourceFilter is cleared so later
                        // code does not use the released object.
                        Marshal.ReleaseComObject(mainSourceFilter);
                        mainSourceFilter = null;

                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }
            }

            videoOutputFilter = mainSourceFilter;
            audioOutputFilter = mainSourceFilter;
            // Left null when the filter does not expose IAMStreamSelect.
            streamSelector = mainSourceFilter as IAMStreamSelect;

            // Blocks the calling thread for 200 ms before reporting success.
            Thread.Sleep(200);

            return true;
        }

        private bool AddCustomSource()
        {
            // The CLSID text is parsed with new Guid below, which throws on malformed text; that
            // exception is not caught here.
            if (string.IsNullOrEmpty(Source_Custom_CLSID))
            {
                Logger?.Error("CustomSource mode specified but source filter CLSID not set.");
                return false;
            }

            mainSourceFilter = FilterGraphTools.AddFilterFromClsid(playerGraph, new DSFilterInitInfo(new Guid(Source_Custom_CLSID), "Custom Source Filter - " + Source_Custom_CLSID), null);

            if (mainSourceFilter == null)
            {
                Logger?.Error("Unable to add Custom Source Filter - " + Source_Custom_CLSID);
                return false;
            }

            int hr = 0;

            // Only a negative HRESULT counts as a load failure here, so success codes such as
            // S_FALSE pass. An exception from Load is logged and the method still succeeds.
            if (mainSourceFilter is IFileSourceFilter fileSourceFilter)
            {
                try
                {
                    hr = fileSourceFilter.Load(currentFilenameOrURL, null);
                    if (hr < 0)
                    {
                        Logger?.Error("Unable to open source file");
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Debug(ex.Message, ex);
                }
            }
            else
            {
                Logger?.Error("Custom Source Filter do not support IFileSourceFilter interface.");
                return false;
            }

            // The custom filter feeds both outputs directly, with no converter or decryptor in
            // between.
            videoOutputFilter = mainSourceFilter;
            audioOutputFilter = mainSourceFilter;

            return true;
        }

        private bool AddFileSourceVLC()
        {
            IntPtr p;

            // As with FFmpeg, the module handle is recorded in loadedModules even when the filter
            // is not created.
            mainSourceFilter = FilterGraphTools.AddFilterFromClsidOrFile(Logger, playerGraph, DSFilterInitInfoConsts.VFVLCSource, out p, "VLC Source (" + currentFilenameOrURL + ")");

            loadedModules.Add(p);

            if (filterAddedEvent != null)
            {
                filterAddedEvent(this, new FilterEventArgs("VLC Source", mainSourceFilter, DSFilterInitInfoConsts.VFVLCSource.CLSID));
            }

            if (mainSourceFilter == null)
            {
                // On failure the error names the x86 and x64 VLC redist links, and
                // ShowRedistMessage is called as well.
                string message = "Unable to add VLC source filter. Please install VLC x86 (" + RedistLinks.VLCX86 + ") or x64 (" + RedistLinks.VLCX64 + ") redist, depending from your app target architecture.";
                Logger?.Error(message);

                DSVLCSource.ShowRedistMessage();

                return false;
            }

            // Unlike the FFmpeg path, a missing IVFRegisterInt does not stop this source.
            if (mainSourceFilter is IVFRegisterInt registerInt)
            {
                registerInt.SetRegistered();
            }

            // Query the source filter for the IFileSourceFilter interface.
            IFileSourceFilter fileSourceFilter = mainSourceFilter as IFileSourceFilter;
            // Without IFileSourceFilter the method fails, and the filter stays in the graph.
            if (fileSourceFilter == null)
            {
                return false;
            }

            try
            {
                if (fileSourceFilter.Load(currentFilenameOrURL, null) < 0)
                {
                    Logger?.Error("Unable to open source file");
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger?.Debug(ex.Message, ex);
            }

            videoOutputFilter = mainSourceFilter;
            audioOutputFilter = mainSourceFilter;

            // A free video output pin decides whether a YUV-to-RGB converter is added after the
            // source.
            IPin pVideoPin = FilterHelper.GetFreePinWithMediaType(mainSourceFilter, PinDirection.Output, MediaType.Video, Logger);

            if (pVideoPin != null)
            {
                videoStreamPresent = true;

                yuvToRgbFilter = new DSBaseFilter(Logger);
                // Subscribes whatever handler filterAddedEvent holds at this moment, so the
                // converter's own added-filter notices reach it.
                yuvToRgbFilter.OnFilterAdded += filterAddedEvent;
                bool result = yuvToRgbFilter.InitCLSID(playerGraph, DSFilterInitInfoConsts.VFYUV2RGB);
                if (result && yuvToRgbFilter.ConnectIn(playerGraph, pVideoPin, false, false, null) == 0)
                {
                    // videoOutputFilter moves to the converter only when both init and connection
                    // succeed; otherwise it stays the source filter.
                    videoOutputFilter = yuvToRgbFilter.Filter;
                }

                // The pin reference is released whether or not the converter connected.
                Marshal.ReleaseComObject(pVideoPin);
                pVideoPin = null;
            }

            // The audio pin is only probed to set audioStreamPresent and is not connected here;
            // audio stays on the source filter.
            IPin pAudioPin = FilterHelper.GetFreePinWithMediaType(mainSourceFilter, PinDirection.Output, MediaType.Audio, Logger);

            if (pAudioPin != null)
            {
                audioStreamPresent = true;

                Marshal.ReleaseComObject(pAudioPin);
                pAudioPin = null;
            }

            // Finding neither stream is only logged, and the method still returns true; the
            // presence flags are set only to true here and never reset.
            if (!videoStreamPresent && !audioStreamPresent)
            {
                Logger?.Error("Unable to open source file (2)");
            }

            return true;
        }
    }
}
