namespace VisioForge.MediaFramework.Interfaces
{
    using System;

    using VisioForge.MediaFramework.Classes;

    /// <summary>
    /// The filters the SDK adds by CLSID. The vendor filters are not on this machine: each CLSID here is made from
    /// the filter's name (name-based GUID), so the stand-in graph host can tell them apart.
    /// </summary>
    public static partial class DSFilterInitInfoConsts
    {
        public static readonly DSFilterInitInfo GDCLMP4Muxer = new DSFilterInitInfo { Name = "GDCLMP4Muxer", CLSID = new Guid("0d96bea8-bd95-30b0-ab09-3f0a5959406a") };

        public static readonly DSFilterInitInfo LAMEAudioEncoder = new DSFilterInitInfo { Name = "LAMEAudioEncoder", CLSID = new Guid("118f823e-5624-3b1a-9f75-24e245a1b23f") };

        public static readonly DSFilterInitInfo VFResize = new DSFilterInitInfo { Name = "VFResize", CLSID = new Guid("20293b96-e671-3fc2-9835-dc0d67a84a3b") };

        public static readonly DSFilterInitInfo LAVAudioDecoder = new DSFilterInitInfo { Name = "LAVAudioDecoder", CLSID = new Guid("55bc2215-6e0b-399e-b8bc-daa576405638") };

        public static readonly DSFilterInitInfo LAVSplitterSource = new DSFilterInitInfo { Name = "LAVSplitterSource", CLSID = new Guid("30032510-fa9b-3a23-a222-79edaa8bb3f9") };

        public static readonly DSFilterInitInfo LAVVideoDecoder = new DSFilterInitInfo { Name = "LAVVideoDecoder", CLSID = new Guid("abb04cab-33d4-3b72-aa61-b9c60269d53e") };

        public static readonly DSFilterInitInfo MSWin7DTVAudioDecoder = new DSFilterInitInfo { Name = "MSWin7DTVAudioDecoder", CLSID = new Guid("03466468-6984-3df9-85d3-54f7e628fb39") };

        public static readonly DSFilterInitInfo MSWin7DTVVideoDecoder = new DSFilterInitInfo { Name = "MSWin7DTVVideoDecoder", CLSID = new Guid("8392b914-2aa0-3d74-a7ae-d206f5343658") };

        public static readonly DSFilterInitInfo MonogramMP4Muxer = new DSFilterInitInfo { Name = "MonogramMP4Muxer", CLSID = new Guid("3e8fdafb-cd06-3b06-becf-e3f05367ac7a") };

        public static readonly DSFilterInitInfo NDISource = new DSFilterInitInfo { Name = "NDISource", CLSID = new Guid("2e4152ca-11c9-3e17-a095-8ff7e308d427") };

        public static readonly DSFilterInitInfo VFAACEncoderLegacy = new DSFilterInitInfo { Name = "VFAACEncoderLegacy", CLSID = new Guid("707be38c-e8ae-3f3b-8231-3c7c5370ef4f") };

        public static readonly DSFilterInitInfo VFAACEncoderV10 = new DSFilterInitInfo { Name = "VFAACEncoderV10", CLSID = new Guid("93ec3169-2fbc-339d-8961-89d9f6d72594") };

        public static readonly DSFilterInitInfo VFASIOAudioSource = new DSFilterInitInfo { Name = "VFASIOAudioSource", CLSID = new Guid("a45c6de4-0b9e-398d-9431-159f126a5ac0") };

        public static readonly DSFilterInitInfo VFAudioChannelMapper = new DSFilterInitInfo { Name = "VFAudioChannelMapper", CLSID = new Guid("257f03a9-5be8-3124-b86a-b95b472948c6") };

        public static readonly DSFilterInitInfo VFAudioEnhancer = new DSFilterInitInfo { Name = "VFAudioEnhancer", CLSID = new Guid("b69c003a-37d3-3d4c-a74b-a4f675373755") };

        public static readonly DSFilterInitInfo VFBridgeAudioSink = new DSFilterInitInfo { Name = "VFBridgeAudioSink", CLSID = new Guid("9a14601c-63e3-3b2c-ae6a-a9f5b3a21481") };

        public static readonly DSFilterInitInfo VFBridgeAudioSource = new DSFilterInitInfo { Name = "VFBridgeAudioSource", CLSID = new Guid("c8296a7e-8862-3185-b6d6-4530aabc5947") };

        public static readonly DSFilterInitInfo VFBridgeVideoSink = new DSFilterInitInfo { Name = "VFBridgeVideoSink", CLSID = new Guid("3b636530-81e4-322a-96e6-000f2c90daeb") };

        public static readonly DSFilterInitInfo VFBridgeVideoSource = new DSFilterInitInfo { Name = "VFBridgeVideoSource", CLSID = new Guid("e1e0f0c2-3145-3c0d-b18d-365df08a64a1") };

        public static readonly DSFilterInitInfo VFDump = new DSFilterInitInfo { Name = "VFDump", CLSID = new Guid("a34d66c2-73fb-3970-ba9d-37d7c124858d") };

        public static readonly DSFilterInitInfo VFFFMPEGLegacyEncoder = new DSFilterInitInfo { Name = "VFFFMPEGLegacyEncoder", CLSID = new Guid("65839702-5a61-30c0-958d-9620a1f7b6d5") };

        public static readonly DSFilterInitInfo VFFakeAudioSource = new DSFilterInitInfo { Name = "VFFakeAudioSource", CLSID = new Guid("2a42a4b9-f7b3-32ce-9010-a6d3f8c1cef3") };

        public static readonly DSFilterInitInfo VFH264CUDA = new DSFilterInitInfo { Name = "VFH264CUDA", CLSID = new Guid("600b00d3-dbec-370c-b573-9883648cf801") };

        public static readonly DSFilterInitInfo VFH264EncoderLegacy = new DSFilterInitInfo { Name = "VFH264EncoderLegacy", CLSID = new Guid("50a0b422-c0b3-318d-a1bb-34bfc8d5eb29") };

        public static readonly DSFilterInitInfo VFH264EncoderNVENC = new DSFilterInitInfo { Name = "VFH264EncoderNVENC", CLSID = new Guid("09934d7c-8b6c-3914-a32e-02dc258ac8ab") };

        public static readonly DSFilterInitInfo VFH264EncoderV10 = new DSFilterInitInfo { Name = "VFH264EncoderV10", CLSID = new Guid("e55ea2fe-e03d-35d9-b55a-bc9c5a316ab1") };

        public static readonly DSFilterInitInfo VFH264EncoderV9 = new DSFilterInitInfo { Name = "VFH264EncoderV9", CLSID = new Guid("75ca7c87-150f-3cb1-8917-2a984bf5cdbe") };

        public static readonly DSFilterInitInfo VFMP4DestLegacy = new DSFilterInitInfo { Name = "VFMP4DestLegacy", CLSID = new Guid("0b0f67f6-c4c3-3516-a35e-64bd863d94e7") };

        public static readonly DSFilterInitInfo VFMP4DestV10 = new DSFilterInitInfo { Name = "VFMP4DestV10", CLSID = new Guid("a1f87eb3-2466-354a-a844-c29d37ccdc2b") };

        public static readonly DSFilterInitInfo VFMatroskaMuxer = new DSFilterInitInfo { Name = "VFMatroskaMuxer", CLSID = new Guid("e84513fa-2e06-3be4-9636-7ddad0c62f38") };

        public static readonly DSFilterInitInfo VFNetworkStreamerAudioSink = new DSFilterInitInfo { Name = "VFNetworkStreamerAudioSink", CLSID = new Guid("5212d856-ac8d-3009-8047-ebc693168cf4") };

        public static readonly DSFilterInitInfo VFNetworkStreamerVideoSink = new DSFilterInitInfo { Name = "VFNetworkStreamerVideoSink", CLSID = new Guid("39714b2b-2c0e-3ad1-bb58-88cca6c768cc") };

        public static readonly DSFilterInitInfo VFPushVideoSource = new DSFilterInitInfo { Name = "VFPushVideoSource", CLSID = new Guid("d77bd2f5-7dc3-3c8c-9801-326e6b48e0b8") };

        public static readonly DSFilterInitInfo VFRGB2YUV = new DSFilterInitInfo { Name = "VFRGB2YUV", CLSID = new Guid("b13f6273-69ca-3890-8b73-68821caa34a3") };

        public static readonly DSFilterInitInfo VFRTSPSink = new DSFilterInitInfo { Name = "VFRTSPSink", CLSID = new Guid("82149baf-1136-37d4-8ced-a3fe5bb1c770") };

        public static readonly DSFilterInitInfo VFRTSPSourceFilterLive555 = new DSFilterInitInfo { Name = "VFRTSPSourceFilterLive555", CLSID = new Guid("ef92d0f8-def9-3fcf-be7b-059c350d3cec") };

        public static readonly DSFilterInitInfo VFScreenCapture = new DSFilterInitInfo { Name = "VFScreenCapture", CLSID = new Guid("1a80fb7d-55e0-3a9d-b3af-06cff4eb4e98") };

        public static readonly DSFilterInitInfo VFSmoothStreamingSink = new DSFilterInitInfo { Name = "VFSmoothStreamingSink", CLSID = new Guid("234ed604-24f7-307c-95bb-f24d947c7be3") };

        public static readonly DSFilterInitInfo VFVLCSource = new DSFilterInitInfo { Name = "VFVLCSource", CLSID = new Guid("1b139bd4-811e-3e68-950d-f7fb10e65424") };

        public static readonly DSFilterInitInfo VFVideoEncryptor8 = new DSFilterInitInfo { Name = "VFVideoEncryptor8", CLSID = new Guid("a3c05de6-0386-3c45-9d88-176e2782b12d") };

        public static readonly DSFilterInitInfo VFVideoEncryptor9 = new DSFilterInitInfo { Name = "VFVideoEncryptor9", CLSID = new Guid("5a4e46db-cf81-383c-ba2f-aaa338477817") };

        public static readonly DSFilterInitInfo VFVideoDecryptor8 = new DSFilterInitInfo { Name = "VFVideoDecryptor8", CLSID = new Guid("75384a6f-250e-37a0-9a41-b82870fd3218") };

        public static readonly DSFilterInitInfo VFDecryptor = new DSFilterInitInfo { Name = "Decryptor", CLSID = new Guid("D2C761F0-9988-4F79-9B0E-FB2B79C65851") };

        public static readonly DSFilterInitInfo VFVideoDecryptor9 = new DSFilterInitInfo { Name = "VFVideoDecryptor9", CLSID = new Guid("5576657c-9483-3776-800f-1b1335583cae") };

        public static readonly DSFilterInitInfo VFXiphFLACEncoder = new DSFilterInitInfo { Name = "VFXiphFLACEncoder", CLSID = new Guid("e5f269cc-4baa-37f7-805d-b65cd35c7036") };

        public static readonly DSFilterInitInfo VFXiphOGGMux = new DSFilterInitInfo { Name = "VFXiphOGGMux", CLSID = new Guid("3ecffb8a-8a05-342c-b0d9-27c2a77008c4") };

        public static readonly DSFilterInitInfo VFXiphSpeexEncoder = new DSFilterInitInfo { Name = "VFXiphSpeexEncoder", CLSID = new Guid("57192018-595c-39d8-aec3-76fe62173e6c") };

        public static readonly DSFilterInitInfo VFXiphVorbisEncoder = new DSFilterInitInfo { Name = "VFXiphVorbisEncoder", CLSID = new Guid("a946989f-69aa-30e2-87fd-a188b8a5c0f9") };

        public static readonly DSFilterInitInfo VFYUV2RGB = new DSFilterInitInfo { Name = "VFYUV2RGB", CLSID = new Guid("54468b39-eb17-3ac3-9d43-7d1da7d54b42") };
    }
}
