using System;
using System.Collections.Generic;
using System.Linq;

namespace VisioForge.Types
{
    /// <summary>
    /// List of H.264 levels.
    /// </summary>
    public enum VFH264Level
    {
        /// <summary>
        /// The level is selected automatically by the encoder.
        /// </summary>
        LevelAuto,
        /// <summary>
        /// Level 1;
        /// </summary>
        Level1 = 10,
        /// <summary>
        /// Level 1.1;
        /// </summary>
        Level11 = 11,
        /// <summary>
        /// Level 1.2;
        /// </summary>
        Level12 = 12,
        /// <summary>
        /// Level 1.3;
        /// </summary>
        Level13 = 13,
        /// <summary>
        /// Level 2.0;
        /// </summary>
        Level2 = 20,
        /// <summary>
        /// Level 2.1;
        /// </summary>
        Level21 = 21,
        /// <summary>
        /// Level 2.2;
        /// </summary>
        Level22 = 22,
        /// <summary>
        /// Level 3.0;
        /// </summary>
        Level3 = 30,
        /// <summary>
        /// Level 3.1;
        /// </summary>
        Level31 = 31,
        /// <summary>
        /// Level 3.2;
        /// </summary>
        Level32 = 32,
        /// <summary>
        /// Level 4.0;
        /// </summary>
        Level4 = 40,
        /// <summary>
        /// Level 4.1;
        /// </summary>
        Level41 = 41,
        /// <summary>
        /// Level 4.2;
        /// </summary>
        Level42 = 42,
        /// <summary>
        /// Level 5.0;
        /// </summary>
        Level5 = 50,
        /// <summary>
        /// Level 5.1;
        /// </summary>
        Level51 = 51,
        /// <summary>
        /// Level 5.1 for NVENC.
        /// </summary>
        Level51_NVENC = 52
    }

    /// <summary>
    /// List of media player sources.
    /// </summary>
    public enum VFMediaPlayerSource
    {
        /// <summary>
        /// File source (DirectShow).
        /// </summary>
        File_DS = 0,

        /// <summary>
        /// File source (FFMPEG pipe).
        /// </summary>
        File_FFMPEG = 1,

        /// <summary>
        /// File source (VLC).
        /// </summary>
        File_VLC,

        /// <summary>
        /// Memory source (DirectShow).
        /// </summary>
        Memory_DS,

        /// <summary>
        /// Memory source (FFMPEG pipe).
        /// </summary>
        Memory_FFMPEG,

        /// <summary>
        /// DVD (DirectShow).
        /// </summary>
        DVD_DS,

        /// <summary>
        /// Network MMS or HTTP streaming.
        /// </summary>
        MMS_WMV_DS,

        /// <summary>
        /// Network HTTP or RTSP streaming (FFMPEG pipe).
        /// </summary>
        HTTP_RTSP_FFMPEG,

        /// <summary>
        /// Network HTTP or RTSP streaming (VLC).
        /// </summary>
        HTTP_RTSP_VLC,

        /// <summary>
        /// Encrypted Source.
        /// </summary>
        Encrypted_File_DS,

        /// <summary>
        /// Custom DirectShow source object.
        /// </summary>
        CustomSource,

        /// <summary>
        /// The lav
        /// </summary>
        LAV,

        /// <summary>
        /// The blu ray
        /// </summary>
        BluRay,

        /// <summary>
        /// The timeshift demo source
        /// </summary>
        Timeshift,
    
        Internal,

        // The names the media player part (020) uses for the same sources.
        File = File_DS,
        DVD = DVD_DS,
        DVD_Drive_Play = DVD_DS,
        FromDVD = DVD_DS,
        Disk = DVD_DS,
        Stream = Memory_DS,
        MMS = MMS_WMV_DS,
        DirectShow = CustomSource,

        // Sources that 020 tests for and that no other member names.
        URL_Stream_Simple,
        YouTube,
        DV,
        FileSource,
        ASF_Reader,
        // Names the player pieces of 032 use: the same source under another name, or a source of its own.
        FFMPEG = File_FFMPEG,
        VLC = File_VLC,
        NetworkFFMPEG = HTTP_RTSP_FFMPEG,
        NetworkVLC = HTTP_RTSP_VLC,
        Custom = CustomSource,
        VirtualFile = Memory_DS,
        Bluray = BluRay,
        File_SBE = Timeshift,
        File_MF = 16,
        MIDI = 17,
        FileGPU = 18,
        LAV_GPU = 19,
        FileMultitoraw = 20,
        FileAsDVD = 21,
        FileWithEVR = 22,
        VMR9 = 23,
        EVR = 24,
        VMR7DX9_FM = 25,
        Auto = 26,
        None = 27,
        File_Path = 28,
        File_Name = 29,
        File_URL = 30,
        GDCL = 31,
        Copy = 32,
        BDA = 33,
        Screen_Capture = 34,
        Video_Capture = 35,
        URL = 36,
        BDMV = 37,
        BluRayISOPath = 38
}

    /// <summary>
    /// List of supported network streaming formats.
    /// </summary>
    public enum VFNetworkStreamingFormat
    {
        /// <summary>
        /// WMV format.
        /// </summary>
        WMV,

        /// <summary>
        /// RTSP H.264, AAC format (software encoding).
        /// </summary>
        RTSP_H264_AAC_SW,

        /// <summary>
        /// RTSP H.264, AAC format (Nvidia CUDA encoding).
        /// </summary>
        RTSP_H264_AAC_CUDA,

        /// <summary>
        /// RTSP format (FFMPEG encoder). Use SourceURL property to change URL.
        /// </summary>
        RTSP_FFMPEG_EXE,

        /// <summary>
        /// RTMP format (FFMPEG encoder). Use SourceURL property to change URL.
        /// </summary>
        RTMP_FFMPEG_EXE,

        /// <summary>
        /// Smooth streaming H.264, AAC format (software encoding).
        /// </summary>
        SSF_H264_AAC_SW,

        /// <summary>
        /// Smooth streaming H.264, AAC format (Nvidia CUDA encoding).
        /// </summary>
        SSF_H264_AAC_CUDA,

        /// <summary>
        /// Smooth streaming (FFMPEG encoder). Use SourceURL property to change URL.
        /// </summary>
        SSF_FFMPEG_EXE,

        /// <summary>
        /// UDP streaming (FFMPEG encoder). Use SourceURL property to change URL.
        /// </summary>
        UDP_FFMPEG_EXE,

        /// <summary>
        /// HTTP Live Streaming (HLS) streaming (VideoLAN encoder). Use SourceURL property to change URL.
        /// </summary>
        HLS_VLC_EXE,

        /// <summary>
        /// Use external sink to connect source to encoded video. Set NetworkExternalSink property.
        /// </summary>
        External,
    
        FormatMP4Smoothstreaming,

        FormatMP4Tcpip,

        MSFT_Smooth,

        Rtsp,

        // Values only the capture code uses
        YouTube_FFMPEG_EXE,
        Facebook_FFMPEG_EXE,
        RTSP_VLC_EXE,
        NDI,
        IceCast_MP3_Audio,
        Stream_Flash_FLV,
        IP_Licensing_MJPEG_Cloud,
        IP_Licensing_H264_Cloud,
        Wowza_Media_Indexer_MJPEG,
        Wowza_Streamer_H264,
        YouTube_RTMP_MJPEG_Generic,
        YouTube_RTMP_H264_Generic,

        // The capture code's names for members above
        WMV09 = WMV,
        RTMP_FFMPEG = RTMP_FFMPEG_EXE,
        UDP_FFMPEG = UDP_FFMPEG_EXE,
        RTSP_H264_AAC_HW = RTSP_H264_AAC_CUDA,
        HLS = HLS_VLC_EXE,

        // Values only the editor's code uses
        RTMP_H264_AAC_SW = YouTube_RTMP_H264_Generic + 1,
        RTMP_H264_AAC_CUDA,
        HTTP_FFMPEG_EXE,
        UDP_MPEGTS_H264_AAC_SW,
        AVI_MPEG4,
        AVI_WMV,
        FLV_MPEG4,
        FLV_H264,
        MOV_WMV,

        // The editor's names for members above
        ASF = WMV,
        WMV_WMA = WMV,
        UDP = UDP_FFMPEG_EXE,
        RTSP = Rtsp,
        RTMP = RTMP_FFMPEG_EXE,
        SSF = SSF_H264_AAC_SW
}

    /// <summary>
    /// Picture in picture mode.
    /// </summary>
    public enum VFPIPMode
    {
        /// <summary>
        /// Custom layout (use CustomOffsetX, CustomOffsetY properties).
        /// </summary>
        Custom,

        /// <summary>
        /// Horizontal mode.
        /// </summary>
        Horizontal,

        /// <summary>
        /// Vertical mode (use TwoSizesStyle property to change style).
        /// </summary>
        Vertical,

        /// <summary>
        /// 2x2 mode.
        /// </summary>
        Mode2x2,

        /// <summary>
        /// Multiple video streams support.
        /// </summary>
        MultipleVideoStreams,

        // Values only the capture code uses
        PIP_MODE_OFF,
        ChromaKey,
        MultipleDisplays,
        FORM,

        // The capture code's names for members above
        PIP_MODE_NORMAL = Custom,
        PIP_MODE_HORIZONTAL = Horizontal,
        PIP_MODE_VERTICAL = Vertical,
        MultipleStreams = MultipleVideoStreams
    }

    /// <summary>
    /// Picture in picture source.
    /// </summary>
    public enum VFPIPSource
    {
        /// <summary>
        /// Video capture device.
        /// </summary>
        VideoCaptureDevice,

        /// <summary>
        /// IP camera.
        /// </summary>
        IPCamera,

        /// <summary>
        /// Screen.
        /// </summary>
        Screen,

        /// <summary>
        /// File.
        /// </summary>
        File,

        /// <summary>
        /// Video edit SDK stream.
        /// </summary>
        VideoEditSDKStream,

        // Values only the capture code uses
        MEMORY,
        IMAGE,

        // The capture code's names for members above
        VIDEO_CAPTURE = VideoCaptureDevice,
        PIP_Video_CaptureDevice = VideoCaptureDevice,
        PIP_IP_Camera = IPCamera,
        SCREEN_CAPTURE = Screen,
        PIP_ScreenCapture = Screen,
        VIDEO_FILE = File,
        VideoFile = File,
        PIP_VideoFilePlaying = File
    }

    /// <summary>
    /// List of AudioFX (Tempo DMO effects)
    /// </summary>
    public enum VFAudioEffectType
    {
        /// <summary>
        /// Amplify audiofx
        /// </summary>
        Amplify = 0,

        /// <summary>
        /// Band pass audiofx
        /// </summary>
        BandPass = 1,

        /// <summary>
        /// Channel order audiofx
        /// </summary>
        ChannelOrder = 2,

        /// <summary>
        /// Down mix audiofx
        /// </summary>
        DownMix = 3,

        /// <summary>
        /// Dynamic amplify audiofx
        /// </summary>
        DynamicAmplify = 4,

        /// <summary>
        /// Echo delay audiofx
        /// </summary>
        EchoDelayLegacy = 5,

        /// <summary>
        /// Equalizer audiofx
        /// </summary>
        Equalizer = 6,

        /// <summary>
        /// Flanger audiofx
        /// </summary>
        Flanger = 7,

        /// <summary>
        /// High pass audiofx
        /// </summary>
        HighPass = 8,

        /// <summary>
        /// Low pass audiofx
        /// </summary>
        LowPass = 9,

        /// <summary>
        /// Notch audiofx
        /// </summary>
        Notch = 10,

        /// <summary>
        /// Phase invert audiofx
        /// </summary>
        PhaseInvert = 11,

        /// <summary>
        /// Phaser audiofx
        /// </summary>
        Phaser = 12,

        /// <summary>
        /// Pitch scale audiofx
        /// </summary>
        PitchScale = 13,

        /// <summary>
        /// Pitch shift audiofx
        /// </summary>
        PitchShift = 14,

        /// <summary>
        /// 3D Sound audiofx
        /// </summary>
        Sound3D = 15,

        /// <summary>
        /// Tempo audiofx
        /// </summary>
        Tempo = 16,

        /// <summary>
        /// Treble enhancer audiofx
        /// </summary>
        TrebleEnhancer = 17,

        /// <summary>
        /// True bass audiofx
        /// </summary>
        TrueBass = 18,

        /// <summary>
        /// DMO Chorus audiofx
        /// </summary>
        DMOChorus = 19,

        /// <summary>
        /// DMO Compressor audiofx
        /// </summary>
        DMOCompressor = 20,

        /// <summary>
        /// DMO Distortion audiofx
        /// </summary>
        DMODistortion = 21,

        /// <summary>
        /// DMO Echo audiofx
        /// </summary>
        DMOEcho = 22,

        /// <summary>
        /// DMO Flanger audiofx
        /// </summary>
        DMOFlanger = 23,

        /// <summary>
        /// DMO Gargle audiofx
        /// </summary>
        DMOGargle = 24,

        /// <summary>
        /// DMO I3DL2 reverb audiofx
        /// </summary>
        DMOI3DL2Reverb = 25,

        /// <summary>
        /// DMO Parametric EQ audiofx
        /// </summary>
        DMOParamEQ = 26,

        /// <summary>
        /// DMO Waves reverb audiofx
        /// </summary>
        DMOWavesReverb = 27,

        /// <summary>
        /// Parametric EQ audiofx
        /// </summary>
        ParametricEQ = 28,
    
        WavesReverb,

        ParamEQ,

        Lowpass,

        LightWeight,

        Highpass,

        Chorus,

        I3DL2Reverb,

        Gargle,

        Flange,

        Fade,

        Distortion,

        DownMix6_1,

        Echo,

        Compressor,

        Bandpass,
}

    /// <summary>
    /// Defaults Profiles for MediaConverter Control
    /// </summary>
    public enum VFFFMPEGEXEDefaultsProfile
    {
        /// <summary>
        /// MP4 H264 AAC profile
        /// </summary>
        MP4_H264_AAC,

        /// <summary>
        /// MP4 HEVC AAC profile
        /// </summary>
        MP4_HEVC_AAC,

        /// <summary>
        /// WebM profile
        /// </summary>
        WebM
    }

    /// <summary>
    /// List of FFMPEG Muxers
    /// </summary>
    public enum VFFFMPEGEXEOutputMuxer
    {
        /// <summary>
        /// 3GPP2 Mobile MP4
        /// </summary>
        Mobile3G2,

        /// <summary>
        /// 3GPP Mobile MP4
        /// </summary>
        Mobile3GP,

        /// <summary>
        /// AC-3
        /// </summary>
        AC3,

        /// <summary>
        /// AIFF
        /// </summary>
        AIFF,

        /// <summary>
        /// ADTS AAC
        /// </summary>
        ADTS,

        /// <summary>
        /// PCM A-law
        /// </summary>
        ALAW,

        /// <summary>
        /// Advanced Systems Format (ASF)
        /// </summary>
        ASF,

        /// <summary>
        /// AST
        /// </summary>
        AST,

        /// <summary>
        /// 3GPP AMR
        /// </summary>
        AMR,

        /// <summary>
        /// Animated Portable Network Graphics
        /// </summary>
        APNG,

        /// <summary>
        /// Sun AU/Solaris.Javasound Audio
        /// </summary>
        AU,

        /// <summary>
        /// Audio Video Interleaved
        /// </summary>
        AVI,

        /// <summary>
        /// Apple CAF
        /// </summary>
        CAF,

        /// <summary>
        /// Raw Chinese AVS (Audio Video Standard) video
        /// </summary>
        CAVSVideo,

        /// <summary>
        /// DTS Coherent Acoustics (DCA) / DTS Express (LBR)
        /// </summary>
        DTS,

        /// <summary>
        /// DTS-HD Pack
        /// </summary>
        DTSHD,

        /// <summary>
        /// Blackmagic DeckLink output
        /// </summary>
        Decklink,

        /// <summary>
        /// Raw Dirac
        /// </summary>
        Dirac,

        /// <summary>
        /// Raw DNxHD (SMPTE VC-3)
        /// </summary>
        DNXHD,

        /// <summary>
        /// E-AC-3
        /// </summary>
        EAC3,

        /// <summary>
        /// PCM 32-bit floating-point big-endian
        /// </summary>
        F32BE,

        /// <summary>
        /// PCM 32-bit floating-point little-endian
        /// </summary>
        F32LE,

        /// <summary>
        /// Flash Video (FLV)
        /// </summary>
        F4V,

        /// <summary>
        /// PCM 64-bit floating-point big-endian
        /// </summary>
        F64BE,

        /// <summary>
        /// PCM 64-bit floating-point little-endian
        /// </summary>
        F64LE,

        /// <summary>
        /// Adobe Filmstrip
        /// </summary>
        FilmStrip,

        /// <summary>
        /// FFM (FFserver live feed)
        /// </summary>
        FFM,

        /// <summary>
        /// FLAC
        /// </summary>
        FLAC,

        /// <summary>
        /// Flash Video (FLV)
        /// </summary>
        FLV,

        /// <summary>
        /// Graphics Interchange Format
        /// </summary>
        GIF,

        /// <summary>
        /// G.722 ADPCM
        /// </summary>
        G722,

        /// <summary>
        /// G.723.1
        /// </summary>
        G723_1,

        /// <summary>
        /// H.261 video
        /// </summary>
        H261,

        /// <summary>
        /// H.263 video
        /// </summary>
        H263,

        /// <summary>
        /// raw H.264 video
        /// </summary>
        H264,

        /// <summary>
        /// raw HEVC video
        /// </summary>
        HEVC,

        /// <summary>
        /// Apple HTTP Live Streaming
        /// </summary>
        HLS,

        /// <summary>
        /// Matroska
        /// </summary>
        Matroska,

        /// <summary>
        /// Raw MPEG-4 video
        /// </summary>
        M4V,

        /// <summary>
        /// Raw MJPEG video
        /// </summary>
        MJPEG,

        /// <summary>
        /// Mov
        /// </summary>
        MOV,

        /// <summary>
        /// MPEG audio layer 2
        /// </summary>
        MP2,

        /// <summary>
        /// MPEG audio layer 3
        /// </summary>
        MP3,

        /// <summary>
        /// MP4
        /// </summary>
        MP4,

        /// <summary>
        /// MPEG-1 System Stream
        /// </summary>
        MPEG,

        /// <summary>
        /// raw MPEG-1 video
        /// </summary>
        MPEG1Video,

        /// <summary>
        /// MPEG-2 Video
        /// </summary>
        MPEG2Video,

        /// <summary>
        /// MPEG-2 Transport Stream
        /// </summary>
        MPEGTS,

        /// <summary>
        /// PCM mu-law
        /// </summary>
        MULAW,

        /// <summary>
        /// Material eXchange Format
        /// </summary>
        MXF,

        /// <summary>
        /// Material eXchange Format D-10
        /// </summary>
        MXF_d10,

        /// <summary>
        /// Material eXchange Format Operational Pattern Atom
        /// </summary>
        MXF_opatom,

        /// <summary>
        /// NUT
        /// </summary>
        NUT,

        /// <summary>
        /// OGG
        /// </summary>
        OGG,

        /// <summary>
        /// OMA
        /// </summary>
        OMA,

        /// <summary> OPUS
        /// 
        /// </summary>
        OPUS,

        /// <summary>
        /// PlayStation Portable
        /// </summary>
        PSP,

        /// <summary>
        /// Raw Video
        /// </summary>
        RAWVideo,

        /// <summary>
        /// RTP output
        /// </summary>
        RTP,

        /// <summary>
        /// RTP/mpegts output
        /// </summary>
        RTP_MPEGTS,

        /// <summary>
        /// RTSP
        /// </summary>
        RTSP,

        /// <summary>
        /// PCM signed 16-bit big-endian
        /// </summary>
        S16BE,

        /// <summary>
        /// PCM signed 16-bit little-endian
        /// </summary>
        S16LE,

        /// <summary>
        /// PCM signed 24-bit big-endian
        /// </summary>
        S24BE,

        /// <summary>
        /// PCM signed 24-bit little-endian
        /// </summary>
        S24LE,

        /// <summary>
        /// PCM signed 32-bit big-endian
        /// </summary>
        S32BE,

        /// <summary>
        /// PCM signed 32-bit little-endian
        /// </summary>
        S32LE,

        /// <summary>
        /// PCM signed 8-bit
        /// </summary>
        S8,

        /// <summary>
        /// SDL output device
        /// </summary>
        SDL,

        /// <summary>
        /// MPEG-2 PS (SVCD)
        /// </summary>
        SVCD,

        /// <summary>
        /// RealMedia
        /// </summary>
        RM,

        /// <summary>
        /// SWF
        /// </summary>
        SWF,

        /// <summary>
        /// Dolby TrueHD
        /// </summary>
        TrueHD,

        /// <summary>
        /// PCM unsigned 16-bit big-endian
        /// </summary>
        U16BE,

        /// <summary>
        /// PCM unsigned 16-bit little-endian
        /// </summary>
        U16LE,

        /// <summary>
        /// PCM unsigned 24-bit big-endian
        /// </summary>
        U24BE,

        /// <summary>
        /// PCM unsigned 24-bit little-endian
        /// </summary>
        U24LE,

        /// <summary>
        /// PCM unsigned 32-bit big-endian
        /// </summary>
        U32BE,

        /// <summary>
        /// PCM unsigned 32-bit little-endian
        /// </summary>
        U32LE,

        /// <summary>
        /// PCM unsigned 8-bit
        /// </summary>
        U8,

        /// <summary>
        /// Raw VC-1 video
        /// </summary>
        VC1,

        /// <summary>
        /// MPEG-1 
        /// </summary>
        VCD,

        /// <summary>
        /// MPEG-2 PS (DVD VOB)
        /// </summary>
        VOB,

        /// <summary>
        /// WAV/</summary>
        WAV,

        /// <summary>
        /// WebM</summary>
        WebM,

        /// <summary>
        /// WebP</summary>
        WebP,

        /// <summary>
        /// Windows Television (WTV)</summary>
        WTV,

        /// <summary>
        /// WavPack</summary>
        WV,

        /// <summary>
        /// Microsoft's Smooth Streaming container (input, such as data from HTTP GET request)
        /// For actual creation of Smooth Streaming output, use .ismv and .isma outputs.
        /// </summary>
        ISMV
    }

    /// <summary>
    /// List of FFMPEG Video Encoders
    /// </summary>
    public enum VFFFMPEGEXEVideoEncoder
    {
        /// <summary>
        /// Auto
        /// </summary>
        Auto,

        /// <summary>
        /// APNG (Animated Portable Network Graphics) image
        /// </summary>
        APNG,

        /// <summary>
        /// Avid RLE
        /// </summary>
        AVRP,

        /// <summary>
        /// Avid 1:1 10-bit RGB
        /// </summary>
        AVUI,

        /// <summary>
        /// Uncompressed packed MS 4:4:4:4 YUV
        /// </summary>
        AYUV,

        /// <summary>
        /// Chinese AVS (Audio Video Standard) video
        /// </summary>
        CAVS,

        /// <summary>
        /// Cinepak
        /// </summary>
        Cinepak,

        /// <summary>
        /// Dirac
        /// </summary>
        Dirac,

        /// <summary>
        /// DV Video
        /// </summary>
        DVVideo,

        /// <summary>
        /// FFmpeg Lossless
        /// </summary>
        ffvhuff,

        /// <summary>
        /// Flash Screen Video v1
        /// </summary>
        FLASHSV,

        /// <summary>
        /// Flash Screen Video v2
        /// </summary>
        FLASHSV2,

        /// <summary>
        /// FLV / Sorenson Spark / Sorenson H.263
        /// </summary>
        FLV1,

        /// <summary>
        /// GIF (Graphics Interchange Format)
        /// </summary>
        GIF,

        /// <summary>
        /// H.261
        /// </summary>
        H261,

        /// <summary>
        /// H.263 / H.263-1996
        /// </summary>
        H263,

        /// <summary>
        /// H.263+ / H.263-1998 / H.263 version 2
        /// </summary>
        H263P,

        /// <summary>
        /// H.264 / AVC / MPEG-4 AVC / MPEG-4 part 10 (codec libx264)
        /// </summary>
        H264,

        /// <summary>
        /// H.264 / AVC / MPEG-4 AVC / MPEG-4 part 10 (codec h264_qsv)
        /// </summary>
        H264_QSV,

        /// <summary>
        /// H.265 / HEVC</summary>
        HEVC,

        /// <summary>
        /// H.265 / HEVC (codec hevc_qsv)</summary>
        HEVC_QSV,

        /// <summary>
        /// Huffyuv / HuffYUV
        /// </summary>
        HuffYUV,

        /// <summary>
        /// JPEG 2000
        /// </summary>
        JPEG2000,

        /// <summary>
        /// JPEG-LS
        /// </summary>
        JPEGLS,

        /// <summary>
        /// Lossless JPEG
        /// </summary>
        LJPEG,

        /// <summary>
        /// MJPEG (Motion JPEG)
        /// </summary>
        MJPEG,

        /// <summary>
        /// MPEG-1 video
        /// </summary>
        MPEG1Video,

        /// <summary>
        /// MPEG-2 video
        /// </summary>
        MPEG2Video,

        /// <summary>
        /// MPEG-4 part 2
        /// </summary>
        MPEG4,

        /// <summary>
        ///MPEG-4 part 2 Microsoft variant version 2
        /// </summary>
        MSMPEG4v2,

        /// <summary>
        /// MPEG-4 part 2 Microsoft variant version 3
        /// </summary>
        MSMPEG4v3,

        /// <summary>
        /// Microsoft Video 1
        /// </summary>
        MSVideo1,

        /// <summary>
        /// PNG (Portable Network Graphics) image
        /// </summary>
        PNG,

        /// <summary>
        /// Apple ProRes
        /// </summary>
        ProRes,

        /// <summary>
        /// raw video
        /// </summary>
        RAWVideo,

        /// <summary>
        /// RealVideo 1.0
        /// </summary>
        RV10,

        /// <summary>
        /// RealVideo 2.0
        /// </summary>
        RV20,

        /// <summary>
        /// Theora
        /// </summary>
        Theora,

        /// <summary>
        /// Uncompressed 4:2:2 10-bit
        /// </summary>
        v210,

        /// <summary>
        /// Uncompressed packed 4:4:4
        /// </summary>
        v308,

        /// <summary>
        /// Uncompressed packed QT 4:4:4:4
        /// </summary>
        v408,

        /// <summary>
        /// Uncompressed 4:4:4 10-bit
        /// </summary>
        v410,

        /// <summary>
        /// On2 VP8
        /// </summary>
        VP8,

        /// <summary>
        /// Google VP9
        /// </summary>
        VP9,

        /// <summary>
        /// WebP
        /// </summary>
        WebP,

        /// <summary>
        /// Uncompressed packed 4:1:1
        /// </summary>
        y41p,

        /// <summary>
        /// Uncompressed 4:1:1 12-bit
        /// </summary>
        YUV4
    }

    /// <summary>
    ///H.264 Coding Options Presets
    /// </summary>
    public enum VFFFMPEGEXEH264Preset
    {
        /// <summary>Default preset.</summary>
        None,
        /// <summary>ultrafast</summary>
        UltraFast,
        /// <summary>superfast</summary>
        SuperFast,
        /// <summary>veryfast</summary>
        VeryFast,
        /// <summary>faster</summary>
        Faster,
        /// <summary>fast</summary>
        Fast,
        /// <summary>medium</summary>
        Medium,
        /// <summary>slow</summary>
        Slow,
        /// <summary>slower</summary>
        Slower,
        /// <summary>veryslow</summary>
        VerySlow,
        /// <summary>Custom parameters</summary>
        Custom
    };
}
