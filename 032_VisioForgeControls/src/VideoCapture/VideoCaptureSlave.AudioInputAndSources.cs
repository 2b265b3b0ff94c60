namespace VisioForge.Controls.VideoCapture
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using DirectShowLib;

    using NLog;


    using VisioForge.MediaFramework.Classes;
    using VisioForge.Shared.NAudio.VisioForge;
    using VisioForge.Types;
    using VisioForge.MediaFramework;

    /// <summary>
    /// VisioForge video capture slave. Please do NOT use this class in your application - media players, 
    /// IP camera server, video surveillance applications.
    /// </summary>
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        #region Audio capture source functions

        /// <summary>
        /// Gets audio capture source volume
        /// </summary>
        /// <param name="volume">Volume (0 - 100)</param>
        /// <param name="autoGain">Controlled by wave volume automatically</param>
        /// <returns>True if success</returns>
        public bool Audio_CaptureDevice_GetVolume(out int volume, out bool autoGain)
        {
            // Both out values start at their defaults so a missing audio input or a thrown call
            // still leaves them assigned.
            double fVolume = 0;

            volume = 0;
            autoGain = false;
            try
            {
                // With no audio input created the method reports success and returns volume 0 and
                // autoGain false.
                if (this.audioCaptureInput != null)
                {
                    // get the audio level
                    fVolume = this.audioCaptureInput.VolumeGet(); // from 0 to 1

                    // is audio level = -1 => autogain
                    autoGain = Math.Abs(fVolume - -1.0) < 0.0001; // double comparison

                    // The -1 autogain marker is negative, so it falls to the else branch and never
                    // yields a negative percentage.
                    if (fVolume >= 0)
                    {
                        // A negative reading (including the -1 autogain marker) reports volume 0;
                        // otherwise 0.5 becomes 50, truncated toward zero, so 0.999 gives 99.
                        volume = (int)(fVolume * 100);
                    }
                    else
                    {
                        volume = 0;
                    }
                }

                return true;
            }
            catch
            {
                // Any exception from the device is swallowed and only shows up as a false return;
                // the out values keep whatever was assigned before the throw.
                return false;
            }
        }

        #region Audio Capture Source Tone Correction

        /// <summary>
        ///  Sets the bass of an audio capture source (use in supported filters only).
        /// </summary>
        /// <param name="value">Audio device bass value</param>
        /// <returns>True if success</returns>
        public bool Audio_CaptureDevice_SetBass(double value)
        {
            // The tone, balance, loudness and mono setters below share one pattern: they return
            // true and do nothing when no audio input exists, so true does not prove the value was
            // applied.
            try
            {
                if (this.audioCaptureInput != null)
                {
                    // The value is passed through unchanged; no range is checked here.
                    this.audioCaptureInput.BassSet(value);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the bass of an audio capture source (use in supported filters only).
        /// </summary>
        /// <param name="value">Source audio device bass value</param>
        /// <returns>True if success</returns>
        public bool Audio_CaptureDevice_GetBass(out double value)
        {
            // The getters below preset their out value so a caller always receives a defined
            // value, even on failure or when no audio input exists.
            value = 0;

            try
            {
                if (this.audioCaptureInput != null)
                {
                    value = this.audioCaptureInput.BassGet();
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Allows to enable or disable the audio capture device tone equalizer.
        /// </summary>
        /// <param name="enabled">True to enable tone correction, false to disable</param>
        /// <returns>True if success</returns>
        public bool Audio_CaptureDevice_SetEnabled(bool enabled)
        {
            try
            {
                if (this.audioCaptureInput != null)
                {
                    this.audioCaptureInput.EnabledSet(enabled);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Allows to determine whether a tone correction is enabled or disabled.
        /// </summary>
        /// <param name="enabled">True if tone correction is enabled</param>
        /// <returns>True if success</returns>
        public bool Audio_CaptureDevice_GetEnabled(out bool enabled)
        {
            enabled = false;

            try
            {
                if (this.audioCaptureInput != null)
                {
                    enabled = this.audioCaptureInput.EnabledGet();
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sets on/off loudness equalization.
        /// </summary>
        /// <param name="value">On/off loudness</param>
        /// <returns>True if success</returns>
        public bool Audio_CaptureDevice_SetLoudness(bool value)
        {
            try
            {
                if (this.audioCaptureInput != null)
                {
                    this.audioCaptureInput.LoudnessSet(value);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets on/off loudness equalization.
        /// </summary>
        /// <param name="value">On/off loudness</param>
        /// <returns>True if success</returns>
        public bool Audio_CaptureDevice_GetLoudness(out bool value)
        {
            value = false;

            try
            {
                if (this.audioCaptureInput != null)
                {
                    value = this.audioCaptureInput.LoudnessGet();
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the monophonic or stereo mode of an audio capture file.
        /// </summary>
        /// <param name="value">Audio capture device monophonic or stereo mode</param>
        /// <returns>True if success</returns>
        public bool Audio_CaptureDevice_SetMono(bool value)
        {
            try
            {
                if (this.audioCaptureInput != null)
                {
                    this.audioCaptureInput.MonoSet(value);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the monophonic or stereo mode of an audio capture file.
        /// </summary>
        /// <param name="value">Audio capture device monophonic or stereo mode</param>
        /// <returns>True if success</returns>
        public bool Audio_CaptureDevice_GetMono(out bool value)
        {
            value = false;

            try
            {
                if (this.audioCaptureInput != null)
                {
                    value = this.audioCaptureInput.MonoGet();
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the balance of the audio source.
        /// </summary>
        /// <param name="value">Audio capture device balance</param>
        /// <returns>True if success</returns>
        public bool Audio_CaptureDevice_SetPan(double value)
        {
            try
            {
                if (this.audioCaptureInput != null)
                {
                    this.audioCaptureInput.PanSet(value);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the balance of the audio source.
        /// </summary>
        /// <param name="value">Audio capture device balance</param>
        /// <returns>True if success</returns>
        public bool Audio_CaptureDevice_GetPan(out double value)
        {
            value = 0;

            try
            {
                if (this.audioCaptureInput != null)
                {
                    value = this.audioCaptureInput.PanGet();
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the treble of an audio capture source (use in supported filters only).
        /// </summary>
        /// <param name="value">Audio capture device treble value</param>
        /// <returns>True if success</returns>
        public bool Audio_CaptureDevice_SetTreble(double value)
        {
            try
            {
                if (this.audioCaptureInput != null)
                {
                    this.audioCaptureInput.TrebleSet(value);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the treble of an audio capture source (use in supported filters only).
        /// </summary>
        /// <param name="value">Audio capture device treble value</param>
        /// <returns>True if success</returns>
        public bool Audio_CaptureDevice_GetTreble(out double value)
        {
            value = 0;

            try
            {
                if (this.audioCaptureInput != null)
                {
                    value = this.audioCaptureInput.TrebleGet();
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #endregion

        #region DirectShow initialization functions

        /// <summary>
        /// Add barcode reader.
        /// </summary>
        /// <remarks>Specify barcode processing type in Barcode_Reader_Type property before calling this function.</remarks>
        private void AddBarcodeReader()
        {
            // Each graph building step is announced by name and group before it runs.
            this.NoteFeature("AddBarcodeReader", "Barcode");

            this.barcodeReaderVF = new BarcodeReaderVF()
            {
                Enabled = this.Barcode_Reader_Enabled,
                BarcodeType = this.Barcode_Reader_Type
            };
            // The handler is attached after the reader is configured, so its settings are in place
            // before any barcode event can be raised.
            this.barcodeReaderVF.OnBarcode += this.barcodeReader_OnBarcode;
        }

        /// <summary>
        /// Adds the audio effects.
        /// </summary>
        private void AddAudioEffects()
        {
            this.NoteFeature("AddAudioEffects", "AudioEffects");

            // On an x64 process the step is skipped with a debug message and the audio pin stays
            // as it was, so the graph is built without effects.
            if (DSHelper.IsX64App())
            {
                VideoCaptureSlave._logger.Debug("Audio effects not available for x64 build. Please use x86 build, it will work on x64 OS too without any problems or limitations.");
                return;
            }

            VideoCaptureSlave._logger.Debug("Adding audio effects...");

            // create Audio Effects Source
            if (!this.captureAudioEffects.Init(this.filterGraph))
            {
                VideoCaptureSlave._logger.Error("InitEffects error");
            }
            else if (!this.captureAudioEffects.InitIntf())
            {
                VideoCaptureSlave._logger.Error("Audio effects interface error");
            }
            else
            {
                this.captureAudioEffects.Filters_Fill();

                // The effects filter is connected to the current audio output pin, so
                // AddAudioSource must have set that pin before this step.
                int hr = this.captureAudioEffects.ConnectIn(this.filterGraph, this._audioOutputPin, false, false, null);

                if (hr != 0)
                {
                    VideoCaptureSlave._logger.Error("Audio effects connection error");
                }
                else
                {
                    // The old pin reference is released only after a successful connection; on any
                    // failure it stays untouched and audio bypasses the effects.
                    if (this._audioOutputPin != null)
                    {
                        Marshal.ReleaseComObject(this._audioOutputPin);
                        this._audioOutputPin = null;
                    }

                    // From here on the effects output replaces the source pin, so later steps such
                    // as the WebM audio render pick up the processed audio.
                    this.captureAudioEffects.GetOut(out this._audioOutputPin);
                }
            }

            // This message is logged on failure paths too, so it does not mean the effects were
            // added.
            VideoCaptureSlave._logger.Debug("Adding audio effects... Done.");
        } // AddAudioEffects

        /// <summary>
        /// Adds the additional audio sources.
        /// </summary>
        private void AddAdditionalAudioSources()
        {
            // With no extra inputs the method returns before logging its step.
            if (this.additionalAudioSourceNames.Count <= 0)
            {
                return;
            }

            this.NoteFeature("AddAdditionalAudioSources", "Sources");

            foreach (string t in this.additionalAudioSourceNames)
            {
                DSAudioInput audioInput = new DSAudioInput();
                audioInput.FilterCategory = FilterCategory.AudioInputDevice;
                audioInput.FilterName = t;
                audioInput.Name = t;
                // The filter is added by its friendly name within the audio input category; the
                // result is stored as returned and not checked here.
                audioInput.Filter = FilterGraphTools.AddFilterByName(this.filterGraph, FilterCategory.AudioInputDevice, t /* audio input name */);

                // add to the list for pause/resume capability
                this.additionalAudioInputList.Add(audioInput);
            }
        }

        /// <summary>
        /// Adds the audio source and sets its format.
        /// </summary>
        private void AddAudioSource()
        {
            // If an audio pin already exists, source creation is skipped and only the format below
            // is applied to that pin.
            if (this._audioOutputPin == null)
            {
                VideoCaptureSlave._logger.Debug("Add audio source!");
                this.NoteFeature("AddAudioSource", "Sources");

                if (this.Video_CaptureDevice_IsAudioSource)
                {
                    // The video capture source is created only once and then reused; a source
                    // created earlier for video is shared here for its audio pin.
                    if (this._videoInputDevice == null)
                    {
                        VFDirectCaptureFormat vfFormat = VFDirectCaptureFormat.Preview;
                        bool useDirectCapture = false;

                        // For these output formats the device's own stream is captured directly;
                        // any other format keeps Preview without direct capture.
                        if (this.Output_Format == VFVideoCaptureOutputFormat.MPEGTS)
                        {
                            vfFormat = VFDirectCaptureFormat.TS;
                            useDirectCapture = true;
                        }
                        else if (this.Output_Format == VFVideoCaptureOutputFormat.VOB)
                        {
                            vfFormat = VFDirectCaptureFormat.VOB;
                            useDirectCapture = true;
                        }
                        else if (this.Output_Format == VFVideoCaptureOutputFormat.SBS)
                        {
                            vfFormat = VFDirectCaptureFormat.SBS;
                            useDirectCapture = true;
                        }
                        else if (this.Output_Format == VFVideoCaptureOutputFormat.VCA)
                        {
                            vfFormat = VFDirectCaptureFormat.VCA;
                            useDirectCapture = true;
                        }
                        else if (this.Output_Format == VFVideoCaptureOutputFormat.FLV)
                        {
                            vfFormat = VFDirectCaptureFormat.FLV;
                            useDirectCapture = true;
                        }
                        else if (this.Output_Format == VFVideoCaptureOutputFormat.ASF)
                        {
                            vfFormat = VFDirectCaptureFormat.ASF;
                            useDirectCapture = true;
                        }

                        // create devices list
                        this._videoInputDevice = new DSVideoCaptureSource();
                        _videoInputDevice.DevicesProfiles = deviceProfiles;
                        _videoInputDevice.Name = this.Video_CaptureDevice;
                        _videoInputDevice.VideoCaptureMode = this.Mode == VFVideoCaptureMode.VideoCapture;
                        _videoInputDevice.DirectCapture = useDirectCapture;
                        _videoInputDevice.DirectCaptureFormat = vfFormat;
                        _videoInputDevice.Filename = this.Output_Filename;
                        _videoInputDevice.DVDecoderVideoResolution = this.DV_Decoder_Video_Resolution;
                        _videoInputDevice.InternalMPEGEncoderCodecName = this.Video_CaptureDevice_InternalMPEGEncoder_Name;

                        this._videoInputDevice.InitSimple(this.filterGraph);
                        this._videoInputDevice.InitDeviceSimple(this.filterGraph);
                    }

                    // The previous pin reference is released before it is replaced so the COM
                    // reference is not leaked.
                    if (this._audioOutputPin != null)
                    {
                        Marshal.ReleaseComObject(this._audioOutputPin);
                        this._audioOutputPin = null;
                    }

                    // search for the audio output pin
                    this._videoInputDevice.FindAudioOutput();
                    this._audioOutputPin = this._videoInputDevice.dsAudioOutputPin;

                    // A missing pin is only logged; the format call below still runs with a null
                    // pin.
                    if (this._audioOutputPin == null)
                    {
                        VideoCaptureSlave._logger.Error("Audio output pin not found.");
                    }
                }
                else
                {
                    // Without a device name the method returns before any format is set.
                    if (string.IsNullOrEmpty(this.Audio_CaptureDevice))
                    {
                        VideoCaptureSlave._logger.Error("Audio capture device is not set.");
                        return;
                    }

                    // Any existing audio input is torn down first so a rebuild does not leave a
                    // second instance in the graph; errors during teardown are ignored.
                    try
                    {
                        if (this.audioCaptureInput != null)
                        {
                            this.audioCaptureInput.RemoveInstance();
                            this.audioCaptureInput.Dispose();
                            this.audioCaptureInput = null;
                        }
                    }
                    catch
                    {
                        // no action
                    }

                    // This named source gets a silent output started alongside it.
                    if (this.Audio_CaptureDevice == "VisioForge What You Hear Source")
                    {
                        this.naSilenceOutput = new NASilenceOutput();
                        this.naSilenceOutput.Start();
                    }

                    // Create audio source
                    this.audioCaptureInput = new DSAudioInput();
                    this.audioCaptureInput.FilterCategory = FilterCategory.AudioInputDevice;
                    this.audioCaptureInput.FilterName = this.Audio_CaptureDevice;
                    this.audioCaptureInput.Name = this.Audio_CaptureDevice;
                    this.audioCaptureInput.Filter = FilterGraphTools.AddFilterByName(this.filterGraph, FilterCategory.AudioInputDevice, this.Audio_CaptureDevice /* audio input name */);

                    this.audioCaptureInput.InitIntf();
                    // The output pin found here becomes the pin later steps use for effects and
                    // encoding.
                    this.audioCaptureInput.FindOutput(out this._audioOutputPin);
                }
            }

            // set the audio capture source format
            if (this.Video_CaptureDevice_IsAudioSource)
            {
                DSHelper.ApplyAudioFormat(this._audioOutputPin, this.Audio_CaptureDevice_Format, this.Audio_CaptureDevice_Format_UseBest, this.Audio_CaptureDevice_CustomLatency);
            }
            else
            {
                DSHelper.ApplyAudioFormat(this._audioOutputPin, this.Audio_CaptureDevice_Format, this.Audio_CaptureDevice_Format_UseBest, this.Audio_CaptureDevice_CustomLatency);
            }
        }

        /// <summary>
        /// Renders the audio pin to the WebM encoder and builds it.
        /// </summary>
        private void AddWebMAudio()
        {
            this.NoteFeature("WebM.AddAudio", "VideoCapture");
            // This must run after AddWebMVideo, which creates the encoder; when audio is recorded
            // the build is deferred to this step so both pins are rendered first.
            this.webMWriter.Audio_RenderPin(this.mainFilterGraph, this._audioOutputPin);
            this.webMWriter.Build(this.mainFilterGraph);
        }

        /// <summary>
        /// Adds the WebM video encoder.
        /// </summary>
        private void AddWebMVideo()
        {
            this.NoteFeature("WebM.AddVideo", "VideoCapture");

            // Any previous encoder is removed and disposed so repeated graph builds do not stack
            // encoders; errors during removal are ignored.
            try
            {
                if (this.webMWriter != null)
                {
                    this.webMWriter.RemoveInstance();
                    this.webMWriter.Dispose();
                    this.webMWriter = null;
                }
            }
            catch
            {
            }

            this.webMWriter = new DSWebMEncoder
            {
                FileName = this.Output_Filename,
                RecordAudio = this.Audio_RecordAudio,

                VideoBitrate = this.WebM_Video_Bitrate,
                VideoMode = this.WebM_Video_Mode,
                VideoEndUsage = this.WebM_Video_EndUsage,
                VideoThreadCount = this.WebM_Video_ThreadCount
            };

            // Audio settings are applied only when audio is recorded; otherwise the encoder keeps
            // its own defaults.
            if (this.Audio_RecordAudio)
            {
                this.webMWriter.AudioMode = this.WebM_Audio_Mode;
                this.webMWriter.AudioQuality = this.WebM_Audio_Quality;
                this.webMWriter.AudioAvgBitRate = this.WebM_Audio_AvgBitRate;
                this.webMWriter.AudioMinBitRate = this.WebM_Audio_MinBitRate;
                this.webMWriter.AudioMaxBitRate = this.WebM_Audio_MaxBitRate;
            }

            // init video encoder
            if (this.webMWriter.Init(this.mainFilterGraph))
            {
                this.webMWriter.InitIntf();
                this.webMWriter.Video_RenderPin(this.mainFilterGraph, this._videoOutputPin);

                // The video pin reference is released after rendering, so it cannot be used again
                // by later steps.
                if (this._videoOutputPin != null)
                {
                    Marshal.ReleaseComObject(this._videoOutputPin);
                    this._videoOutputPin = null;
                }
            }

            // Without audio the encoder is built here; with audio AddWebMAudio builds it after
            // rendering the audio pin.
            if (!this.Audio_RecordAudio)
            {
                this.webMWriter.Build(this.mainFilterGraph);
            }
        }
        #endregion
    }
}
