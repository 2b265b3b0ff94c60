/*
 * Connects an H.264 video encoder and an optional AAC audio encoder to a DirectShow Stream Buffer
 * Engine sink, and records the buffered content to a file. The calls must come in order. Init
 * creates the sink, adds it to the graph and creates the encoder filters. ConnectVideoIn and
 * ConnectAudioIn attach upstream pins. Build applies encoder settings, connects the encoders to
 * the sink and configures the sink's storage, then StartRecording and StopRecording control a
 * recorder made from the sink. The storage settings go through a per-recording registry key whose
 * raw handle lives in _key only while SetSinkFile runs. Clear and Dispose release every COM object
 * and filter wrapper.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using DirectShowLib.SBE;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Represents the stream buffer engine encoder.
    /// </summary>
    public partial class DSSBEEncoder : DSMostSimpleBaseFilter, IVFAVEncoder, IDisposable
    {
        /// <summary>
        /// Root handle given to RegOpenKeyEx. unchecked is needed because the constant is larger
        /// than int.MaxValue, so it is stored as its negative two's-complement value.
        /// </summary>
        private static readonly IntPtr HKEY_CURRENT_USER = new IntPtr(unchecked((int)0x80000001));

        private const int STANDARD_RIGHTS_READ = 0x20000;

        private const int KEY_QUERY_VALUE = 0x0001;

        /// <summary>
        /// Access mask given to RegOpenKeyEx so that the handle passed to the SBE objects can both
        /// read and write values under the key.
        /// </summary>
        private const int KEY_ALL_ACCESS = 0xF003F;

        /// <summary>
        /// Set by Init only when SBE2 is off; otherwise it stays null and _dsStreamBufferSinkIntf2
        /// is used instead.
        /// </summary>
        private IStreamBufferSink _dsStreamBufferSinkIntf;

        private IStreamBufferSink2 _dsStreamBufferSinkIntf2;

        /// <summary>
        /// Created lazily by CreateRecording on the first StartRecording, reused by later Start and
        /// Stop calls, and released in Clear.
        /// </summary>
        private IStreamBufferRecordControl _recordBuilder;

        private readonly DSSimpleBaseFilter _video_encoder = new DSSimpleBaseFilter();

        private readonly DSSimpleBaseFilter _audio_encoderDS = new DSSimpleBaseFilter();

        private readonly DSSimpleBaseFilter _audio_encoder = new DSSimpleBaseFilter();

        /// <summary>
        /// Wraps the sink filter itself. Build connects the encoder outputs into it, and Init names
        /// it and adds it to the graph.
        /// </summary>
        private readonly DSSimpleBaseFilter _muxDS = new DSSimpleBaseFilter();

        /// <summary>
        /// Path of the subkey under HKEY_CURRENT_USER, built from Settings.RecordingID in
        /// InitRegKey.
        /// </summary>
        private string _regKeyName;

        /// <summary>
        /// Set only when Settings.TempFolder is non-empty; otherwise it keeps its previous value,
        /// which is null before the first Build.
        /// </summary>
        private string _timeshiftFilename;

        /// <summary>
        /// Native key handle, opened by OpenRegKey and closed by CloseRegKey, both inside
        /// SetSinkFile.
        /// </summary>
        private IntPtr _key;

        /// <summary>
        /// Makes a second Dispose call a no-op so Clear runs once through Dispose.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// Gets the stream buffer sink interface if created.
        /// </summary>
        /// <value>The stream buffer sink interface if created.</value>
        public IStreamBufferSink dsStreamBufferSinkIntf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns whichever sink Init created, checking the original sink first.
                // CreateRecording goes through this property, so recording works in either mode.
                if (_dsStreamBufferSinkIntf != null)
                {
                    return _dsStreamBufferSinkIntf;
                }

                if (_dsStreamBufferSinkIntf2 == null)
                {
                    return null;
                }

                return _dsStreamBufferSinkIntf2;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use SBE2].
        /// </summary>
        public bool UseSBE2 { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether [audio enabled].
        /// </summary>
        /// <value><c>true</c> if [audio enabled]; otherwise, <c>false</c>.</value>
        public bool AudioEnabled { get; set; }

        /// <summary>
        /// Gets or sets the settings.
        /// </summary>
        public TimeshiftSettings Settings { get; set; }

        /// <summary>
        /// Gets a value indicating whether interface avalable.
        /// </summary>
        public bool IntfAvailable { get; private set; }

        /// <summary>
        /// Gets the name of the reg key.
        /// </summary>
        public string RegKeyName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _regKeyName;
            }
        }

        /// <summary>
        /// Gets the timeshift filename.
        /// </summary>
        public string TimeshiftFilename
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _timeshiftFilename;
            }
        }

        /// <summary>
        /// Gets or sets the recording filename.
        /// </summary>
        public string RecordingFilename { get; set; }

        /// <summary>
        /// Must run after Init and after the encoder inputs are connected. It returns false if the
        /// graph is null or a connection fails, but SetSinkFile only logs its own failures, so true
        /// does not prove the sink profile was locked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Build(IFilterGraph2 filterGraph)
        {
            if (filterGraph == null)
            {
                return false;
            }

            // Settings are pushed to the encoders before anything is connected to the sink.
            ApplyEncodingSettings();

            if (_muxDS.ConnectInX(filterGraph, 1, _video_encoder, 1) != 0)
            {
                Logger?.Error("Unable to connect video encoder.");

                return false;
            }

            // Audio is connected only when AudioEnabled, matching Init, which creates the audio
            // encoder only in that case.
            if (AudioEnabled)
            {
                if (_muxDS.ConnectInX(filterGraph, 2, _audio_encoderDS, 1) != 0)
                {
                    Logger?.Error("Unable to connect audio encoder.");

                    return false;
                }
            }

            // Runs last because locking the sink profile fixes the streams that are connected to
            // the sink at that moment.
            SetSinkFile();
            return true;
        }

        /// <summary>
        /// Gets a value indicating whether recording is in progress.
        /// </summary>
        /// <value><c>true</c> if recording active; otherwise, <c>false</c>.</value>
        public bool RecordingActive { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        /// <summary>
        /// Starts recording.
        /// </summary>
        /// <returns>If function succeeds, true is returned. Otherwise, false is returned.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool StartRecording()
        {
            // Creates the recorder on first use. RecordingFilename must be set before the first
            // call because it is read only here.
            if (_recordBuilder == null)
            {
                CreateRecording();
            }

            // Checked again because CreateRecording leaves the field null when creation fails or
            // the returned object lacks the record-control interface.
            if (_recordBuilder == null)
            {
                return false;
            }

            long dummy = 0;
            // A start time of zero is passed by reference. The call's result code decides the
            // return value.
            var res = _recordBuilder.Start(ref dummy);

            RecordingActive = true;

            return res == 0;
        }

        /// <summary>
        /// Stops recording.
        /// </summary>
        /// <returns>If function succeeds, true is returned. Otherwise, false is returned.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool StopRecording()
        {
            // Without a recorder there is nothing to stop. A stopped recorder is kept, so a later
            // StartRecording reuses the same recorder and file.
            if (_recordBuilder == null)
            {
                return false;
            }

            long dummy = 0;
            var res = _recordBuilder.Stop(dummy);

            RecordingActive = false;

            return res == 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CreateRecording()
        {
            // Needs a sink from Init. If neither sink exists, the property returns null and this
            // call throws, and StartRecording does not catch it.
            if (dsStreamBufferSinkIntf.CreateRecorder(this.RecordingFilename, RecordingType.Content, out object streamit) == 0)
            {
                // The cast with as yields null if the object lacks the interface, and
                // StartRecording then returns false.
                _recordBuilder = streamit as IStreamBufferRecordControl;

                return true;
            }
            else
            {
                Logger?.Error("Unable to create recorder for SBE.");

                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitRegKey()
        {
            // Each RecordingID gets its own key. For example, an ID that prints as 7 gives
            // Software\VFSBE\7 under HKEY_CURRENT_USER.
            this._regKeyName = string.Format(@"Software\VFSBE\{0}", this.Settings.RecordingID.ToString());

            // CreateSubKey creates the key or opens it if it exists. The managed handle is closed
            // at once because only the key's existence matters here; OpenRegKey opens the native
            // handle that SetHKEY needs.
            RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(_regKeyName, RegistryKeyPermissionCheck.ReadWriteSubTree);
            regKey?.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenRegKey()
        {
            // Opens the key with read and write access. The handle is kept in _key so both SetHKEY
            // calls can use it until CloseRegKey runs.
            RegOpenKeyEx(HKEY_CURRENT_USER, _regKeyName, 0, KEY_ALL_ACCESS, out _key); //--- Open it ---
        }

        /// <summary>
        /// After closing, _key still holds the old handle value, so it must not be used again until
        /// OpenRegKey runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseRegKey()
        {
            RegCloseKey(_key);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetSinkFile()
        {
            IStreamBufferInitialize streambufferinit = null;
            int nError;

            try
            {
                // Creating or casting the config object throws on failure, and the catch below
                // logs the exception and skips the rest of the setup.
                var sbeConfig = (IStreamBufferConfigure3)new StreamBufferConfig();
                var streambufferinit0 = sbeConfig as IStreamBufferInitialize;

                // The key must exist before it is opened, because RegOpenKeyEx does not create
                // missing keys.
                InitRegKey();
                OpenRegKey();

                if (streambufferinit0 != null)
                {
                    // Gives the config object the per-recording key, so the directory, namespace
                    // and backing-file settings below are stored there.
                    nError = streambufferinit0.SetHKEY(_key);

                    if (nError != 0)
                    {
                        Logger?.Error("Unable to set IStreamBufferInitialize HKEY.");
                    }
                }

                // These result codes are overwritten before they are checked. Only the LockProfile
                // result below is logged.
                nError = sbeConfig.SetDirectory(this.Settings.TempFolder);
                nError = sbeConfig.SetNamespace(null);

                // Limits how many backing files the buffer keeps, using the minimum and maximum
                // from Settings.
                nError = sbeConfig.SetBackingFileCount(this.Settings.BackingFileCountMinimum, this.Settings.BackingFileCountMaximum);

                // The sink gets the same key so it reads the configuration written just above.
                // This is why the config calls come before this step.
                if (UseSBE2)
                {
                    streambufferinit = _dsStreamBufferSinkIntf2 as IStreamBufferInitialize;
                }
                else
                {
                    streambufferinit = _dsStreamBufferSinkIntf as IStreamBufferInitialize;
                }

                if (streambufferinit != null)
                {
                    nError = streambufferinit.SetHKEY(_key);

                    if (nError != 0)
                    {
                        Logger?.Error("Unable to set IStreamBufferInitialize HKEY.(2)");
                    }
                }

                // Closed once both SetHKEY calls are done. Nothing after this point uses _key.
                CloseRegKey();

                if (!string.IsNullOrEmpty(this.Settings.TempFolder))
                {
                    string temp = this.Settings.TempFolder;

                    // For example, TempFolder D:\sbe and a RecordingID that prints as 3 give
                    // D:\sbe\3.sbe.
                    _timeshiftFilename = Path.Combine(temp, string.Format("{0}.sbe", Settings.RecordingID.ToString()));

                    if (UseSBE2)
                    {
                        nError = _dsStreamBufferSinkIntf2.LockProfile(_timeshiftFilename);
                    }
                    else
                    {
                        nError = _dsStreamBufferSinkIntf.LockProfile(_timeshiftFilename);
                    }
                }
                else
                {
                    if (UseSBE2)
                    {
                        // With no TempFolder, a null name is passed and _timeshiftFilename is left
                        // unchanged.
                        nError = _dsStreamBufferSinkIntf2.LockProfile(null);
                    }
                    else
                    {
                        nError = _dsStreamBufferSinkIntf.LockProfile(null);
                    }
                }

                // nError holds only the LockProfile result here, because every branch above
                // assigns it.
                if (nError != 0)
                {
                    Logger?.Error("Unable to lock SBE profile.");
                }
            }
            catch (Exception ex)
            {
                Logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Start SBE encoder.
        /// </summary>
        /// <returns>Result code.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Start()
        {
            // Unlike StartRecording, this neither creates the recorder nor changes
            // RecordingActive. It returns the recorder's code, or -1 if there is no recorder or
            // the call throws.
            try
            {
                if (_recordBuilder != null)
                {
                    long dummy = 0;

                    return _recordBuilder.Start(ref dummy);
                }
            }
            catch (Exception ex)
            {
                Logger?.Error(ex.Message, ex);
            }

            return -1;
        }

        /// <summary>
        /// Stop SBE encoder.
        /// </summary>
        /// <returns>Result code.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Stop()
        {
            try
            {
                if (_recordBuilder != null)
                {
                    // The stop time passed is zero. Like Start, this leaves the recorder in place.
                    var res = _recordBuilder.Stop(0);
                    return res;
                }
            }
            catch (Exception ex)
            {
                Logger?.Error(ex.Message, ex);
            }

            return -1;
        }

        /// <summary>
        /// Clear the resources.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear(List<IntPtr> dllCache)
        {
            // Each object is released in its own try block, so one failure is logged without
            // skipping the rest. Fields are set to null so that a repeat call skips objects
            // already released.
            try
            {
                try
                {
                    if (_dsStreamBufferSinkIntf != null)
                    {
                        Marshal.ReleaseComObject(_dsStreamBufferSinkIntf);
                        _dsStreamBufferSinkIntf = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Error(ex.Message, ex);
                }

                try
                {
                    if (_dsStreamBufferSinkIntf2 != null)
                    {
                        Marshal.ReleaseComObject(_dsStreamBufferSinkIntf2);
                        _dsStreamBufferSinkIntf2 = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Error(ex.Message, ex);
                }

                try
                {
                    if (_recordBuilder != null)
                    {
                        Marshal.ReleaseComObject(_recordBuilder);
                        _recordBuilder = null;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Error(ex.Message, ex);
                }

                try
                {
                    // dllCache is passed through to each wrapper's Clear; Dispose passes null.
                    _video_encoder.Clear(dllCache);
                    _video_encoder.Dispose();
                }
                catch (Exception ex)
                {
                    Logger?.Error(ex.Message, ex);
                }

                try
                {
                    _audio_encoderDS.Clear(dllCache);
                    _audio_encoderDS.Dispose();
                }
                catch (Exception ex)
                {
                    Logger?.Error(ex.Message, ex);
                }

                try
                {
                    _audio_encoder.Clear(dllCache);
                    _audio_encoder.Dispose();
                }
                catch (Exception ex)
                {
                    Logger?.Error(ex.Message, ex);
                }

                try
                {
                    _muxDS.Clear(dllCache);
                    _muxDS.Dispose();
                }
                catch (Exception ex)
                {
                    Logger?.Error(ex.Message, ex);
                }

                // Reset so that InitIntf reports again whether a sink exists.
                IntfAvailable = false;
            }
            catch (Exception ex)
            {
                Logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Connect audio in.
        /// </summary>
        /// <param name="filterGraph">Filter graph interface.</param>
        /// <param name="outputPin">Output pin.</param>
        /// <returns>Result code.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ConnectAudioIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            // Connects an upstream pin to the audio encoder, which Init creates only when
            // AudioEnabled. Returns -1 for a null graph, otherwise the wrapper's result code.
            if (filterGraph != null)
            {
                return _audio_encoderDS.ConnectIn(filterGraph, outputPin, false, false, null);
            }

            return -1;
        }

        /// <summary>
        /// Connect video in.
        /// </summary>
        /// <param name="filterGraph">Filter graph interface.</param>
        /// <param name="outputPin">Output pin.</param>
        /// <returns>Result code.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ConnectVideoIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            // Connects an upstream pin to the video encoder. Returns -1 for a null graph.
            if (filterGraph != null)
            {
                return _video_encoder.ConnectIn(filterGraph, outputPin, false, false, null);
            }

            return -1;
        }

        /// <summary>
        /// Dispose the resources.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose the resources.
        /// </summary>
        /// <param name="disposing">Dispose managed resources if true.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            // Clear runs whatever the disposing flag is. Exceptions are logged, and disposedValue
            // stays false if Clear throws.
            try
            {
                if (!disposedValue)
                {
                    Clear(null);

                    disposedValue = true;
                }
            }
            catch (Exception ex)
            {
                Logger?.Error(ex.Message, ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyAACSettings(IVFAACEncoder intf)
        {
            if (intf == null)
            {
                return;
            }

            // SSR is rejected by writing Low back into the shared Settings object, so the change
            // persists for later builds.
            if (this.Settings.EncodingSettings.Audio_AAC.Object == VFAACObject.SSR)
            {
                Logger?.Error("AAC encoder SSR object mode currently not supported. Please use any other mode.");

                Settings.EncodingSettings.Audio_AAC.Object = VFAACObject.Low;
            }

            intf.SetOutputFormat((uint)Settings.EncodingSettings.Audio_AAC.Output);

            intf.SetProfile((uint)Settings.EncodingSettings.Audio_AAC.Object);

            // The settings bitrate is scaled by 1000, so a value of 128 is sent as 128000.
            intf.SetBitRate((uint)(this.Settings.EncodingSettings.Audio_AAC.Bitrate * 1000));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyH264SettingsV10(IIntelConfigureVideoEncoder intf)
        {
            if (intf == null)
            {
                return;
            }

            // Reads the encoder's current parameters first, so fields not set below keep their
            // values when SetParams2 writes the structure back.
            intf.GetParams(out var intel_params);

            intel_params.profile_idc = this.Settings.EncodingSettings.Video.Profile;

            intel_params.level_idc = this.Settings.EncodingSettings.Video.Level;

            intel_params.preset = this.Settings.EncodingSettings.Video.Preset;

            // The enum values are offset by one, so a RateControl whose underlying value is 0 is
            // sent as method value 1.
            intel_params.rc_control.rc_method = (IntelVideoEncoderRCMethod)((int)this.Settings.EncodingSettings.Video.RateControl + 1);

            if (this.Settings.EncodingSettings.Video.BitrateAuto)
            {
                // Zero is sent when BitrateAuto is set, and the Bitrate setting is ignored.
                intel_params.rc_control.bitrate = 0;
            }
            else
            {
                intel_params.rc_control.bitrate = (uint)this.Settings.EncodingSettings.Video.Bitrate;
            }

            intel_params.target_usage = this.Settings.EncodingSettings.Video.TargetUsage;

            // IDR_Period sets the GOP size, P_Period the reference distance and VBV_BufferSize the
            // buffer size in KB.
            intel_params.ps_control.GopPicSize = (uint)this.Settings.EncodingSettings.Video.IDR_Period;

            intel_params.ps_control.GopRefDist = (uint)this.Settings.EncodingSettings.Video.P_Period;

            intel_params.ps_control.BufferSizeInKB = (uint)this.Settings.EncodingSettings.Video.VBV_BufferSize;

            // Any picture type not listed leaves pc_control as read from the encoder.
            switch (this.Settings.EncodingSettings.Video.PictureType)
            {
                case VFH264PictureType.Frame:
                    intel_params.pc_control = IntelVideoEncoderPCControl.PC_FRAME;
                    break;

                case VFH264PictureType.TFF:
                    intel_params.pc_control = IntelVideoEncoderPCControl.PC_FIELD_TFF;
                    break;

                case VFH264PictureType.Auto:
                    intel_params.pc_control = 0;
                    break;

                case VFH264PictureType.BFF:
                    intel_params.pc_control = IntelVideoEncoderPCControl.PC_FIELD_BFF;
                    break;
            }

            intf.SetParams2(intel_params);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyEncodingSettings()
        {
            // Settings itself must be non-null. A null EncodingSettings leaves both encoders at
            // their own defaults.
            if (Settings.EncodingSettings == null)
            {
                return;
            }

            // A video filter without the Intel configuration interface is skipped without logging.
            var intf = _video_encoder.Filter as IIntelConfigureVideoEncoder;

            if (intf != null)
            {
                ApplyH264SettingsV10(intf);
            }

            if (AudioEnabled)
            {
                var audio_intf = _audio_encoderDS.Filter as IVFAACEncoder;

                if (audio_intf != null)
                {
                    ApplyAACSettings(audio_intf);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Init(IFilterGraph2 filterGraph)
        {
            // The name is used both when adding the sink to the graph and in log messages.
            _muxDS.Name = "StreamBufferSink";

            // An OS major version of 5 or lower forces the original sink, overriding any UseSBE2
            // value set by the caller.
            if (Environment.OSVersion.Version.Major <= 5)
            {
                UseSBE2 = false;
            }

            if (UseSBE2)
            {
                _dsStreamBufferSinkIntf2 = (IStreamBufferSink2)new StreamBufferSink2();

                if (_dsStreamBufferSinkIntf2 == null)
                {
                    Logger?.Error("Unable to init SBE sink filter.");
                    return false;
                }

                // The sink is both the SBE interface and the DirectShow filter, so the same COM
                // object is cast to IBaseFilter.
                _muxDS.Filter = (IBaseFilter)_dsStreamBufferSinkIntf2;
            }
            else
            {
                _dsStreamBufferSinkIntf = (IStreamBufferSink)new StreamBufferSink();

                if (_dsStreamBufferSinkIntf == null)
                {
                    Logger?.Error("Unable to init SBE sink filter.");
                    return false;
                }

                _muxDS.Filter = (IBaseFilter)_dsStreamBufferSinkIntf;
            }

            filterGraph.AddFilter(_muxDS.Filter, _muxDS.Name);

            _video_encoder.Name = "H264 Encoder v10";

            // A failed video encoder makes Init return false, after the sink has already been
            // added to the graph.
            if (!_video_encoder.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFH264EncoderV10))
            {
                Logger?.Error("Unable to init video codec: " + _video_encoder.Name);
                return false;
            }

            // Without audio, no audio encoder is created, and ConnectAudioIn must not be used.
            if (!AudioEnabled)
            {
                return true;
            }

            _audio_encoderDS.Name = "AAC v10";

            // An audio encoder failure is only logged, and Init still returns true.
            if (!_audio_encoderDS.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFAACEncoderV10))
            {
                Logger?.Error("Unable to initialize audio encoder.: " + _audio_encoderDS.Name);
            }

            return true;
        }

        /// <summary>
        /// Initializes the SBE interfaces.
        /// </summary>
        /// <returns>If function succeeds, true is returned. Otherwise, false is returned.</returns>
        public bool InitIntf()
        {
            // Reports whether Init created either sink, and stores the answer in IntfAvailable.
            if (_dsStreamBufferSinkIntf != null ||
                _dsStreamBufferSinkIntf2 != null)
            {
                IntfAvailable = true;
                return true;
            }
            else
            {
                IntfAvailable = false;
                return false;
            }
        }

        /// <summary>
        /// Changes output filename.
        /// </summary>
        /// <param name="filename">Output filename.</param>
        /// <returns>If function succeeds, true is returned. Otherwise, false is returned.</returns>
        public int ChangeFilename(string filename)
        {
            return -1;
        }
    
        /// <summary>
        /// Native registry calls are used because SetHKEY needs a raw key handle rather than a
        /// RegistryKey.
        /// </summary>
        [DllImport("advapi32.dll")]
        private static extern int RegCloseKey(IntPtr hKey);

        /// <summary>
        /// CharSet.Unicode makes the runtime bind to the wide-character RegOpenKeyExW and pass the
        /// subkey path as UTF-16.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegOpenKeyEx(IntPtr hKey, string subKey, int options, int samDesired, out IntPtr phkResult);
}
}
