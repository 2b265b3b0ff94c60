/*
 * Builds and drives a DirectShow Stream Buffer Engine recording branch: an H.264 video encoder and
 * an optional AAC audio encoder feed a stream buffer sink that writes timeshift backing files and,
 * on request, a content recording. Init creates the sink and the encoders and adds them to the
 * graph. The sink is either the original one or the SBE2 variant, chosen by UseSBE2 and the OS
 * version. Build then pushes encoding settings into the encoder filters, connects them to the
 * sink, and configures the sink's registry key, temp folder and profile lock. StartRecording and
 * StopRecording drive a record-control object created lazily from the sink and written to
 * RecordingFilename, while Clear, reached directly or through Dispose or the finalizer, releases
 * every COM object and wrapper.
 */
using System;
using System.Collections.Generic;
using DirectShowLib;
using DirectShowLib.SBE;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;
using Microsoft.Win32;
using System.IO;
using VisioForge.Types.OutputFormat;
using Serilog;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// This class represents DirectShow SBE encoder.
    /// </summary>
    public partial class DSSBEEncoder : VisioForge.Shared.Classes.DSMostSimpleBaseFilter, VisioForge.Shared.Classes.IVFAVEncoder, IDisposable
    {
        /// <summary>
        /// Runs once for the type before first use, so every instance shares the same
        /// currentUserKey value.
        /// </summary>
        static DSSBEEncoder()
        {
            currentUserKey = new IntPtr(-2147483647);
        }

        /// <summary>
        /// Gets SBE sink interface.
        /// </summary>
        /// <value>SBE sink interface.</value>
        public IStreamBufferSink dsStreamBufferSinkIntf
        {
            get
            {
                // The original sink is checked first, so it would win if both fields were set;
                // Init only ever creates one of them. Before Init, and after Clear has released
                // both, the getter yields null.
                switch (streamBufferSink != null ? true : false)
                {
                    case true:
                        {
                            return streamBufferSink;
                        }
                }
                switch (streamBufferSink2 != null ? true : false)
                {
                    case true:
                        {
                            // The as cast asks the SBE2 COM object for the base sink interface and
                            // gives null instead of throwing if that interface is not exposed.
                            return streamBufferSink2 as IStreamBufferSink;
                        }
                }
                

                return null;
            }
        }

        /// <summary>
        /// Gets or sets use SBE 2 filter.
        /// </summary>
        /// <value><c>true</c> if use new SBE filters; otherwise, <c>false</c>.</value>
        public bool UseSBE2
        {
            get
            {
                return useSBE2;
            }
            set
            {
                useSBE2 = value;
            }
        }
        /// <summary>
        /// Gets or sets enable audio encoding.
        /// </summary>
        /// <value><c>true</c> if the audio encoding is enabled; otherwise, <c>false</c>.</value>
        public bool AudioEnabled
        {
            get
            {
                return audioEnabled;
            }
            set
            {
                audioEnabled = value;
            }
        }
        /// <summary>
        /// Timeshift recording settings.
        /// </summary>
        /// <value>Timeshifting settings.</value>
        public TimeshiftSettings Settings
        {
            get
            {
                return settings;
            }
            set
            {
                settings = value;
            }
        }
        /// <summary>
        /// This property is true if the interface is defined.
        /// </summary>
        /// <value>Interface availability flag.</value>
        public bool IntfAvailable
        {
            get
            {
                return intfAvailable;
            }
            private set
            {
                intfAvailable = value;
            }
        }
        /// <summary>
        /// This property allows to get SBE registry key name.
        /// </summary>
        /// <value>Registry key name.</value>
        public string RegKeyName
        {
            get
            {
                return regKeyName;
            }
        }
        /// <summary>
        /// This property allows to get current SBE filename.
        /// </summary>
        /// <value>SBE file name.</value>
        public string TimeshiftFilename
        {
            get
            {
                return timeshiftFilename;
            }
        }
        /// <summary>
        /// This property allows to get the current recording filename.
        /// </summary>
        /// <value>Recording file name.</value>
        public string RecordingFilename
        {
            get
            {
                return recordingFilename;
            }
            set
            {
                recordingFilename = value;
            }
        }
        /// <summary>
        /// This method frees the object memory.
        /// </summary>
        ~DSSBEEncoder()
        {
            // Dispose(false) still runs Clear, so when Dispose was never called the COM objects
            // are released from the finalizer thread.
            this.Dispose(false);
        }

        /// <summary>
        /// This method builds the video encoder procedure on the graph using selected video codec and bitrate.
        /// </summary>
        /// <param name="filterGraph">DirectShow filter graph.</param>
        /// <returns>True if success.</returns>
        public bool Build(DirectShowLib.IFilterGraph2 filterGraph)
        {
            // A null graph fails at once, before any encoder setting is applied or the sink file
            // is configured.
            if (filterGraph == null)
            {
                return false;
            }

            // Encoder parameters are applied before the encoders are wired to the sink, so they
            // are in place when the connections are made.
            this.ApplyEncodingSettings();

            // ConnectInX returns 0 on success; any other value ends Build before SetSinkFile,
            // leaving the sink with no registry key and no locked profile.
            if (sinkFilter.ConnectInX(filterGraph, 1, videoEncoder, 1) != 0)
            {
                if (Logger != null)
                {
                    Logger.Error("Unable to connect video encoder.");
                }

                return false;
            }

            // The audio branch is connected only when AudioEnabled is set, and a failure here also
            // ends Build with false even though video is already connected.
            if (this.AudioEnabled)
            {
                if (sinkFilter.ConnectInX(filterGraph, 2, audioEncoder, 1) != 0)
                {
                    if (Logger != null)
                    {
                        Logger.Error("Unable to connect audio encoder.");
                    }

                    return false;
                }
            }

            // SetSinkFile locks the sink profile, which fixes the sink's set of input streams, so
            // it must come after every encoder is connected. Build returns true even when
            // SetSinkFile logged errors, because SetSinkFile reports nothing back.
            this.SetSinkFile();

            return true;
        }

        /// <summary>
        /// Recording active flag.
        /// </summary>
        /// <value>Recording active status.</value>
        public bool RecordingActive
        {
            get
            {
                return recordingActive;
            }
            private set
            {
                recordingActive = value;
            }
        }
        /// <summary>
        /// This method starts the recording without timeshifting.
        /// </summary>
        /// <returns>True if success.</returns>
        public bool StartRecording()
        {
            // The recorder is created on the first start and kept afterwards, so a stop followed
            // by another StartRecording reuses the same recording object and file.
            if (this.recordControl == null)
            {
                this.CreateRecording();
            }

            // recordControl is tested again because CreateRecording can leave it null, either when
            // CreateRecorder fails or when the returned object lacks the record control interface.
            if (this.recordControl != null)
            {
                long lRefTime = 0;
                // The start time is passed by reference, so the call can write a value back; that
                // value is discarded here.
                int result = this.recordControl.Start(ref lRefTime);

                // RecordingActive becomes true whatever Start returned; only the return value
                // reports success, with 0 meaning S_OK.
                this.RecordingActive = true;

                return result == 0;
            }

            return false;
        }

        /// <summary>
        /// This method stops the recording.
        /// </summary>
        /// <returns>True if success.</returns>
        public bool StopRecording()
        {
            // Without a recorder this returns false and leaves RecordingActive unchanged.
            if (this.recordControl != null)
            {
                long lRefTime = 0;
                // recordControl stays assigned after stopping; only Clear releases it.
                int result = this.recordControl.Stop(lRefTime);

                this.RecordingActive = false;

                return result == 0;
            }

            return false;
        }

        /// <summary>
        /// Asks the sink, through dsStreamBufferSinkIntf, for a content recorder that writes to
        /// RecordingFilename, which must be set beforehand. On a nonzero HRESULT it logs and
        /// returns false; StartRecording ignores that bool and tests recordControl instead.
        /// </summary>
        private bool CreateRecording()
        {
            Object poWM;

            if (this.dsStreamBufferSinkIntf.CreateRecorder(this.RecordingFilename, RecordingType.Content, out poWM) == 0)
            {
                this.recordControl = poWM as IStreamBufferRecordControl;
                return true;
            }
            else
            {
                if (Logger != null)
                {
                    Logger.Error("Unable to create recorder for SBE.");
                }

                return false;
            }
        }

        /// <summary>
        /// Builds a subkey name from Settings.RecordingID, so a RecordingID that formats as 7 gives
        /// Software\VFSBE\7, and encoders with different IDs keep separate stream buffer settings.
        /// CreateSubKey creates or opens that key under HKEY_CURRENT_USER. The managed key is
        /// closed at once, because its only job is to exist before OpenRegKey opens it natively.
        /// </summary>
        private void InitRegKey()
        {
            this.regKeyName = string.Format("Software\\VFSBE\\{0}", this.Settings.RecordingID.ToString());

            using (RegistryKey rkByte = Registry.CurrentUser.CreateSubKey(regKeyName, RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                if (rkByte != null)
                {
                    rkByte.Close();
                }
            }
        }

        /// <summary>
        /// Opens the key from InitRegKey through the native API, because SetHKEY needs a raw HKEY
        /// handle rather than a managed RegistryKey. The status it returns is not checked, and
        /// regKeyHandle holds whatever the call produced.
        /// </summary>
        private void OpenRegKey()
        {
            // 0x20006 is the Win32 KEY_WRITE access mask.
            RegOpenKeyEx(rootKeyHandle, regKeyName, 0, RegAccess.KEY_QUERY_VALUE | (RegAccess)0x20006, out regKeyHandle);
        }

        /// <summary>
        /// Must run only after both SetHKEY calls in SetSinkFile, since each of them receives this
        /// same handle.
        /// </summary>
        private void CloseRegKey()
        {
            RegCloseKey(regKeyHandle);
        }

        /// <summary>
        /// Prepares the sink for recording in three steps. A new StreamBufferConfig object and the
        /// sink both get the same per-recording registry key; the config object gets the
        /// backing-file folder and count limits; and the sink profile is locked with a stub file
        /// name. Any exception is caught and logged, so Build never sees a failure from here.
        /// </summary>
        private void SetSinkFile()
        {
            try
            {
                // The direct cast throws if the config object lacks IStreamBufferConfigure3, and
                // that exception lands in the catch below.
                IStreamBufferConfigure3 conf3 = (IStreamBufferConfigure3)new StreamBufferConfig();

                IStreamBufferInitialize init = conf3 as IStreamBufferInitialize;
                // InitRegKey must come first so that the subkey exists when OpenRegKey opens it.
                this.InitRegKey();
                this.OpenRegKey();

                if (init != null)
                {
                    // SetHKEY points the configuration object at the per-recording key, so the
                    // directory and backing-file counts set next are stored there rather than in
                    // the default stream buffer location.
                    int hr = init.SetHKEY(regKeyHandle);
                    if (hr != 0)
                    {
                        if (Logger != null)
                        {
                            Logger.Error("Unable to set IStreamBufferInitialize HKEY.");
                        }
                    }
                }

                // TempFolder is passed unchanged, even when null or empty; the same value later
                // decides whether a stub file name is built.
                int hr2 = conf3.SetDirectory(this.Settings.TempFolder);
                hr2 = conf3.SetNamespace(null);
                hr2 = conf3.SetBackingFileCount(Settings.BackingFileCountMinimum, Settings.BackingFileCountMaximum);

                IStreamBufferInitialize initSink;
                // The sink that receives the key is picked by UseSBE2 again, matching the one Init
                // created, so the config object and the sink share one registry location.
                if (this.UseSBE2)
                {
                    initSink = this.streamBufferSink2 as IStreamBufferInitialize;
                }
                else
                {
                    initSink = this.streamBufferSink as IStreamBufferInitialize;
                }

                if (initSink != null)
                {
                    hr2 = initSink.SetHKEY(this.regKeyHandle);
                    if (hr2 != 0)
                    {
                        if (Logger != null)
                        {
                            Logger.Error("Unable to set IStreamBufferInitialize HKEY.(2)");
                        }
                    }
                }

                this.CloseRegKey();

                // With a temp folder, the stub file is named after the recording ID inside that
                // folder. For example, TempFolder C:\Tmp and a RecordingID that formats as 7 give
                // C:\Tmp\7.sbe, which TimeshiftFilename then returns.
                if (!string.IsNullOrEmpty(this.Settings.TempFolder))
                {
                    string newPath = Settings.TempFolder;
                    if (!string.IsNullOrEmpty(newPath))
                    {
                        this.timeshiftFilename = System.IO.Path.Combine(newPath, string.Format("{0}.sbe", this.Settings.RecordingID.ToString()));

                        if (this.UseSBE2)
                        {
                            hr2 = this.streamBufferSink2.LockProfile(this.timeshiftFilename);
                        }
                        else
                        {
                            hr2 = this.streamBufferSink.LockProfile(this.timeshiftFilename);
                        }

                        // A failed lock is only logged; execution continues without any error
                        // reaching the caller.
                        if (hr2 != 0)
                        {
                            if (this.Logger != null)
                            {
                                this.Logger.Error("Unable to lock SBE profile.");
                            }
                        }
                    }
                }
                else
                {
                    // Without a folder, the profile is locked with a null file name, and
                    // timeshiftFilename keeps whatever value it held before.
                    if (this.UseSBE2)
                    {
                        hr2 = this.streamBufferSink2.LockProfile(null);
                    }
                    else
                    {
                        hr2 = this.streamBufferSink.LockProfile(null);
                    }

                    if (hr2 != 0)
                    {
                        if (this.Logger != null)
                        {
                            this.Logger.Error("Unable to lock SBE profile.");
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                if (this.Logger != null)
                {
                    this.Logger.Error(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// This method starts the video source.
        /// </summary>
        /// <returns>Success flag.</returns>
        public int Start()
        {
            // Unlike StartRecording, this never creates a recorder and never touches
            // RecordingActive. It returns -1 when no recorder exists or the call throws, and
            // otherwise the raw HRESULT.
            int hr = -1;
            try
            {
                if (this.recordControl != null)
                {
                    long lRefTime = 0;
                    hr = this.recordControl.Start(ref lRefTime);
                }
            }
            catch (Exception ex)
            {
                if (this.Logger != null)
                {
                    this.Logger.Error(ex.Message, ex);
                }
            }

            return hr;
        }

        /// <summary>
        /// This method stops the video source.
        /// </summary>
        /// <returns>Success flag.</returns>
        public int Stop()
        {
            // Mirrors Start: it returns -1 with no recorder or on an exception, and otherwise the
            // HRESULT of stopping at time 0. RecordingActive is left as it was.
            int hr = -1;
            try
            {
                if (this.recordControl != null)
                {
                    hr = this.recordControl.Stop(0);
                }
            }
            catch (Exception ex)
            {
                if (this.Logger != null)
                {
                    this.Logger.Error(ex.Message, ex);
                }
            }

            return hr;
        }

        /// <summary>
        /// This method clears DirectShow filter (stops and removes from the graph).
        /// </summary>
        /// <param name="dllCache">DLL file cache.</param>
        public void Clear(List<IntPtr> dllCache)
        {
            // Each release sits in its own try block, so a failure on one object still lets the
            // remaining objects be released.
            try
            {
                try
                {
                    if (this.streamBufferSink != null)
                    {
                        // ReleaseComObject drops this wrapper's reference to the COM sink. Setting
                        // the field to null afterwards makes a second Clear skip it, and makes
                        // dsStreamBufferSinkIntf return null.
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.streamBufferSink);
                        this.streamBufferSink = null;
                    }
                }
                catch (Exception ex)
                {
                    if (this.Logger != null)
                    {
                        this.Logger.Error(ex.Message, ex);
                    }
                }

                try
                {
                    if (this.streamBufferSink2 != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.streamBufferSink2);
                        this.streamBufferSink2 = null;
                    }
                }
                catch (Exception ex)
                {
                    if (this.Logger != null)
                    {
                        this.Logger.Error(ex.Message, ex);
                    }
                }

                try
                {
                    if (this.recordControl != null)
                    {
                        // The recorder is released after both sinks, and its field is set to null
                        // so StartRecording will no longer reuse it.
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.recordControl);
                        this.recordControl = null;
                    }
                }
                catch (Exception ex)
                {
                    if (this.Logger != null)
                    {
                        this.Logger.Error(ex.Message, ex);
                    }
                }

                try
                {
                    // The wrapper filters are cleared and disposed but their fields are kept, so a
                    // second Clear calls Clear and Dispose on them again. dllCache is passed
                    // through unchanged and is null when Clear is reached from Dispose.
                    this.videoEncoder.Clear(dllCache);
                    this.videoEncoder.Dispose();
                }
                catch (Exception ex)
                {
                    if (this.Logger != null)
                    {
                        this.Logger.Error(ex.Message, ex);
                    }
                }

                try
                {
                    this.audioEncoder.Clear(dllCache);
                    this.audioEncoder.Dispose();
                }
                catch (Exception ex)
                {
                    if (this.Logger != null)
                    {
                        this.Logger.Error(ex.Message, ex);
                    }
                }

                try
                {
                    this.additionalFilter.Clear(dllCache);
                    this.additionalFilter.Dispose();
                }
                catch (Exception ex)
                {
                    if (this.Logger != null)
                    {
                        this.Logger.Error(ex.Message, ex);
                    }
                }

                try
                {
                    this.sinkFilter.Clear(dllCache);
                    this.sinkFilter.Dispose();
                }
                catch (Exception ex)
                {
                    if (this.Logger != null)
                    {
                        this.Logger.Error(ex.Message, ex);
                    }
                }

                // IntfAvailable is reset only if the outer block reaches this point; because the
                // inner catches absorb each release error, that is the usual case.
                this.IntfAvailable = false;
            }
            catch (Exception ex)
            {
                if (this.Logger != null)
                {
                    this.Logger.Error(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// This method connects the audio source to the video encoder object.
        /// </summary>
        /// <param name="filterGraph">DirectShow filter graph.</param>
        /// <param name="outputPin">Source output pin.</param>
        /// <returns>0 if success.</returns>
        public int ConnectAudioIn(DirectShowLib.IFilterGraph2 filterGraph, IPin outputPin)
        {
            if (filterGraph == null)
            {
                return -1;
            }

            // Does not check AudioEnabled; it returns whatever the audio encoder's ConnectIn
            // returns for the given source pin.
            return this.audioEncoder.ConnectIn(filterGraph, outputPin, false);
        }

        /// <summary>
        /// This method connects the video source to video encoder object.
        /// </summary>
        /// <param name="filterGraph">DirectShow filter graph.</param>
        /// <param name="outputPin">Source output pin.</param>
        /// <returns>Success flag.</returns>
        public int ConnectVideoIn(DirectShowLib.IFilterGraph2 filterGraph, IPin outputPin)
        {
            if (filterGraph == null)
            {
                return -1;
            }

            // Same pattern as ConnectAudioIn, returning -1 for a null graph and otherwise the
            // video encoder's ConnectIn result.
            return this.videoEncoder.ConnectIn(filterGraph, outputPin, false);
        }
        #region IDisposable Members

        /// <summary>
        /// Releases the encoder resources.
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) runs Clear, and SuppressFinalize then keeps the finalizer from running
            // it again.
            this.Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This method implements IDisposable interface, called from dispose.
        /// </summary>
        /// <param name="disposing">Disposing flag.</param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                // disposing is not consulted, so the explicit path and the finalizer path run the
                // same Clear, and the disposed flag lets only the first call do so. disposed is
                // set after Clear, so if Clear throws into the catch, the flag stays false and a
                // later call tries again.
                switch (!this.disposed ? true : false)
                {
                    case true:
                        {
                            this.Clear(null);
                        }
                        break;
                }

                this.disposed = true;
            }
            catch (Exception ex)
            {
                if (this.Logger != null)
                {
                    this.Logger.Error(ex.Message, ex);
                }
            }
        }
        private void ApplyAACSettings(VisioForge.MediaFramework.Interfaces.IVFAACEncoder intf)
        {
            // Without the AAC configuration interface, no audio settings are applied.
            if (intf == null)
            {
                return;
            }

            // SSR is rewritten to LC inside the shared Settings object itself, so the change
            // persists for later builds and for anyone reading Settings.
            if (this.Settings.EncodingSettings.Audio_AAC.Object == VFAACObject.SSR)
            {
                this.Settings.EncodingSettings.Audio_AAC.Object = VFAACObject.LC;
                if (Logger != null)
                {
                    Logger.Error("AAC encoder SSR object mode currently not supported. Please use any other mode.");
                }
            }

            // Values are sent in the order output format, profile, bitrate. The bitrate is scaled
            // by 1000, so a setting of 128 reaches the filter as 128000.
            intf.SetOutputFormat((uint)this.Settings.EncodingSettings.Audio_AAC.Output);
            intf.SetProfile((uint)this.Settings.EncodingSettings.Audio_AAC.Object);
            intf.SetBitRate((uint)(this.Settings.EncodingSettings.Audio_AAC.Bitrate * 1000));
        }

        private void ApplyH264SettingsV10(VisioForge.MediaFramework.Interfaces.IIntelConfigureVideoEncoder intf)
        {
            if (intf == null)
            {
                return;
            }

            // Reads the encoder's current parameters first, so any field not overwritten here
            // keeps the filter's own value; the whole block is written back with SetParams2 at the
            // end.
            VisioForge.MediaFramework.Interfaces.IntelVideoEncoderParams parms;
            intf.GetParams(out parms);
            parms.profile_idc = this.Settings.EncodingSettings.Video.Profile;
            parms.level_idc = this.Settings.EncodingSettings.Video.Level;

            // IDR_Period becomes the GOP size and P_Period the reference distance. Both are cast
            // to uint, so in the default unchecked context a negative setting wraps to a large
            // value.
            parms.ps_control.GopPicSize = (uint)this.Settings.EncodingSettings.Video.IDR_Period;
            parms.ps_control.GopRefDist = (uint)this.Settings.EncodingSettings.Video.P_Period;

            // When BitrateAuto is on, 0 is sent whatever Bitrate holds; otherwise Bitrate goes
            // through unchanged.
            parms.rc_control.bitrate = this.Settings.EncodingSettings.Video.BitrateAuto ? 0 : (uint)this.Settings.EncodingSettings.Video.Bitrate;
            parms.ps_control.BufferSizeInKB = (uint)this.Settings.EncodingSettings.Video.VBV_BufferSize;

            // auto sets pc_control to 0, and any PictureType outside these four cases leaves the
            // value read from the filter in place.
            switch (this.Settings.EncodingSettings.Video.PictureType)
            {
                case VFH264PictureType.auto:
                    parms.pc_control = 0;
                    break;
                case VFH264PictureType.frame:
                    parms.pc_control = VisioForge.MediaFramework.Interfaces.IntelVideoEncoderPCControl.PC_FRAME;
                    break;
                case VFH264PictureType.tff:
                    parms.pc_control = VisioForge.MediaFramework.Interfaces.IntelVideoEncoderPCControl.PC_FIELD_TFF;
                    break;
                case VFH264PictureType.bff:
                    parms.pc_control = VisioForge.MediaFramework.Interfaces.IntelVideoEncoderPCControl.PC_FIELD_BFF;
                    break;
            }

            // The settings enum is shifted by one, so a RateControl whose integer value is 0
            // becomes rc_method 1, 1 becomes 2, and so on.
            parms.rc_control.rc_method = (VisioForge.MediaFramework.Interfaces.IntelVideoEncoderRCMethod)((int)this.Settings.EncodingSettings.Video.RateControl + 1);

            parms.preset = this.Settings.EncodingSettings.Video.Preset;
            parms.target_usage = this.Settings.EncodingSettings.Video.TargetUsage;
            intf.SetParams2(parms);
        }

        private void ApplyEncodingSettings()
        {
            // Returns without touching either filter when EncodingSettings is null, but Settings
            // itself must be non-null or this line throws. Each filter is configured only if its
            // COM object exposes the expected interface, and the AAC filter only when AudioEnabled
            // is set.
            if (this.Settings.EncodingSettings == null)
            {
                return;
            }

            var h264 = this.videoEncoder.Filter as VisioForge.MediaFramework.Interfaces.IIntelConfigureVideoEncoder;
            if (h264 != null)
            {
                this.ApplyH264SettingsV10(h264);
            }

            if (this.AudioEnabled)
            {
                var aac = this.audioEncoder.Filter as VisioForge.MediaFramework.Interfaces.IVFAACEncoder;
                if (aac != null)
                {
                    this.ApplyAACSettings(aac);
                }
            }
        }

        /// <summary>
        /// This method initializes all filters required for SBE capture.
        /// </summary>
        /// <param name="filterGraph">DirectShow filter graph.</param>
        /// <returns>True if success.</returns>
        public bool Init(DirectShowLib.IFilterGraph2 filterGraph)
        {
            this.sinkFilter.Name = "StreamBufferSink";

            // Any OS whose major version is 5 or lower is forced onto the original sink,
            // regardless of what the caller set in UseSBE2.
            if (Environment.OSVersion.Version.Major <= 5)
            {
                this.UseSBE2 = false;
            }

            if (this.UseSBE2)
            {
                this.streamBufferSink2 = (IStreamBufferSink2)new StreamBufferSink2();

                if (this.streamBufferSink2 == null)
                {
                    if (this.Logger != null)
                    {
                        this.Logger.Error("Unable to init SBE sink filter.");
                    }

                    return false;
                }

                // sinkFilter wraps the very COM object stored in the sink field, so the sink
                // interface and the graph filter are one object.
                this.sinkFilter.Filter = (IBaseFilter)this.streamBufferSink2;
            }
            else
            {
                this.streamBufferSink = (IStreamBufferSink)new StreamBufferSink();

                if (this.streamBufferSink == null)
                {
                    if (this.Logger != null)
                    {
                        this.Logger.Error("Unable to init SBE sink filter.");
                    }

                    return false;
                }

                this.sinkFilter.Filter = (IBaseFilter)this.streamBufferSink;
            }

            // The sink joins the graph before either encoder is created, and the HRESULT of
            // AddFilter is not checked.
            filterGraph.AddFilter(this.sinkFilter.Filter, this.sinkFilter.Name);

            this.videoEncoder.Name = "H264 Encoder v10";
            // If the H.264 encoder cannot be created, Init returns false, by which point the sink
            // is already in the graph.
            if (!this.videoEncoder.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFH264EncoderV10))
            {
                if (this.Logger != null)
                {
                    this.Logger.Error("Unable to init video codec: " + this.videoEncoder.Name);
                }
                return false;
            }

            // A failed AAC encoder is only logged, and Init still returns true. AudioEnabled stays
            // set, so Build still attempts to configure and connect audio.
            if (this.AudioEnabled)
            {
                this.audioEncoder.Name = "AAC v10";
                if (!this.audioEncoder.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFAACEncoderV10))
                {
                    if (this.Logger != null)
                    {
                        this.Logger.Error("Unable to initialize audio encoder.: " + this.audioEncoder.Name);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// This method initializes all needed SBE interfaces and save the link globally.
        /// </summary>
        /// <returns>True if success.</returns>
        public bool InitIntf()
        {
            // Availability depends only on whether Init created either sink, and no interface is
            // queried here. The flag is reset to false first, so a call after Clear reports false.
            IntfAvailable = false;

            if (this.streamBufferSink != null || this.streamBufferSink2 != null)
            {   // Interface should be available...
                IntfAvailable = true;

                return true;
            }

            return false;
        }

        public int ChangeFilename(string filename)
        {
            // Ignores filename and always returns -1; the recording file is instead taken from
            // RecordingFilename when StartRecording first creates the recorder.
            return -1;
        }
        #endregion
    }
}
