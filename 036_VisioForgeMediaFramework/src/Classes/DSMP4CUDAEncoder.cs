/*
 * Builds a DirectShow output branch that encodes video with a CUDA H.264 encoder filter and up to
 * eight AAC audio streams, then sends them to one muxing filter: an encryptor, an RTSP or smooth
 * streaming sink, or an MP4 muxer followed by a file writer. Init creates the filters that the
 * encryption, streaming and per-stream audio flags select. ConnectVideoIn and
 * ConnectAudioIn/ConnectAudioInX attach upstream pins to the converter and the encoders, and Build
 * wires the encoder outputs into the muxing filter and, for file output, that filter into the
 * writer. InitIntf then queries settings interfaces from the created filters, and Apply pushes the
 * property values through them. The filter wrappers filled by Init are shared by every later step,
 * and the interface fields set by InitIntf are the only way Apply reaches the encoders, so Apply
 * does nothing for a filter whose interface was never queried.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.Shared.Interfaces;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Class for MP4 (H.264) CUDA encoding.
    /// </summary>
    public partial class DSMP4CUDAEncoder : DSMostSimpleBaseFilter, IVFAVEncoder, IDisposable
    {
        /// <summary>
        /// Identifiers passed to INVVESetting.SetCodecType and SetParamValue in
        /// ApplyH264ModernEncoder; each constant selects which encoder parameter a write lands in,
        /// so changing a value redirects that write to a different parameter.
        /// </summary>
        private const uint NvveCodecTypeH264 = 4;

        private const uint NvveParamAspectRatio = 2;

        private const uint NvveParamFieldMode = 3;

        private const uint NvveParamPInterval = 4;

        private const uint NvveParamIDRPeriod = 5;

        private const uint NvveParamDynamicGOP = 6;

        private const uint NvveParamRateControl = 7;

        private const uint NvveParamAverageBitrate = 8;

        private const uint NvveParamPeakBitrate = 9;

        private const uint NvveParamQPLevelIntra = 10;

        private const uint NvveParamQPLevelInterP = 11;

        private const uint NvveParamQPLevelInterB = 12;

        private const uint NvveParamDeblockMode = 14;

        private const uint NvveParamProfileLevel = 15;

        private const uint NvveParamForceIntra = 16;

        private const uint NvveParamForceIDR = 17;

        private const uint NvveParamDeinterlace = 19;

        private const uint NvveParamMBEncoding = 34;

        private const uint NvveParamMultiGPU = 40;

        private const uint NvveParamForceGPU = 43;

        /// <summary>
        /// File writer that receives the muxing filter's output; Init sets it up and Build connects
        /// it only when network streaming is off.
        /// </summary>
        private readonly DSFileWriter muxer = new DSFileWriter();

        /// <summary>
        /// The muxing stage: Init loads an encryptor, a streaming sink or the MP4 muxer into this
        /// wrapper, depending on the encryption and streaming flags. Build connects the video
        /// encoder first and the audio encoders to input pins numbered from 2 upward.
        /// </summary>
        public readonly DSBaseFilter dsMuxer = new DSBaseFilter();

        /// <summary>
        /// H.264 encoder filter; Init loads either the legacy or the modern class, and InitIntf
        /// probes it for both settings interfaces.
        /// </summary>
        private readonly DSBaseFilter cudaenc = new DSBaseFilter();

        /// <summary>
        /// Init loads the RGB2YUV filter into this wrapper, and ConnectVideoIn places it between
        /// the upstream video pin and cudaenc.
        /// </summary>
        private readonly DSBaseFilter videoDenoiser = new DSBaseFilter();

        /// <summary>
        /// AAC encoder for audio stream 1; aacenc2 to aacenc8 follow the same pattern.
        /// ConnectAudioInX addresses them by indexes 0 to 7, and Init creates each one only when
        /// AudioEnabled and the matching AudioStreamEnabled flag are both set.
        /// </summary>
        private readonly DSBaseFilter aacenc1 = new DSBaseFilter();

        private readonly DSBaseFilter aacenc2 = new DSBaseFilter();

        private readonly DSBaseFilter aacenc3 = new DSBaseFilter();

        private readonly DSBaseFilter aacenc4 = new DSBaseFilter();

        private readonly DSBaseFilter aacenc5 = new DSBaseFilter();

        private readonly DSBaseFilter aacenc6 = new DSBaseFilter();

        private readonly DSBaseFilter aacenc7 = new DSBaseFilter();

        private readonly DSBaseFilter aacenc8 = new DSBaseFilter();

        /// <summary>
        /// Legacy encoder settings interface, non-null only when cudaenc's filter exposes it; Apply
        /// takes the legacy path when it is set.
        /// </summary>
        private ICUDAH264Encoder nvh264enc;

        /// <summary>
        /// Modern encoder settings interface, non-null only when cudaenc's filter exposes it; Apply
        /// takes the parameter-table path when it is set.
        /// </summary>
        private INVVESetting nvveSetting;

        /// <summary>
        /// Settings interface queried from aacenc1 by InitIntf, configured by Apply and released in
        /// Clear; encSetting2 to encSetting8 mirror it for the other streams.
        /// </summary>
        private IMonogramAACEncoder encSetting1;

        private IMonogramAACEncoder encSetting2;

        private IMonogramAACEncoder encSetting3;

        private IMonogramAACEncoder encSetting4;

        private IMonogramAACEncoder encSetting5;

        private IMonogramAACEncoder encSetting6;

        private IMonogramAACEncoder encSetting7;

        private IMonogramAACEncoder encSetting8;

        /// <summary>
        /// Set only after Clear completes without throwing, so Dispose(bool) runs Clear at most
        /// once successfully.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Gets or sets default audio state.
        /// </summary>
        /// <value>Audio on?</value>
        public bool AudioEnabled { get; set; }

        /// <summary>
        /// Gets or sets filename of output file.
        /// </summary>
        /// <value>Full qualified filename of the output file.</value>
        public string Filename { get; set; }

        /// <summary>
        /// Gets if the encoder interface is available. <seealso cref="ICUDAH264Encoder"/>
        /// </summary>
        public bool IntfAvailable { get; private set; }
        
        #region H264 options

        #region H264 Video Encoder properties
        /// <summary>
        /// Gets or sets level for H264 video encoder.
        /// </summary>
        public VFCUDAH264LevelIDC Video_Level { get; set; }

        /// <summary>
        /// Gets or sets profile for H264 video encoder.
        /// </summary>
        public VFCUDAH264ProfileIDC Video_Profile { get; set; }

        /// <summary>
        /// Gets or sets rate control method for H264 video encoder.
        /// </summary>
        /// <value>
        /// The video rate control.
        /// </value>
        public VFCUDAH264RateControl Video_RateControl { get; set; }

        /// <summary>
        /// Gets or sets macroblock encoding mode.
        /// </summary>
        public VFCUDAH264MBEncoding Video_MBEncoding { get; set; }

        /// <summary>
        /// Gets or sets values for a constant bitrate rate control. Used by <see cref="Video_RateControl"/>
        /// </summary>
        /// <value>The bit rate kb/sec.</value>
        public int Video_Bitrate { get; set; }

        /// <summary>
        /// Gets or sets value indicating whether to use GOP rate control.
        /// </summary>
        /// <value>
        /// <c>true</c> if [use GOP rate control]; otherwise, <c>false</c>.
        /// </value>
        public bool Video_GOP { get; set; }

        /// <summary>
        /// Gets or sets value indicating whether deblocking is enabled.
        /// </summary>
        public bool Video_Deblocking { get; set; }

        /// <summary>
        /// Gets or sets value indicating whether to use bitrate control
        /// </summary>
        /// <value><c>true</c> if bit rate control is used; otherwise, <c>false</c>.</value>
        public bool Video_BitrateAuto { get; set; }

        /// <summary>
        /// Gets or sets value defining the I or IDR frame period in pictures
        /// </summary>
        public int Video_IDR_Period { get; set; }

        /// <summary>
        /// Gets or sets value defining the P-frame period in pictures
        /// </summary>
        public int Video_P_Period { get; set; }

        /// <summary>
        /// Gets or sets H.264 encoder type.
        /// </summary>
        /// <value>
        /// The video encoder.
        /// </value>
        public VFCUDAVideoEncoder Video_Encoder { get; set; }

        /// <summary>
        /// Gets or sets peak bitrate for rate control in kb/sec.
        /// </summary>
        /// <value>The peak bitrate kb/sec.</value>
        public int Video_Peak_Bitrate { get; set; }

        /// <summary>
        /// Gets or sets the flag to force IDR (instantaneous decoder refresh) picture at the current position
        /// </summary>
        public bool Video_ForceIDR { get; set; }

        /// <summary>
        /// Gets or sets value indicating whether video deinterlace is turned on.
        /// </summary>
        /// <value>
        /// <c>true</c> if [video deinterlace]; otherwise, <c>false</c>.
        /// </value>
        public bool Video_Deinterlace { get; set; }

        /// <summary>
        /// Gets or sets the flag to force Intra picture at the current position
        /// </summary>
        public bool Video_ForceIntra { get; set; }

        /// <summary>
        /// Gets or sets H.264 field encoding mode
        /// </summary>
        public VFCUDAH264FieldEncoding Video_FieldEncoding { get; set; }

        /// <summary>
        /// Gets or sets QP level for inter P-frames
        /// </summary>
        public int Video_QPLevel_InterP { get; set; }

        /// <summary>
        /// Gets or sets QP level for inter B-frames
        /// </summary>
        public int Video_QPLevel_InterB { get; set; }

        /// <summary>
        /// Gets or sets QP level for intra frames
        /// </summary>
        public int Video_QPLevel_Intra { get; set; }

        /// <summary>
        /// Gets or sets the flag to use multi-GPU H.264 encoding
        /// </summary>
        public bool Video_MultiGPU { get; set; }

        /// <summary>
        /// Gets or sets the ID of the GPU to force, -1 to use the default one
        /// </summary>
        public int Video_ForceGPU_ID { get; set; }

        /// <summary>
        /// Gets or sets the input video width
        /// </summary>
        public int Video_InputWidth { get; set; }

        /// <summary>
        /// Gets or sets the input video height.
        /// </summary>
        public int Video_InputHeight { get; set; }

        #endregion

        #region H264 Audio Encoder properties

        /// <summary>
        /// AAC Version
        /// </summary>
        public VFAACVersion Audio_AAC_Version { get; set; }

        /// <summary>
        /// AAC Object Type
        /// </summary>
        public VFAACObject Audio_AAC_Object { get; set; }

        /// <summary>
        /// AAC Output type
        /// </summary>
        public VFAACOutput Audio_AAC_Output { get; set; }

        /// <summary>
        /// AAC audio bitrate
        /// </summary>
        public int Audio_AAC_Bitrate { get; set; }

        #endregion

        #region Stream properties

        /// <summary>
        /// Gets or sets the encryption key.
        /// </summary>
        /// <value>
        /// The encryption key.
        /// </value>
        public object Encryption_Key { get; set; }

        /// <summary>
        /// Gets or sets the encryption key type.
        /// </summary>
        /// <value>
        /// The encryption key type.
        /// </value>
        public VFEncryptionKeyType Encryption_KeyType { get; set; }

        /// <summary>
        /// Gets or sets the encryption license key.
        /// </summary>
        /// <value>
        /// The encryption license key.
        /// </value>
        public string Encryption_LicenseKey { get; set; }

        /// <summary>
        /// Gets or sets the encryption enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if encryption enabled; otherwise, <c>false</c>.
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
        /// Gets or sets the network streaming flag.
        /// </summary>
        public bool NetworkStreaming_Enabled { get; set; }

        /// <summary>
        /// Gets or sets the network streaming url.
        /// </summary>
        public string NetworkStreaming_URL { get; set; }

        /// <summary>
        /// Gets or sets the network streaming format.
        /// </summary>
        public VFNetworkStreamingFormat NetworkStreaming_Format { get; set; }

        #endregion

        /// <summary>
        /// Gets or sets state of the first audio stream.
        /// </summary>
        /// <value>Audio stream enabled?</value>
        public bool AudioStreamEnabled1 { get; set; }

        /// <summary>
        /// Gets or sets state of second audio stream.
        /// </summary>
        /// <value>Audio stream enabled?</value>
        public bool AudioStreamEnabled2 { get; set; }

        /// <summary>
        /// Gets or sets state of third audio stream.
        /// </summary>
        /// <value>Audio stream enabled?</value>
        public bool AudioStreamEnabled3 { get; set; }

        /// <summary>
        /// Gets or sets state of fourth audio stream.
        /// </summary>
        /// <value>Audio stream enabled?</value>
        public bool AudioStreamEnabled4 { get; set; }

        /// <summary>
        /// Gets or sets state of fifth audio stream.
        /// </summary>
        /// <value>Audio stream enabled?</value>
        public bool AudioStreamEnabled5 { get; set; }

        /// <summary>
        /// Gets or sets state of sixth audio stream.
        /// </summary>
        /// <value>Audio stream enabled?</value>
        public bool AudioStreamEnabled6 { get; set; }

        /// <summary>
        /// Gets or sets state of seventh audio stream.
        /// </summary>
        /// <value>Audio stream enabled?</value>
        public bool AudioStreamEnabled7 { get; set; }

        /// <summary>
        /// Gets or sets state of eight audio stream.
        /// </summary>
        /// <value>Audio stream enabled?</value>
        public bool AudioStreamEnabled8 { get; set; }
        #endregion

        #region Build methods

        /// <summary>
        /// Build graph.
        /// </summary>
        /// <param name="filterGraph">DirectShow filter graph</param>
        /// <param name="captureGraph">DirectShow capture graph</param>
        /// <returns>Returns true if sucessful; otherwise false.</returns>
        public bool Build(IFilterGraph2 filterGraph, ICaptureGraphBuilder2 captureGraph)
        {
            // Without a graph nothing can be connected, so report failure before touching any
            // filter.
            if (filterGraph == null)
            {
                return false;
            }

            // The video encoder goes into the muxing filter first. A failed connection is only
            // logged, and Build still continues and returns true.
            if (dsMuxer.ConnectIn(filterGraph, cudaenc, true, captureGraph) != 0)
            {
                Logger?.Error("Unable to connect mux filter to video encoder.");
            }

            // Counts the muxer inputs already taken, starting at 1 for video. It is incremented
            // before each enabled stream, so audio takes pins 2, 3 and so on in stream order with
            // no gaps. Example: with only streams 1 and 3 enabled, aacenc1 goes to pin 2 and
            // aacenc3 to pin 3.
            int dsmuxInputCounter = 1;

            // These are the same flags that gate creation of each encoder in Init, so only
            // encoders that Init created are connected here.
            if (AudioEnabled)
            {
                if (AudioStreamEnabled1)
                {
                    dsmuxInputCounter++;
                    ConnectAudioEncoderToMuxer(filterGraph, aacenc1, dsmuxInputCounter);
                }

                if (AudioStreamEnabled2)
                {
                    dsmuxInputCounter++;
                    ConnectAudioEncoderToMuxer(filterGraph, aacenc2, dsmuxInputCounter);
                }

                if (AudioStreamEnabled3)
                {
                    dsmuxInputCounter++;
                    ConnectAudioEncoderToMuxer(filterGraph, aacenc3, dsmuxInputCounter);
                }

                if (AudioStreamEnabled4)
                {
                    dsmuxInputCounter++;
                    ConnectAudioEncoderToMuxer(filterGraph, aacenc4, dsmuxInputCounter);
                }

                if (AudioStreamEnabled5)
                {
                    dsmuxInputCounter++;
                    ConnectAudioEncoderToMuxer(filterGraph, aacenc5, dsmuxInputCounter);
                }

                if (AudioStreamEnabled6)
                {
                    dsmuxInputCounter++;
                    ConnectAudioEncoderToMuxer(filterGraph, aacenc6, dsmuxInputCounter);
                }

                if (AudioStreamEnabled7)
                {
                    dsmuxInputCounter++;
                    ConnectAudioEncoderToMuxer(filterGraph, aacenc7, dsmuxInputCounter);
                }

                if (AudioStreamEnabled8)
                {
                    dsmuxInputCounter++;
                    ConnectAudioEncoderToMuxer(filterGraph, aacenc8, dsmuxInputCounter);
                }
            }

            // Init does not set up the file writer when streaming, so the chain ends at the sink
            // and no muxer output pin is needed.
            if (NetworkStreaming_Enabled)
            {
                return true;
            }

            // The muxing filter's output pin becomes the file writer's input.
            dsMuxer.GetOut(out IPin muxerOutputPin);

            if (muxer.ConnectIn(filterGraph, muxerOutputPin, false, false, null) != 0)
            {
                Logger?.Error("Unable to connect muxer to audio encoder.");
            }

            // The pin is released whether or not the connection succeeded; the null check avoids
            // passing nothing to ReleaseComObject.
            if (muxerOutputPin != null)
            {
                Marshal.ReleaseComObject(muxerOutputPin);
            }

            return true;
        }

        /// <summary>
        /// Connects one audio encoder's output pin to muxer input muxerPinIndex with
        /// IFilterGraph2.Connect, which may insert intermediate filters. A failure is logged but
        /// not reported to Build, and both pin references are released afterwards.
        /// </summary>
        private void ConnectAudioEncoderToMuxer(IFilterGraph2 filterGraph, DSBaseFilter audioEncoder, int muxerPinIndex)
        {
            audioEncoder.GetOut(out IPin audioOutputPin);
            dsMuxer.GetInPin(muxerPinIndex, out IPin muxAudioInputPin);

            if (filterGraph.Connect(audioOutputPin, muxAudioInputPin) != 0)
            {
                Logger?.Error("Unable to connect muxer to audio encoder.");
            }

            if (audioOutputPin != null)
            {
                Marshal.ReleaseComObject(audioOutputPin);
            }

            if (muxAudioInputPin != null)
            {
                Marshal.ReleaseComObject(muxAudioInputPin);
            }
        }

        /// <summary>
        /// Release all allocated resources.
        /// </summary>
        public void Clear(List<IntPtr> dllCache)
        {
            // Every wrapper is cleared with the shared dllCache before any of them is disposed.
            // Dispose(bool) calls this method with null.
            muxer.Clear(dllCache);

            dsMuxer.Clear(dllCache);
            cudaenc.Clear(dllCache);
            aacenc1.Clear(dllCache);
            aacenc2.Clear(dllCache);
            aacenc3.Clear(dllCache);
            aacenc4.Clear(dllCache);
            aacenc5.Clear(dllCache);
            aacenc6.Clear(dllCache);
            aacenc7.Clear(dllCache);
            aacenc8.Clear(dllCache);
            videoDenoiser.Clear(dllCache);

            muxer.Dispose();
            dsMuxer.Dispose();
            cudaenc.Dispose();
            aacenc1.Dispose();
            aacenc2.Dispose();
            aacenc3.Dispose();
            aacenc4.Dispose();
            aacenc5.Dispose();
            aacenc6.Dispose();
            aacenc7.Dispose();
            aacenc8.Dispose();
            videoDenoiser.Dispose();

            // Each AAC settings interface is released and nulled, so a repeated Clear skips it and
            // a later Apply leaves audio untouched.
            if (encSetting1 != null)
            {
                Marshal.ReleaseComObject(encSetting1);
                encSetting1 = null;
            }

            if (encSetting2 != null)
            {
                Marshal.ReleaseComObject(encSetting2);
                encSetting2 = null;
            }

            if (encSetting3 != null)
            {
                Marshal.ReleaseComObject(encSetting3);
                encSetting3 = null;
            }

            if (encSetting4 != null)
            {
                Marshal.ReleaseComObject(encSetting4);
                encSetting4 = null;
            }

            if (encSetting5 != null)
            {
                Marshal.ReleaseComObject(encSetting5);
                encSetting5 = null;
            }

            if (encSetting6 != null)
            {
                Marshal.ReleaseComObject(encSetting6);
                encSetting6 = null;
            }

            if (encSetting7 != null)
            {
                Marshal.ReleaseComObject(encSetting7);
                encSetting7 = null;
            }

            if (encSetting8 != null)
            {
                Marshal.ReleaseComObject(encSetting8);
                encSetting8 = null;
            }

            // Marks the video encoder interfaces as unavailable until InitIntf runs again.
            IntfAvailable = false;
        }

        #endregion
        
        /// <summary>
        /// Connect audio pin.
        /// </summary>
        /// <param name="filterGraph">DirectShow filter graph.</param>
        /// <param name="outputPin">Output audio pin.</param>
        /// <returns>Returns 0 if sucessful.</returns>
        public int ConnectAudioIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            // Without a graph no connection is tried, and -1 is returned in the same way as for a
            // failed connection.
            if (filterGraph == null)
            {
                return -1;
            }

            // Always feeds the first AAC encoder; the other streams go through ConnectAudioInX.
            return aacenc1.ConnectIn(filterGraph, outputPin, false, false, null);
        }

        /// <summary>
        /// Connect audio pin.
        /// </summary>
        /// <param name="filterGraph">DirectShow filter graph.</param>
        /// <param name="index">Stream index.</param>
        /// <param name="outputPin">Output audio pin.</param>
        /// <returns>Returns 0 if sucessful.</returns>
        public int ConnectAudioInX(IFilterGraph2 filterGraph, int index, IPin outputPin)
        {
            // Returns -1 before any connection is tried when the graph is missing.
            if (filterGraph == null)
            {
                return -1;
            }

            DSBaseFilter filter = null;
            // The index is zero-based: 0 selects aacenc1 and 7 selects aacenc8.
            switch (index)
            {
                case 0:
                    filter = aacenc1;
                    break;
                case 1:
                    filter = aacenc2;
                    break;
                case 2:
                    filter = aacenc3;
                    break;
                case 3:
                    filter = aacenc4;
                    break;
                case 4:
                    filter = aacenc5;
                    break;
                case 5:
                    filter = aacenc6;
                    break;
                case 6:
                    filter = aacenc7;
                    break;
                case 7:
                    filter = aacenc8;
                    break;
            }
            // Any index outside 0 to 7 leaves filter null, so nothing is connected and -1 is
            // returned.
            if (filter != null)
            {
                return filter.ConnectIn(filterGraph, outputPin, false, false, null);
            }
            return -1;
        }

        /// <summary>
        /// Connect video pin.
        /// </summary>
        /// <param name="filterGraph">DirectShow filter graph.</param>
        /// <param name="captureGraph">Capture graph.</param>
        /// <param name="outputPin">Output video pin.</param>
        /// <returns>Returns 0 if sucessful.</returns>
        public int ConnectVideoIn(IFilterGraph2 filterGraph, ICaptureGraphBuilder2 captureGraph, IPin outputPin)
        {
            // Both graphs are required because the last connection fallback below uses
            // captureGraph.RenderStream.
            if (filterGraph == null)
            {
                return -1;
            }

            if (captureGraph == null)
            {
                return -1;
            }

            // Upstream video enters the RGB2YUV converter first; if that fails, no encoder
            // connection is attempted.
            if (videoDenoiser.ConnectIn(filterGraph, outputPin, false, false, null) != 0)
            {
                Logger?.Error("Unable to connect H264 video encoder.");
                return -1;
            }

            videoDenoiser.GetOut(out IPin convertedPin);

            // Three attempts of growing flexibility join the converter to the encoder: a direct
            // connection, then ConnectIn, then RenderStream, which may insert intermediate
            // filters. Each attempt runs only if the previous one returned nonzero, and result
            // carries the last code back to the caller.
            int result = cudaenc.ConnectDirectIn(filterGraph, convertedPin);

            if (result != 0)
            {
                result = cudaenc.ConnectIn(filterGraph, convertedPin, false, false, null);
            }

            if (result != 0)
            {
                result = captureGraph.RenderStream(null, MediaType.Video, videoDenoiser.Filter, null, cudaenc.Filter);
            }

            if (result != 0)
            {
                Logger?.Error("Unable to connect H264 video encoder.");
            }

            // The graph is saved to a fixed .grf path; any exception is caught and logged at debug
            // level, so saving never changes the return value.
            try
            {
                FilterGraphTools.SaveGraphFile(filterGraph, "c:\\vf\\__123.grf");
            }
            catch (Exception ex)
            {
                Logger?.Debug("Unable to save graph file: " + ex.Message);
            }

            Marshal.ReleaseComObject(convertedPin);

            return result;
        }

        /// <summary>
        /// Dispose this filter graph and free unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Runs the shared disposal path and tells the garbage collector no finalizer call is
            // needed for this instance.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose this filter graph and free unmanaged resources.
        /// </summary>
        /// <param name="disposing">Managed code?</param>
        protected virtual void Dispose(bool disposing)
        {
            // Any exception from Clear is swallowed. Because disposed is set only after Clear
            // returns, a Clear that threw leaves disposed false, and a later Dispose tries again.
            try
            {
                if (!disposed)
                {
                    Clear(null);
                    disposed = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="filterGraph">The filter graph.</param>
        public bool Init(IFilterGraph2 filterGraph)
        {
            Logger?.Debug("Init MP4 CUDA output");

            // Chooses the muxing filter. Encryption takes precedence over streaming, and streaming
            // over plain MP4. Example: with both Encryption_Enabled and NetworkStreaming_Enabled
            // set, an encryptor is created, yet no file writer is set up, and Build stops before
            // attaching one because the streaming flag is set.
            if (Encryption_Enabled)
            {
                // Version8 selects one encryptor class; every other mode value falls through to
                // the v9 class.
                if (Encryption_Mode == VFEncryptionMode.Version8)
                {
                    dsMuxer.Name = "VisioForge Encryptor v8";
                    if (dsMuxer.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFVideoEncryptor8) == false)
                    {
                        Logger?.Error($"Unable to init {dsMuxer.Name}.");
                    }
                }
                else
                {
                    dsMuxer.Name = "VisioForge Encryptor v9";
                    if (dsMuxer.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFVideoEncryptor9) == false)
                    {
                        Logger?.Error($"Unable to init {dsMuxer.Name}.");
                    }
                }
            }
            else if (NetworkStreaming_Enabled)
            {
                VFNetworkStreamingFormat format = NetworkStreaming_Format;

                // Only two streaming formats are handled; any other throws
                // ArgumentOutOfRangeException out of Init before the encoders are created.
                if (format == VFNetworkStreamingFormat.FormatMP4Tcpip)
                {
                    dsMuxer.Name = "VisioForge RTSP Sink";
                    if (dsMuxer.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFRTSPSink) == false)
                    {
                        Logger?.Error($"Unable to init {dsMuxer.Name}.");
                    }
                }
                else if (format == VFNetworkStreamingFormat.FormatMP4Smoothstreaming)
                {
                    dsMuxer.Name = "VisioForge Smooth Streaming Sink";
                    if (dsMuxer.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFSmoothStreamingSink) == false)
                    {
                        Logger?.Error($"Unable to init {dsMuxer.Name}.");
                    }
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
            else
            {
                dsMuxer.Name = "VisioForge MP4 Muxer";
                if (dsMuxer.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFMP4DestLegacy) == false)
                {
                    Logger?.Error($"Unable to init {dsMuxer.Name}.");
                }
            }

            // The file writer exists only for file output. Filename is read here and nowhere else,
            // so a name change after Init goes through ChangeFilename.
            if (NetworkStreaming_Enabled == false)
            {
                muxer.Init(filterGraph, "");
                muxer.InitIntf();
                muxer.FileName = Filename;
            }

            // H264Legacy is loaded through a separate init routine; every other Video_Encoder
            // value loads the modern class by its fixed CLSID.
            if (Video_Encoder == VFCUDAVideoEncoder.H264Legacy)
            {
                cudaenc.Name = "H264 CUDA Encoder (Legacy)";
                cudaenc.InitCLSIDBaseclassesNet(filterGraph, DSFilterInitInfoConsts.VFH264CUDA.CLSID);
            }
            else
            {
                cudaenc.Name = "H264 CUDA Encoder (Modern)";
                cudaenc.InitCLSID(filterGraph, new DSFilterInitInfo(new Guid("B63E31D0-87B5-477f-B224-4A35B6BECED6"), "H264 CUDA Encoder (Modern)"));
            }

            // The converter is created in every output mode, because ConnectVideoIn always routes
            // video through it.
            videoDenoiser.Name = "VisioForge RGB2YUV";
            videoDenoiser.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFRGB2YUV);

            // Each enabled stream gets its own AAC encoder instance; Build checks the same flags
            // when it wires the encoders to the muxer.
            if (AudioEnabled)
            {
                if (AudioStreamEnabled1)
                {
                    InitAudioEncoder(filterGraph, aacenc1);
                }

                if (AudioStreamEnabled2)
                {
                    InitAudioEncoder(filterGraph, aacenc2);
                }

                if (AudioStreamEnabled3)
                {
                    InitAudioEncoder(filterGraph, aacenc3);
                }

                if (AudioStreamEnabled4)
                {
                    InitAudioEncoder(filterGraph, aacenc4);
                }

                if (AudioStreamEnabled5)
                {
                    InitAudioEncoder(filterGraph, aacenc5);
                }

                if (AudioStreamEnabled6)
                {
                    InitAudioEncoder(filterGraph, aacenc6);
                }

                if (AudioStreamEnabled7)
                {
                    InitAudioEncoder(filterGraph, aacenc7);
                }

                if (AudioStreamEnabled8)
                {
                    InitAudioEncoder(filterGraph, aacenc8);
                }
            }

            Logger?.Debug("Init CUDA H264 encoder... Done.");

            // Init reports success even when a filter failed to load; those failures are only
            // logged. The one exception is an unknown streaming format, which throws.
            return true;
        }

        /// <summary>
        /// Loads the AAC encoder class into the given wrapper under a fixed display name; a failure
        /// is logged and not reported to the caller.
        /// </summary>
        private void InitAudioEncoder(IFilterGraph2 filterGraph, DSBaseFilter audioEncoder)
        {
            audioEncoder.Name = "AAC Encoder";
            if (audioEncoder.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFAACEncoderLegacy) == false)
            {
                Logger?.Error("Unable to initialize audio encoder.");
            }
        }

        /// <summary>
        /// Initializes interfaces.
        /// </summary>
        public bool InitIntf()
        {
            // Cleared first, so any path that does not reach the end leaves it false.
            IntfAvailable = false;

            // An as cast on a COM object performs QueryInterface, and each result is null when the
            // filter lacks that interface. Which of the two is non-null decides which path Apply
            // runs.
            nvh264enc = cudaenc.Filter as ICUDAH264Encoder;
            nvveSetting = cudaenc.Filter as INVVESetting;

            // Only encoders whose Filter was created are queried; disabled streams keep a null
            // settings interface, and Apply skips them.
            if (AudioEnabled)
            {
                if ((aacenc1 != null) && (aacenc1.Filter != null))
                {
                    encSetting1 = aacenc1.Filter as IMonogramAACEncoder;
                }

                if ((aacenc2 != null) && (aacenc2.Filter != null))
                {
                    encSetting2 = aacenc2.Filter as IMonogramAACEncoder;
                }

                if ((aacenc3 != null) && (aacenc3.Filter != null))
                {
                    encSetting3 = aacenc3.Filter as IMonogramAACEncoder;
                }

                if ((aacenc4 != null) && (aacenc4.Filter != null))
                {
                    encSetting4 = aacenc4.Filter as IMonogramAACEncoder;
                }

                if ((aacenc5 != null) && (aacenc5.Filter != null))
                {
                    encSetting5 = aacenc5.Filter as IMonogramAACEncoder;
                }

                if ((aacenc6 != null) && (aacenc6.Filter != null))
                {
                    encSetting6 = aacenc6.Filter as IMonogramAACEncoder;
                }

                if ((aacenc7 != null) && (aacenc7.Filter != null))
                {
                    encSetting7 = aacenc7.Filter as IMonogramAACEncoder;
                }
                
                if ((aacenc8 != null) && (aacenc8.Filter != null))
                {
                    encSetting8 = aacenc8.Filter as IMonogramAACEncoder;
                }
            }

            // Success needs at least one of the two video interfaces; whether any AAC interface
            // was found does not affect the result.
            if ((nvh264enc == null) && (nvveSetting == null))
            {
                return false;
            }

            IntfAvailable = true;

            return true;
        }

        /// <summary>
        /// Change output filename.
        /// </summary>
        /// <param name="filename">Output filename.</param>
        /// <returns></returns>
        public int ChangeFilename(string filename)
        {
            // Forwards the new name to the file writer, and any exception from it is turned into
            // -1.
            if (muxer == null)
            {
                return -1;
            }

            try
            {
                return muxer.ChangeFilename(filename);
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Writes the properties through the legacy interface; it returns at once when that
        /// interface was not found.
        /// </summary>
        private void ApplyH264LegacyEncoder()
        {
            if (nvh264enc == null)
            {
                return;
            }

            // Profile, level and macroblock mode are handed over as enum values, with no mapping.
            nvh264enc.put_Profile(Video_Profile);
            nvh264enc.put_Level(Video_Level);
            nvh264enc.put_MbEncoding(Video_MBEncoding);

            // The legacy interface accepts only VBR and CBR. CQP and VBR_MINQP are logged as
            // errors and fall back to VBR, and a value not listed leaves rate control unwritten.
            switch (Video_RateControl)
            {
                case VFCUDAH264RateControl.VBR:
                    nvh264enc.put_RateControl(VFCUDAH264RateControlLegacy.VBR);
                    break;
                case VFCUDAH264RateControl.CQP:
                    Logger?.Error("CQP mode not supported in legacy H264 CUDA encoder. Use modern encoder.");
                    nvh264enc.put_RateControl(VFCUDAH264RateControlLegacy.VBR);
                    break;
                case VFCUDAH264RateControl.CBR:
                    nvh264enc.put_RateControl(VFCUDAH264RateControlLegacy.CBR);
                    break;
                case VFCUDAH264RateControl.VBR_MINQP:
                    Logger?.Error("VBR_MINQP mode not supported in legacy H264 CUDA encoder. Use modern encoder.");
                    nvh264enc.put_RateControl(VFCUDAH264RateControlLegacy.VBR);
                    break;
            }

            nvh264enc.put_AutoBitrate(Video_BitrateAuto);
            // Video_Bitrate is in kb/s and the call takes bits per second: 4000 becomes 4,000,000.
            nvh264enc.put_Bitrate(Video_Bitrate * 1000);
            nvh264enc.put_Deblocking(Video_Deblocking);
            nvh264enc.put_GOP(Video_GOP);

            // Copied into locals because put_SliceIntervals takes them by ref; nothing written
            // back is copied into the properties.
            int pPeriod = Video_P_Period;
            int idrPeriod = Video_IDR_Period;
            nvh264enc.put_SliceIntervals(ref idrPeriod, ref pPeriod);
        }

        /// <summary>
        /// Writes each setting as a numbered parameter through INVVESetting; it returns at once
        /// when that interface was not found.
        /// </summary>
        private void ApplyH264ModernEncoder()
        {
            if (nvveSetting == null)
            {
                return;
            }

            // Codec type and defaults are set before any parameter write. Each conditional write
            // below only changes a value left after this step.
            nvveSetting.SetCodecType(NvveCodecTypeH264);
            nvveSetting.SetDefaultParam();

            // Each parameter value travels as a pointer from NVVEHelper and is freed with
            // FreeCoTaskMem right after SetParamValue, so the encoder must read it during the
            // call. Every parameter below follows this pattern.
            IntPtr intptr_value = NVVEHelper.GetProfileAndLevel(Video_Profile, Video_Level);
            nvveSetting.SetParamValue(NvveParamProfileLevel, intptr_value);
            Marshal.FreeCoTaskMem(intptr_value);

            // MBAdaptive maps to 0, and every other macroblock mode maps to 1.
            if (Video_MBEncoding == VFCUDAH264MBEncoding.MBAdaptive)
            {
                intptr_value = NVVEHelper.GetIntPtr(0);
            }
            else
            {
                intptr_value = NVVEHelper.GetIntPtr(1);
            }
            nvveSetting.SetParamValue(NvveParamMBEncoding, intptr_value);
            Marshal.FreeCoTaskMem(intptr_value);

            intptr_value = NVVEHelper.GetIntPtr(Video_GOP ? 1 : 0);
            nvveSetting.SetParamValue(NvveParamDynamicGOP, intptr_value);
            Marshal.FreeCoTaskMem(intptr_value);

            // CBR stays selected when Video_RateControl holds a value not listed in the switch.
            NVVE_RateCtrlType rateControl = NVVE_RateCtrlType.NVVE_CBR;
            switch (Video_RateControl)
            {
                case VFCUDAH264RateControl.VBR:
                    rateControl = NVVE_RateCtrlType.NVVE_VBR;
                    break;
                case VFCUDAH264RateControl.CBR:
                    rateControl = NVVE_RateCtrlType.NVVE_CBR;
                    break;
                case VFCUDAH264RateControl.VBR_MINQP:
                    rateControl = NVVE_RateCtrlType.NVVE_VBR_MIN_QP;
                    break;
                case VFCUDAH264RateControl.CQP:
                    rateControl = NVVE_RateCtrlType.NVVE_CQP;
                    break;
            }

            // The enum is cast to uint before it is marshalled.
            intptr_value = NVVEHelper.GetIntPtr((uint)rateControl);
            nvveSetting.SetParamValue(NvveParamRateControl, intptr_value);
            Marshal.FreeCoTaskMem(intptr_value);

            // With Video_BitrateAuto set, no bitrate parameters are written. Otherwise both kb/s
            // values are multiplied by 1000: an average of 4000 and a peak of 6000 become
            // 4,000,000 and 6,000,000.
            if (!Video_BitrateAuto)
            {
                intptr_value = NVVEHelper.GetIntPtr(Video_Bitrate * 1000);
                nvveSetting.SetParamValue(NvveParamAverageBitrate, intptr_value);
                Marshal.FreeCoTaskMem(intptr_value);

                intptr_value = NVVEHelper.GetIntPtr(Video_Peak_Bitrate * 1000);
                nvveSetting.SetParamValue(NvveParamPeakBitrate, intptr_value);
                Marshal.FreeCoTaskMem(intptr_value);
            }

            // Zero or negative periods are treated as unset, and nothing is written for them.
            if (Video_IDR_Period > 0)
            {
                intptr_value = NVVEHelper.GetIntPtr(Video_IDR_Period);
                nvveSetting.SetParamValue(NvveParamIDRPeriod, intptr_value);
                Marshal.FreeCoTaskMem(intptr_value);
            }

            if (Video_P_Period > 0)
            {
                intptr_value = NVVEHelper.GetIntPtr(Video_P_Period);
                nvveSetting.SetParamValue(NvveParamPInterval, intptr_value);
                Marshal.FreeCoTaskMem(intptr_value);
            }

            // Written only when the flag is true; false writes nothing.
            if (Video_ForceIDR)
            {
                intptr_value = NVVEHelper.GetIntPtr(1);
                nvveSetting.SetParamValue(NvveParamForceIDR, intptr_value);
                Marshal.FreeCoTaskMem(intptr_value);
            }

            intptr_value = NVVEHelper.GetIntPtr(Video_Deblocking ? 1 : 0);
            nvveSetting.SetParamValue(NvveParamDeblockMode, intptr_value);
            Marshal.FreeCoTaskMem(intptr_value);

            // Written only to turn deinterlacing off with 0; when Video_Deinterlace is true,
            // nothing is written.
            if (!Video_Deinterlace)
            {
                intptr_value = NVVEHelper.GetIntPtr(0u);
                nvveSetting.SetParamValue(NvveParamDeinterlace, intptr_value);
                Marshal.FreeCoTaskMem(intptr_value);
            }

            if (Video_ForceIntra)
            {
                intptr_value = NVVEHelper.GetIntPtr(1);
                nvveSetting.SetParamValue(NvveParamForceIntra, intptr_value);
                Marshal.FreeCoTaskMem(intptr_value);
            }

            // Frame and FieldInterleaved both give frame mode, FieldSegmented gives top-field mode
            // and FieldMBAFF gives bottom-field mode. Frame mode also stays for any value not
            // listed.
            NVVE_FIELD_MODE fieldMode = NVVE_FIELD_MODE.NVVE_FRAME_MODE;

            switch (Video_FieldEncoding)
            {
                case VFCUDAH264FieldEncoding.Frame:
                    fieldMode = NVVE_FIELD_MODE.NVVE_FRAME_MODE;
                    break;
                case VFCUDAH264FieldEncoding.FieldInterleaved:
                    fieldMode = NVVE_FIELD_MODE.NVVE_FRAME_MODE;
                    break;
                case VFCUDAH264FieldEncoding.FieldSegmented:
                    fieldMode = NVVE_FIELD_MODE.NVVE_FIELD_MODE_TOP;
                    break;
                case VFCUDAH264FieldEncoding.FieldMBAFF:
                    fieldMode = NVVE_FIELD_MODE.NVVE_FIELD_MODE_BOTTOM;
                    break;
            }

            intptr_value = NVVEHelper.GetIntPtr((uint)fieldMode);
            nvveSetting.SetParamValue(NvveParamFieldMode, intptr_value);
            Marshal.FreeCoTaskMem(intptr_value);

            // QP levels are written only when positive; 0 or less leaves the current value.
            if (Video_QPLevel_InterP > 0)
            {
                intptr_value = NVVEHelper.GetIntPtr(Video_QPLevel_InterP);
                nvveSetting.SetParamValue(NvveParamQPLevelInterP, intptr_value);
                Marshal.FreeCoTaskMem(intptr_value);
            }

            if (Video_QPLevel_InterB > 0)
            {
                intptr_value = NVVEHelper.GetIntPtr(Video_QPLevel_InterB);
                nvveSetting.SetParamValue(NvveParamQPLevelInterB, intptr_value);
                Marshal.FreeCoTaskMem(intptr_value);
            }

            if (Video_QPLevel_Intra > 0)
            {
                intptr_value = NVVEHelper.GetIntPtr(Video_QPLevel_Intra);
                nvveSetting.SetParamValue(NvveParamQPLevelIntra, intptr_value);
                Marshal.FreeCoTaskMem(intptr_value);
            }

            // Multi-GPU is written only to disable it, with 0; when Video_MultiGPU is true,
            // nothing is written.
            if (!Video_MultiGPU)
            {
                intptr_value = NVVEHelper.GetIntPtr(0);
                nvveSetting.SetParamValue(NvveParamMultiGPU, intptr_value);
                Marshal.FreeCoTaskMem(intptr_value);
            }

            // Only -1 means the default GPU. Every other value, including other negatives such as
            // -2, is written as the GPU to force.
            if (Video_ForceGPU_ID != -1)
            {
                intptr_value = NVVEHelper.GetIntPtr(Video_ForceGPU_ID);
                nvveSetting.SetParamValue(NvveParamForceGPU, intptr_value);
                Marshal.FreeCoTaskMem(intptr_value);
            }

            // Both dimensions must be positive before the aspect ratio is written, which also
            // keeps the division below from using a zero height.
            if (Video_InputWidth <= 0 || Video_InputHeight <= 0)
            {
                return;
            }

            // Float division: 1920 by 1080 gives about 1.7778, which is passed as the aspect
            // ratio.
            intptr_value = NVVEHelper.GetIntPtr(Video_InputWidth / (float)Video_InputHeight);
            nvveSetting.SetParamValue(NvveParamAspectRatio, intptr_value);
            Marshal.FreeCoTaskMem(intptr_value);
        }

        /// <summary>
        /// Pushes the license key and the encryption key into the encryptor loaded into dsMuxer.
        /// </summary>
        private void ApplyEncryptorSettings()
        {
            // Without a key, nothing is applied to the encryptor, not even the license key.
            if (Encryption_Key == null)
            {
                Logger?.Error("Encryption key is null!");
                return;
            }

            // The license key is set only when the filter exposes IVFRegister and the key is
            // non-empty.
            IVFRegister intf = dsMuxer.Filter as IVFRegister;
            if (intf != null && string.IsNullOrEmpty(Encryption_LicenseKey) == false)
            {
                intf.SetLicenseKey(Encryption_LicenseKey);
            }

            // The key is applied through the helper using Encryption_KeyType; a filter without
            // IVFCryptoConfig is only logged.
            IVFCryptoConfig intf2 = dsMuxer.Filter as IVFCryptoConfig;

            if (intf2 != null)
            {
                VFCryptoConfigHelper.ApplyKey(intf2, Logger, Encryption_KeyType, Encryption_Key);
            }
            else
            {
                Logger?.Error("Unable to find encryptor filter interface.");
            }
        }

        /// <summary>
        /// Apply encoding parameters (after graph is started).
        /// </summary>
        public void Apply()
        {
            // Both video branches run when the filter exposes both interfaces, legacy first and
            // then modern.
            if (nvh264enc != null)
            {
                ApplyH264LegacyEncoder();
            }

            if (nvveSetting != null)
            {
                ApplyH264ModernEncoder();
            }

            if (AudioEnabled)
            {
                // MPEG2 forces ADTS output. This overwrites the Audio_AAC_Output property itself,
                // so the change remains after Apply.
                if (Audio_AAC_Version == VFAACVersion.MPEG2)
                {
                    Audio_AAC_Output = VFAACOutput.ADTS;
                }

                // One configuration is shared by all streams. Audio_AAC_Bitrate is in kb/s, so 128
                // becomes 128000, and the enums are passed as their int values.
                AACConfig settings = new AACConfig();
                settings.bitrate = Audio_AAC_Bitrate * 1000;
                settings.object_type = (int)Audio_AAC_Object;
                settings.output_type = (int)Audio_AAC_Output;
                settings.version = (int)Audio_AAC_Version;

                // Streams whose settings interface was not found by InitIntf, or was released by
                // Clear, are skipped.
                if (encSetting1 != null)
                {
                    encSetting1.SetConfig(ref settings);
                }

                if (encSetting2 != null)
                {
                    encSetting2.SetConfig(ref settings);
                }

                if (encSetting3 != null)
                {
                    encSetting3.SetConfig(ref settings);
                }

                if (encSetting4 != null)
                {
                    encSetting4.SetConfig(ref settings);
                }

                if (encSetting5 != null)
                {
                    encSetting5.SetConfig(ref settings);
                }

                if (encSetting6 != null)
                {
                    encSetting6.SetConfig(ref settings);
                }

                if (encSetting7 != null)
                {
                    encSetting7.SetConfig(ref settings);
                }

                if (encSetting8 != null)
                {
                    encSetting8.SetConfig(ref settings);
                }
            }

            // The encryptor is configured only when encryption was selected, which is also when
            // Init loaded an encryptor into dsMuxer.
            if (Encryption_Enabled)
            {
                ApplyEncryptorSettings();
            }

            // For streaming, the sink's target is set through IFileSinkFilter. An empty
            // NetworkStreaming_URL falls back to a fixed local RTSP address.
            if (NetworkStreaming_Enabled && this.dsMuxer.Filter != null)
            {
                var streammux = this.dsMuxer.Filter as IFileSinkFilter;

                if (streammux != null)
                {
                    if (!string.IsNullOrEmpty(NetworkStreaming_URL))
                    {
                        streammux.SetFileName(NetworkStreaming_URL, null);
                    }
                    else
                    {
                        streammux.SetFileName("rtsp://localhost:5554/vfstream", null);
                    }
                }
            }
        }
    }
}
