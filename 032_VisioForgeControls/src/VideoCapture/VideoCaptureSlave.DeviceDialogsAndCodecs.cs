using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using DirectShowLib;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.BDA;
using VisioForge.Types;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Helpers;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// Contains list of available methods for working with video slave cameras.
    /// </summary>
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        /// <summary>
        /// Gets if the device has internal audio output pin.
        /// </summary>
        /// <returns>True if available.</returns>
        /// <remarks>Typical usage: havcard for Datapath, Dektec etc.</remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Video_CaptureDevice_HasInternalAudioOutput()
        {
            try
            {
                bool bResult = false;
                IBaseFilter capturefilter = null;

                // The graph is temporary; the device is added only to inspect its pins and is
                // released before returning.
                IFilterGraph2 graphBuilder = (IFilterGraph2)new FilterGraph();

                if (!string.IsNullOrEmpty(Video_CaptureDevice))
                {
                    capturefilter = FilterGraphTools.AddFilterByName(graphBuilder, FilterCategory.VideoInputDevice, Video_CaptureDevice);

                    var pinList = new VFPinList(capturefilter);
                    var enumTypes = new VFEnumMediaType();

                    for (int i = 0; i < pinList.Count(); i++)
                    {
                        // Only output pins can deliver audio downstream; input pins are skipped.
                        if (pinList.PinInfo(i).dir != PinDirection.Output)
                        {
                            continue;
                        }

                        enumTypes.Assign(pinList[i]);

                        for (int j = 0; j < enumTypes.Count; j++)
                        {
                            // Any output pin offering one of these major types counts as audio,
                            // including interleaved streams and the two GUIDs listed here.
                            if (enumTypes.Items(j).majorType == MediaType.Audio
                                || enumTypes.Items(j).majorType == MediaType.AnalogAudio
                                || enumTypes.Items(j).majorType == MediaType.Midi
                                || enumTypes.Items(j).majorType == MediaType.Interleaved
                                || enumTypes.Items(j).majorType == new Guid("e06d8020-db46-11cf-b4d1-00805f6cbbea")
                                || enumTypes.Items(j).majorType == new Guid("e436eb82-524f-11ce-9f53-0020af0ba770"))
                            {
                                bResult = true;
                                // The first match ends both loops.
                                break;
                            }
                        }

                        if (bResult)
                        {
                            break;
                        }
                    }

                    pinList.Clear();
                    enumTypes.Clear();
                }

                // capturefilter stays null when no device name is set.
                if (capturefilter != null)
                {
                    Marshal.ReleaseComObject(capturefilter);
                }

                Marshal.ReleaseComObject(graphBuilder);

                return bResult;
            }
            catch
            {
                // Any failure, such as a device name that is not found, is reported as having no
                // audio output.
                return false;
            }
        }

        /// <summary>
        /// Shows dialog of internal MPEG-4 encoder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_CaptureDevice_InternalMPEGEncoder_ShowDialog()
        {
            try
            {
                // The encoder is looked up by its name under this GUID instead of a standard
                // filter category.
                var encoderGUID = new Guid(@"{19689BF6-C384-48fd-AD51-90E58C79F70B}");
                DSHelper.ShowFilterPropertyPage(IntPtr.Zero, Video_CaptureDevice_InternalMPEGEncoder_Name, encoderGUID, VFPropertyPage.Default);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Gets if the device has settings dialog.
        /// </summary>
        /// <returns><b>true</b> - if available, <b>false</b> - if not.</returns>
        /// <remarks>Typical usage: WDM devices.</remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Video_CaptureDevice_SettingsDialog_Exists()
        {
            try
            {
                return DSHelper.HaveFilterPropertyPage(Video_CaptureDevice, FilterCategory.VideoInputDevice, VFPropertyPage.Default);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Shows settings dialog of video device.
        /// </summary>
        /// <remarks>Typical usage: WDM devices.</remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_CaptureDevice_SettingsDialog_Show()
        {
            try
            {
                DSHelper.ShowFilterPropertyPage(IntPtr.Zero, Video_CaptureDevice, FilterCategory.VideoInputDevice, VFPropertyPage.Default);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Gets if the signal is present on a video input.
        /// </summary>
        /// <returns><b>true</b> - if input signal is present, <b>false</b> - if not.</returns>
        /// <remarks>Typical usage: Hauppauge HDPVR2/3, OSD Nigma.</remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Video_CaptureDevice_SignalPresent()
        {
            // With no _videoInputDevice there is nothing to ask, so no signal is reported.
            if (this._videoInputDevice == null)
            {
                return false;
            }

            return this._videoInputDevice.SignalPresent();
        }

        /// <summary>
        /// Gets video TV tuner name.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Video_CaptureDevice_TV_Tuner_Name()
        {
            string result = string.Empty;

            try
            {
                if (string.IsNullOrEmpty(Video_CaptureDevice))
                {
                    return result;
                }

                // A tuner name is only looked up while capture status is Work; otherwise the
                // result is empty.
                if (Status != VFVideoCaptureStatus.Work)
                {
                    return result;
                }

                // The tuner source is cached per device name. A different device discards the
                // cached source, graph and builder, then builds new ones below. The same device
                // returns the cached tuner name at once.
                if (this.tempVideoCaptureSource.Name != Video_CaptureDevice)
                {
                    // An empty name means nothing was built yet, so there is nothing to release.
                    if (!string.IsNullOrEmpty(this.tempVideoCaptureSource.Name))
                    {
                        this.tempVideoCaptureSource.Clear();

                        if (this.filterGraph != null)
                        {
                            Marshal.ReleaseComObject(this.filterGraph);
                            this.filterGraph = null;
                        }

                        if (this._captureGraphBuilder != null)
                        {
                            Marshal.ReleaseComObject(this._captureGraphBuilder);
                            this._captureGraphBuilder = null;
                        }
                    }
                }
                else
                {
                    result = this.tempVideoCaptureSource.TVTunerName;
                    return result;
                }

                // These objects stay in fields and are reused by later calls for the same device.
                this.tempVideoCaptureSource = new DSVideoCaptureSource();
                this.filterGraph = (IFilterGraph2)new FilterGraph();
                this._captureGraphBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
                // The builder is attached to the graph before the source is given the graph.
                this._captureGraphBuilder.SetFiltergraph((IGraphBuilder)this.filterGraph);

                this.tempVideoCaptureSource.SetDevice(Video_CaptureDevice);
                this.tempVideoCaptureSource.Graph = this.filterGraph;
                result = this.tempVideoCaptureSource.TVTunerName;
            }
            catch
            {
                // ignored
            }

            return result;
        }

        /// <summary>
        /// Gets the valid range for analog devices.
        /// </summary>
        /// <param name="adjustType"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="steppingDelta"></param>
        /// <param name="default"></param>
        /// <param name="auto"></param>
        /// <returns>true - success, false - not</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Video_CaptureDevice_VideoAdjust_GetRanges(VFVideoHardwareAdjustment adjustType, out int min, out int max, out int steppingDelta, out int @default, out bool auto)
        {
            // The out values are zeroed first, so every failure path returns zeros and false.
            min = 0;
            max = 0;
            steppingDelta = 0;
            @default = 0;
            auto = false;

            bool result = false;

            try
            {
                // An existing _videoInputDevice answers directly. Otherwise the device is opened in a
                // temporary graph just for this query.
                if (this._videoInputDevice != null)
                {
                    result = this._videoInputDevice.VideoAdjust_GetRanges(adjustType, out min, out max, out steppingDelta,
                        out @default, out auto);

                    return result;
                }

                var gb = (IFilterGraph2)new FilterGraph();
                var source = FilterGraphTools.AddFilterByName(gb, FilterCategory.VideoInputDevice, Video_CaptureDevice);
                if (source == null)
                {
                    return result;
                }

                var proc = source as IAMVideoProcAmp;
                if (proc != null)
                {
                    // The cast relies on VFVideoHardwareAdjustment values matching
                    // VideoProcAmpProperty values.
                    int check = proc.GetRange((VideoProcAmpProperty)adjustType, out min, out max, out steppingDelta,
                        out @default, out VideoProcAmpFlags flags);

                    // Only S_OK counts as success; other HRESULTs leave the result false but keep
                    // whatever ranges were written.
                    if (check == 0)
                    {
                        result = true;
                    }

                    // Add auto flag, only when the device reports the auto bit
                    if ((flags & VideoProcAmpFlags.Auto) != 0)
                    {
                        auto = true;
                    }

                    Marshal.ReleaseComObject(proc);
                }

                Marshal.ReleaseComObject(source);
                Marshal.ReleaseComObject(gb);
            }
            catch
            {
                // ignored
            }

            return result;
        }

        /// <summary>
        /// Gets the current position of this adjustment relative to the default value. positive if larger, negative if smaller.
        /// </summary>
        /// <param name="adjustType"></param>
        /// <param name="value"></param>
        /// <param name="auto"></param>
        /// <returns>true - success, false - not</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Video_CaptureDevice_VideoAdjust_GetValue(VFVideoHardwareAdjustment adjustType, out int value, out bool auto)
        {
            // Without _videoInputDevice the outs are zeroed and false is returned; no temporary graph is
            // tried, unlike GetRanges.
            if (this._videoInputDevice == null)
            {
                value = 0;
                auto = false;
                return false;
            }

            return this._videoInputDevice.VideoAdjust_GetValue(adjustType, out value, out auto);
        }

        /// <summary>
        /// Sets the position of the slider of used for this adjustment.
        /// </summary>
        /// <param name="adjustType"></param>
        /// <param name="value"></param>
        /// <param name="auto"></param>
        /// <returns>true - success, false - not</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Video_CaptureDevice_VideoAdjust_SetValue(VFVideoHardwareAdjustment adjustType, int value, bool auto)
        {
            // False both when _videoInputDevice is missing and when setting fails.
            return this._videoInputDevice != null && this._videoInputDevice.VideoAdjust_SetValue(adjustType, value, auto);
        }

        /// <summary>
        /// Gets video codecs list (avaialble DirectShow video compressors).
        /// </summary>
        /// <returns>Codecs names collection.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> Video_Codecs()
        {
            // The field itself is returned, so changes made by the caller affect the stored list.
            return videoCodecNames;
        }

        /// <summary>
        /// Gets if the codec settings dialog available.
        /// </summary>
        /// <param name="name">Codec name.</param>
        /// <param name="pageType">Dialog box type.</param>
        /// <returns>true if available.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Video_Codec_Has_Dialog(string name, VFPropertyPage pageType)
        {
            try
            {
                return DSHelper.HaveFilterPropertyPage(name, FilterCategory.VideoCompressorCategory, pageType);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Show codec settings dialog.
        /// </summary>
        /// <param name="parent">Parent form handle.</param>
        /// <param name="name">Codec name.</param>
        /// <param name="pageType">Dialog box type.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Video_Codec_Show_Dialog(IntPtr parent, string name, VFPropertyPage pageType)
        {
            try
            {
                DSHelper.ShowFilterPropertyPage(parent, name, FilterCategory.VideoCompressorCategory, pageType);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Add video filter.
        /// </summary>
        /// <param name="name">Filter name.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Filters_Add(string name)
        {
            videoFilterNames.Add(name);
        }

        /// <summary>
        /// Removes all video filters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Filters_Clear()
        {
            videoFilterNames.Clear();
        }

        /// <summary>
        /// Removes video filter.
        /// </summary>
        /// <param name="name">Filter name.</param>
        /// <returns>True if filter deleted.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Video_Filters_Delete(string name)
        {
            // Add allows duplicates; Remove drops only the first matching entry.
            if (videoFilterNames.IndexOf(name) != -1)
            {
                videoFilterNames.Remove(name);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Fills the deinterlace modes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Renderer_Deinterlace_Modes_Fill()
        {
            IFilterGraph2 gr = null;
            IBaseFilter render = null;

            try
            {
                // The list is cleared before any early return. A non-VMR-9 renderer or a failed
                // step then leaves it empty rather than holding old entries. Exceptions here are
                // not caught; only the COM objects are released in finally.
                deinterlaceModeNames.Clear();

                if (this.Video_Renderer != VFVideoRendererInternal.VideoMixingRenderer9)
                {
                    return;
                }

                int fetched = 0;

                gr = (IFilterGraph2)new FilterGraph();

                Guid clsid = new Guid("51b4abf3-748f-4e3b-a276-c828330e926a");
                render = FilterGraphTools.AddFilterFromClsid(gr, clsid, "VMR-9");
                if (render == null)
                {
                    return;
                }

                IVMRFilterConfig9 renderConfig = render as IVMRFilterConfig9;
                if (renderConfig == null)
                {
                    return;
                }

                renderConfig.SetRenderingMode(VMR9Mode.Windowless);
                renderConfig.SetNumberOfStreams(1);

                VMR9VideoDesc desc = new VMR9VideoDesc();
                // dwSize must hold the structure size for the renderer to accept the description.
                desc.dwSize = Marshal.SizeOf(typeof(VMR9VideoDesc));

                // The modes are probed for one fixed sample description: 768x576 YUY2,
                // field-interleaved with the even field first. The list reflects what the renderer
                // offers for that format only.
                desc.dwSampleWidth = 768;
                desc.dwSampleHeight = 576;

                desc.SampleFormat = VMR9SampleFormat.FieldInterleavedEvenFirst;

                desc.dwFourCC = FourCC.YUY2;

                // 25000/1000 gives 25 input frames per second. The output is 50000/1000 = 50 per
                // second, two output frames per interleaved input frame.
                desc.InputSampleFreq.dwNumerator = 25000;
                desc.InputSampleFreq.dwDenominator = 1000;

                desc.OutputFrameFreq.dwNumerator = 50000;
                desc.OutputFrameFreq.dwDenominator = 1000;

                IVMRDeinterlaceControl9 decont = render as IVMRDeinterlaceControl9;
                if (decont != null)
                {
                    // The first call passes no array, so it only reports how many modes exist in
                    // fetched. The second call fills the array of that size.
                    int caps = decont.GetNumberOfDeinterlaceModes(ref desc, ref fetched, null);

                    Guid[] modes = new Guid[fetched];
                    // An HRESULT of 0 (S_OK) is the only result treated as success. If fetched is
                    // zero, the array stays empty and no modes are added.
                    if (caps == 0 && fetched > 0)
                    {
                        decont.GetNumberOfDeinterlaceModes(ref desc, ref fetched, modes);
                    }

                    VMR9DeinterlaceCaps caps9 = new VMR9DeinterlaceCaps();
                    // The same caps structure is reused for every mode, so its size is set once
                    // before the loop.
                    caps9.dwSize = Marshal.SizeOf(typeof(VMR9DeinterlaceCaps));

                    if (caps == 0)
                    {
                        for (int i = 0; i < fetched; i++)
                        {
                            decont.GetDeinterlaceModeCaps(
                                modes[i],
                                ref desc,
                                ref caps9);

                            string mycaps = DSHelper.VMR9DeinterlaceModeToStr(caps9.DeinterlaceTechnology);

                            // Different mode GUIDs can map to the same technology name, so each
                            // name is added once.
                            if (deinterlaceModeNames.IndexOf(mycaps) == -1)
                            {
                                deinterlaceModeNames.Add(mycaps);
                            }
                        }
                    }
                }
            }
            finally
            {
                if (render != null)
                {
                    Marshal.ReleaseComObject(render);
                }

                if (gr != null)
                {
                    Marshal.ReleaseComObject(gr);
                }
            }
        }

        /// <summary>
        /// Gets deinterlace modes.
        /// </summary>
        /// <returns>Deinterlace modes names.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> Video_Renderer_Deinterlace_Modes()
        {
            // The list is filled by Video_Renderer_Deinterlace_Modes_Fill and returned without
            // copying.
            return deinterlaceModeNames;
        }

        /// <summary>
        /// Sets the BDA (satellite, digital TV tuning) parameters.
        /// </summary>
        /// <remarks>Typical usage: Satellite (DVB-S), Terestrial (DVB-T), Cable (DVB-C).</remarks>
        /// <param name="bdaTuningParameters">The BDA tuning parameters.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BDA_SetParameters(VFBDATuningParameters bdaTuningParameters)
        {
            try
            {
                // The parameters are stored even when not tuning, so they are kept for later use.
                this.currentBDATuning = bdaTuningParameters;

                // Tuning is repeated at once only when bdaTuningSource exists.
                if (this.bdaTuningSource != null)
                {
                    // repeat tune if started

                    this.bdaTuningTimer.Stop();
                    this.bdaTuningSource.TuningParameters = this.currentBDATuning;
                    this.bdaTuningSource.TuneSet(this.filterGraph);
                    this.bdaTuningTimer.Start();
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Gets the BDA (satellite, digital TV tuning) parameters.
        /// </summary>
        /// <remarks>Typical usage: Satellite (DVB-S), Terestrial (DVB-T), Cable (DVB-C).</remarks>
        /// <returns>The BDA tuning parameters.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public VFBDATuningParameters BDA_GetParameters()
        {
            VFBDATuningParameters result = default(VFBDATuningParameters);

            try
            {
                // The result is null when bdaTuningSource is missing or reading fails.
                if (this.bdaTuningSource != null)
                {
                    // TuneGet refreshes the parameters before they are read, and the stored copy
                    // is replaced with the result.
                    this.bdaTuningSource.TuneGet();
                    this.currentBDATuning = this.bdaTuningSource.TuningParameters;
                    result = this.currentBDATuning;
                }
            }
            catch
            {
                // ignored
            }

            return result;
        }
    }
}
