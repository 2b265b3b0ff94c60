using System;
using System.Collections.Generic;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// Class for managing secondary video capture device.
    /// </summary>
    public sealed partial class VideoCaptureSlave : System.IDisposable
    {
        /// <summary>
        /// Gets pin name for pin index.
        /// </summary>
        /// <param name="outputPin">Output pin name.</param>
        /// <returns>Pin name.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public String Video_CaptureDevice_CrossBar_GetConnectedInputForOutput(String outputPin)
        {
            int index = crossBarOutputNames.IndexOf(outputPin);
            if (index == -1)
                return String.Empty;

            try
            {
                int connection = Video_CaptureDevice_CrossBar_GetRelatedPinNums(crossBarOutputPinList[index]);
                return crossBarInputPinList[connection].Name;
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets available inputs for given output.
        /// </summary>
        /// <param name="outputPin">Output pin.</param>
        /// <returns>List of input pins.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<String> Video_CaptureDevice_CrossBar_GetInputsForOutput(String outputPin)
        {
            int index = crossBarOutputNames.IndexOf(outputPin);
            if (index == -1)
                return new List<string>();

            try
            {
                List<String> items = new List<String>();
                foreach (MediaFramework.Classes.VFCrossBarInputPin item in crossBarOutputPinList[index].InputPins)
                    items.Add(item.Name);

                return items;
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Gets crosbar related output pin.
        /// </summary>
        /// <param name="inputPin">InputPin pin name.</param>
        /// <param name="outputPin">Out param.</param>
        /// <param name="relatedInputPin">Related input pin name (that you are set or that is already connected).</param>
        /// <param name="relatedOutputPin">Related output pin name.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Video_CaptureDevice_CrossBar_GetRelated(String inputPin, String outputPin, out String relatedInputPin, out String relatedOutputPin)
        {
            relatedInputPin = String.Empty;

            relatedOutputPin = String.Empty;

            try
            {
                string IPin, OPin;

                Video_CaptureDevice_CrossBar_GetRelatedPin(inputPin, outputPin, out IPin, out OPin);

                relatedInputPin = IPin;

                relatedOutputPin = OPin;
            }
            catch
            {
                // ignore error
            }
        }

        /// <summary>
        /// Initializes crossbar pins for current capture device.
        /// </summary>
        /// <returns>true if crossbar is available</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Video_CaptureDevice_CrossBar_Init()
        {
            try
            {
                crossBarOutputPinList.Clear();
                crossBarOutputNames.Clear();
                crossBarInputPinList.Clear();
                crossBarConnectionList.Clear();

                System.Collections.Generic.List<string> pinNames = new System.Collections.Generic.List<string>();

                bool res = false;

                DirectShowLib.IAMCrossbar Crossbar = null;

                try
                {
                    if (String.IsNullOrEmpty(Video_CaptureDevice))
                        return false;

                    if (Status != VFVideoCaptureStatus.VideoCaptureStarted)
                        return false;

                    if (tempVideoCaptureSource.Name != Video_CaptureDevice)
                    {
                        if (!String.IsNullOrEmpty(tempVideoCaptureSource.Name))
                        {
                            tempVideoCaptureSource.Dispose();

                            if (filterGraph != null)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(filterGraph);
                                filterGraph = null;
                            }

                            if (_captureGraphBuilder != null)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(_captureGraphBuilder);
                                _captureGraphBuilder = null;
                            }
                        }

                        tempVideoCaptureSource = new MediaFramework.Classes.DSVideoCaptureSource();
                        filterGraph = new DirectShowLib.FilterGraph() as DirectShowLib.IFilterGraph2;
                        _captureGraphBuilder = new DirectShowLib.CaptureGraphBuilder2() as DirectShowLib.ICaptureGraphBuilder2;
                        _captureGraphBuilder.SetFiltergraph(filterGraph);

                        _mediaControl = filterGraph as DirectShowLib.IMediaControl;
                        _mediaEvent = filterGraph as DirectShowLib.IMediaEvent;

                        Video_CaptureDevice_Source_Prepare(ref tempVideoCaptureSource);
                        tempVideoCaptureSource.TempMode = true;
                        tempVideoCaptureSource.Init(filterGraph, _captureGraphBuilder, out Crossbar, false, false);
                    }
                    else
                    {
                        tempVideoCaptureSource.GetCrossbarIntf(filterGraph, _captureGraphBuilder, out Crossbar);
                    }
                }
                catch
                {
                    // ignore error
                }

                if (Crossbar != null)
                {
                    res = true;

                    int pinInCount, pinOutCount;
                    DirectShowLib.PhysicalConnectorType phin;

                    Crossbar.get_PinCounts(out pinOutCount, out pinInCount);

                    pinNames.Clear();

                    for (int i = 0; i < pinInCount; i++)
                    {
                        MediaFramework.Classes.VFCrossBarInputPin inPin = new MediaFramework.Classes.VFCrossBarInputPin()
                                                     {
                                                         PinIndex = i
                                                     };

                        int index;

                        Crossbar.get_CrossbarPinInfo(true, i, out index, out phin);
                        inPin.RelatedPinIndex = index;
                        String item = DSHelper.Crossbar_GetPhysicalPinName(phin);
                        
                        if (pinNames.IndexOf(item) == -1)
                            pinNames.Add(item);
                        else
                        {
                            for (int j = 2; j <= 20; j++)
                            {
                                if (pinNames.IndexOf(item + ' ' + j) == -1)
                                {
                                    item = item + ' ' + j;

                                    pinNames.Add(item);
                                    break;
                                }
                            }
                        }

                        inPin.Name = item;

                        crossBarInputPinList.Add(inPin);
                    }

                    for (int i = 0; i < pinOutCount; i++)
                    {                        
                        MediaFramework.Classes.VFCrossBarOutputPin outPin = new MediaFramework.Classes.VFCrossBarOutputPin()
                                                     {
                                                         PinIndex = i
                                                     };

                        int index, pr;

                        Crossbar.get_CrossbarPinInfo(false, i, out index, out phin);
                        outPin.Name = DSHelper.Crossbar_GetPhysicalPinName(phin);
                        outPin.RelatedPinIndex = index;

                        Crossbar.get_IsRoutedTo(i, out pr);
                        outPin.RoutedTo = pr;

                        crossBarOutputNames.Add(outPin.ToString());

                        pinNames.Clear();

                        for (int j = 0; j < pinInCount; j++)
                        {
                            MediaFramework.Classes.VFCrossBarInputPin inPin = new MediaFramework.Classes.VFCrossBarInputPin()
                                {
                                    PinIndex = j
                                };

                            Crossbar.get_CrossbarPinInfo(true, j, out index, out phin);
                            inPin.RelatedPinIndex = index;

                            String item = DSHelper.Crossbar_GetPhysicalPinName(phin);

                            if (pinNames.IndexOf(item) == -1)
                                pinNames.Add(item);
                            else
                            {
                                for (int k = 2; k <= 20; k++)
                                {
                                    if (pinNames.IndexOf(item + ' ' + k) == -1)
                                    {
                                        item = item + ' ' + k;
                                        pinNames.Add(item);
                                        break;
                                    }
                                }
                            }

                            inPin.Name = item;

                            int resCanRoute = Crossbar.CanRoute(i, j);
                            if (resCanRoute == 0)
                            {
                                inPin.CanRoute = true;

                                Crossbar_GetRelatedOutputPinNum(inPin, j);

                                outPin.InputPins.Add(inPin);
                            }
                        }

                        crossBarOutputPinList.Add(outPin);
                    }

                }
                pinNames.Clear();

                if (Crossbar != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(Crossbar);

                return res;
            }
            catch 
            {
                return false;
            }
        }

        /// <summary>
        /// Crossbar output pins for current capture device.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Generic.List<String> Video_CaptureDevice_CrossBar_Outputs()
        {
            try
            {
				return crossBarOutputNames;
			}
 			catch
            {
                return new System.Collections.Generic.List<string>();
            }
        }

        /// <summary>
        /// Gets current capture device type.
        /// </summary>
        /// <returns>Type of capture device.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public VFDeviceType Video_CaptureDevice_Detect_Type()
        {
            DirectShowLib.IFilterGraph2 graph = null;
            DirectShowLib.ICaptureGraphBuilder2 capture = null;
            DirectShowLib.IBaseFilter camera = null;

            try
            {
                graph = new DirectShowLib.FilterGraph() as DirectShowLib.IFilterGraph2;

                capture = new DirectShowLib.CaptureGraphBuilder2() as DirectShowLib.ICaptureGraphBuilder2;

                capture.SetFiltergraph(graph);

                DirectShowLib.DsDevice[] devices = videoInputDsDevices;

                for (int i = 0; i < devices.Length; i++)
                {
                    DirectShowLib.DsDevice device = devices[i];

                    if (device.Name == Video_CaptureDevice)
                    {
                        graph.AddSourceFilterForMoniker(device.Mon, null, Video_CaptureDevice, out camera);

                        return DSHelper.DetectVideoCaptureDeviceType(camera,
                                                                                          Video_CaptureDevice);
                    }
                }

                return DSHelper.DetectVideoCaptureDeviceType(camera, Video_CaptureDevice);
            }
            finally
            {
                if (camera != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(camera);

                if (capture != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(capture);

                if (graph != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(graph);
            }
        }
        
        /// <summary>
        /// Gets Decklink IO capabilities (DVI/analog/SDI) for current capture device.
        /// </summary>

        /// <returns>Supported IO</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DecklinkIOFeatures Video_CaptureDevice_Decklink_GetCapabilities()
        {
            DirectShowLib.IFilterGraph2 graph = null;
            DirectShowLib.ICaptureGraphBuilder2 capture = null;
            DirectShowLib.IBaseFilter analog_source = null;

            try
            {
                CheckFeature("GetCapabilities", "Decklink");

                graph = new DirectShowLib.FilterGraph() as DirectShowLib.IFilterGraph2;
                capture = new DirectShowLib.CaptureGraphBuilder2() as DirectShowLib.ICaptureGraphBuilder2;
                capture.SetFiltergraph(graph);

                DirectShowLib.DsDevice[] devices = videoInputDsDevices;

                for (int i = 0; i < devices.Length; i++)
                {
                    DirectShowLib.DsDevice device = devices[i];
                    if (device.Name == Video_CaptureDevice)
                    {
                        graph.AddSourceFilterForMoniker(device.Mon, null, Video_CaptureDevice, out analog_source);
                        break;
                    }
                }

                return MediaFramework.Classes.DSVideoCaptureSource.DecklinkGetIOFeatures(analog_source);
            }
            finally
            {
                if (analog_source != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(analog_source);

                if (capture != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(capture);

                if (graph != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(graph);
            }
        }

        /// <summary>
        /// Fills video capture formats.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Video_CaptureDevice_Formats_Fill()
        {
            try
            {
                if (String.IsNullOrEmpty(Video_CaptureDevice))
                    return;

                if (Status != VFVideoCaptureStatus.VideoCaptureStarted)
                    return;

                if (tempVideoCaptureSource == null)
                    tempVideoCaptureSource = new MediaFramework.Classes.DSVideoCaptureSource();

                if (tempVideoCaptureSource.Name == Video_CaptureDevice)
                    return;

                if (!String.IsNullOrEmpty(tempVideoCaptureSource.Name))
                {
                    tempVideoCaptureSource.Dispose();

                    if (filterGraph != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(filterGraph);
                        filterGraph = null;
                    }

                    if (_captureGraphBuilder != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(_captureGraphBuilder);
                        _captureGraphBuilder = null;
                    }
                }

                tempVideoCaptureSource = new MediaFramework.Classes.DSVideoCaptureSource();

                filterGraph = new DirectShowLib.FilterGraph() as DirectShowLib.IFilterGraph2;
                _captureGraphBuilder = new DirectShowLib.CaptureGraphBuilder2() as DirectShowLib.ICaptureGraphBuilder2;
                _captureGraphBuilder.SetFiltergraph(filterGraph);

                Video_CaptureDevice_Source_Prepare(ref tempVideoCaptureSource);
                tempVideoCaptureSource.TempMode = true;

                tempVideoCaptureSource.VideoFormats_Fill(filterGraph);
            }
			catch 
            {
                _logger.Error("Error when enumerating capture device capabilities.");			
            }
        }

#if !(NETFX_CORE)
        /// <summary>
        /// Gets video capture formats.
        /// </summary>
        /// <returns>List of formats.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Generic.List<String> Video_CaptureDevice_Formats()
        {
            try
            {
                return tempVideoCaptureSource.VideoFormats;
			}
			catch 
            {
                return new System.Collections.Generic.List<string>();
            }
        }
#endif

        /// <summary>
        /// Fills the video capture frame rates.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Video_CaptureDevice_FrameRates_Fill()
        {
            try
            {
                if (String.IsNullOrEmpty(Video_CaptureDevice))
                    return;

                if (Status != VFVideoCaptureStatus.VideoCaptureStarted)
                    return;

                if (tempVideoCaptureSource.Name != Video_CaptureDevice)
                {
                    if (!String.IsNullOrEmpty(tempVideoCaptureSource.Name))
                    {
                        tempVideoCaptureSource.Dispose();

                        if (filterGraph != null)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(filterGraph);
                            filterGraph = null;
                        }

                        if (_captureGraphBuilder != null)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(_captureGraphBuilder);
                            _captureGraphBuilder = null;
                        }
                    }

                    tempVideoCaptureSource = new MediaFramework.Classes.DSVideoCaptureSource();

                    filterGraph = new DirectShowLib.FilterGraph() as DirectShowLib.IFilterGraph2;
                    _captureGraphBuilder = new DirectShowLib.CaptureGraphBuilder2() as DirectShowLib.ICaptureGraphBuilder2;
                    _captureGraphBuilder.SetFiltergraph(filterGraph);

                    Video_CaptureDevice_Source_Prepare(ref tempVideoCaptureSource);
                    tempVideoCaptureSource.TempMode = true;

                    tempVideoCaptureSource.FrameRates_Fill(filterGraph);
                }
            }
            catch
            {
                // NOP
            }
        }

        /// <summary>
        /// Gets video capture frame rates.
        /// </summary>
        /// <returns>List of frame rates.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<String> Video_CaptureDevice_FrameRates()
        {
            try
            {
                return tempVideoCaptureSource.VideoFrameRates;
			}
			catch 
            {
                return new System.Collections.Generic.List<string>();
            }
        }

        /// <summary>
        /// Gets device path for device index.
        /// </summary>
        /// <param name="index">Device index.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string Video_CaptureDevice_GetDevicePath(int index)
        {
            if (index >= videoInputDsDevices.Length || index < 0)
                return String.Empty;

            return videoInputDsDevices[index].DevicePath;
        }

#if !(NETFX_CORE)
        /// <summary>
        /// Gets dropped frames count from capture device.
        /// </summary>
        /// <param name="dropped">Dropped frames count.</param>
        /// <param name="notDropped">Not dropped frames count.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Video_CaptureDevice_Get_DroppedFramesCountFromDevice(out int dropped, out int notDropped)
        {
            dropped = 0;
            notDropped = 0;

            try
            {
                if (_videoInputDevice != null)
                {
                    if (droppedFramesIntf != null)
                    {
                        droppedFramesIntf.GetNumDropped(out dropped);
                        droppedFramesIntf.GetNumNotDropped(out notDropped);
                    }
                }
            }
            catch
            {
                
            }
        }
#endif
    }
}
