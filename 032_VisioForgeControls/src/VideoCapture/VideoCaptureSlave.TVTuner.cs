/*
 * Pushes TV tuner settings from the TVTuner_* properties into a DirectShow tuner, reads the
 * tuner's state back into those properties and fields, and exposes the country, device and mode
 * lists to callers. Both ApplyTVTunerSettings and ReadTVTunerSettings either build a temporary
 * filter graph around a new instance of the named tuner or take the interfaces from the existing
 * capture objects, depending on Status; only the temporary objects are released afterwards. The
 * country list in _tvCountries is filled by InitTVTunerCountries and is then used for name-to-code
 * matching in both directions, so it must be populated before apply or read can match a country.
 * TVTuner_Modes returns whatever the last read stored, and channel scanning is started on a
 * separate routine and stopped by setting a flag.
 */
#pragma warning disable 1591

namespace VisioForge.Controls.VideoCapture
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using DirectShowLib;

    using NLog;

    using VisioForge.MediaFramework.Classes;
    using VisioForge.Shared;
    using VisioForge.Types;
    using VisioForge.Types.OutputFormat;
    using VisioForge.MediaFramework;

    public sealed partial class VideoCaptureSlave : IDisposable
    {
        /// <summary>
        /// Applies TV Tuner settings to the tuner interfaces
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyTVTunerSettings()
        {
            // HRESULT used only as a local marker on the running path so that the shared check
            // further down returns early when an interface is missing.
            const int E_FAIL = unchecked((int)0x80004005);

            int hr;
            IAMTVTuner pITVTuner = null;
            IAMAnalogVideoDecoder pIAnalogVideoDecoder = null;
            IFilterGraph2 graph = null;
            ICaptureGraphBuilder2 captureGraph = null;
            IBaseFilter source = null;

            // Records that the graph, builder and filter below were created here, so that only
            // these objects are released at the end and the running graph's objects are left to
            // their owner.
            var localGraph = false;

            // Without a tuner name there is no filter to look up, so nothing is applied.
            if (string.IsNullOrEmpty(this.TVTuner_Name))
            {
                return;
            }

            // When the capture is idle, there is no running graph's tuner to use. A separate
            // graph is built around a new instance of the named tuner filter, and its COM objects
            // are released at the end.
            if (this.Status == VFVideoCaptureStatus.Idle)
            {
                localGraph = true;

                graph = (IFilterGraph2)new FilterGraph();

                captureGraph = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
                captureGraph.SetFiltergraph(graph);

                // Creates the tuner filter from the AMKSTVTuner category by its friendly name and
                // adds it to the temporary graph.
                source = FilterGraphTools.AddFilterByName(graph, FilterCategory.AMKSTVTuner, this.TVTuner_Name);

                object dec;
                // The HRESULT of the decoder lookup is discarded; a missing decoder only leaves
                // pIAnalogVideoDecoder null, which later skips the video format step.
                captureGraph.FindInterface(null, null, source, typeof(IAMAnalogVideoDecoder).GUID, out dec);

                pIAnalogVideoDecoder = dec as IAMAnalogVideoDecoder;

                object tun;
                // This HRESULT, not the decoder's, decides whether the method continues on the
                // idle path.
                hr = captureGraph.FindInterface(null, null, source, typeof(IAMTVTuner).GUID, out tun);
                pITVTuner = tun as IAMTVTuner;
            }
            else
            {
                // While running, the interfaces come from the existing graph objects. If any of
                // them has not been created yet, there is nothing to configure.
                if (this._captureGraphBuilder == null || this.filterGraph == null || this._videoInputDevice == null)
                {
                    return;
                }

                object audio;
                // The audio interface returned here is not used by this method.
                this._videoInputDevice.GetTVTunerInterfaces(this._captureGraphBuilder, out pITVTuner, out audio, out pIAnalogVideoDecoder);

                // The decoder is required here as well as the tuner. Without both, the settings
                // are skipped by setting E_FAIL, so no partial apply happens on the running path.
                if (pITVTuner == null || pIAnalogVideoDecoder == null)
                {
                    hr = E_FAIL;
                }
                else
                {
                    hr = 0;
                }
            }

            // Single exit point for both paths: a failed tuner lookup on the idle path or a
            // missing tuner or decoder on the running path ends here without touching the device.
            if (hr != 0 || pITVTuner == null)
            {
                return;
            }

            try
            {
                int code;
                // The current code is read first so that put_CountryCode is only called when the
                // selected country differs.
                pITVTuner.get_CountryCode(out code);

                // Linear search by display name; the first match wins, and if no entry has the
                // name of TVTuner_Country the tuner's country is left as it is.
                for (int i = 0; i < this._tvCountries.Count; i++)
                {
                    if (this._tvCountries[i].Name != this.TVTuner_Country)
                    {
                        continue;
                    }

                    // Example: the tuner already reports the code stored for the matching country,
                    // so no write happens and the loop just breaks.
                    if (this._tvCountries[i].Code != code)
                    {
                        hr = pITVTuner.put_CountryCode(this._tvCountries[i].Code);
                        if (hr != 0)
                        {
                            _logger.Error("Unable to set TV tuner country");
                        }
                    }

                    break;
                }

                TunerInputType inputType;
                // Only the exact string "Cable" selects cable; any other value, including null,
                // selects antenna.
                if (this.TVTuner_InputType == "Cable")
                {
                    inputType = TunerInputType.Cable;
                }
                else
                {
                    inputType = TunerInputType.Antenna;
                }

                int count;
                pITVTuner.get_NumInputConnections(out count);
                // A tuner that reports no input connections gets no input type write at all.
                if (count > 0)
                {
                    // Only input index 0 is set, whatever the number of connections reported.
                    hr = pITVTuner.put_InputType(0, inputType);
                    if (hr != 0)
                    {
                        _logger.Error(Localization.Strings.TunerChannelInputIssue);
                    }
                }

                AMTunerModeType tunerMode;

                // Exact, case-sensitive string match against the same names ReadTVTunerSettings
                // stores; unrecognised text falls back to Default.
                if (this.TVTuner_Mode == "Default")
                    tunerMode = AMTunerModeType.Default;
                else if (this.TVTuner_Mode == "TV")
                    tunerMode = AMTunerModeType.TV;
                else if (this.TVTuner_Mode == "FM Radio")
                    tunerMode = AMTunerModeType.FMRadio;
                else if (this.TVTuner_Mode == "AM Radio")
                    tunerMode = AMTunerModeType.AMRadio;
                else if (this.TVTuner_Mode == "DSS")
                    tunerMode = AMTunerModeType.Dss;
                else
                    tunerMode = AMTunerModeType.Default;

                AMTunerModeType mode;
                pITVTuner.get_Mode(out mode);
                // Writes the mode only on change; the HRESULT of put_Mode is not checked.
                if (mode != tunerMode)
                {
                    pITVTuner.put_Mode(tunerMode);
                }

                if (pIAnalogVideoDecoder != null)
                {
                    AnalogVideoStandard tvformat;
                    // The current format is read from the tuner interface but the new one is
                    // written to the decoder interface.
                    pITVTuner.get_TVFormat(out tvformat);

                    // The comparison is on raw integer values, so it depends on
                    // VFTVTunerVideoFormat values matching AnalogVideoStandard values one to one,
                    // as the cast on the next write also assumes.
                    if ((int)tvformat != (int)this.TVTuner_TVFormat)
                    {
                        pIAnalogVideoDecoder.put_TVFormat((AnalogVideoStandard)this.TVTuner_TVFormat);
                    }
                }

                int channel;
                AMTunerSubChannel videoSubChannel;
                AMTunerSubChannel audioSubChannel;

                // A channel of -1 means no TV channel is selected; in that case only FM radio mode
                // is tuned, using TVTuner_Frequency instead.
                if (this.TVTuner_Channel != -1)
                {
                    pITVTuner.get_Channel(out channel, out videoSubChannel, out audioSubChannel);
                    // The sub-channels reported by the tuner are stored as a side effect even when
                    // the channel does not change.
                    this.tvTunerVideoSubChannel = (VFTVTunerSubChannel)videoSubChannel;
                    this.tvTunerAudioSubChannel = (VFTVTunerSubChannel)audioSubChannel;

                    if (channel != this.TVTuner_Channel)
                    {
                        // Tunes with default video and audio sub-channels, not the ones just read.
                        hr = pITVTuner.put_Channel(this.TVTuner_Channel, AMTunerSubChannel.Default, AMTunerSubChannel.Default);

                        if (hr != 0)
                        {
                            _logger.Error(Localization.Strings.TVTuner_ChannelTuneError);
                        }
                    }
                }
                else
                {
                    AMTunerModeType mode2;
                    pITVTuner.get_Mode(out mode2);

                    if (mode2 == AMTunerModeType.FMRadio)
                    {
                        pITVTuner.get_Channel(out channel, out videoSubChannel, out audioSubChannel);
                        this.tvTunerVideoSubChannel = (VFTVTunerSubChannel)videoSubChannel;
                        this.tvTunerAudioSubChannel = (VFTVTunerSubChannel)audioSubChannel;

                        // In FM mode the frequency value is passed as the channel argument of
                        // put_Channel.
                        if (channel != this.TVTuner_Frequency)
                        {
                            hr = pITVTuner.put_Channel(this.TVTuner_Frequency, AMTunerSubChannel.Default, AMTunerSubChannel.Default);
                            if (hr != 0)
                            {
                                _logger.Error(Localization.Strings.TunerChannelTuneError);
                            }
                        }
                    }
                    else
                    {
                        // Any mode other than FM with no channel selected only logs a message and
                        // tunes nothing.
                        _logger.Error(Localization.Strings.TunerChannelCheck);
                    }
                }

                // Release happens only for objects created on the idle path; on the running path
                // the interfaces belong to the capture graph.
                if (localGraph)
                {
                    if (source != null)
                    {
                        Marshal.ReleaseComObject(source);
                    }

                    if (pITVTuner != null)
                    {
                        Marshal.ReleaseComObject(pITVTuner);
                    }

                    if (pIAnalogVideoDecoder != null)
                    {
                        Marshal.ReleaseComObject(pIAnalogVideoDecoder);
                    }

                    Marshal.ReleaseComObject(graph);

                    Marshal.ReleaseComObject(captureGraph);
                }
            }
            catch
            {
                // Any exception from the tuner calls is logged and swallowed, so callers get no
                // error back.
                _logger.Error("Failed to apply tuner settings");
            }
        }

        /// <summary>
        /// Initializes TV Tuner country codes list
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitTVTunerCountries()
        {
            // Fills _tvCountries in place through the ref parameter; ApplyTVTunerSettings,
            // ReadTVTunerSettings and the public country methods all read this list.
            DSHelper.TVTunerGetTVCountryCodes(ref this._tvCountries);
        }

        /// <summary>
        /// Initializes TV Tuner video formats list
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        private void InitTVTunerFormats()
        {
            try
            {
                // Clearing first keeps repeated calls from duplicating entries; the names are
                // added in a fixed order with "Current" first, so positions in the list stay
                // stable.
                this.tvFormatList.Clear();
                this.tvFormatList.Add("Current");
                this.tvFormatList.Add("NTSC M");
                this.tvFormatList.Add("NTSC M J");
                this.tvFormatList.Add("NTSC 433");
                this.tvFormatList.Add("PAL B");
                this.tvFormatList.Add("PAL D");
                this.tvFormatList.Add("PAL H");
                this.tvFormatList.Add("PAL I");
                this.tvFormatList.Add("PAL M");
                this.tvFormatList.Add("PAL N");
                this.tvFormatList.Add("PAL 60");
                this.tvFormatList.Add("SECAM B");
                this.tvFormatList.Add("SECAM D");
                this.tvFormatList.Add("SECAM G");
                this.tvFormatList.Add("SECAM H");
                this.tvFormatList.Add("SECAM K");
                this.tvFormatList.Add("SECAM K1");
                this.tvFormatList.Add("SECAM L");
                this.tvFormatList.Add("SECAM L1");
                this.tvFormatList.Add("PAL N COMBO");
            }
            catch
            {
                _logger.Error(string.Concat(Localization.Strings.TunerFormatsInitializeIssue));
            }
        }

        /// <summary>
        /// Reads TV Tuner settings from the tuner
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        private void ReadTVTunerSettings()
        {
            IAMTVTuner pITVTuner = null;
            IBaseFilter source = null;
            IFilterGraph2 graph = null;

            // Marks a temporary graph created here, which is released after reading.
            var localCapture = false;

            if (string.IsNullOrEmpty(TVTuner_Name))
            {
                return;
            }

            // The branch condition here is the opposite of the one in ApplyTVTunerSettings: a
            // temporary graph is built when Status is not Idle.
            if (Status != VFVideoCaptureStatus.Idle)
            {
                localCapture = true;

                graph = (IFilterGraph2)new FilterGraph();

                source = FilterGraphTools.AddFilterByName(graph, FilterCategory.AMKSTVTuner, this.TVTuner_Name);

                // The tuner interface is taken by casting the filter itself rather than through
                // FindInterface.
                pITVTuner = source as IAMTVTuner;
            }
            else
            {
                // Both the builder and the video input device are needed to fetch the tuner
                // interfaces; if either is missing nothing is read.
                if (this._captureGraphBuilder == null)
                {
                    return;
                }

                if (this._videoInputDevice == null)
                {
                    return;
                }

                this._videoInputDevice.GetTVTunerInterfaces(this._captureGraphBuilder, out pITVTuner);
            }

            if (pITVTuner != null)
            {
                try
                {
                    // Stores the current video frequency directly into the field through the out
                    // parameter.
                    pITVTuner.get_VideoFrequency(out this.tvTunerVideoFrequency);

                    // Preset so that a country code with no entry in _tvCountries leaves "Unknown"
                    // rather than the previous name.
                    this.TVTuner_Country = "Unknown";

                    int tvCountryCode;
                    pITVTuner.get_CountryCode(out tvCountryCode);

                    for (int i = 0; i < this._tvCountries.Count; i++)
                    {
                        if (this._tvCountries[i].Code == tvCountryCode)
                        {
                            this.TVTuner_Country = this._tvCountries[i].Name;

                            break;
                        }
                    }

                    int num;
                    pITVTuner.get_NumInputConnections(out num);

                    AMTunerSubChannel videoSubChannel;
                    AMTunerSubChannel audioSubChannel;
                    // Channel and both sub-channels go straight into fields for later use.
                    pITVTuner.get_Channel(out this.tvTunerCurrentChannel, out videoSubChannel, out audioSubChannel);
                    this.tvTunerVideoSubChannel = (VFTVTunerSubChannel)videoSubChannel;
                    this.tvTunerAudioSubChannel = (VFTVTunerSubChannel)audioSubChannel;

                    int connectInput;
                    // The input type is read for the input index the tuner reports as connected,
                    // not for a fixed index.
                    pITVTuner.get_ConnectInput(out connectInput);

                    TunerInputType tunerInputType;
                    pITVTuner.get_InputType(connectInput, out tunerInputType);

                    // Only a cable reply gives "Cable"; every other input type is reported as
                    // "Antenna".
                    if (tunerInputType == TunerInputType.Cable)
                        this.TVTuner_InputType = "Cable";
                    else
                        this.TVTuner_InputType = "Antenna";

                    // Stores the tuner's lowest and highest channel numbers into the range fields.
                    pITVTuner.ChannelMinMax(out this.tvTunerChannelMin, out this.tvTunerChannelMax);

                    AMTunerSignalStrength signalPresent;
                    pITVTuner.SignalPresent(out signalPresent);
                    // Only SignalPresent counts as a signal; no signal and the "has no signal
                    // strength" reply both give false.
                    if (signalPresent == AMTunerSignalStrength.SignalPresent)
                        this.tvTunerSignalPresent = true;
                    else
                        this.tvTunerSignalPresent = false;

                    AMTunerModeType availableModes;
                    // The mode list is rebuilt on each read, so callers of TVTuner_Modes see only
                    // the latest tuner's modes.
                    this.tvTunerModeNames.Clear();

                    pITVTuner.GetAvailableModes(out availableModes);

                    // The mode flags are decoded from the highest bit down by division and
                    // subtraction. Example: 3 (TV plus FM) gives 0 for 8 and 4, then 1 for 2, so
                    // "FM Radio" is added and 1 remains; 1 adds "TV" and leaves 0.
                    int modesAv = (int)availableModes / 8;
                    if (modesAv > 0)
                    {
                        this.tvTunerModeNames.Add("DSS");
                        availableModes -= 8;
                    }

                    modesAv = (int)availableModes / 4;
                    if (modesAv > 0)
                    {
                        this.tvTunerModeNames.Add("AM Radio");
                        availableModes -= 4;
                    }

                    modesAv = (int)availableModes / 2;
                    if (modesAv > 0)
                    {
                        this.tvTunerModeNames.Add("FM Radio");
                        availableModes -= 2;
                    }

                    modesAv = (int)availableModes / 1;
                    if (modesAv > 0)
                    {
                        this.tvTunerModeNames.Add("TV");
                        availableModes -= 1;
                    }

                    // When the remainder reaches 0, which equals Default, "Default" is appended;
                    // in the example above, 3 gives the list FM Radio, TV, Default.
                    if (availableModes == AMTunerModeType.Default)
                        this.tvTunerModeNames.Add("Default");

                    AMTunerModeType mode;
                    pITVTuner.get_Mode(out mode);

                    // A mode value not listed here leaves TVTuner_Mode unchanged.
                    switch (mode)
                    {
                        case AMTunerModeType.FMRadio:
                            this.TVTuner_Mode = "FM Radio";
                            break;

                        case AMTunerModeType.AMRadio:
                            this.TVTuner_Mode = "AM Radio";
                            break;

                        case AMTunerModeType.Default:
                            this.TVTuner_Mode = "Default";
                            break;

                        case AMTunerModeType.TV:
                            this.TVTuner_Mode = "TV";
                            break;

                        case AMTunerModeType.Dss:
                            this.TVTuner_Mode = "DSS";
                            break;
                    }

                    AnalogVideoStandard tvformat;
                    pITVTuner.get_TVFormat(out tvformat);
                    // Raw value cast into the control's own format type, relying on the same
                    // numeric match as in ApplyTVTunerSettings.
                    this.TVTuner_TVFormat = (VFTVTunerVideoFormat)tvformat;

                    // Only the temporary objects from the non-idle branch are released; interfaces
                    // from the existing capture objects are left alone.
                    if (localCapture)
                    {
                        Marshal.ReleaseComObject(pITVTuner);
                        if (source != null)
                            Marshal.ReleaseComObject(source);

                        Marshal.ReleaseComObject(graph);
                    }
                }
                catch
                {
                    // Any exception while reading is logged and swallowed.
                    _logger.Error(Localization.Strings.TunerChannelTuneError);
                }
            }
        }

        /// <summary>
        /// Applies TV Tuner settings to currently assigned video capture source
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TVTuner_Apply()
        {
            try
            {
                // Exceptions are swallowed here too; failures show only in the log written by the
                // inner method.
                this.ApplyTVTunerSettings();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets TV Tuner countries list
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> TVTuner_Countries()
        {
            var countries = new List<string>();

            // The names come out in the same order as _tvCountries; the list is empty if
            // InitTVTunerCountries has not filled it.
            foreach (DSTVCountry country in this._tvCountries)
            {
                countries.Add(((DSTVCountry)country).Name);
            }

            return countries;
        }

        /// <summary>
        /// Gets preferred TV format for the specified country
        /// </summary>
        /// <param name="country">Country name</param>
        /// <returns>Preferred TV format</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string TVTuner_Countries_GetPreferredFormatForCountry(string country)
        {
            // Returns the analog standard of the first country with an exact name match, or an
            // empty string when there is none.
            foreach (DSTVCountry c in this._tvCountries)
            {
                if (c.Name == country)
                    return c.AnalogStandard;
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets TV Tuner devices list
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> TVTuner_Devices()
        {
            try
            {
                // Returns the field itself rather than a copy, so changes made by the caller
                // affect the control's list.
                return this.tvTunerNames;
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Gets TV Tuner modes list
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> TVTuner_Modes()
        {
            try
            {
                // Returns the list filled by ReadTVTunerSettings, itself and not a copy; it stays
                // empty or out of date until a read has run.
                return this.tvTunerModeNames;
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Gets selected TV tuner options from the current capture source (configured tuner)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TVTuner_Read()
        {
            try
            {
                this.ReadTVTunerSettings();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Starts TV Tuner channels tuning
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TVTuner_TuneChannels_Start()
        {
            try
            {
                // The control passes itself to the scan routine; any exception while starting is
                // swallowed.
                StartChannelScanThread(this);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stops TV Tuner channels tuning
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TVTuner_TuneChannels_Stop()
        {
            // Only sets the stop flag; it does not wait for the scan to finish.
            this.tvTuneChannelsStopRequested = true;
        }
    }
}
#pragma warning restore 1591
