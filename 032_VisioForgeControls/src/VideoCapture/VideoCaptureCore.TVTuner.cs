/*
 * Reads and reports the state of an analog TV tuner for the capture control, and turns tuner
 * format names into enum values. A read gets the tuner interface in one of two ways. When the
 * status is Free, it comes from the existing graph's capture source. Otherwise it comes from a
 * temporary graph built around the filter named by TVTuner_Name. The read then copies frequency,
 * country, channel, input type, channel range, signal, modes, mode and format into fields that the
 * other members return. The public synchronous methods log exceptions instead of throwing, and the
 * async variants run them on the thread pool.
 */
namespace VisioForge.Controls.VideoCapture
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Threading.Tasks;

    using DirectShowLib;
    using VisioForge.MediaFramework.Classes;
    using Serilog;
    using VisioForge.Types;
    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.Shared;

    /// <summary>
    /// The VideoCaptureCore class.
    /// </summary>
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        /// <summary>
        /// Fills the tuner fields from the device and does nothing if no tuner name is set.
        /// Failures after the interface is obtained are logged, and fields already written by then
        /// keep their new values.
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        private void TVTunerRead_Main()
        {
            // tmp holds the tuner filter only when this method builds its own graph.
            IBaseFilter tmp = null;
            IFilterGraph2 filterGraph = null;
            bool ownGraph = false;
            IAMTVTuner analogTvTuner;

            if (string.IsNullOrEmpty(this.TVTuner_Name))
            {
                return;
            }

            // In the Free state the tuner is reached through the control's graph and capture
            // source, so both must already exist.
            if (this.Status == VFVideoCaptureStatus.Free)
            {
                if (this.graphBuilder == null)
                {
                    return;
                }

                if (this.dsVideoCaptureSource1 == null)
                {
                    return;
                }

                this.dsVideoCaptureSource1.GetTVTunerInterfaces(this.graphBuilder, out analogTvTuner);
            }
            else
            {
                // Marks the graph and filter as created here, so they are released at the end of a
                // successful read.
                ownGraph = true;

                filterGraph = new FilterGraph() as IFilterGraph2;

                // Looks up the device named by TVTuner_Name among the kernel-streaming TV tuner
                // filters and adds it to the temporary graph.
                tmp = FilterGraphTools.AddFilterByName(filterGraph, FilterCategory.AMKSTVTuner, this.TVTuner_Name);

                analogTvTuner = tmp as IAMTVTuner;
            }

            if (analogTvTuner == null)
            {
                return;
            }

            try
            {
                AMTunerSubChannel SubChannel;
                AMTunerSubChannel Get_SubChannel;
                analogTvTuner.get_VideoFrequency(out this.tvtuner_current_frequency);

                // Stays "Unknown" when the device's country code matches no entry in the country
                // table.
                this.TVTuner_Country = "Unknown";

                analogTvTuner.get_CountryCode(out int countryCode);

                // Linear search: the first entry with the same code supplies the name.
                for (int z = 0; z < this.tvTunerCountries.Count; z++)
                {
                    if (this.tvTunerCountries[z].Code == countryCode)
                    {
                        this.TVTuner_Country = this.tvTunerCountries[z].Name;
                        break;
                    }
                }

                analogTvTuner.get_NumInputConnections(out _);

                // Read channel states
                analogTvTuner.get_Channel(out this.tvtuner_current_channel, out SubChannel, out Get_SubChannel);

                // Both sub-channel values are cast directly, so this relies on the enum values
                // lining up numerically.
                this.tvtuner_current_subchannel = (VFTVTunerSubChannel)SubChannel;
                this.tvtuner_current_subchannel_2 = (VFTVTunerSubChannel)Get_SubChannel;

                analogTvTuner.get_ConnectInput(out int c);

                analogTvTuner.get_InputType(c, out TunerInputType t);

                // Any input type other than Cable, including unexpected values, is reported as
                // "Antenna".
                if (t != TunerInputType.Cable)
                {
                    this.TVTuner_InputType = "Antenna";
                }
                else
                {
                    this.TVTuner_InputType = "Cable";
                }

                analogTvTuner.ChannelMinMax(out this.tvtuner_min_channel, out this.tvtuner_max_channel);

                AMTunerSignalStrength _signal;
                analogTvTuner.SignalPresent(out _signal);
                if (_signal == AMTunerSignalStrength.SignalPresent)
                {
                    this.tvtuner_IsSignalOn = true;
                }
                else
                {
                    this.tvtuner_IsSignalOn = false;
                }

                // Cleared before refilling, so repeated reads replace the list instead of
                // appending to it.
                this.tvtuner_current_modes.Clear();

                // read mode
                analogTvTuner.GetAvailableModes(out AMTunerModeType i);

                // The mode flags are decomposed by division and subtraction from the highest bit
                // down. For example, 9 adds "DSS" (leaving 1) and then "TV" (leaving 0). "Default"
                // is appended whenever the subtractions bring the value to zero.
                int modes = (int)i;

                if (modes / 8 > 0)
                {
                    this.tvtuner_current_modes.Add("DSS");
                    modes -= 8;
                }

                if (modes / 4 > 0)
                {
                    this.tvtuner_current_modes.Add("AMRadio");
                    modes -= 4;
                }

                if (modes / 2 > 0)
                {
                    this.tvtuner_current_modes.Add("FMRadio");
                    modes -= 2;
                }

                if (modes / 1 > 0)
                {
                    this.tvtuner_current_modes.Add("TV");
                    modes -= 1;
                }

                if (modes == 0)
                {
                    this.tvtuner_current_modes.Add("Default");
                }

                analogTvTuner.get_Mode(out AMTunerModeType lMode);
                // The tuner mode and video format are cast straight into the control's own enum
                // types.
                this.TVTuner_Mode = (VFTVTunerMode)lMode;

                analogTvTuner.get_TVFormat(out AnalogVideoStandard _TVFormat);
                this.TVTuner_TVFormat = (VFTVTunerVideoFormat)_TVFormat;

                // Only objects this method created are released here; interfaces obtained from the
                // shared graph are left alone.
                if (ownGraph)
                {
                    if (analogTvTuner != null)
                    {
                        Marshal.ReleaseComObject(analogTvTuner);
                    }

                    analogTvTuner = null;

                    if (tmp != null)
                    {
                        Marshal.ReleaseComObject(tmp);
                        tmp = null;
                    }

                    Marshal.ReleaseComObject(filterGraph);
                }
            }
            catch
            {
                // Every exception is swallowed here and only logged if a logger exists, so callers
                // get no signal that the read failed.
                if (this.logger != null)
                {
                    this.logger.Error(ErrorStrings.Unable_to_read_TV_Tuner_properties);
                }
            }
        }

        /// <summary>
        /// Applies TV tuner parameters.
        /// </summary>
        public Task TVTuner_ApplyAsync() => Task.Run(this.TVTuner_Apply);

        /// <summary>
        /// Applies TV tuner parameters.
        /// </summary>
        public void TVTuner_Apply()
        {
            // Exceptions from applying the settings are logged and not rethrown, so the caller
            // cannot tell success from failure.
            try
            {
                this.TVTunerApply_Main();
            }
            catch (Exception ex)
            {
                this.logger?.Error(ex, ex.Message);
            }
        }

        /// <summary>
        /// Gets the TV tuner country list.
        /// </summary>
        public List<string> TVTuner_Countries()
        {
            // Returns a new list of country names in the table's order, suitable for matching
            // against the names used by the format lookup below.
            var result = new List<string>();

            foreach (var item in this.tvTunerCountries)
            {
                result.Add(item.Name);
            }

            return result;
        }

        /// <summary>
        /// Gets preferred format for specified country.
        /// </summary>
        /// <param name="country">Country name.</param>
        /// <returns>Video format.</returns>
        public string TVTuner_Countries_GetPreferredFormatForCountry(string country)
        {
            // The name comparison is exact and case-sensitive, and the first matching entry wins.
            int i = 0;

            while (i < this.tvTunerCountries.Count)
            {
                if (this.tvTunerCountries[i].Name == country)
                {
                    return this.tvTunerCountries[i].AnalogStandard;
                }

                i++;
            }

            // An unknown country yields an empty string rather than null.
            return string.Empty;
        }

        /// <summary>
        /// Gets the TV tuner list.
        /// </summary>
        public List<string> TVTuner_Devices()
        {
            try
            {
                var result = new List<string>();

                // Builds the names from the device list each time it is called; any exception
                // while enumerating gives an empty list.
                foreach (var dev in this.dsDevices.DSTVTunerList)
                {
                    result.Add(dev.Name);
                }

                return result;
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Get the TV tuner mode list.
        /// </summary>
        public List<string> TVTuner_Modes()
        {
            try
            {
                // Returns the internal list itself, not a copy. Caller changes alter the stored
                // modes, and the next read clears the object the caller holds. Before any
                // successful read, it holds whatever the list was initialised with.
                return this.tvtuner_current_modes;
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Reads TV tuner parameters.
        /// </summary>
        public Task TVTuner_ReadAsync() => Task.Run(this.TVTuner_Read);

        /// <summary>
        /// Reads TV tuner parameters.
        /// </summary>
        public void TVTuner_Read()
        {
            try
            {
                // Exceptions are logged and not rethrown, matching TVTuner_Apply.
                this.TVTunerRead_Main();
            }
            catch (Exception ex)
            {
                this.logger?.Error(ex, ex.Message);
            }
        }

        /// <summary>
        /// Tunes all channels.
        /// </summary>
        public void TVTuner_TuneChannels_Start()
        {
            try
            {
                // Passes the control itself to the tuning routine, and logs any exception it
                // throws.
                this.TVTuner_TuneChannels_Start_Main(this);
            }
            catch (Exception ex)
            {
                this.logger?.Error(ex, ex.Message);
            }
        }

        /// <summary>
        /// Stops tuning of channels.
        /// </summary>
        public void TVTuner_TuneChannels_Stop()
        {
            // Only sets the stop flag and returns at once; it does not wait for tuning to end.
            this.tvtuner_tune_channel_stop = true;
        }

        /// <summary>
        /// Converts string to TVTuner video format.
        /// </summary>
        public VFTVTunerVideoFormat TVTuner_TVFormat_FromString(string format)
        {
            // Matching is exact and case-sensitive. For example, "PAL B" maps to
            // AnalogVideo_PAL_B, while "pal b" falls through to the error path.
            switch (format)
            {
                case "NTSC M": return VFTVTunerVideoFormat.AnalogVideo_NTSC_M;
                case "NTSC M J": return VFTVTunerVideoFormat.AnalogVideo_NTSC_M_J;
                case "NTSC 433": return VFTVTunerVideoFormat.AnalogVideo_NTSC_433;

                case "PAL B": return VFTVTunerVideoFormat.AnalogVideo_PAL_B;
                case "PAL D": return VFTVTunerVideoFormat.AnalogVideo_PAL_D;
                case "PAL H": return VFTVTunerVideoFormat.AnalogVideo_PAL_H;
                case "PAL I": return VFTVTunerVideoFormat.AnalogVideo_PAL_I;
                case "PAL M": return VFTVTunerVideoFormat.AnalogVideo_PAL_M;
                case "PAL N": return VFTVTunerVideoFormat.AnalogVideo_PAL_N;
                case "PAL 60": return VFTVTunerVideoFormat.AnalogVideo_PAL_60;

                case "SECAM B": return VFTVTunerVideoFormat.AnalogVideo_SECAM_B;
                case "SECAM D": return VFTVTunerVideoFormat.AnalogVideo_SECAM_D;
                case "SECAM G": return VFTVTunerVideoFormat.AnalogVideo_SECAM_G;
                case "SECAM H": return VFTVTunerVideoFormat.AnalogVideo_SECAM_H;
                case "SECAM K": return VFTVTunerVideoFormat.AnalogVideo_SECAM_K;
                case "SECAM K1": return VFTVTunerVideoFormat.AnalogVideo_SECAM_K1;
                case "SECAM L": return VFTVTunerVideoFormat.AnalogVideo_SECAM_L;
                case "SECAM L1": return VFTVTunerVideoFormat.AnalogVideo_SECAM_L1;
                case "PAL N COMBO": return VFTVTunerVideoFormat.AnalogVideo_PAL_N_COMBO;

                // "Current" deliberately maps to Default without logging an error.
                case "Current": return VFTVTunerVideoFormat.Default;
            }

            // An unrecognised string is logged and mapped to Default, the same result as
            // "Current", so callers cannot tell the two apart by the return value.
            this.logger?.Error(ErrorStrings.Incorrect_TV_format);

            return VFTVTunerVideoFormat.Default;
        }

        /// <summary>
        /// Gets the TV tuner video format list.
        /// </summary>
        public List<string> TVTuner_TVFormats()
        {
            try
            {
                // Like TVTuner_Modes, this returns the stored list object rather than a copy.
                return this.tvtuner_current_formats;
            }
            catch
            {
                return new List<string>();
            }
        }
    }
}
