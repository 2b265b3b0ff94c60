/*
 * Tears down this encoder's filter wrappers and connects audio source pins to its audio encoders
 * inside a DirectShow graph. Clear walks every wrapper field (file writer, muxer, video encoders,
 * AAC and LAME encoders, RGB-to-YUV converters, resize filters, bridge sinks and sources),
 * releases each one and nulls it, then marks the interface unavailable. ConnectAudioIn feeds one
 * source pin into the first audio encoder, choosing LAME or AAC by Audio_Use_LAME, and does not
 * link that encoder to the muxer. ConnectAudioInX picks one of eight encoders by a zero-based
 * index and also links that encoder's output to a free muxer input, so dsMuxer and the chosen
 * encoder must exist before it is called. Both connect methods store the pin's channel count in
 * lastAudioChannels and return -1 on null input.
 */
namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Runtime.InteropServices;

    using VisioForge.MediaFramework.Classes;
    using DirectShowLib;
    using VisioForge.Shared.Helpers;
    using Serilog;
    using VisioForge.Types.OutputFormat;

    /// <summary>
    ///   Low-level MP4 encoder.
    /// </summary>
    /// <seealso cref="VisioForge.Shared.Classes.DSMostSimpleBaseFilter" />
    /// <seealso cref="VisioForge.Shared.Classes.IVFAVEncoder" />
    public sealed partial class DSMP4Encoder : DSMostSimpleBaseFilter, IVFAVEncoder
    {
        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        /// <param name="dllCache">The DLL cache.</param>
        public void Clear(System.Collections.Generic.List<IntPtr> dllCache)
        {
            // Every block below follows the same pattern: the wrapper's Clear gets the shared
            // dllCache, then it is disposed, then its field is nulled. A field that was never
            // created is skipped, and nulling lets a second call to Clear run without touching a
            // released wrapper.
            if (this.fileWriterFilter != null)
            {
                this.fileWriterFilter.Clear(dllCache);
                this.fileWriterFilter.Dispose();

                this.fileWriterFilter = null;
            }

            // The muxer is released second, after fileWriterFilter and before every per-stream encoder
            // field that follows. Keep this order if entries are added or moved.
            if (this.dsMuxer != null)
            {
                this.dsMuxer.Clear(dllCache);
                this.dsMuxer.Dispose();

                this.dsMuxer = null;
            }

            // The video encoders are the unsuffixed field followed by fields 0 to 6, each released
            // in that order.
            if (this.videoEncoderFilter != null)
            {
                this.videoEncoderFilter.Clear(dllCache);
                this.videoEncoderFilter.Dispose();

                this.videoEncoderFilter = null;
            }

            if (this.videoEncoderFilter0 != null)
            {
                this.videoEncoderFilter0.Clear(dllCache);
                this.videoEncoderFilter0.Dispose();

                this.videoEncoderFilter0 = null;
            }

            if (this.videoEncoderFilter1 != null)
            {
                this.videoEncoderFilter1.Clear(dllCache);
                this.videoEncoderFilter1.Dispose();

                this.videoEncoderFilter1 = null;
            }

            if (this.videoEncoderFilter2 != null)
            {
                this.videoEncoderFilter2.Clear(dllCache);
                this.videoEncoderFilter2.Dispose();

                this.videoEncoderFilter2 = null;
            }

            if (this.videoEncoderFilter3 != null)
            {
                this.videoEncoderFilter3.Clear(dllCache);
                this.videoEncoderFilter3.Dispose();

                this.videoEncoderFilter3 = null;
            }

            if (this.videoEncoderFilter4 != null)
            {
                this.videoEncoderFilter4.Clear(dllCache);
                this.videoEncoderFilter4.Dispose();

                this.videoEncoderFilter4 = null;
            }

            if (this.videoEncoderFilter5 != null)
            {
                this.videoEncoderFilter5.Clear(dllCache);
                this.videoEncoderFilter5.Dispose();

                this.videoEncoderFilter5 = null;
            }

            if (this.videoEncoderFilter6 != null)
            {
                this.videoEncoderFilter6.Clear(dllCache);
                this.videoEncoderFilter6.Dispose();

                this.videoEncoderFilter6 = null;
            }

            // AAC encoders 1 to 8 are the ones ConnectAudioInX selects for indexes 0 to 7, and
            // aacEncoderFilter1 is also the encoder ConnectAudioIn uses.
            if (this.aacEncoderFilter1 != null)
            {
                this.aacEncoderFilter1.Clear(dllCache);
                this.aacEncoderFilter1.Dispose();

                this.aacEncoderFilter1 = null;
            }

            if (this.aacEncoderFilter2 != null)
            {
                this.aacEncoderFilter2.Clear(dllCache);
                this.aacEncoderFilter2.Dispose();

                this.aacEncoderFilter2 = null;
            }

            if (this.aacEncoderFilter3 != null)
            {
                this.aacEncoderFilter3.Clear(dllCache);
                this.aacEncoderFilter3.Dispose();

                this.aacEncoderFilter3 = null;
            }

            if (this.aacEncoderFilter4 != null)
            {
                this.aacEncoderFilter4.Clear(dllCache);
                this.aacEncoderFilter4.Dispose();

                this.aacEncoderFilter4 = null;
            }

            if (this.aacEncoderFilter5 != null)
            {
                this.aacEncoderFilter5.Clear(dllCache);
                this.aacEncoderFilter5.Dispose();

                this.aacEncoderFilter5 = null;
            }

            if (this.aacEncoderFilter6 != null)
            {
                this.aacEncoderFilter6.Clear(dllCache);
                this.aacEncoderFilter6.Dispose();

                this.aacEncoderFilter6 = null;
            }

            if (this.aacEncoderFilter7 != null)
            {
                this.aacEncoderFilter7.Clear(dllCache);
                this.aacEncoderFilter7.Dispose();

                this.aacEncoderFilter7 = null;
            }

            if (this.aacEncoderFilter8 != null)
            {
                this.aacEncoderFilter8.Clear(dllCache);
                this.aacEncoderFilter8.Dispose();

                this.aacEncoderFilter8 = null;
            }

            // The RGB-to-YUV converters are named like the video encoders: the unsuffixed field
            // first, then 0 to 6.
            if (this.rgb2yuvFilter != null)
            {
                this.rgb2yuvFilter.Clear(dllCache);
                this.rgb2yuvFilter.Dispose();

                this.rgb2yuvFilter = null;
            }

            if (this.rgb2yuvFilter0 != null)
            {
                this.rgb2yuvFilter0.Clear(dllCache);
                this.rgb2yuvFilter0.Dispose();

                this.rgb2yuvFilter0 = null;
            }

            if (this.rgb2yuvFilter1 != null)
            {
                this.rgb2yuvFilter1.Clear(dllCache);
                this.rgb2yuvFilter1.Dispose();

                this.rgb2yuvFilter1 = null;
            }

            if (this.rgb2yuvFilter2 != null)
            {
                this.rgb2yuvFilter2.Clear(dllCache);
                this.rgb2yuvFilter2.Dispose();

                this.rgb2yuvFilter2 = null;
            }

            if (this.rgb2yuvFilter3 != null)
            {
                this.rgb2yuvFilter3.Clear(dllCache);
                this.rgb2yuvFilter3.Dispose();

                this.rgb2yuvFilter3 = null;
            }

            if (this.rgb2yuvFilter4 != null)
            {
                this.rgb2yuvFilter4.Clear(dllCache);
                this.rgb2yuvFilter4.Dispose();

                this.rgb2yuvFilter4 = null;
            }

            if (this.rgb2yuvFilter5 != null)
            {
                this.rgb2yuvFilter5.Clear(dllCache);
                this.rgb2yuvFilter5.Dispose();

                this.rgb2yuvFilter5 = null;
            }

            if (this.rgb2yuvFilter6 != null)
            {
                this.rgb2yuvFilter6.Clear(dllCache);
                this.rgb2yuvFilter6.Dispose();

                this.rgb2yuvFilter6 = null;
            }

            // LAME encoders 1 to 8 match indexes 0 to 7 in ConnectAudioInX, in the same way as the
            // AAC set.
            if (this.lameEncoderFilter1 != null)
            {
                this.lameEncoderFilter1.Clear(dllCache);
                this.lameEncoderFilter1.Dispose();

                this.lameEncoderFilter1 = null;
            }

            if (this.lameEncoderFilter2 != null)
            {
                this.lameEncoderFilter2.Clear(dllCache);
                this.lameEncoderFilter2.Dispose();

                this.lameEncoderFilter2 = null;
            }

            if (this.lameEncoderFilter3 != null)
            {
                this.lameEncoderFilter3.Clear(dllCache);
                this.lameEncoderFilter3.Dispose();

                this.lameEncoderFilter3 = null;
            }

            if (this.lameEncoderFilter4 != null)
            {
                this.lameEncoderFilter4.Clear(dllCache);
                this.lameEncoderFilter4.Dispose();

                this.lameEncoderFilter4 = null;
            }

            if (this.lameEncoderFilter5 != null)
            {
                this.lameEncoderFilter5.Clear(dllCache);
                this.lameEncoderFilter5.Dispose();

                this.lameEncoderFilter5 = null;
            }

            if (this.lameEncoderFilter6 != null)
            {
                this.lameEncoderFilter6.Clear(dllCache);
                this.lameEncoderFilter6.Dispose();

                this.lameEncoderFilter6 = null;
            }

            if (this.lameEncoderFilter7 != null)
            {
                this.lameEncoderFilter7.Clear(dllCache);
                this.lameEncoderFilter7.Dispose();

                this.lameEncoderFilter7 = null;
            }

            if (this.lameEncoderFilter8 != null)
            {
                this.lameEncoderFilter8.Clear(dllCache);
                this.lameEncoderFilter8.Dispose();

                this.lameEncoderFilter8 = null;
            }

            if (this.resizeFilter != null)
            {
                this.resizeFilter.Clear(dllCache);
                this.resizeFilter.Dispose();

                this.resizeFilter = null;
            }

            if (this.resizeCropFilter != null)
            {
                this.resizeCropFilter.Clear(dllCache);
                this.resizeCropFilter.Dispose();

                this.resizeCropFilter = null;
            }

            // The bridge wrappers go last, audio sink before audio source, then video source
            // before video sink.
            if (this.bridgeAudioSink != null)
            {
                this.bridgeAudioSink.Clear(dllCache);
                this.bridgeAudioSink.Dispose();

                this.bridgeAudioSink = null;
            }

            if (this.bridgeAudioSource != null)
            {
                this.bridgeAudioSource.Clear(dllCache);
                this.bridgeAudioSource.Dispose();

                this.bridgeAudioSource = null;
            }

            if (this.bridgeVideoSource != null)
            {
                this.bridgeVideoSource.Clear(dllCache);
                this.bridgeVideoSource.Dispose();

                this.bridgeVideoSource = null;
            }

            if (this.bridgeVideoSink != null)
            {
                this.bridgeVideoSink.Clear(dllCache);
                this.bridgeVideoSink.Dispose();

                this.bridgeVideoSink = null;
            }

            // This flag is cleared even when no wrapper was allocated, and only after every field
            // above has been released.
            this.IntfAvailable = false;
        }

        /// <summary>
        ///   The connect audio in
        /// </summary>
        /// <param name="filterGraphSource">
        ///   The filter graph source.
        /// </param>
        /// <param name="outputPin">
        ///   The output pin.
        /// </param>
        /// <returns>
        ///   The <see cref="int"/>.
        /// </returns>
        private int ConnectAudioIn(IFilterGraph2 filterGraphSource, IPin outputPin)
        {
            // A null graph or pin returns -1 before the pin format is read or any encoder is
            // touched.
            if (filterGraphSource == null)
            {
                return -1;
            }

            if (outputPin == null)
            {
                return -1;
            }

            WaveFormatEx pinAudioInfo;
            // The format is read before choosing an encoder so lastAudioChannels reflects this pin
            // on both paths. If no WaveFormatEx comes back, the channel count from an earlier call
            // is kept.
            PinHelper.GetPinAudioInfo(outputPin, out pinAudioInfo);
            if (pinAudioInfo != null)
            {
                this.lastAudioChannels = pinAudioInfo.nChannels;
            }

            // The LAME result is returned as is, and the sample-rate check below applies only to
            // the AAC path.
            if (this.Audio_Use_LAME)
            {
                return this.lameEncoderFilter1.ConnectIn(filterGraphSource, outputPin);
            }

            // A rate above 48000 is only logged and the connection still goes ahead. For example,
            // a 96000 Hz pin writes the error and is then passed to the AAC encoder anyway; 48000
            // itself does not log.
            if (pinAudioInfo != null && pinAudioInfo.nSamplesPerSec > 48000)
            {
                if (this.Logger != null)
                {
                    this.Logger.Error(string.Format("Sample rate can be too high for AAC encoder ({0}).", pinAudioInfo.nSamplesPerSec));
                }
            }

            // The encoder's ConnectIn result is returned unchanged, so its own codes reach the
            // caller rather than being mapped to 0 or -1.
            return this.aacEncoderFilter1.ConnectIn(filterGraphSource, outputPin, false, false, null);
        }

        /// <summary>
        ///   The connect audio in x.
        /// </summary>
        /// <param name="filterGraph">
        ///   The filter graph.
        /// </param>
        /// <param name="index">
        ///   The index.
        /// </param>
        /// <param name="outputPin">
        ///   The output pin.
        /// </param>
        /// <returns>
        ///   The <see cref="int"/>.
        /// </returns>
        public int ConnectAudioInX(IFilterGraph2 filterGraph, int index, IPin outputPin)
        {
            if (filterGraph == null)
            {
                return -1;
            }

            if (outputPin == null)
            {
                return -1;
            }

            // In bridge mode every call is rejected after logging, index 0 included, so
            // multi-stream audio needs the non-bridge path.
            if (this.UseBridge)
            {
                if (this.Logger != null)
                {
                    this.Logger.Error("Using bridge mode MP4 encoder support only 1 audio stream.");
                }

                return -1;
            }

            WaveFormatEx wf;
            // Each call overwrites lastAudioChannels, so after several streams it holds the
            // channel count of the last pin whose format was read.
            PinHelper.GetPinAudioInfo(outputPin, out wf);
            if (wf != null)
            {
                this.lastAudioChannels = wf.nChannels;
            }

            if (this.Audio_Use_LAME)
            {
                DSLameEncoder encoder;
                // The zero-based index maps to one-based fields: 0 gives lameEncoderFilter1 and 7
                // gives lameEncoderFilter8. Any other value, such as 8 or -1, leaves encoder null.
                switch (index)
                {
                    case 0:
                        encoder = this.lameEncoderFilter1;
                        break;

                    case 1:
                        encoder = this.lameEncoderFilter2;
                        break;

                    case 2:
                        encoder = this.lameEncoderFilter3;
                        break;

                    case 3:
                        encoder = this.lameEncoderFilter4;
                        break;

                    case 4:
                        encoder = this.lameEncoderFilter5;
                        break;

                    case 5:
                        encoder = this.lameEncoderFilter6;
                        break;

                    case 6:
                        encoder = this.lameEncoderFilter7;
                        break;

                    case 7:
                        encoder = this.lameEncoderFilter8;
                        break;

                    default:
                        encoder = null;
                        break;
                }

                // This also rejects a valid index whose encoder field is null because it was never
                // created or was released by Clear.
                if (encoder == null)
                {
                    return -1;
                }

                // The ConnectIn result is not checked; a failed input connection only shows up if
                // the following Connect call fails.
                encoder.ConnectIn(filterGraph, outputPin);

                // The muxer input is picked by availability rather than by index, so stream order
                // in the muxer follows the pins GetFreePin returns. dsMuxer has no null check
                // here.
                IPin muxerPin = this.dsMuxer.GetFreePin(PinDirection.Input);
                IPin encoderPin;
                encoder.GetOut(out encoderPin);

                // Only an HRESULT of exactly 0 (S_OK) counts as success below; any other value,
                // including a positive success code, makes the method return -1.
                int hr = filterGraph.Connect(encoderPin, muxerPin);
                if (hr != 0)
                {
                    if (this.Logger != null)
                    {
                        this.Logger.Error("Unable to connect mux filter to audio encoder. (Multiple)");
                    }
                }

                // The muxer pin and encoder output pin are COM references released here whether or
                // not the connection worked, so a failed connect does not leave them held.
                if (muxerPin != null)
                {
                    Marshal.ReleaseComObject(muxerPin);
                    muxerPin = null;
                }

                if (encoderPin != null)
                {
                    Marshal.ReleaseComObject(encoderPin);
                    encoderPin = null;
                }

                // Errors are collapsed to -1, so the caller sees 0 or -1 and never the raw
                // HRESULT.
                return hr == 0 ? 0 : -1;
            }

            // This AAC branch mirrors the LAME one, with index 0 to 7 mapped to aacEncoderFilter1
            // to aacEncoderFilter8. There is no default case; audioEncoder keeps its null initial
            // value for any other index, and the check below returns -1.
            DSBaseFilter audioEncoder = null;
            switch (index)
            {
                case 0:
                    audioEncoder = this.aacEncoderFilter1;
                    break;

                case 1:
                    audioEncoder = this.aacEncoderFilter2;
                    break;

                case 2:
                    audioEncoder = this.aacEncoderFilter3;
                    break;

                case 3:
                    audioEncoder = this.aacEncoderFilter4;
                    break;

                case 4:
                    audioEncoder = this.aacEncoderFilter5;
                    break;

                case 5:
                    audioEncoder = this.aacEncoderFilter6;
                    break;

                case 6:
                    audioEncoder = this.aacEncoderFilter7;
                    break;

                case 7:
                    audioEncoder = this.aacEncoderFilter8;
                    break;
            }

            if (audioEncoder == null)
            {
                return -1;
            }

            // The input connection result is again not checked, and the flags and null argument
            // match those passed in ConnectAudioIn.
            audioEncoder.ConnectIn(filterGraph, outputPin, false, false, null);

            // A free muxer input is taken for each call, so connecting more streams than the muxer
            // has free inputs reaches Connect with a null muxer pin.
            IPin freeMuxerPin = this.dsMuxer.GetFreePin(PinDirection.Input);
            IPin audioEncoderPin;
            audioEncoder.GetOut(out audioEncoderPin);

            // As on the LAME path, any non-zero result is logged with the same message and later
            // turned into -1.
            int result = filterGraph.Connect(audioEncoderPin, freeMuxerPin);
            if (result != 0)
            {
                if (this.Logger != null)
                {
                    this.Logger.Error("Unable to connect mux filter to audio encoder. (Multiple)");
                }
            }

            // Both pins are released on success and on failure, and each local is set to null
            // after release.
            if (freeMuxerPin != null)
            {
                Marshal.ReleaseComObject(freeMuxerPin);
                freeMuxerPin = null;
            }

            if (audioEncoderPin != null)
            {
                Marshal.ReleaseComObject(audioEncoderPin);
                audioEncoderPin = null;
            }

            // The encoder stays connected to its source even when the muxer link failed, and Clear
            // is what releases it later.
            return result == 0 ? 0 : -1;
        }
    }
}
