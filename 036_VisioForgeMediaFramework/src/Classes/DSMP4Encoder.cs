using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using DirectShowLib;
using VisioForge.Shared.Helpers;
using Serilog;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// DirectShow - MP4 Encoder.
    /// </summary>
    /// <seealso cref="VisioForge.Shared.Classes.DSMostSimpleBaseFilter" />
    /// <seealso cref="VisioForge.Shared.Classes.IVFAVEncoder" />
    /// <seealso cref="System.IDisposable" />
    public sealed partial class DSMP4Encoder : Shared.Classes.DSMostSimpleBaseFilter, Shared.Classes.IVFAVEncoder, IDisposable
    {
        /// <summary>
        /// Enable or disable audio.
        /// </summary>
        public bool AudioEnabled { get; set; }

        /// <summary>
        /// Enable or disable video.
        /// </summary>
        public bool VideoEnabled { get; set; }

        /// <summary>
        /// Get or set the output file.
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// Gets a value indicating whether mux interface available.
        /// </summary>
        /// <value>
        /// <c>true</c> if mux interface is available; otherwise, <c>false</c>.
        /// </value>
        public bool IntfAvailable { get; private set; }

        /// <summary>
        /// Enable or Disable the audio stream 1 (in case of multiple streams).
        /// </summary>
        public bool AudioStreamEnabled1 { get; set; }

        /// <summary>
        /// Enable or Disable the audio stream 2 (in case of multiple streams).
        /// </summary>
        public bool AudioStreamEnabled2 { get; set; }

        /// <summary>
        /// Enable or Disable the audio stream 3 (in case of multiple streams).
        /// </summary>
        public bool AudioStreamEnabled3 { get; set; }

        /// <summary>
        /// Enable or Disable the audio stream 4 (in case of multiple streams).
        /// </summary>
        public bool AudioStreamEnabled4 { get; set; }

        /// <summary>
        /// Enable or Disable the audio stream 5 (in case of multiple streams).
        /// </summary>
        public bool AudioStreamEnabled5 { get; set; }

        /// <summary>
        /// Enable or Disable the audio stream 6 (in case of multiple streams).
        /// </summary>
        public bool AudioStreamEnabled6 { get; set; }

        /// <summary>
        /// Enable or Disable the audio stream 7 (in case of multiple streams).
        /// </summary>
        public bool AudioStreamEnabled7 { get; set; }

        /// <summary>
        /// Enable or Disable the audio stream 8 (in case of multiple streams).
        /// </summary>
        public bool AudioStreamEnabled8 { get; set; }

        /// <summary>
        /// Gets or sets the H264 settings.
        /// </summary>
        /// <value>
        /// The H264 settings.
        /// </value>
        public VFMP4OutputH264Settings H264 { get; set; }

        /// <summary>
        /// Gets or sets the video resize settings.
        /// </summary>
        /// <value>
        /// The video resize settings.
        /// </value>
        public VideoResizeSettings Video_Resize { get; set; }

        /// <summary>
        /// Gets or sets the video crop.
        /// </summary>
        /// <value>
        /// The video crop.
        /// </value>
        public VideoCropSettings Video_Crop { get; set; }

        /// <summary>
        /// Gets or sets the AAC settings.
        /// </summary>
        /// <value>
        /// The AAC settings.
        /// </value>
        public VFM4AOutput AAC { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use the LAME.
        /// </summary>
        /// <value>
        ///   <c>true</c> if use LAME; otherwise, <c>false</c>.
        /// </value>
        public bool Audio_Use_LAME { get; set; }

        /// <summary>
        /// Gets or sets the encryption key.
        /// </summary>
        /// <value>
        /// The encryption key.
        /// </value>
        public object Encryption_Key { get; set; }

        /// <summary>
        /// Gets or sets the type of the encryption key.
        /// </summary>
        /// <value>
        /// The type of the encryption key.
        /// </value>
        public VFEncryptionKeyType Encryption_KeyType { get; set; }

        /// <summary>
        /// Thales' encryption license key string,
        /// </summary>
        public string Encryption_LicenseKey { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [encryption enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [encryption enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool Encryption_Enabled { get; set; }

        /// <summary>
        /// Gets or sets the encryption mode.
        /// </summary>
        /// <value>
        /// The encryption mode.
        /// </value>
        public VFEncryptionMode Encryption_Mode { get; set; }

        /// <summary>
        /// Gets or sets the LAME settings.
        /// </summary>
        /// <value>
        /// The LAME settings.
        /// </value>
        public VFMP3Output LAME { get; set; }

        /// <summary>
        /// Gets or sets the NVENC settings.
        /// </summary>
        /// <value>
        /// The NVENC settings.
        /// </value>
        public VFMP4OutputNVENCSettings NVENC { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether network streaming enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if network streaming enabled; otherwise, <c>false</c>.
        /// </value>
        public bool NetworkStreaming_Enabled { get; set; }

        /// <summary>
        /// Gets or sets the network streaming URL.
        /// </summary>
        /// <value>
        /// The network streaming URL.
        /// </value>
        public string NetworkStreaming_URL { get; set; }

        /// <summary>
        /// Gets or sets the network streaming format.
        /// </summary>
        /// <value>
        /// The network streaming format.
        /// </value>
        public VFNetworkStreamingFormat NetworkStreaming_Format { get; set; }

        /// <summary>
        /// Gets or sets the mp4 mode.
        /// </summary>
        /// <value>
        /// The mp4 mode.
        /// </value>
        public VFMP4Mode MP4Mode { get; set; }

        /// <summary>
        /// Use bridge mode.
        /// </summary>
        public bool UseBridge { get; set; }

        /// <summary>
        /// Gets or sets the MP4 v1.0 flags.
        /// </summary>
        /// <value>
        /// The MP4 v1.0 flags.
        /// </value>
        public MP4V10Flags MP4V10Flags { get; set; }

        /// <summary>
        /// Clear the capture session.
        /// </summary>
        /// <param name="dllCache">The DLL cache.</param>
        public void Clear(List<IntPtr> dllCache)
        {
            // Every owned filter is released in the same pattern: Clear with the shared DLL cache,
            // then Dispose, then null the field, so a second call to Clear skips it and later null
            // checks treat the slot as empty.
            if (mainEncoder != null)
            {
                mainEncoder.Clear(dllCache);
                mainEncoder.Dispose();
                mainEncoder = null;
            }

            // The muxer is released right after the main encoder and before the per stream filters
            // and encoders; with the muxer field null, ConnectAudioInX must not be called until it
            // is created again.
            if (dsMuxer != null)
            {
                dsMuxer.Clear(dllCache);
                dsMuxer.Dispose();
                dsMuxer = null;
            }

            if (filter1 != null)
            {
                filter1.Clear(dllCache);
                filter1.Dispose();
                filter1 = null;
            }

            if (filter2 != null)
            {
                filter2.Clear(dllCache);
                filter2.Dispose();
                filter2 = null;
            }

            if (filter3 != null)
            {
                filter3.Clear(dllCache);
                filter3.Dispose();
                filter3 = null;
            }

            if (filter4 != null)
            {
                filter4.Clear(dllCache);
                filter4.Dispose();
                filter4 = null;
            }

            if (filter5 != null)
            {
                filter5.Clear(dllCache);
                filter5.Dispose();
                filter5 = null;
            }

            if (filter6 != null)
            {
                filter6.Clear(dllCache);
                filter6.Dispose();
                filter6 = null;
            }

            if (filter7 != null)
            {
                filter7.Clear(dllCache);
                filter7.Dispose();
                filter7 = null;
            }

            if (filter8 != null)
            {
                filter8.Clear(dllCache);
                filter8.Dispose();
                filter8 = null;
            }

            // The eight AAC and eight LAME encoder slots are all released regardless of
            // Audio_Use_LAME, since the setting may have changed after they were created.
            if (aacEncoder1 != null)
            {
                aacEncoder1.Clear(dllCache);
                aacEncoder1.Dispose();
                aacEncoder1 = null;
            }

            if (aacEncoder2 != null)
            {
                aacEncoder2.Clear(dllCache);
                aacEncoder2.Dispose();
                aacEncoder2 = null;
            }

            if (aacEncoder3 != null)
            {
                aacEncoder3.Clear(dllCache);
                aacEncoder3.Dispose();
                aacEncoder3 = null;
            }

            if (aacEncoder4 != null)
            {
                aacEncoder4.Clear(dllCache);
                aacEncoder4.Dispose();
                aacEncoder4 = null;
            }

            if (aacEncoder5 != null)
            {
                aacEncoder5.Clear(dllCache);
                aacEncoder5.Dispose();
                aacEncoder5 = null;
            }

            if (aacEncoder6 != null)
            {
                aacEncoder6.Clear(dllCache);
                aacEncoder6.Dispose();
                aacEncoder6 = null;
            }

            if (aacEncoder7 != null)
            {
                aacEncoder7.Clear(dllCache);
                aacEncoder7.Dispose();
                aacEncoder7 = null;
            }

            if (aacEncoder8 != null)
            {
                aacEncoder8.Clear(dllCache);
                aacEncoder8.Dispose();
                aacEncoder8 = null;
            }

            if (streamFilter1 != null)
            {
                streamFilter1.Clear(dllCache);
                streamFilter1.Dispose();
                streamFilter1 = null;
            }

            if (streamFilter2 != null)
            {
                streamFilter2.Clear(dllCache);
                streamFilter2.Dispose();
                streamFilter2 = null;
            }

            if (streamFilter3 != null)
            {
                streamFilter3.Clear(dllCache);
                streamFilter3.Dispose();
                streamFilter3 = null;
            }

            if (streamFilter4 != null)
            {
                streamFilter4.Clear(dllCache);
                streamFilter4.Dispose();
                streamFilter4 = null;
            }

            if (streamFilter5 != null)
            {
                streamFilter5.Clear(dllCache);
                streamFilter5.Dispose();
                streamFilter5 = null;
            }

            if (streamFilter6 != null)
            {
                streamFilter6.Clear(dllCache);
                streamFilter6.Dispose();
                streamFilter6 = null;
            }

            if (streamFilter7 != null)
            {
                streamFilter7.Clear(dllCache);
                streamFilter7.Dispose();
                streamFilter7 = null;
            }

            if (streamFilter8 != null)
            {
                streamFilter8.Clear(dllCache);
                streamFilter8.Dispose();
                streamFilter8 = null;
            }

            if (lameEncoder1 != null)
            {
                lameEncoder1.Clear(dllCache);
                lameEncoder1.Dispose();
                lameEncoder1 = null;
            }

            if (lameEncoder2 != null)
            {
                lameEncoder2.Clear(dllCache);
                lameEncoder2.Dispose();
                lameEncoder2 = null;
            }

            if (lameEncoder3 != null)
            {
                lameEncoder3.Clear(dllCache);
                lameEncoder3.Dispose();
                lameEncoder3 = null;
            }

            if (lameEncoder4 != null)
            {
                lameEncoder4.Clear(dllCache);
                lameEncoder4.Dispose();
                lameEncoder4 = null;
            }

            if (lameEncoder5 != null)
            {
                lameEncoder5.Clear(dllCache);
                lameEncoder5.Dispose();
                lameEncoder5 = null;
            }

            if (lameEncoder6 != null)
            {
                lameEncoder6.Clear(dllCache);
                lameEncoder6.Dispose();
                lameEncoder6 = null;
            }

            if (lameEncoder7 != null)
            {
                lameEncoder7.Clear(dllCache);
                lameEncoder7.Dispose();
                lameEncoder7 = null;
            }

            if (lameEncoder8 != null)
            {
                lameEncoder8.Clear(dllCache);
                lameEncoder8.Dispose();
                lameEncoder8 = null;
            }

            if (auxEncoder1 != null)
            {
                auxEncoder1.Clear(dllCache);
                auxEncoder1.Dispose();
                auxEncoder1 = null;
            }

            if (auxEncoder2 != null)
            {
                auxEncoder2.Clear(dllCache);
                auxEncoder2.Dispose();
                auxEncoder2 = null;
            }

            if (auxFilter1 != null)
            {
                auxFilter1.Clear(dllCache);
                auxFilter1.Dispose();
                auxFilter1 = null;
            }

            if (auxFilter2 != null)
            {
                auxFilter2.Clear(dllCache);
                auxFilter2.Dispose();
                auxFilter2 = null;
            }

            if (auxFilter3 != null)
            {
                auxFilter3.Clear(dllCache);
                auxFilter3.Dispose();
                auxFilter3 = null;
            }

            if (auxFilter4 != null)
            {
                auxFilter4.Clear(dllCache);
                auxFilter4.Dispose();
                auxFilter4 = null;
            }

            // IntfAvailable is reset only after every filter is gone, so it never reports the mux
            // interface as available while fields are null.
            IntfAvailable = false;
        }

        private int ConnectAudioIn(IFilterGraph2 filterGraphSource, IPin outputPin)
        {
            WaveFormatEx waveFormat;

            // A missing graph or pin returns -1 before any encoder is touched, so audioChannels
            // stays unchanged.
            if (filterGraphSource == null)
            {
                return -1;
            }

            if (outputPin == null)
            {
                return -1;
            }
            else
            {
                PinHelper.GetPinAudioInfo(outputPin, out waveFormat);
            }

            if (waveFormat != null)
            {
                // When the pin format cannot be read, audioChannels keeps its earlier value
                // instead of being reset.
                audioChannels = waveFormat.nChannels;
            }

            if (!Audio_Use_LAME)
            {
                // Rates above 48000 Hz are only logged as a warning and the AAC connection is
                // still attempted.
                if (waveFormat != null && waveFormat.nSamplesPerSec > 48000)
                {
                    var l = Logger;
                    l?.Error($"Sample rate can be too high for AAC encoder ({waveFormat.nSamplesPerSec}).");
                }

                // This path always uses the first AAC or LAME encoder and, unlike ConnectAudioInX,
                // does not link the encoder to the muxer here.
                return aacEncoder1.ConnectIn(filterGraphSource, outputPin, false, false, null);
            }
            else
            {
                return ConnectLameEncoder(lameEncoder1, filterGraphSource, outputPin);
            }
        }

        /// <summary>
        /// Connects the audio input.
        /// </summary>
        /// <param name="filterGraph">The filter graph.</param>
        /// <param name="index">The index.</param>
        /// <param name="outputPin">The output pin.</param>
        /// <returns></returns>
        public int ConnectAudioInX(IFilterGraph2 filterGraph, int index, IPin outputPin)
        {
            Shared.Classes.DSLameEncoder encoder = null;
            IPin dInSrc = null;
            IPin dsInMP4Input = null;
            Shared.Classes.DSBaseFilter aacEncoder = null;

            if (filterGraph == null)
            {
                return -1;
            }

            if (outputPin == null)
            {
                return -1;
            }

            // In bridge mode only the single stream path is supported, so this multi stream entry
            // point refuses before touching any pin or encoder.
            if (UseBridge)
            {
                var l = Logger;
                l?.Error("Using bridge mode MP4 encoder support only 1 audio stream.");

                return -1;
            }

            PinHelper.GetPinAudioInfo(outputPin, out var waveFormat);

            // As in ConnectAudioIn, when the pin format cannot be read audioChannels keeps its
            // earlier value; otherwise the channel count is overwritten by each stream connected.
            if (waveFormat != null)
            {
                audioChannels = waveFormat.nChannels;
            }

            // Audio_Use_LAME picks the encoder family for every stream; AAC and LAME encoders are
            // never mixed within one call.
            if (!Audio_Use_LAME)
            {
                // Index 0 to 7 maps to the encoder slots numbered 1 to 8, so index 0 shares the
                // encoder used by the single stream path in ConnectAudioIn.
                switch (index)
                {
                    case 0:
                        aacEncoder = aacEncoder1;
                        break;
                    case 1:
                        aacEncoder = aacEncoder2;
                        break;
                    case 2:
                        aacEncoder = aacEncoder3;
                        break;
                    case 3:
                        aacEncoder = aacEncoder4;
                        break;
                    case 4:
                        aacEncoder = aacEncoder5;
                        break;
                    case 5:
                        aacEncoder = aacEncoder6;
                        break;
                    case 6:
                        aacEncoder = aacEncoder7;
                        break;
                    case 7:
                        aacEncoder = aacEncoder8;
                        break;
                }

                // An index outside 0 to 7, or a slot whose encoder was never created or was
                // already released by Clear, gives a null encoder and returns -1 with nothing
                // connected.
                if (aacEncoder == null)
                {
                    return -1;
                }

                // The result of connecting the AAC encoder input is ignored; a failure here
                // surfaces only if the later connection to the muxer also fails.
                aacEncoder.ConnectIn(filterGraph, outputPin, false, false, null);

                // The muxer input pin is taken after the encoder input is connected, so each added
                // stream claims the next free muxer input; calling this more than once for the
                // same index asks the muxer for another free pin.
                dInSrc = dsMuxer.GetFreePin(PinDirection.Input);
                aacEncoder.GetOut(out dsInMP4Input);
            }
            else
            {
                switch (index)
                {
                    case 0:
                        encoder = lameEncoder1;
                        break;
                    case 1:
                        encoder = lameEncoder2;
                        break;
                    case 2:
                        encoder = lameEncoder3;
                        break;
                    case 3:
                        encoder = lameEncoder4;
                        break;
                    case 4:
                        encoder = lameEncoder5;
                        break;
                    case 5:
                        encoder = lameEncoder6;
                        break;
                    case 6:
                        encoder = lameEncoder7;
                        break;
                    case 7:
                        encoder = lameEncoder8;
                        break;
                }

                if (encoder == null)
                {
                    return -1;
                }

                // The result of connecting the LAME encoder is ignored; the method still goes on
                // to link the encoder output to the muxer.
                ConnectLameEncoder(encoder, filterGraph, outputPin);

                dInSrc = dsMuxer.GetFreePin(PinDirection.Input);
                encoder.GetOut(out dsInMP4Input);
            }

            // A failed connection is only logged and does not stop the method, so the pins fetched
            // above are still released below either way.
            int hr = filterGraph.Connect(dsInMP4Input, dInSrc);
            if (hr != 0)
            {
                var l = Logger;
                l?.Error("Unable to connect mux filter to audio encoder. (Multiple)");
            }

            // Both pins are COM references obtained in this call and are released here whether or
            // not the connect succeeded, so they do not outlive the method.
            if (dInSrc != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(dInSrc);
                dInSrc = null;
            }

            if (dsInMP4Input != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(dsInMP4Input);
                dsInMP4Input = null;
            }

            // Returns 0 when the mux connection succeeds and -1 when it fails.
            return hr == 0 ? 0 : -1;
        }
    }
}
