/*
 * Holds the settings and filter wrappers for one capture source, releases those wrappers on
 * dispose, and routes a crossbar's inputs to its video decoder output. Most members are plain
 * accessors that store and return a field with no checks or side effects. Cleanup goes through
 * Dispose(bool), which first calls ClearResources to clear each filter and release the current
 * pin, then disposes each filter and nulls its field. Every cleanup step has its own try/catch, so
 * one failing filter does not stop the rest. RouteVideoDecoder uses FindRelatedPin and assumes the
 * pin name list and the output pin list share indices, and it appends each route it makes to the
 * connections list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

using DirectShowLib;
using NLog;

using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

namespace Capture.Devices
{
	internal class CaptureGraph : IDisposable
	{
		/// <summary>
		/// Class-wide NLog logger; every catch block in this class logs the exception message and
		/// the exception through it.
		/// </summary>
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();

		#region Settings

		/// <summary>
		/// Settings below are stored exactly as given: no setter validates a range, clamps a value
		/// or notifies anything, and no method in this class reads them back except their own
		/// getters.
		/// </summary>
		private double timeOffset;

		private bool busy;

		private bool muted;

		private int height;

		private int brightness;

		private int contrast;

		private string deviceName;

		private string sourceName;

		private string url;

		private bool enabled;

		private int width;

		private int offsetX;

		private int offsetY;

		private int frameCount;

		private bool capturing;

		private int channel;

		private string formatName;

		private string description;

		private string displayName;

		private double volume;

		private int bitrate;

		private VFIPSource audioSource;

		private int quality;

		private double delay;

		private bool hasAudio;

		private bool looping;

		private bool started;

		private int index;

		private int priority;

		private int timeout;

		private int retryCount;

		private VFPIPSource videoSource;

		private string label;

		public double GetTimeOffset()
		{
			return timeOffset;
		}

		public void SetTimeOffset(double value)
		{
			timeOffset = value;
		}

		public bool IsBusy()
		{
			return busy;
		}

		public void SetBusy(bool value)
		{
			busy = value;
		}

		public bool IsMuted()
		{
			return muted;
		}

		public void SetMuted(bool value)
		{
			muted = value;
		}

		/// <summary>
		/// Height and Width are properties, while the other settings use Get/Set method pairs; both
		/// forms only read or write the backing field.
		/// </summary>
		public int Height
		{
			get { return height; }
			set { height = value; }
		}

		public int GetBrightness()
		{
			return brightness;
		}

		public void SetBrightness(int value)
		{
			brightness = value;
		}

		public int GetContrast()
		{
			return contrast;
		}

		public void SetContrast(int value)
		{
			contrast = value;
		}

		public string GetDeviceName()
		{
			return deviceName;
		}

		public void SetDeviceName(string value)
		{
			deviceName = value;
		}

		public string GetSourceName()
		{
			return sourceName;
		}

		public void SetSourceName(string value)
		{
			sourceName = value;
		}

		public string GetUrl()
		{
			return url;
		}

		public void SetUrl(string value)
		{
			url = value;
		}

		public bool IsEnabled()
		{
			return enabled;
		}

		public void SetEnabled(bool value)
		{
			enabled = value;
		}

		public int Width
		{
			get { return width; }
			set { width = value; }
		}

		public int GetOffsetX()
		{
			return offsetX;
		}

		public void SetOffsetX(int value)
		{
			offsetX = value;
		}

		public int GetOffsetY()
		{
			return offsetY;
		}

		public void SetOffsetY(int value)
		{
			offsetY = value;
		}

		public int GetFrameCount()
		{
			return frameCount;
		}

		public void SetFrameCount(int value)
		{
			frameCount = value;
		}

		public bool IsCapturing()
		{
			return capturing;
		}

		public void SetCapturing(bool value)
		{
			capturing = value;
		}

		public int GetChannel()
		{
			return channel;
		}

		public void SetChannel(int value)
		{
			channel = value;
		}

		public string GetFormatName()
		{
			return formatName;
		}

		public void SetFormatName(string value)
		{
			formatName = value;
		}

		public string GetDescription()
		{
			return description;
		}

		public void SetDescription(string value)
		{
			description = value;
		}

		public string GetDisplayName()
		{
			return displayName;
		}

		public void SetDisplayName(string value)
		{
			displayName = value;
		}

		public double GetVolume()
		{
			return volume;
		}

		public void SetVolume(double value)
		{
			volume = value;
		}

		public int GetBitrate()
		{
			return bitrate;
		}

		public void SetBitrate(int value)
		{
			bitrate = value;
		}

		public VFIPSource GetAudioSource()
		{
			return audioSource;
		}

		public void SetAudioSource(VFIPSource value)
		{
			audioSource = value;
		}

		public int GetQuality()
		{
			return quality;
		}

		public void SetQuality(int value)
		{
			quality = value;
		}

		public double GetDelay()
		{
			return delay;
		}

		public void SetDelay(double value)
		{
			delay = value;
		}

		public bool GetHasAudio()
		{
			return hasAudio;
		}

		public void SetHasAudio(bool value)
		{
			hasAudio = value;
		}

		public bool IsLooping()
		{
			return looping;
		}

		public void SetLooping(bool value)
		{
			looping = value;
		}

		public bool IsStarted()
		{
			return started;
		}

		public void SetStarted(bool value)
		{
			started = value;
		}

		public int GetIndex()
		{
			return index;
		}

		public void SetIndex(int value)
		{
			index = value;
		}

		public int GetPriority()
		{
			return priority;
		}

		public void SetPriority(int value)
		{
			priority = value;
		}

		public int GetTimeout()
		{
			return timeout;
		}

		public void SetTimeout(int value)
		{
			timeout = value;
		}

		public int GetRetryCount()
		{
			return retryCount;
		}

		public void SetRetryCount(int value)
		{
			retryCount = value;
		}

		public VFPIPSource GetVideoSource()
		{
			return videoSource;
		}

		public void SetVideoSource(VFPIPSource value)
		{
			videoSource = value;
		}

		public string GetLabel()
		{
			return label;
		}

		public void SetLabel(string value)
		{
			label = value;
		}
		#endregion

		#region Video input routing properties

		/// <summary>
		/// Output pins are looked up by the position of a name in pinNames, so this list and
		/// pinNames must stay index-aligned for routing to hit the right pin.
		/// </summary>
		private readonly List<VFCrossBarOutputPin> outputPins;

		/// <summary>
		/// Routes are appended by RouteVideoDecoder in the order they are made; nothing in this
		/// class removes entries, so each successful call adds two more.
		/// </summary>
		private readonly List<VFCrossBarConnections> connections;

		/// <summary>
		/// Input pins are searched by Name and the first match wins; RelatedPinIndex on an input
		/// pin indexes back into this same list.
		/// </summary>
		private readonly List<VFCrossBarInputPin> inputPins;

		/// <summary>
		/// Pin names in output-pin order; List.IndexOf returns the first match or -1, and the
		/// routing code treats -1 as "not found".
		/// </summary>
		private readonly List<string> pinNames;

		/// <summary>
		/// Each list getter returns the live field rather than a copy, so callers that add or edit
		/// entries change what routing sees.
		/// </summary>
		public List<VFCrossBarOutputPin> GetOutputPins()
		{
			return outputPins;
		}

		public List<VFCrossBarConnections> GetConnections()
		{
			return connections;
		}

		public List<VFCrossBarInputPin> GetInputPins()
		{
			return inputPins;
		}

		public List<string> GetPinNames()
		{
			return pinNames;
		}
		#endregion

		#region Filters

		/// <summary>
		/// Webcam video capture device
		/// </summary>
		private DSVideoCaptureSource videoCapture;

		/// <summary>
		/// ClearResources releases this COM pin with Marshal.ReleaseComObject and then sets it to
		/// null, so a reference a caller read earlier must not be used after cleanup.
		/// </summary>
		public IPin currentPin;

		/// <summary>
		/// Compressor filter
		/// </summary>
		private DSBaseFilter baseFilter;

		/// <summary>
		/// Screen source
		/// </summary>
		private DSScreenSource screenSource;

		/// <summary>
		/// Network source
		/// </summary>
		private DSNetworkSource networkSource;

		/// <summary>
		/// Network source FFMPEG
		/// </summary>
		private DSNetworkSourceFFMPEG ffmpegSource;

		/// <summary>
		/// Crossbar filter
		/// </summary>
		private DSCatFilter catFilter;

		/// <summary>
		/// Sample grabber
		/// </summary>
		private DSSampleGrabber sampleGrabber;

		/// <summary>
		/// Resolution for DV video source
		/// </summary>
		private VFDVVideoResolution resolution;

		public DSVideoCaptureSource GetVideoCapture()
		{
			return videoCapture;
		}

		/// <summary>
		/// Replaces the wrapper without clearing or disposing the previous one; only the instance
		/// held when Dispose runs is released.
		/// </summary>
		public void SetVideoCapture(DSVideoCaptureSource value)
		{
			videoCapture = value;
		}

		/// <summary>
		/// baseFilter has a getter but no setter in this class; Dispose still disposes it if it is
		/// non-null.
		/// </summary>
		public DSBaseFilter GetBaseFilter()
		{
			return baseFilter;
		}

		public DSScreenSource GetScreenSource()
		{
			return screenSource;
		}

		public void SetScreenSource(DSScreenSource value)
		{
			screenSource = value;
		}

		public DSNetworkSource GetNetworkSource()
		{
			return networkSource;
		}

		public void SetNetworkSource(DSNetworkSource value)
		{
			networkSource = value;
		}

		public DSNetworkSourceFFMPEG GetFfmpegSource()
		{
			return ffmpegSource;
		}

		public void SetFfmpegSource(DSNetworkSourceFFMPEG value)
		{
			ffmpegSource = value;
		}

		public DSCatFilter GetCatFilter()
		{
			return catFilter;
		}

		public void SetCatFilter(DSCatFilter value)
		{
			catFilter = value;
		}

		public DSSampleGrabber GetSampleGrabber()
		{
			return sampleGrabber;
		}

		public void SetSampleGrabber(DSSampleGrabber value)
		{
			sampleGrabber = value;
		}

		public VFDVVideoResolution GetResolution()
		{
			return resolution;
		}

		public void SetResolution(VFDVVideoResolution value)
		{
			resolution = value;
		}
		#endregion

		#region Destructor

		/// <summary>
		/// Class destructor
		/// </summary>
		~CaptureGraph()
		{
			// The finalizer passes false, but Dispose(bool) does not read the flag, so
			// finalization runs the same clear-and-dispose steps as an explicit Dispose.
			Dispose(false);
		}
		#endregion

		#region Clear resources

		/// <summary>
		/// Clears all resources.
		/// </summary>
		private void ClearResources()
		{
            // Order is video capture, screen, network, crossbar, sample grabber, ffmpeg source,
            // then the pin; baseFilter is not cleared here, only disposed later.
            try
            {
                if (videoCapture != null)
                {
                    videoCapture.Clear();
                }
            }
            catch (Exception ex)
            {
                // The null check keeps a logging failure from turning into a second exception
                // inside the catch.
                if (logger != null) logger.ErrorException(ex.Message, ex);
            }

            try
            {
                if (screenSource != null)
                {
                    screenSource.Clear();
                }
            }
            catch (Exception ex)
            {
                if (logger != null) logger.ErrorException(ex.Message, ex);
            }

            try
            {
                if (networkSource != null)
                {
                    networkSource.Clear();
                }
            }
            catch (Exception ex)
            {
                if (logger != null) logger.ErrorException(ex.Message, ex);
            }

            try
            {
                if (catFilter != null)
                {
                    catFilter.Clear();
                }
            }
            catch (Exception ex)
            {
                if (logger != null) logger.ErrorException(ex.Message, ex);
            }

            try
            {
                if (sampleGrabber != null)
                {
                    sampleGrabber.Clear();
                }
            }
            catch (Exception ex)
            {
                if (logger != null) logger.ErrorException(ex.Message, ex);
            }

            try
            {
                if (ffmpegSource != null)
                {
                    ffmpegSource.Clear();
                }
            }
            catch (Exception ex)
            {
                if (logger != null) logger.ErrorException(ex.Message, ex);
            }

            try
            {
                if (currentPin != null)
                {
                    // Setting the field to null afterwards means a later ClearResources call skips
                    // the release instead of releasing the same object again.
                    Marshal.ReleaseComObject(currentPin);
                    currentPin = null;
                }
            }
            catch (Exception ex)
            {
                if (logger != null) logger.ErrorException(ex.Message, ex);
            }
		}
		#endregion

		#region Resources dispose code

		/// <summary>
		/// Cleans all resources.
		/// </summary>
		private void Dispose(bool disposing)
		{
			// ClearResources leaves every field set, so the blocks below still find each wrapper;
			// videoCapture ends up cleared twice, here and again just below.
			ClearResources();

			try
			{
				if (videoCapture != null)
				{
                    videoCapture.Clear();
                    videoCapture.Dispose();

					// Nulling each field after Dispose makes a second Dispose call skip that
					// wrapper.
					videoCapture = null;
				}
			}
            catch (Exception ex)
            {
                if (logger != null) logger.ErrorException(ex.Message, ex);
            }

            try
            {
                if (screenSource != null)
                {
                    screenSource.Dispose();

                    screenSource = null;
                }
            }
            catch (Exception ex)
            {
                if (logger != null) logger.ErrorException(ex.Message, ex);
            }

            try
            {
                if (ffmpegSource != null)
                {
                    ffmpegSource.Dispose();

                    ffmpegSource = null;
                }
            }
            catch (Exception ex)
            {
                if (logger != null) logger.ErrorException(ex.Message, ex);
            }

            try
            {
                if (networkSource != null)
                {
                    networkSource.Dispose();

                    networkSource = null;
                }
            }
            catch (Exception ex)
            {
                if (logger != null) logger.ErrorException(ex.Message, ex);
            }

            try
            {
                if (catFilter != null)
                {
                    catFilter.Dispose();

                    catFilter = null;
                }
            }
            catch (Exception ex)
            {
                if (logger != null) logger.ErrorException(ex.Message, ex);
            }

            try
            {
                if (baseFilter != null)
                {
                    baseFilter.Dispose();

                    baseFilter = null;
                }
            }
            catch (Exception ex)
            {
                if (logger != null) logger.ErrorException(ex.Message, ex);
            }

            try
            {
                if (sampleGrabber != null)
                {
                    sampleGrabber.Dispose();

                    sampleGrabber = null;
                }
            }
            catch (Exception ex)
            {
                if (logger != null) logger.ErrorException(ex.Message, ex);
            }
		}
		#endregion

		#region Dispose

		/// <summary>
		/// Dispose all resources.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			// Called after an explicit Dispose so the finalizer does not repeat the cleanup.
			GC.SuppressFinalize(this);
		}
		#endregion

		#region Crossbar routing and search functions

		/// <summary>
		/// Routes the selected crossbar input and its related pin to the video decoder outputs.
		/// </summary>
		[Localizable(false)]
		public Boolean RouteVideoDecoder()
		{
			try
			{
                // -1 marks "no matching input found" until the search below sets it.
                int I1 = -1;
                int OPIPTVIdx = GetPinNames().IndexOf("Video Decoder");

                // With no "Video Decoder" output, false is returned before anything is routed or
                // recorded.
                if (OPIPTVIdx == -1)
                {
                    return false;
                }

                // First set up the Video Routers to video preview decoder
                for (var J = 0; J < GetInputPins().Count; J++)
                {
                    if (GetInputPins()[J].Name == GetSourceName())
                    {
                        I1 = J; //Just save the index for preview routing
                        break;
                    }
                }
                // The source name matched no input pin: false is returned and no route is made.
                if (I1 == -1)
                {
                    return false;
                }

                // Example: with pinNames ["Video Decoder", "Audio Decoder"] and the source found
                // at input 2, output 0 gets RoutedTo = 2 and a connection with InPin 2, OutPin 0
                // is appended.
                GetOutputPins()[OPIPTVIdx].RoutedTo = I1;
                var CrossbarConn = new VFCrossBarConnections() { InPin = I1 };
                CrossbarConn.OutPin = OPIPTVIdx;

                GetConnections().Add(CrossbarConn);

                // Now set up the Audio Routers to audio preview decoder
                string S;
                string S1;
                // S receives the name of the input related to the source, and S1 the name of the
                // output related to the video decoder; if a lookup fails, the corresponding string
                // stays empty.
                FindRelatedPin(GetSourceName(), "Video Decoder", out S, out S1);
                OPIPTVIdx = GetPinNames().IndexOf(S1);

                // Returning false here leaves the first route set and recorded; the method does
                // not undo it.
                if (OPIPTVIdx == -1)
                {
                    return false;
                }

                // The sentinel is reset because I1 still holds the source input's index from the
                // first search.
                I1 = -1;
                for (var J = 0; J < GetInputPins().Count; J++)
                {
                    if (GetInputPins()[J].Name == S)
                    {
                        I1 = J;
                        break;
                    }
                }
                if (I1 == -1)
                {
                    return false;
                }

                // Example: if S names input 3 and S1 is at index 1, output 1 gets RoutedTo = 3 and
                // a second connection with InPin 3, OutPin 1 is appended.
                GetOutputPins()[OPIPTVIdx].RoutedTo = I1;
                CrossbarConn = new VFCrossBarConnections() { InPin = I1 };
                CrossbarConn.OutPin = OPIPTVIdx;

                GetConnections().Add(CrossbarConn);

                return true;
			}
            catch (Exception ex)
            {
                // Any exception, such as an index outside a list, is logged and the method falls
                // through to return false, keeping any route already made.
                if (logger != null) logger.ErrorException(ex.Message, ex);
            }
            return false;
		}

		/// <summary>
		/// Returns crossbar related pins.
		/// </summary>
		/// <param name="InputName"></param>
		/// <param name="OutPutName"></param>
		protected void FindRelatedPin(string InputName, string OutPutName, out string InCrossbar, out string Output)
		{
            // Both outputs start empty, so every early return hands back empty strings for
            // whatever was not found.
            InCrossbar = string.Empty;
            Output = string.Empty;

            // The output's position is taken from pinNames and then used as an index into the
            // output pin list.
            int I = GetPinNames().IndexOf(OutPutName);

            if (I == -1)
            {
                return;
            }

			try
			{
                // The output's RelatedPinIndex indexes pinNames; e.g. if "Video Decoder" is at 0
                // with RelatedPinIndex 1, Output becomes pinNames[1].
                int OutpinIdx = GetOutputPins()[I].RelatedPinIndex;
                Output = GetPinNames()[OutpinIdx];

                // The variable is reused for the input side, with -1 again meaning "no input of
                // that name".
                OutpinIdx = -1;

                for (var I_ = 0; I_ < GetInputPins().Count; I_++)
                {
                    if (GetInputPins()[I_].Name == InputName)
                    {
                        OutpinIdx = GetInputPins()[I_].RelatedPinIndex;
                        break;
                    }
                }
                if (OutpinIdx == -1)
                {
                    return;
                }

                // The input's RelatedPinIndex indexes inputPins; e.g. input "Composite" with
                // RelatedPinIndex 3 gives InCrossbar = inputPins[3].Name.
                InCrossbar = GetInputPins()[OutpinIdx].Name;
            }
            catch (Exception ex)
            {
                // An exception after Output was assigned leaves Output set while InCrossbar stays
                // empty.
                if (logger != null) logger.ErrorException(ex.Message, ex);
            }
		}
		#endregion
	}
}
