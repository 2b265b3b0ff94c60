/*
 * Connects one device-profile link inside a DirectShow filter graph and identifies a few device
 * models by name. ConfigureDevice turns the link's pin strings into indices, then creates any
 * tuner, TV audio, crossbar or mux filter the link names and adds it to the graph through
 * AddFilter. It then picks the source and destination filters and either lets the capture graph
 * builder find a route or joins two specific pins. The filter wrappers are kept in instance
 * fields, so later links reuse filters already added by earlier calls. The capture filter in
 * videoInFilter must already be set up before any call.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DirectShowLib;
using NLog;
using VisioForge.MediaFramework.Helpers;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Class DSVideoCaptureSource.
    /// </summary>
    public partial class DSVideoCaptureSource : IDisposable
    {
        /// <summary>
        /// Connects device filters as described by a profile connection.
        /// </summary>
        /// <param name="graph_builder">The graph_builder.</param>
        /// <param name="capture_graph_builder">The capture_graph_builder.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="device_profile">The device_profile.</param>
        /// <returns></returns>
        private bool ConfigureDevice(IFilterGraph2 graph_builder, ICaptureGraphBuilder2 capture_graph_builder, DSConnection connection, DSDeviceProfile device_profile)
        {
            // A missing argument fails at once and, unlike the checks that follow, nothing is
            // logged.
            if (graph_builder == null || capture_graph_builder == null || connection == null || device_profile == null)
            {
                return false;
            }

            // The capture filter is the only one this method never creates, so every link fails
            // until it exists, even links that do not name "capture".
            if (this.videoInFilter == null)
            {
                if (classLogger != null)
                {
                    classLogger.Error("FVideoIn object is null!");
                }

                return false;
            }

            IBaseFilter source_filter = null;
            IBaseFilter destination_filter = null;
            // An index of -1 marks either the "%" wildcard or a pin string that could not be
            // parsed; if either end stays at -1, the whole link is routed by RenderStream instead
            // of by pin number.
            int inpin = -1;
            int outpin = -1;
            IPin pinout;

            Guid mpgMux;
            IPin pinIn;
            
            if (connection.SrcPin != "%")
            {
                try
                {
                    // For example "2" gives 2, while "abc" throws, is logged, and leaves inpin at
                    // -1, so a bad number falls back to automatic routing rather than failing.
                    inpin = Convert.ToInt32(connection.SrcPin);
                }
                catch (Exception exc)
                {
                    if (classLogger != null)
                    {
                        classLogger.ErrorException(exc.Message, exc);
                    }
                }
            }

            if (connection.DestPin != "%")
            {
                try
                {
                    outpin = Convert.ToInt32(connection.DestPin);
                }
                catch (Exception exc)
                {
                    if (classLogger != null)
                    {
                        classLogger.ErrorException(exc.Message, exc);
                    }
                }
            }

            // create filters
            if (connection.SrcFilter == "tvtuner" || connection.DestFilter == "tvtuner")
            {
                // The wrapper is created once and stored in the field; AddFilter is attempted only
                // while its Filter is still null, so a second link naming "tvtuner" reuses the
                // filter already in the graph.
                if (this.tvTunerFilter == null)
                {
                    this.tvTunerFilter = new DSCatFilter();
                    this.tvTunerFilter.OnFilterAdded += this.Filter_OnFilterAdded;
                }

                if (this.tvTunerFilter.Filter == null)
                {
                    this.tvTunerFilter.FilterCategory = FilterCategory.AMKSTVTuner;
                    this.tvTunerFilter.Name = device_profile.TVTuner;
                    // A filter that cannot be added fails the whole link, and the method returns
                    // false before any connection is tried.
                    if (!this.AddFilter(this.tvTunerFilter, graph_builder))
                    {
                        if (classLogger != null)
                        {
                            classLogger.Error("Unable to init TV Tuner.");
                        }

                        return false;
                    }
                }
            }

            if (connection.SrcFilter == "tvaudio" || connection.DestFilter == "tvaudio")
            {
                if (this.tvAudioFilter == null)
                {
                    this.tvAudioFilter = new DSCatFilter();
                    this.tvAudioFilter.OnFilterAdded += this.Filter_OnFilterAdded;
                }

                if (this.tvAudioFilter.Filter == null)
                {
                    this.tvAudioFilter.FilterCategory = FilterCategory.AMKSTVAudio;
                    this.tvAudioFilter.Name = device_profile.TVAudio;
                    if (!this.AddFilter(this.tvAudioFilter, graph_builder))
                    {
                        if (classLogger != null)
                        {
                            classLogger.Error("Unable to init TV Audio.");
                        }

                        return false;
                    }
                }
            }

            if (connection.SrcFilter == "crossbar" || connection.DestFilter == "crossbar")
            {
                if (this.crossbarFilter == null)
                {
                    this.crossbarFilter = new DSCatFilter();
                }

                if (this.crossbarFilter.Filter == null)
                {
                    this.crossbarFilter.FilterCategory = FilterCategory.AMKSCrossbar;
                    this.crossbarFilter.Name = device_profile.GetCrossbarName();
                    this.crossbarFilter.OnFilterAdded += this.Filter_OnFilterAdded;
                    if (!this.AddFilter(this.crossbarFilter, graph_builder))
                    {
                        if (classLogger != null)
                        {
                            classLogger.Error("Unable to init Crossbar.");
                        }

                        return false;
                    }
                }
            }

            if (connection.SrcFilter == "mux" || connection.DestFilter == "mux")
            {
                if (this.muxFilter == null)
                {
                    this.muxFilter = new DSCatFilter();
                }

                if (this.muxFilter.Filter == null)
                {
                    this.muxFilter.OnFilterAdded += this.Filter_OnFilterAdded;
                    // The mux is looked up under a fixed category GUID rather than a
                    // FilterCategory member, and is chosen by the name in device_profile.Mux.
                    mpgMux = new Guid("19689BF6-C384-48fd-AD51-90E58C79F70B");
                    this.muxFilter.FilterCategory = mpgMux;
                    this.muxFilter.Name = device_profile.Mux;
                    if (!this.AddFilter(this.muxFilter, graph_builder))
                    {
                        if (classLogger != null)
                        {
                            classLogger.Error("Unable to init HW Encoder.");
                        }

                        return false;
                    }
                }
            }

            // select senders
            if (connection.SrcFilter == "tvtuner")
            {
                // The creation block above has either added this filter or already returned false,
                // so Filter is set whenever "tvtuner" is named.
                source_filter = this.tvTunerFilter.Filter;
            }
            else if (connection.SrcFilter == "tvaudio")
            {
                source_filter = this.tvAudioFilter.Filter;
            }
            else if (connection.SrcFilter == "crossbar")
            {
                if (this.crossbarFilter == null)
                {
                    if (classLogger != null)
                    {
                        classLogger.Error("dsCrossbar object is null!");
                    }

                    return false;
                }

                source_filter = this.crossbarFilter.Filter;
            }
            else if (connection.SrcFilter == "capture")
            {
                // "capture" maps to the existing videoInFilter, which is why it has no creation
                // block above.
                source_filter = this.videoInFilter.Filter;
            }
            else if (connection.SrcFilter == "mux")
            {
                if (this.muxFilter == null)
                {
                    if (classLogger != null)
                    {
                        classLogger.Error("dsMPEGEnc is null.");
                    }

                    return false;
                }

                source_filter = this.muxFilter.Filter;
            }

            // select receivers
            if (connection.DestFilter == "tvtuner")
            {
                // Receivers are chosen by the same names as senders, so a link may join any two of
                // the five known filters in either direction.
                destination_filter = this.tvTunerFilter.Filter;
            }
            else if (connection.DestFilter == "tvaudio")
            {
                destination_filter = this.tvAudioFilter.Filter;
            }
            else if (connection.DestFilter == "crossbar")
            {
                if (this.crossbarFilter == null)
                {
                    if (classLogger != null)
                    {
                        classLogger.Error("dsCrossbar object is null!");
                    }

                    return false;
                }

                destination_filter = this.crossbarFilter.Filter;
            }
            else if (connection.DestFilter == "capture")
            {
                destination_filter = this.videoInFilter.Filter;
            }
            else if (connection.DestFilter == "mux")
            {
                if (this.muxFilter == null)
                {
                    if (classLogger != null)
                    {
                        classLogger.Error("dsMPEGEnc is null.");
                    }

                    return false;
                }

                destination_filter = this.muxFilter.Filter;
            }

            // Any filter name outside the five known ones leaves its side null, so the link fails
            // here without a log message.
            if (source_filter == null || destination_filter == null)
            {
                return false;
            }

            int hr;

            if (inpin == -1 || outpin == -1)
            {
                // With null category and media type, the builder searches for any route from
                // source to destination and may insert intermediate filters; only an HRESULT of
                // exactly zero counts as success.
                hr = capture_graph_builder.RenderStream(null, null, source_filter, null, destination_filter);
                return hr == 0;
            }

            // Profile pin numbers start at zero, while VisioForge.Shared.Helpers.FilterHelper.GetPin is called with a
            // one-based index, so profile pin 0 is requested as 1.
            VisioForge.Shared.Helpers.FilterHelper.GetPin(source_filter, PinDirection.Output, inpin+1, out pinout);

            // GetPin reports a missing pin only through the out parameter, so a pin index beyond
            // the filter's pin count ends here.
            if (pinout == null)
            {
                return false;
            }

            VisioForge.Shared.Helpers.FilterHelper.GetPin(destination_filter, PinDirection.Input, outpin+1, out pinIn);

            if (pinIn == null)
            {
                return false;
            }

            // ConnectDirect with a null media type joins the two pins with no filter in between.
            hr = graph_builder.ConnectDirect(pinout, pinIn, null);

            if (hr != 0)
            {
                // If the direct join fails, Connect may insert transform filters between the pins.
                hr = graph_builder.Connect(pinout, pinIn);
                if (hr != 0)
                {
                    if (classLogger != null)
                    {
                        classLogger.Error("Unable to connect device pins during configure using profile.");
                    }
                }
            }

            // Both pins were obtained from the graph and are released here, whether the connection
            // succeeded or not.
            Utils.SafeRelease(pinout);
            Utils.SafeRelease(pinIn);
            // The result comes from the last attempt, so a failed ConnectDirect followed by a
            // successful Connect still returns true.
            return hr == 0;
        }

        /// <summary>
        /// Gets the type of the device subtype.
        /// </summary>
        /// <returns>VFDeviceSubtype.</returns>
        [Localizable(false)]
        private VFDeviceSubtype GetDeviceSubtype()
        {
            // Matching is a case-insensitive substring test on Name, checked in order, so the
            // first model found wins. For example, a name such as "USB Sensoray 2253 Video" yields
            // Sensoray_2253.
            try
            {
                if (this.Name.IndexOf("FV TouchCam N1", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    return VFDeviceSubtype.FV_TouchCam;
                }

                if (this.Name.IndexOf("Sensoray 2253", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    return VFDeviceSubtype.Sensoray_2253;
                }
            }
            catch
            {
                // Any exception while reading or searching Name, such as Name being null, is
                // treated as an unrecognized device.
                return VFDeviceSubtype.None;
            }

            return VFDeviceSubtype.None;
        }
    }
}
