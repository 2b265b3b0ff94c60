/*
 * Sets up and tears down a media player's state and keeps its per-stream audio settings. CoreInit
 * gives the settings their starting values, configures NLog through InitNLog, and collects the
 * names of DirectShow audio renderers. Dispose calls UnInitalize, then releases the audio effect
 * objects, the last-frame bitmap and the graph event worker. Balance values are stored in eight
 * numbered fields, and Audio_Balance_Set also pushes a value to one of four basic-audio renderer
 * interfaces. Additional stream filenames collect in a list, and the device names are filtered
 * when read; the public methods catch every exception and fall back to doing nothing or returning
 * zero or an empty list.
 */
namespace VisioForge.Controls.MediaPlayer
{
    #region Usings

    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using DirectShowLib;
    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Shared.MFP;
    using VisioForge.Shared;
    using VisioForge.Tools.MediaInfo;
    using VisioForge.Types;
    using VisioForge.Types.OutputFormat;
    using NLog;
    using NLog.Config;
    using NLog.Targets;

    #endregion

    public sealed partial class MediaPlayerSlave : System.IDisposable
    {
        #region Methods

        /// <summary>
        ///     Init NLog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitNLog()
        {
            // Any failure while building or installing the configuration lands in the catch, which
            // leaves _loggingConfigured false and only reports through the error event.
            try
            {
                var config = new LoggingConfiguration(); 

                // The target routes each log record to a method named Error on this instance, so
                // logging output goes back into the player itself.
                var debugTarget = new NLogNonStaticMethodTarget(this) { MethodName = "Error" }; 

                // In debug mode, records from Debug level upward reach the target; otherwise only
                // Warn and above do.
                if (Debug_Mode)
                {
                    // The two parameters, rendered from ${level} and ${message}, become the
                    // arguments of the Error call in that order.
                    debugTarget.Parameters.Add(new MethodCallParameter { Layout = "${level}" });
                    debugTarget.Parameters.Add(new MethodCallParameter { Layout = "${message}" });
                    config.AddTarget("m_debug", debugTarget);
                    // The "*" pattern makes the rule apply to every logger name.
                    config.LoggingRules.Add(new LoggingRule("*", LogLevel.Debug, debugTarget));
                }
                else
                {
                    var errorTarget = new NLogNonStaticMethodTarget(this) { MethodName = "Error" };

                    errorTarget.Parameters.Add(new MethodCallParameter { Layout = "${level}" });
                    errorTarget.Parameters.Add(new MethodCallParameter { Layout = "${message}" });
                    config.AddTarget("m_error", errorTarget);

                    config.LoggingRules.Add(new LoggingRule("*", LogLevel.Warn, errorTarget));
                }

                // Assigning LogManager.Configuration replaces NLog's process-wide configuration,
                // so it affects all loggers in the process, not only this player's.
                LogManager.Configuration = config;

                // Reached only when every step above succeeded.
                this._loggingConfigured = true;
            }
            catch
            {
               // The handler is optional; with no subscriber the failure passes silently.
               if (this._onErrorEvent != null)
                {
                    this._onErrorEvent(this, new VisioForge.Types.ErrorsEventArgs(DebugLevel.Debug_Errors, "Unable to init NLog. Error reporting disabled."));
                }
            }
        }

        /// <summary>
        ///     Core initialize.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CoreInit()
        {
            this.Video_Sample_Grabber_UseForVideoEffects = true;

            // InitNLog reads Debug_Mode at this point, before the assignment to Debug_Mode further
            // down in this method.
            this.InitNLog();

            // Values assigned before the try block stand if that block fails early; where it
            // reaches its own assignments, those replace these, so Video_Renderer ends as None,
            // Audio_Play as true, both stream-present flags as true and the aspect ratio as 16 by
            // 9.
            this._customAudioEffectClsids = new List<Guid>();
            this.Video_Stream_Index = 0;
            this.Video_Renderer = VFVideoRendererInternal.VideoRenderer;
            this.Video_Renderer_Stretch = false;
            this.Video_Renderer_Flip_Vertical = false;
            this.Video_Renderer_Flip_Horizontal = false;
            this.Frame_Save_ZoomRatio = 0.0;
            this.Frame_Save_Resize_Width = 0;
            this.Frame_Save_Resize_Height = 0;
            this.Frame_Save_Resize = false;
            this._sourceFilename = string.Empty;
            this.Debug_Mode = false;
            this.Audio_Effects_Enabled = false;
            this.Audio_Play = false;
            this.Audio_Output_Device = string.Empty;
            this.Video_Renderer_Aspect_Ratio_Y = 0;
            this.Video_Renderer_Aspect_Ratio_X = 0;
            this.Video_Renderer_Aspect_Ratio_Override = false;
            this.Loop = false;
            this.Video_Effects_Enabled = false;
            this.Source_Stream_VideoPresent = false;
            this.Source_Stream_AudioPresent = false;
            this.Selection_Stop = 0;
            this.Selection_Start = 0;
            this.Selection_Active = false;
            Video_Renderer_Deinterlace_UseDefault = false;
            Video_Renderer_Deinterlace_Mode = string.Empty;
            this.Source_Stream_Size = 0;
            this.Video_Sample_Grabber_UseForVideoEffects = true;
            this._mediaInfo = new MediaInfoNV();
            this._graphEventWorker = new VFEventWorker();
            this.uYEVqV04j9 = IntPtr.Zero;
            this.FilenamesOrURL = new List<string>();

            // Everything here, device enumeration included, sits behind an empty catch; an
            // exception leaves later fields unassigned, so lists and effect objects can stay null,
            // and the other methods absorb the resulting errors in their own catches.
            try
            {
                this.Video_Renderer_Flip_Horizontal = false;
                this.Video_Renderer_Flip_Vertical = false;
                this.Video_Renderer_Stretch = false;
                this.Video_Renderer = VFVideoRendererInternal.None;
                this.Selection_Active = false;
                this.Status = VFMediaPlayerStatus.Stopped;

                // Eight balance and volume pairs, numbered 0 to 7 to match the stream index read
                // by Audio_Balance_Get; each starts with balance 0 and volume 700.
                this._audioBalance0 = 0;
                this._audioVolume0 = 700;
                this._audioBalance1 = 0;
                this._audioVolume1 = 700;
                this._audioBalance2 = 0;
                this._audioVolume2 = 700;
                this._audioBalance3 = 0;
                this._audioVolume3 = 700;
                this._audioBalance4 = 0;
                this._audioVolume4 = 700;
                this._audioBalance5 = 0;
                this._audioVolume5 = 700;

                this._audioBalance6 = 0;
                this._audioVolume6 = 700;

                this._audioBalance7 = 0;
                this._audioVolume7 = 700;

                this.Video_Renderer_Aspect_Ratio_Override = false;
                this.Video_Renderer_Aspect_Ratio_X = 16;
                this.Video_Renderer_Aspect_Ratio_Y = 9;

                this._video_renderer_zoom_ratio = 0;
                this._video_renderer_zoom_shiftx = 0;
                this._video_renderer_zoom_shifty = 0;

                this.Debug_Mode = false;
                this.Audio_Play = true;
                this.Video_Effects_Enabled = false;

                this._infoFilename = string.Empty;
                this._infoFileSize = 0;
                this.Source_Stream_AudioPresent = true;
                this.Source_Stream_VideoPresent = true;

                // Collections start empty; Audio_AdditionalStreams_Add,
                // Audio_AdditionalStreams_Clear, Audio_AdditionalStreams_GetCount and
                // Audio_OutputDevices work on the lists created here.
                this._audioOutputDeviceNames = new List<string>();   
                this._videoEffectList = new List<VFMFPVideoEffect>();
                this._osdLayerList = new List<VFOSDLayer>();
                this._additionalAudioFiles = new List<string>();
                this._directShowFilterNames = new List<string>();

                this._multiScreens = new List<DSScreen>();
                this._deinterlaceModes = new List<string>();

                this._videoStreamsMaps = new List<MultipleVideoStreamsMap>();

                // Four effect objects are created, numbered 0 to 3, and Dispose releases exactly
                // these four.
                this._audioEffects0 = new DSAudioEffects();
                this._audioEffects1 = new DSAudioEffects();
                this._audioEffects2 = new DSAudioEffects();
                this._audioEffects3 = new DSAudioEffects();

                this.wssVK4IsIZ = 1;

                // Audio renderers are enumerated once at initialization, and Audio_OutputDevices
                // reads this snapshot, so devices attached afterward do not appear in it.
                this._audioRendererDevices = DsDevice.GetDevicesOfCat(FilterCategory.AudioRendererCategory, true); 
                foreach (DsDevice dev in this._audioRendererDevices)
                {
                    this._audioOutputDeviceNames.Add(dev.Name);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        ///     Release object resources.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // The release work happens in Dispose(true); SuppressFinalize then tells the runtime
            // not to run a finalizer for this object.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        ///     Dispose flag.
        /// </summary>
        /// <param name="dispose">Dispose?</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dispose(bool dispose)
        {
            // UnInitalize runs before any of the objects below are released.
            this.UnInitalize();

            // Each resource has its own try so a failing Dispose does not stop the rest; nulling
            // the field afterward makes a second Dispose call skip it.
            try
            {
                if (this._audioEffects0 != null)
                {
                    this._audioEffects0.Dispose();
                    this._audioEffects0 = null;
                }
            }
            catch
            {
            }

            try
            {
                if (this._audioEffects1 != null)
                {
                    _audioEffects1.Dispose();
                    this._audioEffects1 = null;
                }
            }
            catch
            {
            }

            try
            {
                if (this._audioEffects2 != null)
                {
                    _audioEffects2.Dispose();
                    this._audioEffects2 = null;
                }
            }
            catch
            {
            }

            try
            {
                if (this._audioEffects3 != null)
                {
                    _audioEffects3.Dispose();
                    this._audioEffects3 = null;
                }
            }
            catch
            {
            }

            // _lastFrameBitmap is not created in CoreInit, so the null check covers the case where
            // no frame bitmap was ever stored.
            try
            {
                if (this._lastFrameBitmap != null)
                {
                    _lastFrameBitmap.Dispose();
                    this._lastFrameBitmap = null;
                }
            }
            catch
            {
            }

            try
            {
                // The event worker created in CoreInit is released last.
                if (_graphEventWorker != null)
                {
                    _graphEventWorker.Dispose();
                    _graphEventWorker = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Audio/subtitles additional streams add
        /// </summary>
        /// <param name="filename">Filename (empty for demuxer)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_AdditionalStreams_Add(string filename)
        {
            // Duplicates and empty strings are accepted; the summary says an empty filename stands
            // for the demuxer. If the list was never created, the exception is swallowed and
            // nothing is added.
            try
            {
                _additionalAudioFiles.Add(filename);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Audio/subtitles additional streams clear
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_AdditionalStreams_Clear()
        {
            try
            {
                // Empties the stored list; as with Add, any exception is swallowed.
                _additionalAudioFiles.Clear();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Audio/subtitles additional streams return count
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Audio_AdditionalStreams_GetCount()
        {
            try
            {
                // Returns 0 rather than throwing if the list is unavailable.
                return _additionalAudioFiles.Count;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        ///     Get balance.
        /// </summary>
        /// <param name="streamIndex">Device index.</param>
        /// <returns>Balance value.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Audio_Balance_Get(int streamIndex)
        {
            int balance;

            try
            {
                balance = 0;

                // Indices 0 to 7 map to _audioBalance0 through _audioBalance7, and any other
                // index, such as -1 or 8, returns 0. The value is the one last stored, not one
                // read back from a renderer.
                switch (streamIndex)
                {
                    case 0:
                        balance = this._audioBalance0;
                        break;
                    case 1:
                        balance = this._audioBalance1;
                        break;
                    case 2:
                        balance = this._audioBalance2;
                        break;
                    case 3:
                        balance = this._audioBalance3;
                        break;
                    case 4:
                        balance = this._audioBalance4;
                        break;
                    case 5:
                        balance = this._audioBalance5;
                        break;
                    case 6:
                        balance = this._audioBalance6;
                        break;
                    case 7:
                        balance = this._audioBalance7;
                        break;
                }
            }
            catch
            {
                balance = 0;
            }

            return balance;
        }

        /// <summary>
        ///     Set balance.
        /// </summary>
        /// <param name="streamIndex">Device index.</param>
        /// <param name="balance">Balance.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Balance_Set(int streamIndex, int balance)
        {
            try
            {
                // Index n uses _audioRendererBasicAudio(n+1), so index 0 goes to
                // _audioRendererBasicAudio1; only indices 0 to 3 are handled, and any other index
                // leaves all state unchanged.
                switch (streamIndex)
                {
                    case 0:
                        // The stored balance changes only when the renderer interface exists; for
                        // example, Set(0, 5000) with no renderer leaves Audio_Balance_Get(0)
                        // returning its earlier value, 0 after CoreInit.
                        if (this._audioRendererBasicAudio1 != null) 
                        {
                            this._audioBalance0 = balance;
                            // The caller's raw value is stored while the renderer receives the
                            // result of ClampAndScale, so a later Get returns the raw value, which
                            // can differ from what the renderer was given.
                            this._audioRendererBasicAudio1.put_Balance(ClampAndScale(balance));
                        }

                        break;
                    case 1:
                        if (this._audioRendererBasicAudio2 != null)
                        {
                            this._audioBalance1 = balance; 
                            this._audioRendererBasicAudio2.put_Balance(ClampAndScale(balance));
                        }

                        break;
                    case 2:
                        if (this._audioRendererBasicAudio3 != null)
                        {
                            this._audioBalance2 = balance; 
                            this._audioRendererBasicAudio3.put_Balance(ClampAndScale(balance));
                        }

                        break;
                    case 3:
                        if (this._audioRendererBasicAudio4 != null)
                        {
                            this._audioBalance3 = balance; 
                            this._audioRendererBasicAudio4.put_Balance(ClampAndScale(balance));
                        }

                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        ///     Get list of audio output devices. Return device names.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [System.ComponentModel.Localizable(false)]
        public List<string> Audio_OutputDevices()
        {
            try
            {
                // A new list is built on each call, so callers can change it without affecting the
                // stored names.
                List<string> arrReturn = new List<string>();

                for (int i = 0; i < this._audioOutputDeviceNames.Count; i++)
                {
                    // Names containing the literal "<ignore>" are left out, compared ordinally and
                    // so case-sensitively; the remaining names keep their enumeration order.
                    if (this._audioOutputDeviceNames[i].IndexOf("<ignore>", StringComparison.Ordinal) == -1)
                    {
                        arrReturn.Add(this._audioOutputDeviceNames[i]);
                    }
                }

                return arrReturn;
            }
            catch
            {
                // On failure the caller gets an empty list, not null.
                return new List<string>();
            }
        }

        #endregion
    }
}
