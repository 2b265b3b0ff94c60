// --------------------------------------------------------------------
// TV Tuner section
// --------------------------------------------------------------------
using System.ComponentModel;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore
    {
        #region Apply TV Tuner Settings

        /// <summary>
        /// Pushes the stored tuner settings (country, input type, mode, TV format, and either
        /// channel or FM frequency) to the device. Each setting is written only when it differs
        /// from what the device reports. Failed writes are logged, not thrown, and the remaining
        /// settings are still attempted.
        /// </summary>
        private void TVTunerApply_Main()
        {
            // The interfaces come from one of two places: a temporary graph built here, or the
            // capture source of the running graph.
            IAMTVTuner dsTVTuner = null;
            IAMAnalogVideoDecoder dsTVDecoder = null;
            IFilterGraph2 dsFilterGraph2 = null;
            ICaptureGraphBuilder2 dsCaptureBuilder2 = null;
            IBaseFilter dsTVDecoderBase = null;

            // Set only when this method builds its own graph, so only those COM objects are
            // released at the end; interfaces taken from the running graph are left as they are.
            bool tvTunerAdded = false;
            int hr;

            // Without a tuner name neither path can locate the device, so nothing is attempted.
            if (string.IsNullOrEmpty(this.TVTuner_Name))
            {
                this.logger?.Error("Unable to apply TV Tuner parameters, TVTuner_Name is empty.");
                return;
            }

            // While Status is Free, there is no existing graph to use; a separate
            // graph is built with the tuner filter added by TVTuner_Name, and settings go to the
            // device through it.
            if (this.Status == VFVideoCaptureStatus.Free)
            {
                tvTunerAdded = true;

                dsFilterGraph2 = (IFilterGraph2)new FilterGraph();
                dsCaptureBuilder2 = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
                dsCaptureBuilder2.SetFiltergraph(dsFilterGraph2);

                // Adds the tuner filter found by its name in the KS TV tuner category; both
                // interfaces below are queried on this one filter.
                dsTVDecoderBase = VisioForge.MediaFramework.FilterGraphTools.AddFilterByName(dsFilterGraph2, FilterCategory.AMKSTVTuner, this.TVTuner_Name);

                // This lookup's result code is not kept; if the decoder interface is absent,
                // dsTVDecoder stays null and the format step below is skipped.
                dsCaptureBuilder2.FindInterface(null, null, dsTVDecoderBase, typeof(IAMAnalogVideoDecoder).GUID, out object comObj);
                dsTVDecoder = comObj as IAMAnalogVideoDecoder;

                // Only this lookup's result feeds the shared hr check after the branch.
                hr = dsCaptureBuilder2.FindInterface(null, null, dsTVDecoderBase, typeof(IAMTVTuner).GUID, out comObj);
                dsTVTuner = comObj as IAMTVTuner;
            }
            else
            {
                // The running-graph path needs the graph builder, the graph and the capture
                // source; if any of them is null, the method logs it and returns.
                if (this.captureGraphBuilder == null)
                {
                    this.logger?.Error("dsCaptureBuilder == null");
                    return;
                }

                if (this.filterGraph == null)
                {
                    this.logger?.Error("dsFilterGraph == null");
                    return;
                }

                if (this.videoCaptureSource == null)
                {
                    this.logger?.Error("dsVidCap == null");
                    return;
                }

                // The audio interface is discarded; only the tuner and the decoder are used here.
                this.videoCaptureSource.GetTVTunerInterfaces(this.captureGraphBuilder, out dsTVTuner, out _ /*ITVAudio*/, out dsTVDecoder);

                // hr is set by hand here so the shared check below treats both paths alike: 0 when
                // both interfaces were found, nonzero otherwise.
                if (dsTVTuner != null && dsTVDecoder != null)
                {
                    this.logger?.Debug("Getting TV Tuner interfaces done.");
                    hr = 0;
                }
                else
                {
                    this.logger?.Error("Unable to get TV Tuner interfaces.");

                    if (dsTVTuner == null)
                    {
                        this.logger?.Error("IAMTVTuner interface is null.");
                    }

                    if (dsTVDecoder == null)
                    {
                        this.logger?.Error("IAMAnalogVideoDecoder interface is null.");
                    }

                    hr = -2147467259;
                }
            }

            // Both paths meet here. On the temporary-graph path the decoder may still be null at
            // this point; only the tuner is required.
            if (hr != 0 || dsTVTuner == null)
            {
                this.logger?.Error("Unable to apply TV Tuner parameters (2).");
                return;
            }

            try
            {
                // The country is matched by Name in tvTunerCountries, and the first match ends the
                // search. Its code is written only if it differs from the device's current code.
                // If no name matches, the country stays unchanged.
                dsTVTuner.get_CountryCode(out var countryCode);

                for (var j = 0; j < this.tvTunerCountries.Count; j++)
                {
                    if (this.tvTunerCountries[j].Name == this.TVTuner_Country)
                    {
                        if (this.tvTunerCountries[j].Code != countryCode)
                        {
                            hr = dsTVTuner.put_CountryCode(this.tvTunerCountries[j].Code);
                            if (hr != 0)
                            {
                                this.logger?.Error(GetTVTunerCountryCodeError());
                            }
                        }

                        break;
                    }
                }

                // Any value other than exactly "Cable", including null or a different letter case,
                // selects Antenna.
                TunerInputType tunerInputType = TunerInputType.Antenna;
                if (this.TVTuner_InputType == "Cable")
                {
                    tunerInputType = TunerInputType.Cable;
                }

                // The input type is applied to input index 0 only, and only when the tuner reports
                // at least one input connection.
                dsTVTuner.get_NumInputConnections(out var inputsCount);
                if (inputsCount > 0)
                {
                    hr = dsTVTuner.put_InputType(0, tunerInputType);
                    if (hr != 0)
                    {
                        this.logger?.Error(Resources.Resources.Unable_to_set_TV_Tuner_new_input);
                    }
                }

                // TVTuner_Mode is cast straight to AMTunerModeType, so its numeric values must
                // match that enum.
                AMTunerModeType tunerMode = (AMTunerModeType)this.TVTuner_Mode;

                dsTVTuner.get_Mode(out var modeType);
                if (modeType != tunerMode)
                {
                    dsTVTuner.put_Mode(tunerMode);
                }

                // The current format is read from the tuner but written through the decoder. The
                // values are compared as integers, so TVTuner_TVFormat must use
                // AnalogVideoStandard's numbers.
                if (dsTVDecoder != null)
                {
                    dsTVTuner.get_TVFormat(out var currentFormat);
                    if ((int)currentFormat != (int)this.TVTuner_TVFormat)
                    {
                        hr = dsTVDecoder.put_TVFormat((AnalogVideoStandard)this.TVTuner_TVFormat);
                        if (hr != 0)
                        {
                            this.logger?.Error("Unable to set TV Tuner format.");
                        }
                    }
                }

                // -1 means no channel is set. In that case the else branch tunes TVTuner_Frequency
                // instead, which works only in FM radio mode.
                if (this.TVTuner_Channel != -1)
                {
                    dsTVTuner.get_Channel(out var tunerChannel, out var videoSubChannel, out var audioSubChannel);

                    // The sub-channels the device reports are stored in fields before any change;
                    // the FM branch does the same.
                    this.tvTunerSubChannel = (VFTVTunerSubChannel)videoSubChannel;
                    this.tvTunerSubChannel2 = (VFTVTunerSubChannel)audioSubChannel;

                    if (tunerChannel != this.TVTuner_Channel)
                    {
                        // Default sub-channels are passed, so only the main channel number is
                        // changed.
                        hr = dsTVTuner.put_Channel(this.TVTuner_Channel, AMTunerSubChannel.Default, AMTunerSubChannel.Default);
                        if (hr != 0)
                        {
                            this.logger?.Error(GetTVTunerChannelError());
                        }
                    }
                }
                else
                {
                    // The mode is read again after the put_Mode above, so a TVTuner_Mode of FM
                    // radio applied earlier is already in effect here.
                    dsTVTuner.get_Mode(out var currentMode);
                    if (currentMode == AMTunerModeType.FMRadio)
                    {
                        dsTVTuner.get_Channel(out var frequency, out var videoSubChannel, out var audioSubChannel);

                        this.tvTunerSubChannel = (VFTVTunerSubChannel)videoSubChannel;
                        this.tvTunerSubChannel2 = (VFTVTunerSubChannel)audioSubChannel;

                        if (frequency != this.TVTuner_Frequency)
                        {
                            // In FM radio mode, put_Channel takes the frequency value in the place
                            // of a channel number.
                            hr = dsTVTuner.put_Channel(this.TVTuner_Frequency, AMTunerSubChannel.Default, AMTunerSubChannel.Default);
                            if (hr != 0)
                            {
                                this.logger?.Error(Resources.Resources.Unable_to_set_FM_Radio_frequency);
                            }
                        }
                    }
                    else
                    {
                        this.logger?.Error(Resources.Resources.Set_FM_Radio_mode_first);
                    }
                }

                // Reached only if every step above ran without throwing; releases the filter, the
                // tuner and the decoder first, then the graph and its builder.
                if (tvTunerAdded)
                {
                    if (dsTVDecoderBase != null)
                    {
                        Marshal.ReleaseComObject(dsTVDecoderBase);
                    }

                    Marshal.ReleaseComObject(dsTVTuner);

                    if (dsTVDecoder != null)
                    {
                        Marshal.ReleaseComObject(dsTVDecoder);
                    }

                    Marshal.ReleaseComObject(dsFilterGraph2);
                    Marshal.ReleaseComObject(dsCaptureBuilder2);
                }
            }
            catch
            {
                // Any exception from the steps above is logged with one general message and not
                // rethrown.
                this.logger?.Error(GetTVTunerParametersError());
            }
        }

        #endregion

		#region TVTuner - get supported formats

		/// <summary>
		/// The helper fills tvTunerCountries, passed by ref; TVTunerApply_Main later searches this
		/// list by Name.
		/// </summary>
		private void TVTunerGetTVCountryCodes()
        {
	        DSHelper.TVTunerGetTVCountryCodes(ref tvTunerCountries);
        }

	    /// <summary>
	    ///		Fills the list of TV formats.
	    /// </summary>	
	    [Localizable(false)]
	    private void TVTunerGetTVFormats()
	    {
		    try
		    {
				// The list is cleared first so that repeated calls do not add duplicate entries.
				// Entries are added in a fixed order with "Current" first, so each name keeps the
				// same index on every call.
				_tvTunerFormats.Clear();

			    _tvTunerFormats.Add("Current");
			    _tvTunerFormats.Add("NTSC M");
			    _tvTunerFormats.Add("NTSC M J");
			    _tvTunerFormats.Add("NTSC 433");
			    _tvTunerFormats.Add("PAL B");
			    _tvTunerFormats.Add("PAL D");
			    _tvTunerFormats.Add("PAL H");
			    _tvTunerFormats.Add("PAL I");
			    _tvTunerFormats.Add("PAL M");
			    _tvTunerFormats.Add("PAL N");
			    _tvTunerFormats.Add("PAL 60");
			    _tvTunerFormats.Add("SECAM B");
			    _tvTunerFormats.Add("SECAM D");
			    _tvTunerFormats.Add("SECAM G");
			    _tvTunerFormats.Add("SECAM H");
			    _tvTunerFormats.Add("SECAM K");
			    _tvTunerFormats.Add("SECAM K1");
			    _tvTunerFormats.Add("SECAM L");
			    _tvTunerFormats.Add("SECAM L1");
			    _tvTunerFormats.Add("PAL N COMBO");
		    }
		    catch
		    {
			    this.logger?.Error(GetTVFormatsError());
		    }
	    }

        #endregion

    }
}
