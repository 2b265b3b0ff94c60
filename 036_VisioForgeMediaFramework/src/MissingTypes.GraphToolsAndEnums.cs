// Own types of VisioForge.MediaFramework that its files use and no file held, written from their callers (second wave).

namespace VisioForge.MediaFramework
{
    using System;



    /// <summary>
    /// Native MP4 muxer of the low-latency RTSP source, reached by handle. The native muxer is not
    /// on this machine: creating one gives no handle, and the calls on no handle do nothing.
    /// </summary>
    public static class FFMPEGMux
    {
        public static System.IntPtr ffmpeg_mux_create()
        {
            return System.IntPtr.Zero;
        }

        public static void ffmpeg_mux_init_video_info(System.IntPtr core, int width, int height, int frameRateNum, int frameRateDen)
        {
        }

        public static void ffmpeg_mux_init(System.IntPtr core, System.IntPtr videoDecoderContext, string filename, bool audioCapture)
        {
        }
    }


    public enum ScalingPolicy
    {
    
        Stretch,
}

    public enum ScalingQuality
    {
    
        FastBilinear,
}



    /// <summary>
    /// Filter graph helpers: adding filters by CLSID, module file, device name or path and as DMOs,
    /// removing them, finding pins, and writing a graph's filters and connections out.
    /// </summary>
    public static class FilterGraphTools
    {
        /// <summary>
        /// CLSID of the DMO Wrapper Filter.
        /// </summary>
        private static readonly Guid CLSID_DMOWrapperFilter = new Guid("94297043-BD82-4DFD-B0DE-8177739C6D20");

        /// <summary>
        /// Creates the filter of a CLSID and adds it under <paramref name="name"/>; null when it can't be
        /// created or added.
        /// </summary>
        public static DirectShowLib.IBaseFilter AddFilterFromClsid(DirectShowLib.IGraphBuilder graph, Guid clsid, string name)
        {
            if (graph == null)
            {
                return null;
            }

            DirectShowLib.IBaseFilter filter = null;
            try
            {
                var type = Type.GetTypeFromCLSID(clsid);

                // An unregistered COM class is not created: without a COM host (Mono) that aborts the runtime.
                if (type.IsCOMObject && !IsThisComObjectInstalled(clsid))
                {
                    return null;
                }

                filter = (DirectShowLib.IBaseFilter)Activator.CreateInstance(type);
                if (graph.AddFilter(filter, name) < 0)
                {
                    ReleaseFilter(filter);
                    return null;
                }
            }
            catch
            {
                ReleaseFilter(filter);
                return null;
            }

            return filter;
        }

        public static DirectShowLib.IBaseFilter AddFilterFromClsid(DirectShowLib.IGraphBuilder graph, VisioForge.MediaFramework.Classes.DSFilterInitInfo filterInfo, string name = null)
        {
            return AddFilterFromClsid(graph, filterInfo.CLSID, name ?? filterInfo.Name);
        }

        /// <summary>
        /// Creates the filter from its module file when the redist loader is on and a file is named,
        /// otherwise from the CLSID. <paramref name="module"/> gets the loaded module (zero if none).
        /// </summary>
        public static DirectShowLib.IBaseFilter AddFilterFromClsidOrFile(Serilog.ILogger logger, DirectShowLib.IGraphBuilder graph, VisioForge.MediaFramework.Classes.DSFilterInitInfo filterInfo, out IntPtr module, string name)
        {
            module = IntPtr.Zero;
            if (string.IsNullOrEmpty(name))
            {
                name = filterInfo.Name;
            }

            string fileName = Environment.Is64BitProcess ? filterInfo.FilenameX64 : filterInfo.FilenameX86;
            if (!VisioForge.MediaFramework.Classes.RedistStaticLoader.Enabled || string.IsNullOrEmpty(fileName))
            {
                return AddFilterFromClsid(graph, filterInfo.CLSID, name);
            }

            string path = System.IO.Path.Combine(VisioForge.MediaFramework.Classes.RedistStaticLoader.Path, fileName);
            module = VisioForge.Shared.ComHelper.LoadModule(path);
            if (module == IntPtr.Zero)
            {
                logger?.Error("Unable to load filter module: " + path);
                return null;
            }

            DirectShowLib.IBaseFilter filter = null;
            try
            {
                filter = (DirectShowLib.IBaseFilter)VisioForge.Shared.ComHelper.CreateInstance(module, path, filterInfo.CLSID);
                if (filter == null || graph.AddFilter(filter, name) < 0)
                {
                    logger?.Error("Unable to add filter: " + name);
                    ReleaseFilter(filter);
                    return null;
                }
            }
            catch (Exception e)
            {
                logger?.Error("Unable to create filter: " + name + ". " + e.Message);
                ReleaseFilter(filter);
                return null;
            }

            return filter;
        }

        /// <summary>
        /// Filters written on managed base classes are created the same way, by CLSID.
        /// </summary>
        public static DirectShowLib.IBaseFilter AddFilterFromClsidBaseclassesNet(DirectShowLib.IFilterGraph2 graphBuilder, Guid filterGuid, string name)
        {
            return AddFilterFromClsid(graphBuilder, filterGuid, name);
        }

        /// <summary>
        /// Wraps the DMO of <paramref name="dmoClsid"/> in the DMO Wrapper Filter and adds it.
        /// </summary>
        public static DirectShowLib.IBaseFilter AddDMOFromClsid(DirectShowLib.IFilterGraph2 filterGraph, Guid dmoClsid, Guid dmoCategory, string name)
        {
            var filter = AddFilterFromClsid(filterGraph, CLSID_DMOWrapperFilter, name);
            if (filter == null)
            {
                return null;
            }

            var wrapper = filter as DirectShowLib.DMO.IDMOWrapperFilter;
            if (wrapper == null || wrapper.Init(dmoClsid, dmoCategory) < 0)
            {
                filterGraph.RemoveFilter(filter);
                ReleaseFilter(filter);
                return null;
            }

            return filter;
        }

        /// <summary>
        /// Adds the device of <paramref name="category"/> whose name is <paramref name="name"/>; null when no
        /// such device is present.
        /// </summary>
        public static DirectShowLib.IBaseFilter AddFilterByName(DirectShowLib.IFilterGraph2 graph, Guid category, string name)
        {
            return AddDevice(graph, category, d => d.Name == name, name);
        }

        /// <summary>
        /// Adds the capture device whose device path is <paramref name="devicePath"/>.
        /// </summary>
        public static DirectShowLib.IBaseFilter AddFilterByDevicePath(DirectShowLib.IFilterGraph2 filterGraph, string devicePath, string name)
        {
            var filter = AddDevice(filterGraph, DirectShowLib.FilterCategory.VideoInputDevice, d => d.DevicePath == devicePath, name);
            return filter ?? AddDevice(filterGraph, DirectShowLib.FilterCategory.AudioInputDevice, d => d.DevicePath == devicePath, name);
        }

        private static DirectShowLib.IBaseFilter AddDevice(DirectShowLib.IFilterGraph2 graph, Guid category, Func<DirectShowLib.DsDevice, bool> match, string name)
        {
            if (graph == null)
            {
                return null;
            }

            DirectShowLib.IBaseFilter filter = null;
            foreach (var device in DirectShowLib.DsDevice.GetDevicesOfCat(category))
            {
                if (filter == null && match(device))
                {
                    if (graph.AddSourceFilterForMoniker(device.Mon, null, name, out filter) < 0)
                    {
                        filter = null;
                    }
                }

                device.Dispose();
            }

            return filter;
        }

        /// <summary>
        /// Connects the first free output pin of <paramref name="upstream"/> to the first free input pin
        /// of <paramref name="downstream"/>; returns the HRESULT.
        /// </summary>
        public static int ConnectFilters(DirectShowLib.IBaseFilter downstream, DirectShowLib.IBaseFilter upstream, DirectShowLib.IGraphBuilder graph)
        {
            var outPin = DirectShowLib.DsFindPin.ByConnectionStatus(upstream, DirectShowLib.PinConnectedStatus.Unconnected, 0);
            var inPin = DirectShowLib.DsFindPin.ByConnectionStatus(downstream, DirectShowLib.PinConnectedStatus.Unconnected, 0);
            int hr = unchecked((int)0x80004005);
            if (outPin != null && inPin != null)
            {
                hr = graph.Connect(outPin, inPin);
            }

            return hr;
        }

        public static DirectShowLib.IPin FindPinByMediaType(DirectShowLib.IBaseFilter filter, DirectShowLib.PinDirection direction, Guid majorType, Guid subType, bool freePin, bool anySubtype)
        {
            return VisioForge.Shared.Helpers.FilterHelper.GetPinWithMediaTypeAndSubtype(filter, direction, majorType, subType, freePin, anySubtype || subType == Guid.Empty);
        }

        /// <summary>
        /// True when the CLSID is registered on this machine.
        /// </summary>
        public static bool IsThisComObjectInstalled(Guid clsid)
        {
            try
            {
                using (var key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("CLSID\\" + clsid.ToString("B")))
                {
                    return key != null;
                }
            }
            catch
            {
                return false;
            }
        }

        public static bool IsFilterAvailable(Guid clsid)
        {
            return IsThisComObjectInstalled(clsid);
        }

        public static void DSRemoveFilter(DirectShowLib.IFilterGraph2 filterGraph, DirectShowLib.IBaseFilter filter)
        {
            if (filterGraph != null && filter != null)
            {
                filterGraph.RemoveFilter(filter);
            }
        }

        /// <summary>
        /// Removes every filter from the graph and releases them.
        /// </summary>
        public static void RemoveAllFilters(DirectShowLib.IGraphBuilder graph)
        {
            if (graph == null)
            {
                return;
            }

            foreach (var filter in ListFilters(graph))
            {
                graph.RemoveFilter(filter);
                ReleaseFilter(filter);
            }
        }

        public static void RemoveAllFiltersOld(DirectShowLib.IFilterGraph2 graph)
        {
            RemoveAllFilters(graph);
        }

        /// <summary>
        /// Writes the graph's filters, their pins and what each pin is connected to.
        /// </summary>
        public static void SaveGraphAsText(DirectShowLib.IFilterGraph2 graph, string fileName, Serilog.ILogger logger = null)
        {
            try
            {
                System.IO.File.WriteAllText(fileName, DescribeGraph(graph));
            }
            catch (Exception e)
            {
                logger?.Error("Unable to save graph: " + e.Message);
            }
        }

        /// <summary>
        /// Saves the graph for later inspection; with no graph-file host here it holds the same text
        /// description as <see cref="SaveGraphAsText"/>.
        /// </summary>
        public static void SaveGraphFile(DirectShowLib.IFilterGraph2 graph, string fileName)
        {
            SaveGraphAsText(graph, fileName);
        }

        public static string DescribeGraph(DirectShowLib.IGraphBuilder graph)
        {
            var sb = new System.Text.StringBuilder();
            foreach (var filter in ListFilters(graph))
            {
                filter.QueryFilterInfo(out var fi);
                sb.AppendLine("Filter: " + fi.achName);
                if (filter.EnumPins(out var pins) >= 0 && pins != null)
                {
                    var arr = new DirectShowLib.IPin[1];
                    while (pins.Next(1, arr, IntPtr.Zero) == 0 && arr[0] != null)
                    {
                        var pin = arr[0];
                        pin.QueryPinInfo(out var pi);
                        string target = string.Empty;
                        if (pin.ConnectedTo(out var other) >= 0 && other != null)
                        {
                            other.QueryPinInfo(out var opi);
                            string ofName = string.Empty;
                            if (opi.filter != null)
                            {
                                opi.filter.QueryFilterInfo(out var ofi);
                                ofName = ofi.achName;
                            }

                            target = " -> " + ofName + "." + opi.name;
                        }

                        sb.AppendLine("  " + (pi.dir == DirectShowLib.PinDirection.Input ? "In " : "Out ") + pi.name + target);
                        arr[0] = null;
                    }
                }
            }

            return sb.ToString();
        }

        private static System.Collections.Generic.List<DirectShowLib.IBaseFilter> ListFilters(DirectShowLib.IGraphBuilder graph)
        {
            var list = new System.Collections.Generic.List<DirectShowLib.IBaseFilter>();
            if (graph == null || graph.EnumFilters(out var filters) < 0 || filters == null)
            {
                return list;
            }

            var arr = new DirectShowLib.IBaseFilter[1];
            while (filters.Next(1, arr, IntPtr.Zero) == 0 && arr[0] != null)
            {
                list.Add(arr[0]);
                arr[0] = null;
            }

            return list;
        }

        private static void ReleaseFilter(object filter)
        {
            if (filter != null && System.Runtime.InteropServices.Marshal.IsComObject(filter))
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(filter);
            }
        }
    }

    public enum RtpTransportProtocol
    {
    
        TCP,

        UDP,
}

    /// <summary>
    /// COM class of the capture-card driver. The driver is not on this machine: the CLSID is made
    /// from the class name (name-based GUID), so creating it fails as with no driver installed.
    /// </summary>
    public static class DecklinkGUIDs
    {
        public static System.Guid CLSID_CDeckLinkIterator { get; } = new System.Guid("c648c16c-b8df-3c18-9d05-4e5cbc550c86");
    }

    public enum ErrorCode
    {
    
        E_BADKEY,

        VFW_S_NO_STOP_TIME,

        VFW_S_DVD_CHANNEL_CONTENTS_NOT_AVAILABLE,

        VFW_S_DVD_NOT_ACCURATE,

        VFW_S_DVD_NON_ONE_SEQUENTIAL,

        VFW_S_NOPREVIEWPIN,

        VFW_S_CANT_CUE,

        VFW_S_STREAM_OFF,

        VFW_S_SOME_DATA_IGNORED,

        VFW_S_ESTIMATED,

        VFW_S_NO_MORE_ITEMS,

        VFW_S_RESOURCE_NOT_NEEDED,

        VFW_S_DUPLICATE_NAME,

        VFW_S_CONNECTIONS_DEFERRED,

        VFW_S_STATE_INTERMEDIATE,

        VFW_S_MEDIA_TYPE_IGNORED,

        VFW_S_AUDIO_NOT_RENDERED,

        VFW_S_VIDEO_NOT_RENDERED,

        VFW_S_PARTIAL_RENDER,

        VFW_S_RPZA,

        VFW_S_RESERVED,

        S_OK,

        S_FALSE,

        E_NO_TIMELINE,

        E_NOTDETERMINED,

        E_NOTINTREE,

        E_MUST_INIT_RENDERER,

        E_RENDER_ENGINE_IS_BROKEN,

        S_WARN_OUTPUTRESET,

        VFW_E_DVD_VMR9_INCOMPATIBLEDEC,

        VFW_E_VMR_NO_PROCAMP_HW,

        VFW_E_VMR_NO_DEINTERLACE_HW,

        VFW_E_VMR_NO_AP_SUPPLIED,

        VFW_E_VMR_NOT_IN_MIXER_MODE,

        VFW_E_CERTIFICATION_FAILURE,

        VFW_E_PIN_ALREADY_BLOCKED,

        VFW_E_PIN_ALREADY_BLOCKED_ON_THIS_THREAD,

        VFW_E_DVD_NO_RESUME_INFORMATION,

        VFW_E_DVD_INVALID_DISC,

        VFW_E_DVD_TITLE_UNKNOWN,

        VFW_E_DVD_STREAM_DISABLED,

        VFW_E_FRAME_STEP_UNSUPPORTED,

        VFW_E_DVD_NOT_IN_KARAOKE_MODE,

        VFW_E_DVD_LOW_PARENTAL_LEVEL,

        VFW_E_DVD_NO_GOUP_PGC,

        VFW_E_DVD_NO_ATTRIBUTES,

        VFW_E_DVD_INCOMPATIBLE_REGION,

        VFW_E_DVD_STATE_WRONG_DISC,

        VFW_E_DVD_STATE_CORRUPT,

        VFW_E_DVD_STATE_WRONG_VERSION,

        VFW_E_DVD_CMD_CANCELLED,

        VFW_E_DVD_MENU_DOES_NOT_EXIST,

        VFW_E_DVD_WRONG_SPEED,

        VFW_E_TIME_EXPIRED,

        VFW_E_COPYPROT_FAILED,

        VFW_E_DDRAW_VERSION_NOT_SUITABLE,

        VFW_E_DVD_DECNOTENOUGH,

        VFW_E_DVD_RENDERFAIL,

        VFW_E_DVD_GRAPHNOTREADY,

        VFW_E_DVD_NO_BUTTON,

        VFW_E_DVD_INVALIDDOMAIN,

        VFW_E_DVD_OPERATION_INHIBITED,

        VFW_E_NO_CAPTURE_HARDWARE,

        VFW_E_NO_VP_HARDWARE,

        VFW_E_DDRAW_CAPS_NOT_SUITABLE,

        VFW_E_VP_NEGOTIATION_FAILED,

        VFW_E_OUT_OF_VIDEO_MEMORY,

        VFW_E_BAD_VIDEOCD,

        VFW_E_NO_TRANSPORT,

        VFW_E_UNSUPPORTED_STREAM,

        VFW_E_BUFFER_UNDERFLOW,

        VFW_E_READ_ONLY,

        VFW_E_NO_TIME_FORMAT,

        VFW_E_NOT_IN_GRAPH,

        VFW_E_MPEG_NOT_CONSTRAINED,

        VFW_E_UNSUPPORTED_VIDEO,

        VFW_E_UNSUPPORTED_AUDIO,

        VFW_E_PROCESSOR_NOT_SUITABLE,

        VFW_E_RPZA,

        VFW_E_NO_AUDIO_HARDWARE,

        VFW_E_MONO_AUDIO_HW,

        VFW_E_NO_TIME_FORMAT_SET,

        VFW_E_MEDIA_TIME_NOT_SET,

        VFW_E_SAMPLE_TIME_NOT_SET,

        VFW_E_INVALID_MEDIA_TYPE2,

        VFW_E_INVALID_CLSID,

        VFW_E_INVALID_FILE_VERSION,

        VFW_E_FILE_TOO_SHORT,

        VFW_E_CANNOT_LOAD_SOURCE_FILTER,

        VFW_E_UNKNOWN_FILE_TYPE,

        VFW_E_NO_FULLSCREEN,

        VFW_E_NO_ADVISE_SET,

        VFW_E_NO_MODEX_AVAILABLE,

        VFW_E_ADVISE_ALREADY_SET,

        VFW_E_CORRUPT_GRAPH_FILE,

        VFW_E_ALREADY_CANCELLED,

        VFW_E_TIME_ALREADY_PASSED,

        VFW_E_NOT_ALLOWED_TO_SAVE,

        VFW_E_CIRCULAR_GRAPH,

        VFW_E_ENUM_OUT_OF_RANGE,

        VFW_E_INVALID_FILE_FORMAT,

        VFW_E_TIMEOUT,

        VFW_E_DUPLICATE_NAME,

        VFW_E_SAMPLE_REJECTED_EOS,

        VFW_E_SAMPLE_REJECTED,

        VFW_E_TYPE_NOT_ACCEPTED,

        VFW_E_INVALID_RECT,

        VFW_E_START_TIME_AFTER_END,

        VFW_E_WRONG_STATE,

        VFW_E_NOT_RUNNING,

        VFW_E_NOT_PAUSED,

        VFW_E_NOT_STOPPED,

        VFW_E_STATE_CHANGED,

        VFW_E_TOO_MANY_COLORS,

        VFW_E_NO_DISPLAY_PALETTE,

        VFW_E_NO_PALETTE_AVAILABLE,

        VFW_E_NO_COLOR_KEY_FOUND,

        VFW_E_COLOR_KEY_SET,

        VFW_E_PALETTE_SET,

        VFW_E_NOT_SAMPLE_CONNECTION,

        VFW_E_NOT_OVERLAY_CONNECTION,

        VFW_E_NO_COLOR_KEY_SET,

        VFW_E_CHANGING_FORMAT,

        VFW_E_CANNOT_RENDER,

        VFW_E_CANNOT_CONNECT,

        VFW_E_NOT_FOUND,

        VFW_E_NO_INTERFACE,

        VFW_E_NO_SINK,

        VFW_E_NO_CLOCK,

        VFW_E_SIZENOTSET,

        VFW_E_NOT_COMMITTED,

        VFW_E_BUFFERS_OUTSTANDING,

        VFW_E_ALREADY_COMMITTED,

        VFW_E_BADALIGN,

        VFW_E_BUFFER_OVERFLOW,

        VFW_E_BUFFER_NOTSET,

        VFW_E_RUNTIME_ERROR,

        VFW_E_NO_ALLOCATOR,

        VFW_E_NOT_CONNECTED,

        VFW_E_INVALID_DIRECTION,

        VFW_E_NO_ACCEPTABLE_TYPES,

        VFW_E_NO_TYPES,

        VFW_E_FILTER_ACTIVE,

        VFW_E_ALREADY_CONNECTED,

        VFW_E_ENUM_OUT_OF_SYNC,

        VFW_E_NEED_OWNER,

        VFW_E_INVALIDSUBTYPE,

        VFW_E_INVALID_MEDIA_TYPE,
}

    /// <summary>
    /// Hands the settings of a DirectSound effect DMO to the effect through its own parameter
    /// interface; returns the HRESULT unchecked, as the callers expect.
    /// </summary>
    public static class UnmanagedDS
    {
        public static int SetParams(VisioForge.Shared.IDirectSoundFXFlanger fx, VisioForge.Shared.DSFXFlanger parameters)
        {
            return fx.SetAllParameters(parameters);
        }

        public static int SetParams(VisioForge.Shared.IDirectSoundFXChorus fx, VisioForge.Shared.DSFXChorus parameters)
        {
            return fx.SetAllParameters(parameters);
        }

        public static int SetParams(VisioForge.Shared.IDirectSoundFXCompressor fx, VisioForge.Shared.DSFXCompressor parameters)
        {
            return fx.SetAllParameters(parameters);
        }

        public static int SetParams(VisioForge.Shared.IDirectSoundFXDistortion fx, VisioForge.Shared.DSFXDistortion parameters)
        {
            return fx.SetAllParameters(parameters);
        }

        public static int SetParams(VisioForge.Shared.IDirectSoundFXEcho fx, VisioForge.Shared.DSFXEcho parameters)
        {
            return fx.SetAllParameters(parameters);
        }

        public static int SetParams(VisioForge.Shared.IDirectSoundFXGargle fx, VisioForge.Shared.DSFXGargle parameters)
        {
            return fx.SetAllParameters(parameters);
        }

        public static int SetParams(VisioForge.Shared.IDirectSoundFXI3DL2Reverb fx, VisioForge.Shared.DSFXI3DL2Reverb parameters)
        {
            return fx.SetAllParameters(parameters);
        }

        public static int SetParams(VisioForge.Shared.IDirectSoundFXParamEq fx, VisioForge.Shared.DSFXParamEq parameters)
        {
            return fx.SetAllParameters(parameters);
        }

        public static int SetParams(VisioForge.Shared.IDirectSoundFXWavesReverb fx, VisioForge.Shared.DSFXWavesReverb parameters)
        {
            return fx.SetAllParameters(parameters);
        }
    }









    /// <summary>
    /// Hardware decoding of the LAV video decoder.
    /// </summary>
    public enum LAVHWAccel
    {
        HWAccel_None = 0,
        HWAccel_CUDA = 1,
        HWAccel_QuickSync = 2,
        HWAccel_DXVA2 = 3,
        HWAccel_DXVA2Native = 4,
        HWAccel_D3D11 = 5,
        // The player's names for the values above
        None = HWAccel_None,
        CUDA = HWAccel_CUDA,
        QuickSync = HWAccel_QuickSync,
        DXVA2CopyBack = HWAccel_DXVA2,
        DXVA2Native = HWAccel_DXVA2Native,
        D3D11 = HWAccel_D3D11
}


    public enum VfwCompressDialogs
    {
    
        About,

        QueryAbout,

        Config,

        QueryConfig,
}

    public static class CryptoHelper
    {
        public static void ApplyCryptoConfig(VisioForge.MediaFramework.Interfaces.IVFCryptoConfig cryptoConfig, Serilog.ILogger logger, VisioForge.Types.VFEncryptionKeyType keyType, object key)
        {
            // Readers hand the key to the decryptor the same way the encoders hand it to the encryptor.
            VFCryptoConfigHelper.ApplyKey(cryptoConfig, logger, keyType, key);
        }

    }


    public enum AMDvdGraphFlags
    {
    
        VMR9Only,

        DoNotClear,

        HWDecPrefer,
}




    /// <summary>
    /// Profiles the NVENC encoder filter takes in SetProfile.
    /// </summary>
    public enum NVEncProfiles
    {
        Auto,
        H264_Baseline,
        H264_Main,
        H264_High,
        H264_High444,
        H264_Stereo,
        H264_SVC_Temporal_Scalabilty,
        H264_Progressive_High,
        H264_Constrained_High,
        HEVC_Main,
    }

    public static class VFCryptoConfigHelper
    {
        /// <summary>
        /// Hands the encryption key to the encryptor/decryptor filter: a password or string as its
        /// UTF-16 bytes, a file as the file's bytes, binary as given.
        /// </summary>
        public static void ApplyKey(VisioForge.MediaFramework.Interfaces.IVFCryptoConfig intf2, Serilog.ILogger logger, VisioForge.Types.VFEncryptionKeyType encryption_KeyType, object encryption_Key)
        {
            byte[] key;
            switch (encryption_KeyType)
            {
                case VisioForge.Types.VFEncryptionKeyType.File:
                    string keyFile = encryption_Key as string;
                    if (string.IsNullOrEmpty(keyFile) || !System.IO.File.Exists(keyFile))
                    {
                        logger?.Error("Encryption key file not found: " + keyFile);
                        return;
                    }

                    key = System.IO.File.ReadAllBytes(keyFile);
                    break;
                case VisioForge.Types.VFEncryptionKeyType.Binary:
                    key = encryption_Key as byte[];
                    break;
                default:
                    key = encryption_Key == null ? null : System.Text.Encoding.Unicode.GetBytes(encryption_Key.ToString());
                    break;
            }

            if (key == null || key.Length == 0)
            {
                logger?.Error("Encryption key is empty.");
                return;
            }

            int hr = intf2.put_Key(key, key.Length);
            if (hr != 0)
            {
                logger?.Error("Unable to set encryption key. HRESULT=" + hr);
            }
        }

    }

    public static class AudioEffectsConsts
    {
        /// <summary>
        /// Names of the I3DL2 reverb presets, indexed by the preset number the reverb effect reports.
        /// </summary>
        public static string[] ReverbPresetNames()
        {
            return Enum.GetNames(typeof(VisioForge.MediaFramework.DSP.DirectSound.DSI3DL2ReverbPreset));
        }

    }


    public enum RecordingType
    {
    
        Content,
}

    public enum NVVE_RateCtrlType
    {
    
        NVVE_CQP,

        NVVE_VBR_MIN_QP,

        NVVE_VBR,

        NVVE_CBR,
}

    public enum NVVE_FIELD_MODE
    {
    
        NVVE_FIELD_MODE_BOTTOM,

        NVVE_FIELD_MODE_TOP,

        NVVE_FRAME_MODE,
}









    public enum GrabberCallbackType
    {
    
        BufferCB = 1,
}


    /// <summary>
    /// How the Direct2D renderer fills its window.
    /// </summary>
    public enum D2DRendererDisplayMode
    {
        KeepAspectRatio,

        Fill,

        Fit,

        Stretch,
    }

    /// <summary>
    /// Settings interface of the Direct2D video renderer filter.
    /// </summary>
    public interface ID2DVideoRenderer
    {
        int SetVideoWindow(IntPtr hwnd);

        int SetDisplayMode(D2DRendererDisplayMode mode);

        int SetRotation(int angle);

        int SetFlip(bool horizontal, bool vertical);

        int SetBackgroundColor(int color);

        int SetZoom(int ratio, int shiftX, int shiftY);
    }


    /// <summary>
    /// DMO categories (the DMOCATEGORY_* GUIDs).
    /// </summary>
    public static class DMOCategory
    {
        public static readonly Guid VideoDecoder = new Guid("4a69b442-28be-4991-969c-b500adf5d8a8");
    }


}
