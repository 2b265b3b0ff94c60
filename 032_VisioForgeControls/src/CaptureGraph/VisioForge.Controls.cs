/*
 * Holds the state of one capture session: plain settings such as volume, size, rotation and device
 * and pin names, the crossbar pin lists, and the DirectShow filter wrappers that callers hand in
 * through setters or public fields. Teardown runs in two passes. Dispose first calls ClearFilters
 * to clear the held filters and release the COM output pin, then disposes each filter and nulls
 * its field. RouteVideoDecoder works only on the crossbar lists: it finds pins by name, writes the
 * chosen input index into an output pin's RoutedTo and records each link in routes. Small static
 * helpers cast an object argument to the library type they need and make one call or field access.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using DirectShowLib;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;
using VisioForge.Types.Sources;
namespace CaptureGraph
{
    /// <summary>
    /// Disposing a session disposes every filter field it still holds, so a filter set here must
    /// not be disposed again by its caller.
    /// </summary>
    internal class CaptureSession : IDisposable
    {
        #region Private fields
        private double volume;
        private bool previewEnabled;
        private bool audioEnabled;
        private int height;
        private int rotation;
        private int saturation;
        private string deviceName;
        private string inputName;
        private string outputName;
        private bool isActive;
        private int width;
        private int channel;
        private VisioForge.Types.Sources.IPCameraSourceSettings ipCameraSettings;
        private VisioForge.Types.Sources.ScreenCaptureSourceSettings screenSettings;
        private VisioForge.Types.VFPIPSource pipSource;
        private string connectionLabel;
        private int selectedIndex;
        private bool isConnected;
        /// <summary>
        /// The crossbar lists below are read-only references with no assignment in this class;
        /// callers reach them only through the getters, which hand back the list object itself.
        /// </summary>
        private readonly List<VFCrossBarOutputPin> outputPins;
        private readonly List<VFCrossBarConnections> routes;
        private readonly List<VFCrossBarInputPin> inputPins;
        /// <summary>
        /// Names looked up by IndexOf in RouteVideoDecoder and ResolveRelatedPin; a position in
        /// this list is also used as a position in outputPins.
        /// </summary>
        private readonly List<string> inputPinNames;
        private DSVideoCaptureSource videoCaptureSource;
        /// <summary>
        /// A raw COM pin rather than a wrapper, so ClearFilters releases it with
        /// Marshal.ReleaseComObject instead of calling Clear or Dispose.
        /// </summary>
        public IPin OutputPin;
        private DSBaseFilter baseFilter;
        private DSScreenSource screenSource;
        /// <summary>
        /// Public filter fields can be set from outside without a setter, but ClearFilters and
        /// Dispose still clear and dispose them like the private ones.
        /// </summary>
        public DSNetworkSource NetworkSource;
        public DSNetworkSourceFFMPEG FfmpegSource;
        public DSVLCSource VlcSource;
        public DSLAVSource LavSource;
        public DSRTSPSourceLive555 RtspSource;
        public DSCatFilter CatFilter;
        private DSSampleGrabber sampleGrabber;
        #endregion

        #region Properties
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetVolume()
        {
            return this.volume;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetVolume(double value)
        {
            this.volume = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetPreviewEnabled()
        {
            return this.previewEnabled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPreviewEnabled(bool value)
        {
            this.previewEnabled = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetAudioEnabled()
        {
            return this.audioEnabled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAudioEnabled(bool value)
        {
            this.audioEnabled = value;
        }
        /// <summary>
        /// Width and Height are the only plain settings exposed as C# properties; the others use
        /// Get/Set method pairs, and all of them just store or return the field.
        /// </summary>
        public int Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.height;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.height = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetRotation()
        {
            return this.rotation;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRotation(int value)
        {
            this.rotation = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetSaturation()
        {
            return this.saturation;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSaturation(int value)
        {
            this.saturation = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetDeviceName()
        {
            return this.deviceName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDeviceName(string value)
        {
            this.deviceName = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetInputName()
        {
            return this.inputName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetInputName(string value)
        {
            this.inputName = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetOutputName()
        {
            return this.outputName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetOutputName(string value)
        {
            this.outputName = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetIsActive()
        {
            return this.isActive;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetIsActive(bool value)
        {
            this.isActive = value;
        }
        public int Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.width;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.width = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetChannel()
        {
            return this.channel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetChannel(int value)
        {
            this.channel = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VisioForge.Types.Sources.IPCameraSourceSettings GetIpCameraSettings()
        {
            return this.ipCameraSettings;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetIpCameraSettings(VisioForge.Types.Sources.IPCameraSourceSettings value)
        {
            this.ipCameraSettings = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VisioForge.Types.Sources.ScreenCaptureSourceSettings GetScreenSettings()
        {
            return this.screenSettings;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetScreenSettings(VisioForge.Types.Sources.ScreenCaptureSourceSettings value)
        {
            this.screenSettings = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VisioForge.Types.VFPIPSource GetPipSource()
        {
            return this.pipSource;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPipSource(VisioForge.Types.VFPIPSource value)
        {
            this.pipSource = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetConnectionLabel()
        {
            return this.connectionLabel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetConnectionLabel(string value)
        {
            this.connectionLabel = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetSelectedIndex()
        {
            return this.selectedIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSelectedIndex(int value)
        {
            this.selectedIndex = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetIsConnected()
        {
            return this.isConnected;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetIsConnected(bool value)
        {
            this.isConnected = value;
        }

        /// <summary>
        /// Returns the live list, so changes made by a caller, or by RouteVideoDecoder adding to
        /// routes, change this session's state directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<VFCrossBarOutputPin> GetOutputPins()
        {
            return this.outputPins;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<VFCrossBarConnections> GetRoutes()
        {
            return this.routes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<VFCrossBarInputPin> GetInputPins()
        {
            return this.inputPins;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> GetInputPinNames()
        {
            return this.inputPinNames;
        }
        #endregion

        #region Filters
        /// <summary>
        /// Get the video capture source filter (null otherwise)
        /// </summary>
        /// <returns>Input filter</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DSVideoCaptureSource GetVideoCaptureSource()
        {
            return this.videoCaptureSource;
        }

        /// <summary>
        /// Replacing the source here does not clear or dispose the previous one; Dispose only
        /// reaches whatever is stored at the time it runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetVideoCaptureSource(DSVideoCaptureSource value)
        {
            this.videoCaptureSource = value;
        }

        /// <summary>
        /// baseFilter has a getter but no setter; it is cleaned up only in Dispose and is skipped
        /// by ClearFilters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DSBaseFilter GetBaseFilter()
        {
            return this.baseFilter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DSScreenSource GetScreenSource()
        {
            return this.screenSource;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetScreenSource(DSScreenSource value)
        {
            this.screenSource = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DSSampleGrabber GetSampleGrabber()
        {
            return this.sampleGrabber;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSampleGrabber(DSSampleGrabber value)
        {
            this.sampleGrabber = value;
        }
        #endregion

        /// <summary>
        /// Clears each held filter in turn; each one sits in its own try/catch, so an exception
        /// from one Clear, or a bad cast in a helper, is swallowed and the next filter is still
        /// cleared.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearFilters()
        {
            try
            {
                if (this.videoCaptureSource != null)
                {
                    this.videoCaptureSource.Clear();
                }
            }
            catch { }
            try
            {
                if (this.screenSource != null)
                {
                    ClearScreenSource(this.screenSource);
                }
            }
            catch { }
            try
            {
                if (this.NetworkSource != null)
                {
                    ClearNetworkSource(this.NetworkSource);
                }
            }
            catch { }
            try
            {
                if (this.CatFilter != null)
                {
                    ClearSimpleFilter(this.CatFilter);
                }
            }
            catch { }
            try
            {
                if (this.sampleGrabber != null)
                {
                    ClearSampleGrabber(this.sampleGrabber);
                }
            }
            catch { }
            try
            {
                if (this.FfmpegSource != null)
                {
                    this.FfmpegSource.Clear();
                }
            }
            catch { }
            try
            {
                if (this.VlcSource != null)
                {
                    this.VlcSource.Clear();
                }
            }
            catch { }
            try
            {
                if (this.LavSource != null)
                {
                    this.LavSource.Clear();
                }
            }
            catch { }
            try
            {
                if (this.RtspSource != null)
                {
                    this.RtspSource.Clear();
                }
            }
            catch { }
            // The output pin is handled last; it is set to null after release so a later
            // ClearFilters call does not release the same COM object twice.
            try
            {
                if (this.OutputPin != null)
                {
                    Marshal.ReleaseComObject(this.OutputPin);
                    this.OutputPin = null;
                }
            }
            catch { }
        }

        /// <summary>
        /// Standard dispose pattern: the real work is in Dispose(bool), then the finalizer is
        /// suppressed for this object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            this.Dispose(true);
            SuppressFinalization(this);
        }

        /// <summary>
        /// Clears the filters first, then disposes them. Each field is set to null after disposal,
        /// so calling Dispose a second time finds nulls and does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dispose(bool disposing)
        {
            // Clear must come before Dispose, because the dispose steps below null the fields that
            // ClearFilters reads.
            this.ClearFilters();

            try
            {
                if (this.videoCaptureSource != null)
                {
                    DisposeVideoCaptureSource(this.videoCaptureSource);
                    this.videoCaptureSource = null;
                }
            }
            catch { }
            try
            {
                if (this.screenSource != null)
                {
                    DisposeBaseFilter(this.screenSource);
                    this.screenSource = null;
                }
            }
            catch { }
            // The FFMPEG source is disposed through a direct cast to DSBaseFilter instead of the
            // DisposeBaseFilter helper; the resulting call is the same.
            try
            {
                if (this.FfmpegSource != null)
                {
                    ((DSBaseFilter)this.FfmpegSource).Dispose();
                    this.FfmpegSource = null;
                }
            }
            catch { }
            try
            {
                if (this.VlcSource != null)
                {
                    DisposeBaseFilter(this.VlcSource);
                    this.VlcSource = null;
                }
            }
            catch { }
            try
            {
                if (this.LavSource != null)
                {
                    DisposeBaseFilter(this.LavSource);
                    this.LavSource = null;
                }
            }
            catch { }
            try
            {
                if (this.NetworkSource != null)
                {
                    DisposeBaseFilter(this.NetworkSource);
                    this.NetworkSource = null;
                }
            }
            catch { }
            try
            {
                if (this.RtspSource != null)
                {
                    DisposeBaseFilter(this.RtspSource);
                    this.RtspSource = null;
                }
            }
            catch { }
            try
            {
                if (this.CatFilter != null)
                {
                    DisposeCatFilter(this.CatFilter);
                    this.CatFilter = null;
                }
            }
            catch { }
            // baseFilter is disposed without having been cleared, because ClearFilters does not
            // touch it.
            try
            {
                if (this.baseFilter != null)
                {
                    this.baseFilter.Dispose();
                    this.baseFilter = null;
                }
            }
            catch { }
            try
            {
                if (this.sampleGrabber != null)
                {
                    DisposeBaseFilter(this.sampleGrabber);
                    this.sampleGrabber = null;
                }
            }
            catch { }
        }

        /// <summary>
        /// Routes the "Video Decoder" pin to the selected input pin, then resolves the related pin
        /// and routes it to the matching input pin as well.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining), Localizable(false)]
        public bool RouteVideoDecoder()
        {
            // On success two routes are recorded: the decoder pin to the selected input, then the
            // related pin to its related input.
            VFCrossBarConnections connection;
            string name_out;
            string name;

            try
            {
                // vdinpidx holds the index of the matching input pin; -1 means not found yet.
                int vdinpidx = -1;
                // The position of "Video Decoder" in inputPinNames is used as an index into
                // outputPins. For example, if it is at 0 and the input named by GetInputName is at
                // 2, outputPins[0].RoutedTo becomes 2 and routes gets {InPin 2, OutPin 0}.
                int index_out = GetInputPinNames().IndexOf("Video Decoder");
                if (index_out == -1)
                {
                    return false;
                }

                // Takes the first input pin whose name exactly matches the session's input name;
                // if two pins share a name, the later one is never chosen.
                for (int idx = 0; idx < CountInputPins(GetInputPins()); idx++)
                {
                    if ((string)GetPinName(GetInputPins()[idx]) == this.GetInputName())
                    {
                        vdinpidx = idx;
                        break;
                    }
                }

                if (vdinpidx == -1)
                {
                    return false;
                }

                // From here on the output pin and routes are changed, so a later false return
                // still leaves this first route in place.
                SetRoutedTo(this.GetOutputPins()[index_out], vdinpidx);
                connection = new VFCrossBarConnections();
                SetInputPin(connection, vdinpidx);
                connection.OutPin = index_out;
                this.GetRoutes().Add(connection);

                // name becomes the name at the decoder's related pin index, and name_out becomes
                // the name of the input related to the selected input; both stay empty if either
                // lookup fails.
                ResolveRelatedPin(this.GetInputName(), "Video Decoder", out name_out, out name);

                // If ResolveRelatedPin left name empty, this is -1 unless an empty name is in the
                // list, and the method returns false after the first route has been made.
                index_out = GetInputPinNames().IndexOf(name);
                if (index_out == -1)
                {
                    return false;
                }

                // Resets the search so the second lookup cannot reuse the first match.
                vdinpidx = -1;
                for (int inp = 0; inp < CountInputPins(GetInputPins()); inp++)
                {
                    // Plain string equality through NamesEqual: exact, case-sensitive, and two
                    // nulls compare equal.
                    if (NamesEqual(GetPinName(GetInputPins()[inp]), name_out))
                    {
                        vdinpidx = inp;
                        break;
                    }
                }

                if (vdinpidx == -1)
                {
                    return false;
                }

                SetRoutedTo(this.GetOutputPins()[index_out], vdinpidx);
                connection = new VFCrossBarConnections();
                SetInputPin(connection, vdinpidx);
                connection.OutPin = index_out;
                this.GetRoutes().Add(connection);
                return true;
            }
            catch
            {
                // Any exception, such as an index out of range on outputPins or a null list, turns
                // into false; routes made before the exception are kept.
                return false;
            }
        }

        /// <summary>
        /// Gives two results through out parameters: PinName is the name at the related index of
        /// the output pin found by the name In, and RoutedOpposite is the name of the input pin
        /// related to the input named Part.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void ResolveRelatedPin(string Part, string In, out string RoutedOpposite, out string PinName)
        {
            int index_in;
            // Both outputs start empty, so every early return or swallowed exception still gives
            // the caller defined strings.
            RoutedOpposite = string.Empty;
            PinName = string.Empty;

            // As in RouteVideoDecoder, a position in inputPinNames is used as a position in
            // outputPins.
            index_in = GetInputPinNames().IndexOf(In);
            if (index_in == -1)
            {
                return;
            }

            try
            {
                // RelatedPinIndex is used as an index without a range check; an out-of-range value
                // throws into the empty catch, leaving both outputs empty.
                int opp_index = GetOutputPins()[index_in].RelatedPinIndex;
                PinName = GetInputPinNames()[opp_index];

                // Reuses the variable as a "not found" marker for the input search below.
                opp_index = -1;
                for (int inp = 0; inp < GetInputPins().Count; inp++)
                {
                    // The first input pin whose name equals Part supplies its RelatedPinIndex;
                    // PinName is already set even if no such pin is found.
                    if ((string)GetPinName(GetInputPins()[inp]) == Part)
                    {
                        opp_index = GetInputPins()[inp].RelatedPinIndex;
                        break;
                    }
                }

                // No input named Part: PinName keeps its value and RoutedOpposite stays empty.
                if (opp_index == -1)
                {
                    return;
                }

                // Reads Name directly here, while the loops go through GetPinName; both give the
                // same field.
                RoutedOpposite = GetInputPins()[opp_index].Name;
            }
            catch { }
        }

        /// <summary>
        /// Each helper below takes object and casts it to one library type; a wrong type throws
        /// InvalidCastException, and every caller in this class swallows that in a catch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearScreenSource(object e)
        {
            ((DSScreenSource)e).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearNetworkSource(object e)
        {
            ((DSNetworkSource)e).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearSimpleFilter(object e)
        {
            ((DSSimpleBaseFilter)e).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearSampleGrabber(object e)
        {
            ((DSSampleGrabber)e).Clear();
        }

        /// <summary>
        /// Passes the session to GC.SuppressFinalize after Dispose has released the filters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuppressFinalization(object e)
        {
            GC.SuppressFinalize(e);
        }

        /// <summary>
        /// Dispose helpers call the wrapper's own Dispose; the caller nulls the field afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeVideoCaptureSource(object e)
        {
            ((DSVideoCaptureSource)e).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeBaseFilter(object e)
        {
            ((DSBaseFilter)e).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeCatFilter(object e)
        {
            ((DSCatFilter)e).Dispose();
        }

        /// <summary>
        /// Returns the pin name typed as object, so callers cast it back to string before
        /// comparing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPinName(object e)
        {
            return ((VFCrossBarInputPin)e).Name;
        }

        /// <summary>
        /// Called on every loop pass, so the count is read again each time rather than cached.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CountInputPins(object e)
        {
            return ((List<VFCrossBarInputPin>)e).Count;
        }

        /// <summary>
        /// Writes the index of the chosen input pin into an output pin.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRoutedTo(object e, int o)
        {
            ((VFCrossBarOutputPin)e).RoutedTo = o;
        }

        /// <summary>
        /// Fills the input side of a new connection record; the caller sets OutPin directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetInputPin(object e, int o)
        {
            ((VFCrossBarConnections)e).InPin = o;
        }

        /// <summary>
        /// Casts both values to string and compares them with ==, which compares string contents,
        /// not references.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool NamesEqual(object e, object o)
        {
            return (string)e == (string)o;
        }
    }
}
