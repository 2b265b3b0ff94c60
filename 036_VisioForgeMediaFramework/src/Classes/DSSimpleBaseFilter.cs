namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;

    using DirectShowLib;

    using VisioForge.Shared;
    using VisioForge.Shared.WIN32;

    /// <summary>
    /// Class DSSimpleBaseFilter.
    /// </summary>
    public class DSSimpleBaseFilter : DSMostSimpleBaseFilter
    {
        /// <summary>
        /// Occurs when [on filter added].
        /// </summary>
        public event EventHandler<FilterEventArgs> OnFilterAdded;

        /// <summary>
        /// Filter interface.
        /// </summary>
        public IBaseFilter Filter;

        /// <summary>
        /// Result of loading local filter.
        /// </summary>
        private IntPtr FilterFromFileDLL = IntPtr.Zero;

        /// <summary>
        /// Initializes a new instance of the <see cref="DSSimpleBaseFilter"/> class.
        /// </summary>
        public DSSimpleBaseFilter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DSSimpleBaseFilter"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        public DSSimpleBaseFilter(Serilog.ILogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// Fires the <see cref="OnFilterAdded"/> event.
        /// </summary>
        /// <param name="e">The <see cref="FilterEventArgs"/> instance containing the event data.</param>
        protected void InvokeOnFilterAdded(FilterEventArgs e)
        {
            this.OnFilterAdded?.Invoke(this, e);
        }

        /// <summary>
        /// Clears the local DLL cache.
        /// </summary>
        public void ClearDLLCache()
        {
            // Clear hands module handles over instead of freeing them, so every COM object is
            // released before its module is unloaded. Unloading first would leave live objects
            // pointing into unmapped code.
            var dllCache = new List<IntPtr>();
            this.Clear(dllCache);

            foreach (IntPtr ptr in dllCache)
            {
                Win32API.FreeLibrary(ptr);
            }

            dllCache.Clear();
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="T:VisioForge.VideoFingerPrinting.Sources.DirectShow.DSSimpleBaseFilter" /> is reclaimed by garbage collection.
        /// </summary>
        /// <summary>
        /// Clear with no DLL cache (as Clear(null)).
        /// </summary>
        public void Clear() => Clear(null);

        /// <param name="dllCache">Dll cache list.</param>
        public virtual void Clear(List<IntPtr> dllCache)
        {
            // Release filter
            try
            {
                if (this.Filter != null)
                {
                    // FinalReleaseComObject drops every wrapper reference at once, so any other
                    // managed copy of this interface becomes unusable afterwards.
                    Marshal.FinalReleaseComObject(this.Filter);
                    this.Filter = null;
                }
            }
            catch (Exception e)
            {
                Logger?.Error("Unable to release filter: " + this.Name + ". " + e.Message, e);
            }

            try
            {
                // FillLibrary if local filter was loaded
                if (this.FilterFromFileDLL != IntPtr.Zero && dllCache != null)
                {
                    // Ownership of the handle moves to the caller, who frees it after all filters
                    // are cleared. With a null cache the handle is neither freed nor reset.
                    dllCache.Add(this.FilterFromFileDLL);
                    this.FilterFromFileDLL = IntPtr.Zero;
                }
            }
            catch (Exception e)
            {
                Logger?.Error("Unable to release locally loaded filter: " + this.Name + ". " + e.Message, e);
            }
        }

        /// <summary>
        /// Clears the handle.
        /// </summary>
        public void ClearDLLHandle()
        {
            // FillLibrary if local filter was loaded
            if (this.FilterFromFileDLL != IntPtr.Zero)
            {
                // Frees the module without touching Filter. A Filter still held would run code
                // from the unloaded module, so release Filter first.
                Win32API.FreeLibrary(this.FilterFromFileDLL);
                this.FilterFromFileDLL = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Connect IN
        /// </summary>
        /// <param name="graphBuilder">Graph builder.</param>
        /// <param name="outputPin">Pin to connect.</param>
        /// <param name="firstFreePin"><c>true</c> to connect the first free pin.</param>
        /// <param name="useCapturegraphBuilder">if set to <c>true</c> [use capturegraph builder].</param>
        /// <param name="captureGraph">The capture graph.</param>
        /// <returns>Result of pin.</returns>
        public int ConnectIn(IFilterGraph2 graphBuilder, IPin outputPin, bool firstFreePin = false, bool useCapturegraphBuilder = false, ICaptureGraphBuilder2 captureGraph = null)
        {
            // -1 reports a missing argument. E_FAIL below means no attempt was made or it failed
            // without a result of its own.
            if (graphBuilder == null || outputPin == null || this.Filter == null)
            {
                return -1;
            }

            int res = unchecked((int)0x80004005L);
            try
            {
                if (useCapturegraphBuilder)
                {
                    // With useCapturegraphBuilder set but no captureGraph, nothing is tried and
                    // E_FAIL is returned.
                    if (captureGraph != null)
                    {
                        // RenderStream starts from the filter that owns outputPin, not from that
                        // pin, and may insert intermediate filters. QueryPinInfo adds a reference
                        // to that filter, which FreePinInfo releases.
                        outputPin.QueryPinInfo(out var outputPinInfo);

                        res = captureGraph.RenderStream(null, null, outputPinInfo.filter, null, this.Filter);
                        DsUtils.FreePinInfo(ref outputPinInfo);
                        return res;
                    }
                }
                else
                {
                    if (!firstFreePin)
                    {
                        // Pin indices start at 1; index 1 is the first input pin.
                        VisioForge.Shared.Helpers.FilterHelper.GetPin(this.Filter, PinDirection.Input, 1, out var inputPin);
                        if (inputPin != null)
                        {
                            // Connect may insert intermediate filters to make the media types
                            // match.
                            res = graphBuilder.Connect(outputPin, inputPin);
                            Marshal.ReleaseComObject(inputPin);
                            if (res < 0)
                            {
                                Logger?.Error("Unable to connect pins.");
                            }
                        }
                    }
                    else
                    {
                        // Takes the first input pin not yet connected. If none is left, the result
                        // stays E_FAIL.
                        var inputPin = VisioForge.Shared.Helpers.FilterHelper.GetFreePin(this.Filter, PinDirection.Input);
                        if (inputPin != null)
                        {
                            res = graphBuilder.Connect(outputPin, inputPin);
                            Marshal.ReleaseComObject(inputPin);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger?.Error(e.Message, e);
            }

            return res;
        }

        /// <summary>
        /// Connect IN
        /// </summary>
        /// <param name="graphBuilder">Graph builder.</param>
        /// <param name="sourceFilter">Source filter.</param>
        /// <param name="useCapturegraphBuilder">if set to <c>true</c> [use capturegraph builder].</param>
        /// <param name="captureGraph">The capture graph.</param>
        /// <returns>Result of pin.</returns>
        public int ConnectIn(IFilterGraph2 graphBuilder, DSSimpleBaseFilter sourceFilter, bool useCapturegraphBuilder = false, ICaptureGraphBuilder2 captureGraph = null)
        {
            if (graphBuilder == null)
            {
                return -1;
            }

            int res = unchecked((int)0x80004005L);

            try
            {
                if (!useCapturegraphBuilder)
                {
                    VisioForge.Shared.Helpers.FilterHelper.GetPin(this.Filter, PinDirection.Input, 1, out var inputPin);
                    // A null sourceFilter throws here and ends in the catch with E_FAIL.
                    sourceFilter.GetOutPin(1, out var outputPin);
                    if (inputPin != null && outputPin != null)
                    {
                        res = graphBuilder.Connect(outputPin, inputPin);
                        Marshal.ReleaseComObject(inputPin);
                        Marshal.ReleaseComObject(outputPin);
                    }
                }
                else
                {
                    if (captureGraph != null)
                    {
                        // Renders from the source filter as a whole, so the builder chooses its
                        // output pin.
                        return captureGraph.RenderStream(null, null, sourceFilter.Filter, null, this.Filter);
                    }
                }
            }
            catch (Exception e)
            {
                Logger?.Error(e.Message, e);
            }

            return res;
        }

        /// <summary>
        /// Connect IN
        /// </summary>
        /// <param name="graphBuilder">Graph builder.</param>
        /// <param name="sourceFilter">Filter instance.</param>
        /// <param name="useCapturegraphBuilder">if set to <c>true</c> [use capturegraph builder].</param>
        /// <param name="captureGraph">The capture graph.</param>
        /// <returns>Result of pin.</returns>
        public int ConnectIn(IFilterGraph2 graphBuilder, IBaseFilter sourceFilter, bool useCapturegraphBuilder = false, ICaptureGraphBuilder2 captureGraph = null)
        {
            if (graphBuilder == null)
            {
                return -1;
            }

            int res = unchecked((int)0x80004005L);

            try
            {
                if (!useCapturegraphBuilder)
                {
                    VisioForge.Shared.Helpers.FilterHelper.GetPin(this.Filter, PinDirection.Input, 1, out var inputPin);
                    VisioForge.Shared.Helpers.FilterHelper.GetPin(sourceFilter, PinDirection.Output, 1, out var outputPin);
                    if (inputPin != null && outputPin != null)
                    {
                        res = graphBuilder.Connect(outputPin, inputPin);
                        Marshal.ReleaseComObject(inputPin);
                        Marshal.ReleaseComObject(outputPin);
                    }
                }
                else
                {
                    if (captureGraph != null)
                    {
                        return captureGraph.RenderStream(null, null, sourceFilter, null, this.Filter);
                    }
                }
            }
            catch (Exception e)
            {
                Logger?.Error(e.Message, e);
            }

            return res;
        }

        /// <summary>
        ///  Conect IN by media type.
        /// </summary>
        /// <param name="graphBuilder">Graph builder.</param>
        /// <param name="outputPin">Pin to connect.</param>
        /// <param name="mediaType">Mediatype guid.</param>
        /// <returns>Result of pin.</returns>
        public int ConnectInByMediaType(IFilterGraph2 graphBuilder, IPin outputPin, Guid mediaType)
        {
            if (graphBuilder == null)
            {
                return -1;
            }

            int res = unchecked((int)0x80004005L);
            try
            {
                // Only an unconnected input pin accepting mediaType is used. If none is found, the
                // result stays E_FAIL.
                var inputPin = VisioForge.Shared.Helpers.FilterHelper.GetFreePinWithMediaType(
                    this.Filter,
                    PinDirection.Input,
                    mediaType);

                if (inputPin != null)
                {
                    res = graphBuilder.Connect(outputPin, inputPin);
                    Marshal.ReleaseComObject(inputPin);
                }
            }
            catch (Exception e)
            {
                Logger?.Error(e.Message, e);
            }

            return res;
        }

        /// <summary>
        /// Conect IN the specified graph builder.
        /// </summary>
        /// <param name="graphBuilder">Graph builder.</param>
        /// <param name="outputPin">Pin to connect.</param>
        /// <returns>Result of pin.</returns>
        public int ConnectDirectIn(IFilterGraph2 graphBuilder, IPin outputPin)
        {
            if (graphBuilder == null)
            {
                return -1;
            }

            int res = unchecked((int)0x80004005L);
            try
            {
                VisioForge.Shared.Helpers.FilterHelper.GetPin(this.Filter, PinDirection.Input, 1, out var inputPin);
                if (inputPin != null)
                {
                    // ConnectDirect with a null media type inserts no intermediate filters, so the
                    // two pins must agree on a type themselves.
                    res = graphBuilder.ConnectDirect(outputPin, inputPin, null);
                    Marshal.ReleaseComObject(inputPin);
                }
            }
            catch (Exception e)
            {
                Logger?.Error(e.Message, e);
            }

            return res;
        }

        /// <summary>
        /// Conect IN by index.
        /// </summary>
        /// <param name="graphBuilder">Graph builder.</param>
        /// <param name="index">Pin index.</param>
        /// <param name="outputPin">Pin to connect.</param>
        /// <returns>Result of pin.</returns>
        public int ConnectInX(IFilterGraph2 graphBuilder, int index, IPin outputPin)
        {
            if (graphBuilder == null)
            {
                return -1;
            }

            int res = unchecked((int)0x80004005L);
            try
            {
                VisioForge.Shared.Helpers.FilterHelper.GetPin(this.Filter, PinDirection.Input, index, out var inputPin);
                if (inputPin != null)
                {
                    res = graphBuilder.Connect(outputPin, inputPin);
                    Marshal.ReleaseComObject(inputPin);
                }
            }
            catch (Exception e)
            {
                Logger?.Error(e.Message, e);
            }

            return res;
        }

        /// <summary>
        /// Conect IN by index.
        /// </summary>
        /// <param name="graphBuilder">Graph builder.</param>
        /// <param name="index">Pin index.</param>
        /// <param name="sourceFilter">Filter instance.</param>
        /// <param name="destIndex">Dest index.</param>
        /// <returns>Result of pin.</returns>
        public int ConnectInX(IFilterGraph2 graphBuilder, int index, DSSimpleBaseFilter sourceFilter, int destIndex)
        {
            if (graphBuilder == null)
            {
                return -1;
            }

            int res = unchecked((int)0x80004005L);
            try
            {
                VisioForge.Shared.Helpers.FilterHelper.GetPin(this.Filter, PinDirection.Input, index, out var inputPin);
                // destIndex selects the source filter's output pin, and index the input pin on
                // this filter; both count from 1.
                VisioForge.Shared.Helpers.FilterHelper.GetPin(sourceFilter.Filter, PinDirection.Output, destIndex, out var outputPin);
                if (outputPin != null && inputPin != null)
                {
                    res = graphBuilder.Connect(outputPin, inputPin);
                    Marshal.ReleaseComObject(inputPin);
                    Marshal.ReleaseComObject(outputPin);
                }
            }
            catch (Exception e)
            {
                Logger?.Error(e.Message, e);
            }

            return res;
        }

        /// <summary>
        /// Conect IN by index.
        /// </summary>
        /// <param name="graphBuilder">Graph builder.</param>
        /// <param name="index">Pin index.</param>
        /// <param name="outputPin">Pin to connect.</param>
        /// <returns>Result of pin.</returns>
        public int ConnectDirectInX(IFilterGraph2 graphBuilder, int index, IPin outputPin)
        {
            if (graphBuilder == null)
            {
                return -1;
            }

            int res = unchecked((int)0x80004005L);
            try
            {
                VisioForge.Shared.Helpers.FilterHelper.GetPin(this.Filter, PinDirection.Input, index, out var inputPin);
                if (inputPin != null)
                {
                    res = graphBuilder.ConnectDirect(outputPin, inputPin, null);
                    Marshal.ReleaseComObject(inputPin);
                }
            }
            catch (Exception e)
            {
                Logger?.Error(e.Message, e);
            }

            return res;
        }

        /// <summary>
        /// Gets the Pin with media type and subtype.
        /// </summary>
        /// <param name="pinDirection">Direction of pin.</param>
        /// <param name="majorType">Major type.</param>
        /// <param name="subType">Sub type.</param>
        /// <param name="freePin"><c>true</c> if free pin.</param>
        /// <returns>Pin instance.</returns>
        public IPin GetPinWithMediaTypeAndSubtype(PinDirection pinDirection, Guid majorType, Guid subType, bool freePin = false)
        {
            return VisioForge.Shared.Helpers.FilterHelper.GetPinWithMediaTypeAndSubtype(this.Filter, pinDirection, majorType, subType, freePin, false);
        }

        /// <summary>
        /// Gets the Pin with media type and subtype.
        /// </summary>
        /// <param name="pinDirection">Direction of pin.</param>
        /// <param name="majorTypes">List of Major type.</param>
        /// <param name="subTypes">List of Sub type.</param>
        /// <param name="freePin"><c>true</c> if free pin.</param>
        /// <returns>Pin instance.</returns>
        public IPin GetPinWithMediaTypeAndSubtype(PinDirection pinDirection, List<Guid> majorTypes, List<Guid> subTypes, bool freePin = false)
        {
            return VisioForge.Shared.Helpers.FilterHelper.GetPinWithMediaTypeAndSubtype(this.Filter, pinDirection, majorTypes, subTypes, freePin, false);
        }

        /// <summary>
        /// Gets the free pin by media type.
        /// </summary>
        /// <param name="pinDirection">Direction of pin.</param>
        /// <param name="guid">Guid of media type.</param>
        /// <returns>Instance of pin.</returns>
        public IPin GetFreePinByMediaType(PinDirection pinDirection, Guid guid)
        {
            return VisioForge.Shared.Helpers.FilterHelper.GetFreePinWithMediaType(this.Filter, pinDirection, guid);
        }

        /// <summary>
        /// Gets the free pin by direction.
        /// </summary>
        /// <param name="pinDirection">Direction of pin.</param>
        /// <returns>Instance of pin.</returns>
        public IPin GetFreePin(PinDirection pinDirection)
        {
            return VisioForge.Shared.Helpers.FilterHelper.GetFreePin(this.Filter, pinDirection);
        }

        /// <summary>
        /// Gets IN pin by index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="outputPin">The output pin.</param>
        /// <returns>Result.</returns>
        public bool GetInPin(int index, out IPin outputPin)
        {
            return VisioForge.Shared.Helpers.FilterHelper.GetPin(this.Filter, PinDirection.Input, index, out outputPin);
        }

        /// <summary>
        /// Gets the 1st in pin.
        /// </summary>
        /// <param name="inputPin">The input pin.</param>
        /// <returns>Result.</returns>
        public bool GetIn(out IPin inputPin)
        {
            return VisioForge.Shared.Helpers.FilterHelper.GetPin(this.Filter, PinDirection.Input, 1, out inputPin);
        }

        /// <summary>
        /// Gets the 1st out pin.
        /// </summary>
        /// <param name="outputPin">The output pin.</param>
        /// <returns>Result.</returns>
        public bool GetOut(out IPin outputPin)
        {
            return VisioForge.Shared.Helpers.FilterHelper.GetPin(this.Filter, PinDirection.Output, 1, out outputPin);
        }

        /// <summary>
        /// Gets out pin by index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="outputPin">The output pin.</param>
        /// <returns>Result.</returns>
        public bool GetOutPin(int index, out IPin outputPin)
        {
            return VisioForge.Shared.Helpers.FilterHelper.GetPin(this.Filter, PinDirection.Output, index, out outputPin);
        }

        /// <summary>
        /// Gets the 1st free out pin.
        /// </summary>
        /// <param name="outputPin">The output pin.</param>
        /// <returns>Result.</returns>
        public bool GetOutFreePin(out IPin outputPin)
        {
            // True exactly when a free output pin was found.
            outputPin = VisioForge.Shared.Helpers.FilterHelper.GetFreePin(this.Filter, PinDirection.Output);
            return outputPin != null;
        }

        /// <summary>
        /// Initializes CLSID of class.
        /// </summary>
        /// <param name="filterGraph">Filter graph.</param>
        /// <param name="filterInitInfo">Filter initialization info.</param>
        /// <returns>Status of init.</returns>
        public bool InitCLSID(IFilterGraph2 filterGraph, DSFilterInitInfo filterInitInfo)
        {
            if (filterGraph == null)
            {
                return false;
            }

            bool res = false;
            try
            {
                string fileName;
                // Picks the module matching the process bitness, since a process cannot load a
                // module of the other bitness.
                if (Helpers.DSHelper.IsX64App())
                {
                    fileName = filterInitInfo.FilenameX64;
                }
                else
                {
                    fileName = filterInitInfo.FilenameX86;
                }

                // With the redist loader enabled and a file name given, the filter is created
                // straight from that module and need not be registered. Otherwise it comes from
                // the registry by CLSID.
                if (RedistStaticLoader.Enabled && !string.IsNullOrEmpty(fileName))
                {
                    this.FilterFromFileDLL = ComHelper.LoadModule(Path.Combine(RedistStaticLoader.Path, fileName));
                    // A failed load leaves FilterFromFileDLL zero and Filter untouched.
                    if (this.FilterFromFileDLL == IntPtr.Zero)
                    {
                        Logger?.Error("Unable to create filter (from file): " + filterInitInfo.Name);
                        return false;
                    }

                    var guid = filterInitInfo.CLSID;

                    // If creation fails after a successful load, the handle stays in
                    // FilterFromFileDLL and still has to be freed.
                    this.Filter = (IBaseFilter)ComHelper.CreateInstance(this.FilterFromFileDLL, Path.Combine(RedistStaticLoader.Path, fileName), guid);
                }
                else
                {
                    // GetTypeFromCLSID does not check registration. An unregistered CLSID makes
                    // CreateInstance throw, which ends in the catch with false.
                    var driverType = Type.GetTypeFromCLSID(filterInitInfo.CLSID);
                    // Without a COM host (Mono) creating an unregistered class aborts the runtime instead of throwing.
                    this.Filter = driverType.IsCOMObject && !FilterGraphTools.IsThisComObjectInstalled(filterInitInfo.CLSID) ? null : (IBaseFilter)Activator.CreateInstance(driverType);
                }

                // A Name set beforehand wins; it is also the name the filter gets in the graph.
                if (string.IsNullOrEmpty(this.Name))
                {
                    this.Name = filterInitInfo.Name;
                }

                if (this.Filter == null)
                {
                    Logger?.Error("Unable to create filter: " + this.Name);
                }

                if (this.Filter != null)
                {
                    // Filter stays assigned even when AddFilter fails, so Clear is still needed to
                    // release it.
                    if (filterGraph.AddFilter(this.Filter, this.Name) < 0)
                    {
                        Logger?.Error("Unable to add filter: " + this.Name);
                    }
                    else
                    {
                        // Subscribers hear only about filters that made it into the graph.
                        this.InvokeOnFilterAdded(new FilterEventArgs(this.Name, this.Filter, filterInitInfo.CLSID));
                        res = true;
                    }
                }
            }
            catch (Exception e)
            {
                Logger?.Error("Unable to create filter: " + this.Name + Environment.NewLine + e.Message, e);
                res = false;
            }

            return res;
        }

        /// <summary>
        /// Inits the CLSIDB.
        /// </summary>
        /// <param name="filterGraph">The filter graph.</param>
        /// <param name="clsid">The clsid.</param>
        /// <returns>Result.</returns>
        public bool InitCLSID(IFilterGraph2 filterGraph, Guid clsid)
        {
            if (filterGraph == null)
            {
                return false;
            }

            bool res = false;

            try
            {
                var driverType = Type.GetTypeFromCLSID(clsid);
                this.Filter = driverType.IsCOMObject && !FilterGraphTools.IsThisComObjectInstalled(clsid) ? null : (IBaseFilter)Activator.CreateInstance(driverType);

                if (this.Filter == null)
                {
                    Logger?.Error("Unable to create filter: " + this.Name);
                }

                if (this.Filter != null)
                {
                    // Name is not defaulted on this path; a null name leaves the graph to generate
                    // one.
                    if (filterGraph.AddFilter(this.Filter, this.Name) < 0)
                    {
                        Logger?.Error("Unable to add filter: " + this.Name);
                    }
                    else
                    {
                        this.InvokeOnFilterAdded(new FilterEventArgs(this.Name, this.Filter, clsid));
                        res = true;
                    }
                }
                else
                {
                    res = false;
                }
            }
            catch
            {
                // The exception itself is dropped; only the filter name is logged.
                Logger?.Error("Unable to create filter: " + this.Name);
                res = false;
            }

            return res;
        }

        /// <summary>
        /// Inits the CLSID baseclasses net.
        /// </summary>
        /// <param name="filterGraph">The filter graph.</param>
        /// <param name="clsid">The clsid.</param>
        /// <returns>Result.</returns>
        public bool InitCLSIDBaseclassesNet(IFilterGraph2 filterGraph, Guid clsid)
        {
            if (filterGraph == null)
            {
                return false;
            }

            try
            {
                // The helper adds the filter to the graph itself, and OnFilterAdded is not raised
                // on this path.
                this.Filter = FilterGraphTools.AddFilterFromClsidBaseclassesNet(filterGraph, clsid, this.Name);

                if (this.Filter == null)
                {
                    Logger?.Error("Unable to create filter: " + this.Name);
                    return false;
                }
            }
            catch
            {
                Logger?.Error("Unable to create filter: " + this.Name);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Count of pins.
        /// </summary>
        /// <returns>Pins count.</returns>
        public int PinsCount()
        {
            int res;
            try
            {
                var pins = new VFPinList(this.Filter);
                res = pins.Count();
                pins.Dispose();
            }
            catch
            {
                // Any exception during pin enumeration reports 0 pins.
                res = 0;
            }

            return res;
        }

        /// <summary>
        /// Releases the filter (module handles stay, as with Clear(null)).
        /// </summary>
        public void Dispose()
        {
            this.Clear(null);
        }
    }
}
