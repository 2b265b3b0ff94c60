namespace VisioForge.MediaFramework.Classes
{
    using DirectShowLib;

    /// <summary>
    ///   The built pieces of the MP4 encoder name the filters that DSMP4Encoder.FieldsAndProperties declares and
    ///   creates under other names; each name below reads and writes the field of the same role.
    /// </summary>
    public sealed partial class DSMP4Encoder
    {
        private bool disposed;

        // Channel count of the last audio pin connected.
        private short lastAudioChannels;

        // AAC VBR quality; sent to the encoder only when positive.
        private int aacVbrQuality;

        // File writer and the main video encoder.
        private DSFileWriter dsFileWriter { get => this.fileWriter; set => this.fileWriter = value; }
        private DSFileWriter fileWriterFilter { get => this.fileWriter; set => this.fileWriter = value; }
        private DSBaseFilter dsVideoEncoder { get => this.filter1; set => this.filter1 = value; }
        private DSBaseFilter videoEncoderFilter { get => this.filter1; set => this.filter1 = value; }
        private DSBaseFilter h264EncoderFilter { get => this.filter1; set => this.filter1 = value; }

        // Video encoders of the extra streams 0-6 (ConnectVideoInX).
        private DSBaseFilter videoEncoderFilter0 { get => this.filter2; set => this.filter2 = value; }
        private DSBaseFilter videoEncoderFilter1 { get => this.filter3; set => this.filter3 = value; }
        private DSBaseFilter videoEncoderFilter2 { get => this.filter4; set => this.filter4 = value; }
        private DSBaseFilter videoEncoderFilter3 { get => this.filter5; set => this.filter5 = value; }
        private DSBaseFilter videoEncoderFilter4 { get => this.filter6; set => this.filter6 = value; }
        private DSBaseFilter videoEncoderFilter5 { get => this.filter7; set => this.filter7 = value; }
        private DSBaseFilter videoEncoderFilter6 { get => this.filter8; set => this.filter8 = value; }
        private DSBaseFilter dsVideoEncoder0 => this.filter2;
        private DSBaseFilter dsVideoEncoder1 => this.filter3;
        private DSBaseFilter dsVideoEncoder2 => this.filter4;
        private DSBaseFilter dsVideoEncoder3 => this.filter5;
        private DSBaseFilter dsVideoEncoder4 => this.filter6;
        private DSBaseFilter dsVideoEncoder5 => this.filter7;
        private DSBaseFilter dsVideoEncoder6 => this.filter8;

        // AAC encoders of audio streams 1-8.
        private DSBaseFilter aacEncoder1 => this.filter9;
        private DSBaseFilter aacEncoder2 => this.filter10;
        private DSBaseFilter aacEncoder3 => this.filter11;
        private DSBaseFilter aacEncoder4 => this.filter12;
        private DSBaseFilter aacEncoder5 => this.filter13;
        private DSBaseFilter aacEncoder6 => this.filter14;
        private DSBaseFilter aacEncoder7 => this.filter15;
        private DSBaseFilter aacEncoder8 => this.filter16;
        private DSBaseFilter aacEncoderFilter1 { get => this.filter9; set => this.filter9 = value; }
        private DSBaseFilter aacEncoderFilter2 { get => this.filter10; set => this.filter10 = value; }
        private DSBaseFilter aacEncoderFilter3 { get => this.filter11; set => this.filter11 = value; }
        private DSBaseFilter aacEncoderFilter4 { get => this.filter12; set => this.filter12 = value; }
        private DSBaseFilter aacEncoderFilter5 { get => this.filter13; set => this.filter13 = value; }
        private DSBaseFilter aacEncoderFilter6 { get => this.filter14; set => this.filter14 = value; }
        private DSBaseFilter aacEncoderFilter7 { get => this.filter15; set => this.filter15 = value; }
        private DSBaseFilter aacEncoderFilter8 { get => this.filter16; set => this.filter16 = value; }
        private DSBaseFilter aacFilter1 => this.filter9;
        private DSBaseFilter aacFilter2 => this.filter10;
        private DSBaseFilter aacFilter3 => this.filter11;
        private DSBaseFilter aacFilter4 => this.filter12;
        private DSBaseFilter aacFilter5 => this.filter13;
        private DSBaseFilter aacFilter6 => this.filter14;
        private DSBaseFilter aacFilter7 => this.filter15;
        private DSBaseFilter aacFilter8 => this.filter16;

        // RGB to YUV converters: the main stream, then the extra streams 0-6.
        private DSBaseFilter dsRGB2YUV { get => this.filter17; set => this.filter17 = value; }
        private DSBaseFilter rgb2yuvFilter { get => this.filter17; set => this.filter17 = value; }
        private DSBaseFilter rgb2yuvFilter0 { get => this.filter18; set => this.filter18 = value; }
        private DSBaseFilter rgb2yuvFilter1 { get => this.filter19; set => this.filter19 = value; }
        private DSBaseFilter rgb2yuvFilter2 { get => this.filter20; set => this.filter20 = value; }
        private DSBaseFilter rgb2yuvFilter3 { get => this.filter21; set => this.filter21 = value; }
        private DSBaseFilter rgb2yuvFilter4 { get => this.filter22; set => this.filter22 = value; }
        private DSBaseFilter rgb2yuvFilter5 { get => this.filter23; set => this.filter23 = value; }
        private DSBaseFilter rgb2yuvFilter6 { get => this.filter24; set => this.filter24 = value; }
        private DSBaseFilter dsRGB2YUV0 => this.filter18;
        private DSBaseFilter dsRGB2YUV1 => this.filter19;
        private DSBaseFilter dsRGB2YUV2 => this.filter20;
        private DSBaseFilter dsRGB2YUV3 => this.filter21;
        private DSBaseFilter dsRGB2YUV4 => this.filter22;
        private DSBaseFilter dsRGB2YUV5 => this.filter23;
        private DSBaseFilter dsRGB2YUV6 => this.filter24;

        // LAME encoders of audio streams 1-8.
        private DSLameEncoder lameEncoderFilter1 { get => this.lameEncoder1; set => this.lameEncoder1 = value; }
        private DSLameEncoder lameEncoderFilter2 { get => this.lameEncoder2; set => this.lameEncoder2 = value; }
        private DSLameEncoder lameEncoderFilter3 { get => this.lameEncoder3; set => this.lameEncoder3 = value; }
        private DSLameEncoder lameEncoderFilter4 { get => this.lameEncoder4; set => this.lameEncoder4 = value; }
        private DSLameEncoder lameEncoderFilter5 { get => this.lameEncoder5; set => this.lameEncoder5 = value; }
        private DSLameEncoder lameEncoderFilter6 { get => this.lameEncoder6; set => this.lameEncoder6 = value; }
        private DSLameEncoder lameEncoderFilter7 { get => this.lameEncoder7; set => this.lameEncoder7 = value; }
        private DSLameEncoder lameEncoderFilter8 { get => this.lameEncoder8; set => this.lameEncoder8 = value; }
        private DSLameEncoder lameFilter1 => this.lameEncoder1;
        private DSLameEncoder lameFilter2 => this.lameEncoder2;
        private DSLameEncoder lameFilter3 => this.lameEncoder3;
        private DSLameEncoder lameFilter4 => this.lameEncoder4;
        private DSLameEncoder lameFilter5 => this.lameEncoder5;
        private DSLameEncoder lameFilter6 => this.lameEncoder6;
        private DSLameEncoder lameFilter7 => this.lameEncoder7;
        private DSLameEncoder lameFilter8 => this.lameEncoder8;

        // Resizers (resize, resize with crop).
        private DSResize dsResize { get => this.resizeFilter1; set => this.resizeFilter1 = value; }
        private DSResize resizeFilter { get => this.resizeFilter1; set => this.resizeFilter1 = value; }
        private DSResize dsResizeCrop { get => this.resizeFilter2; set => this.resizeFilter2 = value; }
        private DSResize resizeCropFilter { get => this.resizeFilter2; set => this.resizeFilter2 = value; }

        // Bridge mode: audio sink, audio source, video source, video sink, and the bridge graph.
        private DSBaseFilter bridgeAudioSink { get => this.filter25; set => this.filter25 = value; }
        private DSBaseFilter bridgeAudioSource { get => this.filter26; set => this.filter26 = value; }
        private DSBaseFilter bridgeVideoSource { get => this.filter27; set => this.filter27 = value; }
        private DSBaseFilter bridgeVideoSink { get => this.filter28; set => this.filter28 = value; }
        private IFilterGraph2 bridgeFilterGraph { get => this.filterGraph; set => this.filterGraph = value; }
        private ICaptureGraphBuilder2 bridgeCaptureGraphBuilder { get => this.captureGraphBuilder; set => this.captureGraphBuilder = value; }
        private IMediaControl bridgeControl { get => this.mediaControl; set => this.mediaControl = value; }
        private IMediaControl bridgeGraphControl => this.mediaControl;

        // Live source: the muxer's live mode stays on.
        private bool isLive => this.live;
    }
}
