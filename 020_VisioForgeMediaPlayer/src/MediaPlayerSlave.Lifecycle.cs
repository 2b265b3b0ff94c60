/*
 * Prepares and tears down a MediaPlayerSlave: the constructor runs MediaPlayerSlaveInit, which
 * resets playback, screen, audio and selection state to defaults, creates the working lists and
 * audio effect objects, lists the DirectShow audio renderers and subscribes to the process-wide
 * VFErrorProvider.OnError event. Errors from that static source are routed to this instance's
 * errorHandler, through the host control's thread when a host is set, or else through the event
 * worker. Dispose undoes the subscription and releases the effects, current frame and event
 * worker. The remaining members manage the list of extra audio files, look up per-stream balance
 * and forward event subscriptions to backing handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DirectShowLib;
using NLog;
using NLog.Config;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Tools.MediaInfo;
using VisioForge.Types;

namespace VisioForge.MediaPlayer
{
    /// <summary>
    /// Slave player, which plays audio/video in main player (if supported).
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Runs only when Debug_Mode is true: it builds an NLog XML configuration as a string, with
        /// a file-only target on Mono and a file plus Debugger target elsewhere. It then installs
        /// that configuration as the global LogManager.Configuration, which affects every logger in
        /// the process, not just this player.
        /// </summary>
        [Localizable(false)]
        private void ConfigureNLog()
        {
            if (this.Debug_Mode)
            {
                try
                {
                    string config;

                    if (VFAssemblyInfo.IsMono)
                        config =
                            "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\" ?>\r\n<nlog xmlns=\"http://www.nlog-project.net/schemas/NLog.xsd\"\r\n      xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" throwExceptions=\"false\">\r\n<targets> " +
                            "<target name=\"file\" xsi:type=\"File\" layout=\"${date}|${logger}|${message}\" fileName=\"%PATH%/mediaplayer_mono.txt\" deleteOldFileOnStartup=\"true\"/>" +
                            "</targets>\r\n  " +
                            "<rules>\r\n <logger name=\"*\" minlevel=\"Trace\" writeTo=\"file\" /> </rules>\r\n</nlog>\r\n";
                    else
                        config =
                            "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\" ?>\r\n<nlog xmlns=\"http://www.nlog-project.net/schemas/NLog.xsd\"\r\n      xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" throwExceptions=\"false\">\r\n<targets> " +
                            "<target name=\"file\" xsi:type=\"File\" layout=\"${date}|${logger}|${message}\" fileName=\"%PATH%/mediaplayer.log\" deleteOldFileOnStartup=\"true\"/>" +
                            "<target name=\"console\" xsi:type=\"Debugger\"/>\r\n</targets>\r\n  " +
                            "<rules>\r\n <logger name=\"*\" minlevel=\"Trace\" writeTo=\"file\" /> \r\n<logger name=\"*\" minlevel=\"Trace\" writeTo=\"console\" /></rules>\r\n</nlog>\r\n";

                    // For example, a Debug_Dir of C:\App becomes C:/App/logs, so the log file is
                    // written to C:/App/logs/mediaplayer.log, or to mediaplayer_mono.txt on Mono.
                    config = config.Replace("%PATH%", this.Debug_Dir.Replace('\\', '/') + "/logs");
                    XmlReader xmlReader = XmlReader.Create(new StringReader(config));
                    XmlLoggingConfiguration logconfig = new XmlLoggingConfiguration(xmlReader, null);
                    // Assigning LogManager.Configuration replaces any configuration already in
                    // place rather than merging with it.
                    LogManager.Configuration = logconfig;
                }
                catch
                {
                    // A parse or apply failure is never thrown to the caller; it is only reported
                    // if someone has subscribed to errorHandler, and otherwise it is silently
                    // lost.
                    if (this.errorHandler != null)
                        this.errorHandler(this, new ErrorsEventArgs(DebugLevel.Error, "Logger initialization error"));
                }
            }
        }

        /// <summary>
        /// Puts every field into its default state. The constructor calls it before FHost is
        /// assigned.
        /// </summary>
        private void MediaPlayerSlaveInit()
        {	
            FCurrentFrame = null;

            FInfo = new MediaInfoNV();

            Status = VFMediaPlayerStatus.Closed;

            Selection_Active = false;
            Selection_Start = 0;
            Selection_Stop = 0;

            Source_Stream_AudioPresent = false;
            Source_Stream_VideoPresent = false;

            FilenameOrURL = String.Empty;

            Source_Stream_Size = 0;			

            // Debug_Mode is forced to false just before ConfigureNLog, so the call below leaves
            // the NLog configuration untouched during construction.
            Debug_Mode = false;
            Debug_Dir = Application.StartupPath;

            ConfigureNLog();

            // Eight volume/balance pairs, one for each audio stream, all start at volume 700 and
            // balance 0 (centre); Audio_Balance_Get reads the balances by stream index 0..7.
            FAudioVolume1 = 700;
            FAudioBalance1 = 0;
            FAudioVolume2 = 700;
            FAudioBalance2 = 0;
            FAudioVolume3 = 700;
            FAudioBalance3 = 0;
            FAudioVolume4 = 700;
            FAudioBalance4 = 0;
            FAudioVolume5 = 700;
            FAudioBalance5 = 0;
            FAudioVolume6 = 700;
            FAudioBalance6 = 0;
            FAudioVolume7 = 700;
            FAudioBalance7 = 0;
            FAudioVolume8 = 700;
            FAudioBalance8 = 0;
            
            Screen_Flip_Horizontal = false;
            Screen_Flip_Vertical = false;
            Screen_Stretch = false;
            Screen_Aspect_Ratio_Override = false;
            // The default override ratio is 16:9, but the override itself starts switched off.
            Screen_Aspect_Ratio_X = 16;
            Screen_Aspect_Ratio_Y = 9;
            FScreenZoomRatio = 0;
            FScreenZoomShiftX = 0;
            FScreenZoomShiftY = 0;

            Audio_Play = true;
            Audio_Output_Device = String.Empty;

            Loop = false;

            Video_Effects_Enabled = false;
            Audio_Effects_Enabled = false;

            Video_Renderer = VFVideoRenderer.EVR;

            Frame_Save_ZoomRatio = 0;
            Frame_Save_Resize_Width = 0;
            Frame_Save_Resize_Height = 0;
            Frame_Save_Resize = false;

            Video_Renderer_Deinterlace_UseDefault = false;
            Video_Renderer_Deinterlace_Mode = String.Empty;

            FPreviousInfoFileSize = 0;
            FPreviousInfoFileName = String.Empty;

            // The static event keeps a reference to this instance until Dispose removes the
            // handler, so an undisposed player stays reachable and keeps receiving errors.
            VFErrorProvider.OnError += new EventHandler<ErrorsEventArgs>(VFErrorProviderOnOnError);

            // Created outside the try block below, so the event worker exists even if device
            // enumeration fails.
            FEventWorker = new VFEventWorker();

            // If something throws part way through, the exception is swallowed: lists created
            // before the failure remain, and later fields stay null. A failure in GetDevicesOfCat,
            // for example, leaves FAudioOutputDevices empty but usable.
            try
            {
                FAudioOutputDevices = new List<string>();
                FEffectList = new List<VFVideoEffect>();
                FOSDLayers = new List<VFOSDLayer>();
                FAudioFiles = new List<string>();
                FDSFilters = new List<string>();
                FScreens = new List<DSScreenRenderer>();
                FVideoRendererDeinterlaceModes = new List<string>();

                dsAudioEffects1 = new DSAudioEffects();
                dsAudioEffects2 = new DSAudioEffects();
                dsAudioEffects3 = new DSAudioEffects();
                dsAudioEffects4 = new DSAudioEffects();

                dsVMREventID = 1;

                // Friendly names of the DirectShow audio renderer devices are added in enumeration
                // order, and that order becomes the order of FAudioOutputDevices.
                dsAudioOutputDevicesEnum = DsDevice.GetDevicesOfCat(FilterCategory.AudioRendererCategory);
                foreach (DsDevice device in dsAudioOutputDevicesEnum)
                {
                    FAudioOutputDevices.Add(device.FriendlyName);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>
        /// Uses the given control for location, height, and width information; it is the user's responsibility to make this control visible.
        /// </remarks>
        /// <param name="ctrHost">An Windows Forms control object. Video images will be drawn in whole or in part in all or a portion of this control, according to the playback settings.</param>
        public MediaPlayerSlave(Control ctrHost)
        {
            // The check comes before MediaPlayerSlaveInit, so a null host creates no state and no
            // static event subscription.
            if (ctrHost == null)			
                throw new ArgumentNullException("ctrHost");
            
            MediaPlayerSlaveInit();

        	// Because FHost is set only after initialisation, an error raised during
        	// MediaPlayerSlaveInit takes the event-worker path in VFErrorProviderOnOnError rather
        	// than the host path.
        	FHost = ctrHost;
        }

        /// <summary>
        /// Disposing
        /// </summary>
		public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Private disposing
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Only the disposing path does any work. Each resource below sits in its own try
            // block, so one failing release does not stop the others. Each field is nulled after
            // release, so a repeated Dispose skips objects that are already gone.
            if (disposing)
            {
                Clear();

                // A newly constructed delegate with the same target and method compares equal to
                // the one added in MediaPlayerSlaveInit, so this removes that subscription.
                VFErrorProvider.OnError -= new EventHandler<ErrorsEventArgs>(VFErrorProviderOnOnError);

                try
                {
                    if (dsAudioEffects1 != null)
                    {
                        dsAudioEffects1.Dispose();
                        dsAudioEffects1 = null;
                    }
                }
                catch
                {
                }

                try
                {
                    if (dsAudioEffects2 != null)
                    {
                        dsAudioEffects2.Dispose();
                        dsAudioEffects2 = null;
                    }
                }
                catch
                {
                }

                try
                {
                    if (dsAudioEffects3 != null)
                    {
                        dsAudioEffects3.Dispose();
                        dsAudioEffects3 = null;
                    }
                }
                catch
                {
                }

                try
                {
                    if (dsAudioEffects4 != null)
                    {
                        dsAudioEffects4.Dispose();
                        dsAudioEffects4 = null;
                    }
                }
                catch
                {
                }

                try
                {
                    if (FCurrentFrame != null)
                    {
                        FCurrentFrame.Dispose();
                        FCurrentFrame = null;
                    }
                }
                catch
                {
                }

                try
                {
                    // The event worker is released last, after the static error subscription has
                    // already been removed.
                    if (FEventWorker != null)
                    {
                        FEventWorker.Dispose();
                        FEventWorker = null;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Add additional audio file/URL
        /// </summary>
        public void Audio_AdditionalStreams_Add(string filename)
        {
            // The name is stored exactly as given, with no check for null or duplicates, so adding
            // the same file twice lists it twice. Any exception, for example if the list was never
            // created, is swallowed.
            try
            {
                FAudioFiles.Add(filename);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clear list of additional audio files/URLs
        /// </summary>
        public void Audio_AdditionalStreams_Clear()
        {
            try
            {
                FAudioFiles.Clear();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Count of additional audio files/URLs
        /// </summary>
        public int Audio_AdditionalStreams_GetCount()
        {
            try
            {
                // Returns 0 if the list is unavailable, which looks the same as an empty list.
                return FAudioFiles.Count;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Audio balance (-10000..10000) of the given audio stream
        /// </summary>
        public int Audio_Balance_Get(int streamIndex)
        {
            int balance;

            try
            {
                // Stream indexes 0..7 map to FAudioBalance1..8; for example, streamIndex 2 returns
                // FAudioBalance3. Any other index, including negative ones, returns 0, which
                // cannot be told apart from a centred balance.
                switch (streamIndex)
                {
                    case 0:
                        balance = FAudioBalance1;
                        break;
                    case 1:
                        balance = FAudioBalance2;
                        break;
                    case 2:
                        balance = FAudioBalance3;
                        break;
                    case 3:
                        balance = FAudioBalance4;
                        break;
                    case 4:
                        balance = FAudioBalance5;
                        break;
                    case 5:
                        balance = FAudioBalance6;
                        break;
                    case 6:
                        balance = FAudioBalance7;
                        break;
                    case 7:
                        balance = FAudioBalance8;
                        break;
                    default:
                        balance = 0;
                        break;
                }
            }
            catch
            {
                balance = 0;
            }

            return balance;
        }

        #region Events

        /// <summary>
        /// Errors are dropped when no errorHandler is subscribed. With a host control,
        /// Control.Invoke runs the handler synchronously on the host's UI thread, and the return
        /// prevents a second delivery. Without a host, the handler is called directly on the
        /// raising thread if there is no event worker, or otherwise passed to the worker's Invoke.
        /// </summary>
        void VFErrorProviderOnOnError(object sender, ErrorsEventArgs errorsEventArgs)
        {
            if (this.errorHandler != null)
            {
                if (this.FHost != null)
                {
                    ErrorEventDelegate d = new ErrorEventDelegate(this.VFErrorProviderOnOnErrorInvoker);
                    this.FHost.Invoke(d, errorsEventArgs);
                    return;
                }

                if (this.FEventWorker == null)
                {
                    this.errorHandler(this, errorsEventArgs);
                }
                else
                {
                    ErrorEventDelegate d = new ErrorEventDelegate(this.VFErrorProviderOnOnErrorInvoker);
                    this.FEventWorker.Invoke(d, errorsEventArgs);
                }
            }
        }

        /// <summary>
        /// Signature used to marshal a single ErrorsEventArgs through Control.Invoke or
        /// VFEventWorker.Invoke.
        /// </summary>
        private delegate void ErrorEventDelegate(ErrorsEventArgs args);

        private void VFErrorProviderOnOnErrorInvoker(ErrorsEventArgs errorsEventArgs)
        {
            // The handler is checked again because it may have been removed between the
            // marshalling call and the moment this runs.
            if (this.errorHandler != null)
                this.errorHandler(this, errorsEventArgs);
        }

        /// <summary>
        /// New frame event (WPF)
        /// </summary>
        public event EventHandler<EventArgs> WPFNewFrameArrived
        {
            // WPFNewFrameArrived is an alias that subscribes handlers to the WPFNewFrameArrivedHandlers event.
            add
            {
                WPFNewFrameArrivedHandlers += value;
            }
            remove
            {
                WPFNewFrameArrivedHandlers -= value;
            }
        }

        /// <summary>
        /// Close event (WPF)
        /// </summary>
        public event EventHandler<EventArgs> WPFClose
        {
            // WPFClose is an alias that subscribes handlers to the WPFCloseHandlers event.
            add
            {
                WPFCloseHandlers += value;
            }
            remove
            {
                WPFCloseHandlers -= value;
            }
        }

        /// <summary>
        /// WPF Map pointer
        /// </summary>
        public IntPtr WPFMap
        {
            // WPFMap reads and writes FWPFMap directly.
            get
            {
                return FWPFMap;
            }
            set
            {
                // The pointer is stored as given, with no validation; IntPtr.Zero is accepted.
                FWPFMap = value;
            }
        }

        /// <summary>
        /// Motion detection event
        /// </summary>
        public event EventHandler<AFMotionDetectionEventArgs> OnAForgeMotionDetection
        {
            add
            {
                // Handlers are forwarded to AFMotionDetected with normal delegate rules: adding
                // the same handler twice makes it run twice, and each remove takes away one
                // registration.
                AFMotionDetected += value;
            }
            remove
            {
                AFMotionDetected -= value;
            }
        }
        #endregion
    }
}
