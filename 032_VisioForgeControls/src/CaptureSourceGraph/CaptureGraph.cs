/*
 * Holds the state of one capture source in a DirectShow-based graph. This state covers plain
 * settings values, crossbar pin tables, and wrappers for the possible source, concatenation and
 * sample-grabber filters. Callers fill the settings, filter fields and crossbar lists.
 * RouteVideoDecoder then reads those lists to record two routes: from a named input pin to the
 * "Video Decoder" output, and from that pin's related input to the decoder's related output.
 * Teardown runs through Dispose or the finalizer, which first clears the filters and releases the
 * COM pin, then disposes each filter and nulls its field.
 */
namespace CaptureSourceGraph
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	using VisioForge.MediaFramework.Classes;
	using VisioForge.Types.Sources;
	using VisioForge.Types;

	using DirectShowLib;

	/// <summary>
	/// Implements IDisposable so the filter wrappers and the COM pin are released on demand, with
	/// the finalizer as a fallback that runs the same teardown.
	/// </summary>
	internal class CaptureGraph : IDisposable
	{
		#region Variables
		private double volume;
		private bool running;
		private bool muted;
		private int height;
		private int quality;
		private int bitrate;
		private string sourceName;
		private string targetPinName;
		private string fileName;
		private bool enabled;
		private int width;
		private int frameRate;
		private IPCameraSourceSettings ipCameraSettings = null;            // IP Camera source settings
		private ScreenCaptureSourceSettings screenCaptureSettings = null;        // Screen capture source settings 
		private VFPIPSource pipSource;                                         // PIP source
		private string displayName;
		private int pinIndex;
		private bool connected;
		/// <summary>
		/// Crossbar tables that must stay parallel. A position found in pinNames is used directly
		/// as an index into outputPins. An output pin's RelatedPinIndex indexes pinNames, and an
		/// input pin's RelatedPinIndex indexes inputPins. The lists are readonly and their getters
		/// return these same instances, so callers fill them in place.
		/// </summary>
		private readonly List<VFCrossBarOutputPin> outputPins = new List<VFCrossBarOutputPin>();  //cross bars
		private readonly List<VFCrossBarConnections> connections = new List<VFCrossBarConnections>();
		private readonly List<VFCrossBarInputPin> inputPins = new List<VFCrossBarInputPin>();
		private readonly List<string> pinNames = new List<string>();
		#endregion

		#region Filters
		private DSVideoCaptureSource videoCapture;       // Video capture filter
		/// <summary>
		/// Raw COM pin. ClearFilters releases it with Marshal.ReleaseComObject and sets it to null,
		/// so it must not be used after Dispose.
		/// </summary>
		public IPin pin;
		private DSBaseFilter baseFilter;                           // external source filter
		private DSScreenSource screenSource;                  // screen source
		public DSNetworkSource networkSource;                          // network source
		public DSNetworkSourceFFMPEG ffmpegNetworkSource; // network source (ffmpeg)
		public DSVLCSource vlcSource;     // external video source (VLC)
		public DSLAVSource lavSource; // external video source (LAVFilters)
		public DSRTSPSourceLive555 rtspSource;   // RTSPsourceLive555
		public DSCatFilter catFilter;
		private DSSampleGrabber sampleGrabber;               // video sample grabber
		#endregion

		#region Properties
		/// <summary>
		/// These getter/setter pairs only store and return their field, with no range checks or
		/// side effects, so each value stays exactly as the caller set it.
		/// </summary>
		public double GetVolume() => this.volume;

		public void SetVolume(double value) => this.volume = value;

		public bool GetRunning() => this.running;

		public void SetRunning(bool value) => this.running = value;

		public bool GetMuted() => this.muted;

		public void SetMuted(bool value) => this.muted = value;

		public int Height
		{
			get => this.height;

			set => this.height = value;
		}

		public int GetQuality() => this.quality;

		public void SetQuality(int value) => this.quality = value;

		public int GetBitrate() => this.bitrate;

		public void SetBitrate(int value) => this.bitrate = value;

		public string GetSourceName() => this.sourceName;

		public void SetSourceName(string value) => this.sourceName = value;

		public string GetTargetPinName() => this.targetPinName;

		public void SetTargetPinName(string value) => this.targetPinName = value;

		public string GetFileName() => this.fileName;

		public void SetFileName(string value) => this.fileName = value;

		public bool GetEnabled() => this.enabled;

		public void SetEnabled(bool value) => this.enabled = value;

		public int Width
		{
			get => this.width;
			set => this.width = value;
		}

		public int GetFrameRate() => this.frameRate;

		public void SetFrameRate(int value) => this.frameRate = value;

		/// <summary>
		/// Gets the IP cam source settings.
		/// </summary>
		public IPCameraSourceSettings GetIpCameraSettings() => this.ipCameraSettings;

		/// <summary>
		/// Sets the IP cam source settings.
		/// </summary>
		public void SetIpCameraSettings(IPCameraSourceSettings value) => this.ipCameraSettings = value;

		/// <summary>
		/// Gets the Screen capture (source filter) settings.
		/// </summary>
		public ScreenCaptureSourceSettings GetScreenCaptureSettings() => this.screenCaptureSettings;

		/// <summary>
		/// Sets the Screen capture (source filter) settings.
		/// </summary>
		public void SetScreenCaptureSettings(ScreenCaptureSourceSettings value) => this.screenCaptureSettings = value;

		/// <summary>
		/// Gets the PIP source.
		/// </summary>
		public VFPIPSource GetPipSource() => this.pipSource;

		/// <summary>
		/// Sets the PIP source.
		/// </summary>
		public void SetPipSource(VFPIPSource value) => this.pipSource = value;

		public string GetDisplayName() => this.displayName;

		public void SetDisplayName(string value) => this.displayName = value;

		public int GetPinIndex() => this.pinIndex;

		public void SetPinIndex(int value) => this.pinIndex = value;

		public bool GetConnected() => this.connected;

		public void SetConnected(bool value) => this.connected = value;

		/// <summary>
		/// Gets crossbar outputs.
		/// </summary>
		public List<VFCrossBarOutputPin> GetOutputPins() => this.outputPins;

		/// <summary>
		/// Gets crossbar connections.
		/// </summary>
		public List<VFCrossBarConnections> GetConnections() => this.connections;

		/// <summary>
		/// Gets crossbar inputs.
		/// </summary>
		public List<VFCrossBarInputPin> GetInputPins() => this.inputPins;

		/// <summary>
		/// Gets crossbar pin names.
		/// </summary>
		public List<string> GetPinNames() => this.pinNames;

		/// <summary>
		/// Gets video capture filter.
		/// </summary>
		public DSVideoCaptureSource GetVideoCapture() => this.videoCapture;

		/// <summary>
		/// Sets video capture filter.
		/// </summary>
		public void SetVideoCapture(DSVideoCaptureSource value) => this.videoCapture = value;

		/// <summary>
		/// Gets custom video source filter.
		/// </summary>
		public DSBaseFilter GetBaseFilter() => this.baseFilter;

		/// <summary>
		/// Gets screen capture filter.
		/// </summary>
		public DSScreenSource GetScreenSource() => this.screenSource;

		/// <summary>
		/// Sets screen capture filter.
		/// </summary>
		public void SetScreenSource(DSScreenSource value) => this.screenSource = value;

		/// <summary>
		/// Gets Video Sample Grabber.
		/// </summary>
		public DSSampleGrabber GetSampleGrabber() => this.sampleGrabber;

		/// <summary>
		/// Sets Video Sample Grabber.
		/// </summary>
		public void SetSampleGrabber(DSSampleGrabber value) => this.sampleGrabber = value;
		#endregion

        #region IDisposable support
		/// <summary>
		/// Suppresses finalization after teardown so the finalizer does not repeat it.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
            SuppressFinalize(this);
		}

        /// <summary>
        /// The disposing flag is not read, so the finalizer runs exactly these steps too.
        /// ClearFilters runs first so filters are cleared before any is disposed. Each filter has
        /// its own try/catch so one failure does not stop the rest. Each field is nulled after
        /// disposal, so a second call skips it.
        /// </summary>
        private void Dispose(bool disposing)
        {
            this.ClearFilters();

            try
            {
                if (videoCapture != null)
                {
                    DisposeVideoCapture(this.videoCapture);

                    this.videoCapture = null;
                }
            }
            catch
            {
            }

            try
            {
                if (screenSource != null)
                {
                    this.screenSource.Dispose();

                    screenSource = null;
                }
            }
            catch
            {
            }

            try
            {
                if (ffmpegNetworkSource != null)
                {
                    this.ffmpegNetworkSource.Dispose();

                    ffmpegNetworkSource = null;
                }
            }
            catch
            {
            }

            try
            {
                if (vlcSource != null)
                {
                    // vlcSource and lavSource go through the DSBaseFilter cast in
                    // DisposeBaseFilter. If that call throws, the exception is swallowed and the
                    // field keeps its value.
                    DisposeBaseFilter(this.vlcSource);

                    vlcSource = null;
                }
            }
            catch
            {
            }

            try
            {
                if (lavSource != null)
                {
                    DisposeBaseFilter(this.lavSource);

                    lavSource = null;
                }
            }
            catch
            {
            }
            
            try
            {
                if (networkSource != null)
                {
                    this.networkSource.Dispose();

                    networkSource = null;
                }
            }
            catch
            {
            }

            try
            {
                if (rtspSource != null)
                {
                    this.rtspSource.Dispose();

                    rtspSource = null;
                }
            }
            catch
            {
            }

            try
            {
                if (catFilter != null)
                {
                    DisposeCatFilter(this.catFilter);

                    catFilter = null;
                }
            }
            catch
            {
            }
            
            try
            {
                if (baseFilter != null)
                {
                    // baseFilter is disposed here but is not part of ClearFilters, so it is never
                    // cleared first.
                    this.baseFilter.Dispose();

                    baseFilter = null;
                }
            }
            catch
            {
            }

            try
            {
                if (sampleGrabber != null)
                {
                    DisposeBaseFilter(this.sampleGrabber);

                    sampleGrabber = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Calls Clear on each filter that is present without disposing or nulling it, then
        /// releases the COM pin. Errors are ignored per filter.
        /// </summary>
        private void ClearFilters()
		{
			try
			{
				if (videoCapture != null)
				{
                    ClearVideoCapture(this.videoCapture);
				}
			}
			catch
			{
			}

			try
			{
				if (screenSource != null)
				{
                    ClearScreenSource(this.screenSource);
				}
			}
			catch
			{
			}
			
            try
			{
				if (networkSource != null)
				{
					this.networkSource.Clear();
				}
			}
			catch
			{
			}

			try
			{
				if (catFilter != null)
				{
					// catFilter is cleared through a DSSimpleBaseFilter cast but disposed through
					// a DSCatFilter cast.
					ClearSimpleFilter(this.catFilter);
				}
			}
			catch
			{
			}
			
            try
			{
				if (sampleGrabber != null)
				{
					this.sampleGrabber.Clear();
				}
			}
			catch
			{
			}

			try
			{
				if (ffmpegNetworkSource != null)
				{
					ClearFfmpegSource(this.ffmpegNetworkSource);
				}
			}
			catch
			{
			}
			
            try
			{
				if (vlcSource != null)
				{
                    ClearVlcSource(this.vlcSource);
				}
			}
			catch
			{
			}
			
            try
			{
				if (lavSource != null)
				{
					this.lavSource.Clear();
				}
			}
			catch
			{
			}
			
            try
			{
				if (rtspSource != null)
				{
					this.rtspSource.Clear();
				}
			}
			catch
			{
			}

			try
			{
				if (pin != null)
				{
					Marshal.ReleaseComObject(this.pin);
					pin = null;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Finalizer path: runs the same teardown when Dispose was never called.
		/// </summary>
		~CaptureGraph()
		{
			this.Dispose(false);
		}
		#endregion

		/// <summary>
		/// Records two crossbar routes and returns true only when both are found. Example: pinNames
		/// ["Video Decoder","Audio Decoder"], outputPins[0].RelatedPinIndex 1, target input at
		/// index 2 whose RelatedPinIndex is 3. The first route sets outputPins[0].RoutedTo = 2 and
		/// adds connection (in 2, out 0). FindRelatedPin yields pinNames[1] and inputPins[3].Name,
		/// so the second route sets outputPins[1].RoutedTo = 3 and adds connection (in 3, out 1).
		/// </summary>
		[System.ComponentModel.Localizable(false)]
		public bool RouteVideoDecoder()
		{
			try
			{
				int inPin = -1;
				// The decoder's position in pinNames is reused as its index into outputPins.
				int outPin = this.GetPinNames().IndexOf("Video Decoder");
				if (outPin == -1)
				{
					return false;
				}

				for (int i = 0; i < GetInputPinCount(this.GetInputPins()); i++)
				{
					// Pin names are matched by exact, case-sensitive equality.
					if (StringEquals(GetPinName(this.GetInputPins()[i]), this.GetTargetPinName()))
					{
						inPin = i;
						break;
					}
				}

				if (inPin == -1)
				{
					return false;
				}

				// The route is stored both on the output pin and as a connection entry. This first
				// route stays in place even if a later step returns false.
				this.GetOutputPins()[outPin].RoutedTo = inPin;
				VFCrossBarConnections item = new VFCrossBarConnections
				{
					InPin = inPin
				};
				SetOutPin(item, outPin);
				this.GetConnections().Add(item);

				// name receives the name of the input pin related to the target pin. pinName
				// receives the pinNames entry related to the decoder output.
				this.FindRelatedPin(this.GetTargetPinName(), "Video Decoder", out string name, out string pinName);
				outPin = this.GetPinNames().IndexOf(pinName);
				if (outPin == -1)
				{
					return false;
				}

				inPin = -1;
				for (int i = 0; i < this.GetInputPins().Count; i++)
				{
					if (StringEquals(this.GetInputPins()[i].Name, name))
					{
						inPin = i;
						break;
					}
				}

				if (inPin == -1)
				{
					return false;
				}

				this.GetOutputPins()[outPin].RoutedTo = inPin;
				item = new VFCrossBarConnections
				{
					InPin = inPin,
					OutPin = outPin
				};
				this.GetConnections().Add(item);
				return true;
			}
			catch
			{
			}
			// Any exception, such as an index out of range in the pin lists, ends here and yields
			// false.
			return false;
		}

        /// <summary>
        /// Resolves two related names from the crossbar tables. relInPin is the pinNames entry at
        /// the RelatedPinIndex of the output pin named by type. outPin is the name of the input pin
        /// that the input pin named inPin lists as related. Both outputs start empty.
        /// </summary>
        protected void FindRelatedPin(string inPin, string type, out string outPin, out string relInPin)
        {
            outPin = string.Empty;
            relInPin = string.Empty;

            int typeIndex = this.GetPinNames().IndexOf(type);
            if (typeIndex == -1)
            {
                // When type is not in pinNames, both outputs stay empty.
                return;
            }

            try
            {
                int related = GetRelatedPinIndex(this.GetOutputPins()[typeIndex]);
                relInPin = this.GetPinNames()[related];

                // The variable is reused, now holding an input-side index.
                related = -1;
                for (int i = 0; i < GetInputPinCount(this.GetInputPins()); i++)
                {
                    if (StringEquals(this.GetInputPins()[i].Name, inPin))
                    {
                        related = this.GetInputPins()[i].RelatedPinIndex;
                        break;
                    }
                }

                // If no input pin is named inPin, outPin stays empty while relInPin is already
                // set.
                if (related != -1)
                {
                    outPin = this.GetInputPins()[related].Name;
                }
            }
            catch
            {
            }
        }

		/// <summary>
		/// These helpers take object and cast it to a concrete type. An argument of another type
		/// throws InvalidCastException, which the try/catch in ClearFilters and Dispose swallows.
		/// </summary>
		internal static void ClearVideoCapture(object filter)
		{
			((DSVideoCaptureSource)filter).Clear();
		}

		internal static void ClearScreenSource(object filter)
		{
			((DSScreenSource)filter).Clear();
		}

		internal static void ClearSimpleFilter(object filter)
		{
			((DSSimpleBaseFilter)filter).Clear();
		}

		internal static void ClearFfmpegSource(object filter)
		{
			((DSNetworkSourceFFMPEG)filter).Clear();
		}

		internal static void ClearVlcSource(object filter)
		{
			((DSVLCSource)filter).Clear();
		}

        /// <summary>
        /// Thin wrapper over GC.SuppressFinalize, used by Dispose.
        /// </summary>
        internal static void SuppressFinalize(object obj)
        {
            GC.SuppressFinalize(obj);
        }

        internal static void DisposeVideoCapture(object filter)
		{
			((DSVideoCaptureSource)filter).Dispose();
		}

        /// <summary>
        /// Used for vlcSource, lavSource and sampleGrabber, so each of these must be castable to
        /// DSBaseFilter.
        /// </summary>
        internal static void DisposeBaseFilter(object filter)
		{
			((DSBaseFilter)filter).Dispose();
		}

		internal static void DisposeCatFilter(object filter)
		{
			((DSCatFilter)filter).Dispose();
		}

		/// <summary>
		/// Returns the crossbar input pin's name as object, for use with StringEquals.
		/// </summary>
		internal static object GetPinName(object pin)
		{
			return ((VFCrossBarInputPin)pin).Name;
		}

		/// <summary>
		/// Casts both arguments to string and compares with ==, an ordinal, case-sensitive value
		/// comparison. Two nulls compare equal, and a non-string argument throws.
		/// </summary>
		internal static bool StringEquals(object first, object second)
		{
			return (string)first == (string)second;
		}

		/// <summary>
		/// Returns the list's Count. RouteVideoDecoder uses it as the loop bound for the input pin
		/// list.
		/// </summary>
		internal static int GetInputPinCount(object pins)
		{
			return ((List<VFCrossBarInputPin>)pins).Count;
		}

        /// <summary>
        /// Sets the output index on a connection entry.
        /// </summary>
        internal static void SetOutPin(object connection, int outPin)
		{
			((VFCrossBarConnections)connection).OutPin = outPin;
		}

		/// <summary>
		/// Returns an output pin's RelatedPinIndex, which FindRelatedPin uses to index pinNames.
		/// </summary>
		internal static int GetRelatedPinIndex(object pin)
		{
			return ((VFCrossBarOutputPin)pin).RelatedPinIndex;
		}
	}
}
