using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.MediaFramework.Classes;
using Serilog;
using VisioForge.Tools;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// Info: Direct Show .Net is used
    /// </summary>
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        #region Network Streaming Construction/Cleanup/Initialization Related Functions
        [Localizable(false)]
        private void AddNetworkStreamingExternal()
        {
            // Audio is enabled only when an audio pin exists and the setting is on. Otherwise
            // every audio step below is skipped.
            DSVirtualCameraSink mostSimpleBaseFilter = new DSVirtualCameraSink(coreLogger)
                {
                    Name = ("Network Streamer Sink"),
                    NetworkStreamer = true,
                    AudioEnabled = ((ldy3aGbYD3 != null) && Network_Streaming_Audio_Enabled)
                };
            oK2KKp12FQ = mostSimpleBaseFilter;

            // If Init or InitIntf fails, the sink stays assigned but nothing is connected, and
            // both pin fields keep their current values.
            if (!oK2KKp12FQ.Init(dsGraph))
            {
                return;
            }

            if (!oK2KKp12FQ.InitIntf())
            {
                return;
            }

            if (oK2KKp12FQ.ConnectVideoIn(dsGraph, Jap3bb1gns) != 0)
            {
                coreLogger?.Error("Unable to connect network streamer to video output pin.");
            }
            else
            {
                // The sink now holds the old video pin. Release our COM reference before
                // overwriting the field so that reference is not leaked.
                if (Jap3bb1gns != null)
                {
                    Marshal.ReleaseComObject(Jap3bb1gns);
                    Jap3bb1gns = null;
                }

                // Later stages attach to output pin 2 of AR2360JDn4, which becomes the new video
                // tap point.
                AR2360JDn4.GetOutPin(2, out Jap3bb1gns);
            }

            if (!oK2KKp12FQ.AudioEnabled)
            {
                return;
            }

            // On failure, ldy3aGbYD3 keeps its pin, so later stages can still connect to it.
            if (oK2KKp12FQ.ConnectAudioIn(dsGraph, ldy3aGbYD3) != 0)
            {
                coreLogger?.Error("Unable to connect network streamer to audio output pin.");
                return;
            }

            // After a successful audio connect, the pin is released and replaced with output pin 2
            // of fXt3N5a82y, so AddAudioOutput still finds an audio pin.
            if (ldy3aGbYD3 != null)
            {
                Marshal.ReleaseComObject(ldy3aGbYD3);
                ldy3aGbYD3 = null;
            }

            fXt3N5a82y.GetOutPin(2, out ldy3aGbYD3);
        }

        [Localizable(false)]
        private void AddNetworkStreamingWMV()
        {
            DSWMVEncoder mostSimpleBaseFilter = new DSWMVEncoder(coreLogger)
                {
                    Name = ("WM Writer (NS)")
                };
            k1PKYfUlOI = mostSimpleBaseFilter;

            // This cast throws InvalidCastException when Network_Streaming_Output is not a
            // VFWMVOutput.
            VFWMVOutput wmv_settings = (VFWMVOutput)Network_Streaming_Output;

            k1PKYfUlOI.Custom_Audio_Codec = wmv_settings.Custom_Audio_Codec;
            k1PKYfUlOI.Custom_Audio_Format = wmv_settings.Custom_Audio_Format;
            k1PKYfUlOI.Custom_Audio_Mode = wmv_settings.Custom_Audio_Mode;
            k1PKYfUlOI.Custom_Audio_PeakBitrate = wmv_settings.Custom_Audio_PeakBitrate;
            k1PKYfUlOI.Custom_Audio_PeakBufferSize = wmv_settings.Custom_Audio_PeakBufferSize;
            k1PKYfUlOI.Custom_Audio_rfc1766langid = wmv_settings.Custom_Audio_LanguageID;
            k1PKYfUlOI.Custom_Audio_StreamPresent = wmv_settings.Custom_Audio_StreamPresent;
            k1PKYfUlOI.Custom_Profile_Description = wmv_settings.Custom_Profile_Description;
            k1PKYfUlOI.Custom_Profile_Language = wmv_settings.Custom_Profile_Language;
            k1PKYfUlOI.Custom_Profile_Name = wmv_settings.Custom_Profile_Name;
            k1PKYfUlOI.Custom_Video_Buffer_Size = wmv_settings.Custom_Video_Buffer_Size;
            k1PKYfUlOI.Custom_Video_Buffer_UseDefault = wmv_settings.Custom_Video_Buffer_UseDefault;
            k1PKYfUlOI.Custom_Video_Codec = wmv_settings.Custom_Video_Codec;
            k1PKYfUlOI.Custom_Video_Bitrate = wmv_settings.Custom_Video_Bitrate;
            k1PKYfUlOI.Custom_Video_FrameRate = wmv_settings.Custom_Video_FrameRate;
            k1PKYfUlOI.Custom_Video_Height = wmv_settings.Custom_Video_Height;
            k1PKYfUlOI.Custom_Video_KeyFrameInterval = wmv_settings.Custom_Video_KeyFrameInterval;
            k1PKYfUlOI.Custom_Video_Mode = wmv_settings.Custom_Video_Mode;
            k1PKYfUlOI.Custom_Video_PeakBitRate = wmv_settings.Custom_Video_Peak_BitRate;
            k1PKYfUlOI.Custom_Video_PeakBufferSizeSeconds = wmv_settings.Custom_Video_Peak_BufferSizeSeconds;
            k1PKYfUlOI.Custom_Video_Quality = wmv_settings.Custom_Video_Quality;
            k1PKYfUlOI.Custom_Video_SizeSameAsInput = wmv_settings.Custom_Video_SizeSameAsInput;
            k1PKYfUlOI.Custom_Video_Smoothness = wmv_settings.Custom_Video_Smoothness;
            k1PKYfUlOI.Custom_Video_StreamPresent = wmv_settings.Custom_Video_StreamPresent;
            k1PKYfUlOI.Custom_Video_TVSystem = wmv_settings.Custom_Video_TVSystem;
            k1PKYfUlOI.Custom_Video_Width = wmv_settings.Custom_Video_Width;
            k1PKYfUlOI.External_Profile_File_Name = wmv_settings.External_Profile_FileName;
            k1PKYfUlOI.Internal_Profile_Name = wmv_settings.Internal_Profile_Name;
            k1PKYfUlOI.Mode = wmv_settings.Mode;
            k1PKYfUlOI.V8_Profile_Name = wmv_settings.V8ProfileName;
            k1PKYfUlOI.WMVProfile = hngK17gJ76;
            k1PKYfUlOI.WMVInternalProfilesData = KOQKrJjsja;
            k1PKYfUlOI.WMVInternalProfilesNames = N6oKRPc4OB;
            k1PKYfUlOI.WMV8Profiles = idWKcmWWL3;
            k1PKYfUlOI.Network_Streaming_WMV_Maximum_Clients = Network_Streaming_WMV_Maximum_Clients;
            k1PKYfUlOI.Network_Streaming_Network_Port = Network_Streaming_Network_Port;

            // Path.GetTempPath returns the path with a trailing separator. For example, "C:\Temp\"
            // plus the name below gives "C:\Temp\vf_tmp_wmv.wmv". The name is fixed, so each run
            // writes to the same file.
            string filename = Path.GetTempPath();
            if (string.IsNullOrEmpty(filename))
            {
                coreLogger?.Error(Resources.Resources.Unable_to_create_temp_WMV_file_for_WMV_network_translation__NS);
                return;
            }

            filename += "vf_tmp_wmv.wmv";
            k1PKYfUlOI.Filename = filename;

            // These values are assigned before Init. ApplyParameters and ApplyNetwork run only
            // after Init succeeds.
            k1PKYfUlOI.AudioPresent = ((ldy3aGbYD3 != null) && Network_Streaming_Audio_Enabled);
            // Video is written only when a video pin is available at this point.
            k1PKYfUlOI.VideoPresent = Jap3bb1gns != null;
            k1PKYfUlOI.InputVideoWidth = oFlKgkS3RK;
            k1PKYfUlOI.InputVideoHeight = w1pKGtNoum;

            if (!k1PKYfUlOI.Init(dsGraph))
            {
                return;
            }

            k1PKYfUlOI.ApplyParameters();
            k1PKYfUlOI.ApplyNetwork();

            if (k1PKYfUlOI.VideoPresent)
            {
                if (k1PKYfUlOI.ConnectVideoIn(dsGraph, Jap3bb1gns) != 0)
                {
                    coreLogger?.Error("Network streamer WMV create error: WMV file path is empty.");
                }
                else
                {
                    if (Jap3bb1gns != null)
                    {
                        Marshal.ReleaseComObject(Jap3bb1gns);
                        Jap3bb1gns = null;
                    }

                    // As in the external sink path, the video tap moves to output pin 2 of
                    // AR2360JDn4.
                    AR2360JDn4.GetOutPin(2, out Jap3bb1gns);
                }
            }

            if (k1PKYfUlOI.AudioPresent)
            {
                if (k1PKYfUlOI.ConnectAudioIn(dsGraph, ldy3aGbYD3) == 0)
                {
                    if (ldy3aGbYD3 != null)
                    {
                        Marshal.ReleaseComObject(ldy3aGbYD3);
                        ldy3aGbYD3 = null;
                    }

                    // As in the external sink path, the audio tap is replaced with output pin 2
                    // of fXt3N5a82y, so AddAudioOutput still finds an audio pin.
                    fXt3N5a82y.GetOutPin(2, out ldy3aGbYD3);
                }
                else
                {
                    coreLogger?.Error("Unable to create temporary WMV file for WMV network translation.");
                }
            }

            // This is reached after any connection result, but not after an Init failure or a
            // missing temp path, because those return early.
            Network_Streaming_URL = k1PKYfUlOI.Network_Streaming_URL;
        }
        #endregion

        #region Construction/Cleanup/Initialization Related Functions
        /// <summary>
        /// The meter is created once and reused. Its format is copied from sLCKIRiFoZ on every
        /// call, so it follows the current audio format. Errors are logged and not rethrown.
        /// </summary>
        private void AddAudioVUMeter()
        {
            try
            {
                if (fto3sQl7xo == null)
                {
                    fto3sQl7xo = new DSVUMeter();
                }

                fto3sQl7xo.SampleRate = sLCKIRiFoZ.SampleRate;
                fto3sQl7xo.Channels = (int)(sLCKIRiFoZ.Channels);
                fto3sQl7xo.BytesPerSecond = sLCKIRiFoZ.BytesPerSecond;
                fto3sQl7xo.BitsPerSample = (int)(sLCKIRiFoZ.BitsPerSample);
                fto3sQl7xo.BlockAlign = sLCKIRiFoZ.BlockAlign;

                // Removing the handler before adding it keeps exactly one subscription when this
                // method runs more than once.
                fto3sQl7xo.OnAudioVUMeter -= YrUmiIsxV;
                fto3sQl7xo.OnAudioVUMeter += YrUmiIsxV;

                fto3sQl7xo.Start();
            }
            catch (Exception Ex)
            {
                coreLogger?.Error(Ex.Message, Ex);
            }
        }

        /// <summary>
        /// The processor is created once and reused. Unlike the DSVUMeter above, it is not started
        /// here. Errors are logged and not rethrown.
        /// </summary>
        private void AddNAVUMeter()
        {
            try
            {
                if (ATd3IOytmX == null)
                {
                    ATd3IOytmX = new VUMeterProcessor(coreLogger);
                }

                ATd3IOytmX.SampleRate = sLCKIRiFoZ.SampleRate;
                ATd3IOytmX.Channels = (int)(sLCKIRiFoZ.Channels);
                ATd3IOytmX.BitsPerSample = (int)(sLCKIRiFoZ.BitsPerSample);
                ATd3IOytmX.Volume = WQPdHCgr5A;

                // Each remove-then-add pair keeps a single subscription per event across repeated
                // calls.
                ATd3IOytmX.OnAudioVolume -= SCsejKUoD;
                ATd3IOytmX.OnAudioVolume += SCsejKUoD;

                ATd3IOytmX.OnFFTCalculated -= quFhSHERP;
                ATd3IOytmX.OnFFTCalculated += quFhSHERP;

                ATd3IOytmX.OnMaximumCalculated -= NH37XjVyN;
                ATd3IOytmX.OnMaximumCalculated += NH37XjVyN;
            }
            catch (Exception ex)
            {
                coreLogger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Each non-null audio pin gets its own renderer for the default DirectSound device, so up
        /// to four renderers can be added. If a renderer's Init fails, that pin stays unconnected
        /// and the remaining pins are still processed.
        /// </summary>
        private void AddAudioOutput()
        {
            if (ldy3aGbYD3 != null)
            {
                Bcs3TmB9MG = new DSAudioOutput(coreLogger)
                    {
                        Name = ("Default DirectSound Device"),
                        FilterCategory = FilterCategory.AudioRendererCategory
                    };

                if (Bcs3TmB9MG.Init(dsGraph))
                {
                    Bcs3TmB9MG.InitIntf(dsGraph);
                    Bcs3TmB9MG.ConnectIn(dsGraph, ldy3aGbYD3, false, false, null);
                }
            }

            if (WFB3M9DWCC != null)
            {
                TQg3DMt8PN = new DSAudioOutput(coreLogger)
                    {
                        Name = ("Default DirectSound Device"),
                        FilterCategory = FilterCategory.AudioRendererCategory
                    };

                if (TQg3DMt8PN.Init(dsGraph))
                {
                    TQg3DMt8PN.InitIntf(dsGraph);
                    TQg3DMt8PN.ConnectIn(dsGraph, WFB3M9DWCC, false, false, null);
                }
            }

            if (gTV3H7k2Ss != null)
            {
                dHX3q9v7m9 = new DSAudioOutput(coreLogger)
                    {
                        Name = ("Default DirectSound Device"),
                        FilterCategory = FilterCategory.AudioRendererCategory
                    };

                if (dHX3q9v7m9.Init(dsGraph))
                {
                    dHX3q9v7m9.InitIntf(dsGraph);
                    dHX3q9v7m9.ConnectIn(dsGraph, gTV3H7k2Ss, false, false, null);
                }
            }

            if (WnA39mU4hf != null)
            {
                Yn23mlL3qb = new DSAudioOutput(coreLogger)
                    {
                        Name = ("Default DirectSound Device"),
                        FilterCategory = FilterCategory.AudioRendererCategory
                    };

                if (Yn23mlL3qb.Init(dsGraph))
                {
                    Yn23mlL3qb.InitIntf(dsGraph);
                    Yn23mlL3qb.ConnectIn(dsGraph, WnA39mU4hf, false, false, null);
                }
            }
        }
        #endregion
    }
}
