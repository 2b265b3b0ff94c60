/*
 * Resets every capture, encoding, tuner, screen, streaming, motion detection and audio setting of
 * VideoCaptureSlave. It also allocates the empty lists and helper objects the class works with,
 * sets up an event worker, runs the graph, shared resource and event handler initializers, and
 * calls RefreshLists. InitializeDefaults then calls ApplyDefaultSettings, which overwrites many of
 * its first-pass values. For a property assigned in both methods, the value from
 * ApplyDefaultSettings is the one that stands. For example, Audio_Codec_SampleRate goes from 0 to
 * 44100, and Video_Resize_Mode goes from RESIZE_MODE_LETTERBOX to RESIZE_MODE_STRETCH.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using System.Xml.Serialization;

using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework;

using VisioForge.Types;
using VisioForge.Shared.MFP;
using VisioForge.MediaFramework.OpenCL;

namespace VisioForge.Controls.VideoCapture
{
    #region VideoCapture slave

    public sealed partial class VideoCaptureSlave : IDisposable
    {
        #region Default settings

        /// <summary>
        /// Resets all settings to their initial values and creates the internal lists and helper objects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeDefaults()
        {
            // The order of the two reset helpers and the inline assignments matters: a later
            // assignment to the same property replaces an earlier one. A value set here can
            // therefore be changed by ResetExtendedState or by the default passes at the end of
            // this method.
            ResetBaseState();
            Network_Streaming_Format = VisioForge.Types.VFNetworkStreamingFormat.WMV09;
            ResetExtendedState();
            Screen_Capture_Mode = VisioForge.Types.VFScreenCaptureMode.Full;

            // In the CUDA MP4 block the peak bitrate (6000) is set above the average bitrate
            // (2000), and the GPU id starts at -1. The HE AAC object assigned on the next line
            // does not last: it is replaced by LC later in this same method.
            MP4_CUDA_Video_RateControl = VisioForge.Types.VFCUDAH264RateControl.CBR;
            MP4_CUDA_Audio_AAC_Object = VisioForge.Types.VFAACObject.HE;
            MP4_CUDA_Video_Encoder = VisioForge.Types.VFCUDAVideoEncoder.H264;
            MP4_CUDA_Video_FieldEncoding = VisioForge.Types.VFCUDAH264FieldEncoding.PAFF;
            MP4_CUDA_Video_ForceGPU_ID = -1;
            MP4_CUDA_Video_Peak_Bitrate = 6000;
            MP4_CUDA_Video_Bitrate = 2000;
            MP4_CUDA_Video_Deblocking = true;
            MP4_CUDA_Video_Deinterlace = false;
            MP4_CUDA_Video_ForceIDR = false;
            MP4_CUDA_Video_ForceIntra = false;
            MP4_CUDA_Video_MBEncoding = VisioForge.Types.VFCUDAH264MBEncoding.CABAC;
            MP4_CUDA_Video_QPLevel_InterB = 28;
            MP4_CUDA_Video_QPLevel_InterP = 28;
            MP4_CUDA_Video_QPLevel_Intra = 28;
            MP4_CUDA_Video_MultiGPU = true;
            MP4_LegacyCodecs = true;
            defaultPercentValue = 100;

            // WMV profile names and custom WMV stream values are cleared to empty strings and
            // zeros. ApplyDefaultSettings later gives WMV_Internal_Profile_Name a named profile,
            // so only the other WMV values stay empty.
            WMV_V8_Profile_Name = string.Empty;
            WMV_Internal_Profile_Name = string.Empty;
            WMV_External_Profile_File_Name = string.Empty;
            WMV_Custom_Video_Width = 0;
            WMV_Custom_Video_StreamPresent = false;
            WMV_Custom_Video_Smoothness = 0;
            WMV_Custom_Video_SizeSameAsInput = false;
            WMV_Custom_Video_Quality = 0;
            WMV_Custom_Video_PeakBufferSizeSeconds = 0;
            WMV_Custom_Video_PeakBitRate = 0;
            WMV_Custom_Video_Height = 0;
            WMV_Custom_Video_KeyFrameInterval = 0;
            WMV_Custom_Video_FrameRate = 0;
            WMV_Custom_Video_Codec = string.Empty;
            WMV_Custom_Video_Buffer_UseDefault = false;
            WMV_Custom_Video_Buffer_Size = 0;
            WMV_Custom_Video_Bitrate = 0;
            WMV_Custom_Profile_Name = string.Empty;
            WMV_Custom_Profile_Language = string.Empty;
            WMV_Custom_Profile_Description = string.Empty;
            WMV_Custom_Audio_StreamPresent = false;
            WMV_Custom_Audio_LanguageID = string.Empty;
            WMV_Custom_Audio_PeakBufferSize = 0;
            WMV_Custom_Audio_PeakBitrate = 0;
            WMV_Custom_Audio_Format = string.Empty;
            WMV_Custom_Audio_Codec = string.Empty;

            // Several video flags set false here are turned on by ApplyDefaultSettings:
            // compression, decoding uncompressed to RGB, Video_Resize_LetterBox and
            // Video_CaptureDevice_Format_UseBest. The resize mode also changes from LETTERBOX to
            // STRETCH there.
            Video_Use_Compression_DecodeUncompressedToRGB = false;
            Video_Use_Compression = false;
            Video_Effects_Enabled = false;
            Video_Resize_NewWidth = 0;
            Video_Resize_NewHeight = 0;
            Video_Resize_Mode = VisioForge.Types.VFResizeMode.RESIZE_MODE_LETTERBOX;
            Video_Resize_LetterBox = false;
            Video_ResizeOrCrop_Enabled = false;
            Video_Renderer_Deinterlace_UseDefault = false;
            Video_Renderer_Deinterlace_Mode = string.Empty;
            // The capture frame rate of 25 is not reassigned in ApplyDefaultSettings.
            Video_CaptureDevice_FrameRate = 25;
            Video_Crop_Top = 0;
            Video_Crop_Right = 0;
            Video_Crop_Left = 0;
            Video_Crop_Bottom = 0;
            Video_Codec = string.Empty;
            Video_CaptureDevice_Format_UseBest = false;
            Video_CaptureDevice_Format = string.Empty;
            Video_CaptureDevice_IsAudioSource = false;
            Video_CaptureDevice = string.Empty;
            Video_CaptureDevice_InternalMPEGEncoder_Name = string.Empty;

            // The FM tuning step and start frequency are zero here. ApplyDefaultSettings sets the
            // step to 50000 and adds a stop frequency, which this method never assigns.
            TVTuner_TVFormat = VisioForge.Types.VFTVTunerVideoFormat.PAL_D;
            TVTuner_Name = string.Empty;
            TVTuner_Mode = string.Empty;
            TVTuner_InputType = string.Empty;
            TVTuner_FM_Tuning_Step = 0;
            TVTuner_FM_Tuning_StartFrequency = 0;
            TVTuner_Country = string.Empty;
            Video_Renderer_Stretch = false;
            Video_Renderer_Flip_Vertical = false;
            Video_Renderer_Flip_Horizontal = false;

            // The screen capture rectangle starts all zero. ApplyDefaultSettings sets Right and
            // Bottom to 640 and 480, a frame rate of 10 and cursor capture, and leaves Left and
            // Top at 0.
            Screen_Capture_Top = 0;
            Screen_Capture_Right = 0;
            Screen_Capture_Left = 0;
            Screen_Capture_Grab_Mouse_Cursor = false;
            Screen_Capture_FullScreen = false;
            Screen_Capture_FrameRate = 0d;
            Screen_Capture_Bottom = 0;

            // Network streaming starts with an empty URL, port 0 and no client limit.
            // ApplyDefaultSettings later sets the port to 100 and the client limit to 10, and
            // keeps streaming disabled.
            Output_Filename = string.Empty;
            Network_Streaming_WMV_Profile_FileName = string.Empty;
            Network_Streaming_WMV_UseMain_WMV_Settings = false;
            Network_Streaming_URL = string.Empty;
            Network_Streaming_Network_Port = 0;
            Network_Streaming_WMV_Maximum_Clients = 0;
            Network_Streaming_Enabled = false;
            Network_Streaming_Audio_Enabled = false;
            MultiScreen_Enabled = false;
            MPEG_Video_Decoder = string.Empty;
            MPEG_Audio_Decoder = string.Empty;

            // Motion detection values are zeroed here. ApplyDefaultSettings then sets an 8x8
            // matrix, a highlight threshold of 25, a drop-frames threshold of 5 and greyscale
            // comparison.
            MotionDetection_Matrix_Width = 0;
            MotionDetection_Matrix_Height = 0;
            MotionDetection_Highlight_Threshold = 0;
            MotionDetection_Highlight_Enabled = false;
            MotionDetection_Highlight_Color = VisioForge.Types.VFMotionCHLColor.Blue;
            MotionDetection_FrameInterval = 0;
            MotionDetection_Enabled = false;
            MotionDetection_DropFrames_Threshold = 0;
            MotionDetection_DropFrames_Enabled = false;
            MotionDetection_Compare_Red = false;
            MotionDetection_Compare_Greyscale = false;
            MotionDetection_Compare_Green = false;
            MotionDetection_Compare_Blue = false;

            // The custom output, debug and DV settings are cleared. Only Debug_Dir, Debug_Mode and
            // the DV audio format are assigned again by ApplyDefaultSettings.
            IP_Camera_URL = string.Empty;
            Custom_Output_Mux_Filter_Name = string.Empty;
            Custom_Output_Mux_Filter_Is_Encoder = false;
            Custom_Output_Audio_Codec_Use_Filters_Category = false;
            Custom_Output_Audio_Codec = string.Empty;
            Custom_Output_Video_Codec = string.Empty;
            Custom_Output_Special_FileWriter_Needed = false;
            Custom_Output_Special_FileWriter_Filter_Name = string.Empty;
            Custom_Output_Video_Codec_Use_Filters_Category = false;
            Debug_Mode = false;
            Debug_Dir = string.Empty;
            DV_Capture_Type2 = false;
            DV_Capture_Audio_SampleRate = 0;
            DV_Capture_Audio_Channels = 0;
            ChromaKey_Enabled = false;
            Audio_Use_Compression = false;

            // Audio codec and LAME values are zeroed here. ApplyDefaultSettings replaces them with
            // 44100 Hz, 16 bits, 2 channels, 192 CBR, a VBR range of 128 to 192, and recording and
            // playback both enabled.
            Audio_Codec_SampleRate = 0;
            Audio_RecordAudio = false;
            Audio_PlayAudio = false;
            Audio_OutputDevice = string.Empty;
            Audio_LAME_Voice_Encoding_Mode = false;
            Audio_LAME_VBR_Quality = 0;
            Audio_LAME_VBR_Mode = false;
            Audio_LAME_VBR_Min_Bitrate = 0;
            Audio_LAME_VBR_Max_Bitrate = 0;
            Audio_LAME_UseInAVI = false;
            Audio_LAME_Strict_ISO_Compliance = false;
            Audio_LAME_Strictly_Enforce_VBR_Min_Bitrate = false;
            Audio_LAME_Sample_Rate = 0;
            Audio_LAME_Original = false;
            Audio_LAME_Mode_Fixed = false;
            Audio_LAME_Keep_All_Frequencies = false;
            Audio_LAME_Force_Mono = false;
            Audio_LAME_Encoding_Quality = 0;
            Audio_LAME_Enable_Xing_VBR_Tag = false;
            Audio_LAME_Disable_Short_Blocks = false;
            Audio_LAME_CRC_Protected = false;
            Audio_LAME_Copyright = false;
            Audio_LAME_CBR_Bitrate = 0;
            Audio_Effects_Enabled = false;
            Audio_Codec_Name = string.Empty;
            Audio_Codec_Channels = 0;
            Audio_CaptureDevice_Line = string.Empty;
            Audio_CaptureDevice_Format_UseBest = false;
            Audio_CaptureDevice_Format = string.Empty;
            Audio_Codec_BPS = 0;
            Audio_CaptureDevice = string.Empty;

            // These AForge motion detection values are final for ApplyDefaultSettings, which never
            // touches them. They give a 16x16 grid, a 10x10 minimum object size and a difference
            // threshold of 15. The highlight color comes from GetDefaultHighlightColor.
            AForge_Motion_Detection_Enabled = false;
            AForge_Motion_Detection_ProcessorType = VisioForge.Types.AFMotionProcessorType.RGB24;
            AForge_Motion_Detection_DetectorType = VisioForge.Types.AFMotionDetectorType.Edges;
            AForge_Motion_Detection_DifferenceThreshold = 15;
            AForge_Motion_Detection_SuppressNoise = true;
            AForge_Motion_Detection_KeepObjectsEdges = false;
            AForge_Motion_Detection_HighlightColor = GetDefaultHighlightColor();
            AForge_Motion_Detection_HighlightMotionRegions = true;
            AForge_Motion_Detection_MinObjectsHeight = 10;
            AForge_Motion_Detection_MinObjectsWidth = 10;
            AForge_Motion_Detection_GridHeight = 16;
            AForge_Motion_Detection_GridWidth = 16;
            AForge_Motion_Detection_HighlightMotionGrid = true;
            AForge_Motion_Detection_MotionAmountToHighlight = 0.15f;

            // The Vorbis VBR bitrates keep min 128 ≤ avg 192 ≤ max 224. The VP8 thread count comes
            // from GetDefaultThreadCount, not from a constant.
            WebM_Audio_Mode = VisioForge.Types.VFVorbisMode.VBR;
            WebM_Audio_MaxBitRate = 224;
            WebM_Audio_AvgBitRate = 192;
            WebM_Audio_MinBitRate = 128;
            WebM_Audio_Quality = 80;
            WebM_Video_Bitrate = 2000;
            WebM_Video_ThreadCount = GetDefaultThreadCount();
            WebM_Video_Mode = VisioForge.Types.VP8QualityMode.VBR;
            WebM_Video_EndUsage = VisioForge.Types.VP8EndUsageMode.Default;

            // This overrides the HE value set in the CUDA block above, so both AAC object settings
            // end as LC.
            MP4_CUDA_Audio_AAC_Object = VisioForge.Types.VFAACObject.LC;
            MP4_Audio_AAC_Object = VisioForge.Types.VFAACObject.LC;
            SeparateCapture_Enabled = false;
            SeparateCapture_AutostartCapture = false;
            // Face tracking starts with a minimum window of 25, single-object search, and scaling
            // from greater to smaller sizes by a factor of 1.2.
            FaceTracking_MinimumWindowSize = 25;
            FaceTracking_SearchMode = VisioForge.Types.AFObjectDetectorSearchMode.Single;
            FaceTracking_ScaleFactor = 1.2f;
            FaceTracking_ScalingMode = VisioForge.Types.AFObjectDetectorScalingMode.GreaterToSmaller;

            // tvMatrix is taken from SharedResources.TVMatrix, not built here.
            tvMatrix = VisioForge.MediaFramework.SharedResources.TVMatrix();

            // Every list is allocated empty here, before RefreshLists(true, true, true) runs near
            // the end of this method.
            nameList1 = new List<string>();
            nameList2 = new List<string>();
            nameList3 = new List<string>();
            nameList4 = new List<string>();
            nameList5 = new List<string>();
            nameList6 = new List<string>();
            nameList7 = new List<string>();
            nameList8 = new List<string>();
            nameList9 = new List<string>();
            nameList10 = new List<string>();
            nameList11 = new List<string>();
            nameList12 = new List<string>();
            crossBarOutputPins = new List<VisioForge.MediaFramework.Classes.VFCrossBarOutputPin>();

            nameList13 = new List<string>();
            crossBarInputPins = new List<VisioForge.MediaFramework.Classes.VFCrossBarInputPin>();
            crossBarConnections = new List<VisioForge.MediaFramework.Classes.VFCrossBarConnections>();
            nameList14 = new List<string>();
            nameList15 = new List<string>();
            nameList16 = new List<string>();
            deviceProfiles = new List<VisioForge.MediaFramework.Classes.DSDeviceProfile>();
            nameList17 = new List<string>();
            nameList18 = new List<string>();
            nameList19 = new List<string>();
            nameList20 = new List<string>();

            nameList21 = new List<string>();
            nameList22 = new List<string>();
            nameList23 = new List<string>();
            nameList24 = new List<string>();
            mfpVideoEffects = new List<VFMFPVideoEffect>();
            tvCountries = new List<DSTVCountry>();
            screens = new List<DSScreen>();

            // Graph callbacks, capture source, audio effects and the custom WMV profile object are
            // created before the event worker and the graph initializers run.
            graphCallbacks = new VisioForge.MediaFramework.VFGraphCallbacks();
            videoCaptureSource = new DSVideoCaptureSource();
            audioEffects = new DSAudioEffects();
            wmvCustomProfile = new VisioForge.MediaFramework.DSWMVCustomProfile();

            nameList25 = new List<string>();
            nameList26 = new List<string>();
            wmv8Profiles = new List<DSWMV8Profile>();
            nameList27 = new List<string>();
            nameList28 = new List<string>();
            audioInputs = new List<DSAudioInput>();
            infTees = new List<DSInfTee>();

            bdaTuningParameters = new VFBDATuningParameters();
            openCL = new DSOpenCL();

            // The event worker is configured first, then registered, and only then hidden.
            // InitializeGraphObjects and the calls after it therefore run with the worker already
            // in place.
            eventWorker = new VisioForge.MediaFramework.Classes.VFEventWorker();
            SetupEventWorker(eventWorker, true);
            RegisterEventWorker(eventWorker);
            eventWorker.Visible = false;

            // The graph objects, shared resources and event handlers are initialized only after
            // all earlier lists and helper objects exist.
            InitializeGraphObjects();
            InitializeSharedResources();
            InitializeEventHandlers();

            // These last three collections are created just before RefreshLists, so each list
            // exists by the time it is called.
            nameList29 = new List<string>();
            pipSources = new List<VFPIP>();
            osdLayers = new List<VFOSDLayer>();
            // All three refresh flags are passed as true.
            RefreshLists(true, true, true);

            // The default passes run after RefreshLists, so their values replace the earlier
            // assignments in this method. ApplyDefaultSettings runs before ApplyExtendedDefaults
            // and the two completion steps.
            ApplyDefaultSettings();
            ApplyExtendedDefaults();

            CompleteInitialization();
            FinalizeInitialization();
        }

        /// <summary>
        /// Applies the default values of renderer, tuner, audio, streaming, resize, crop and motion detection settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyDefaultSettings()
        {
            // These renderer flags repeat the false values from InitializeDefaults. They keep this
            // method's result the same no matter what ran in between.
            Video_Renderer_Flip_Vertical = false;
            Video_Renderer_Flip_Horizontal = false;
            Video_Renderer_Stretch = false;

            // The start frequency is 8 * 10000000 = 80,000,000 and the stop frequency is 16 *
            // 10000000 = 160,000,000. Both products fit within Int32.MaxValue (about 2.147e9), so
            // the int arithmetic does not overflow.
            TVTuner_FM_Tuning_Step = 50000;
            TVTuner_FM_Tuning_StartFrequency = 8 * 10000000;
            TVTuner_FM_Tuning_StopFrequency = 16 * 10000000;

            // The WMV profile is chosen by its display name, replacing the empty name from
            // InitializeDefaults.
            WMV_Internal_Profile_Name = "Windows Media Video 9 for Local Network (768 kbps)";
            Audio_Codec_SampleRate = 44100;
            Audio_Codec_BPS = 16;
            Audio_Codec_Channels = 2;
            Audio_LAME_CBR_Bitrate = 192;
            Audio_LAME_Encoding_Quality = 10;
            Audio_LAME_Sample_Rate = 44100;
            Audio_LAME_VBR_Max_Bitrate = 192;
            Audio_LAME_VBR_Min_Bitrate = 128;
            Audio_LAME_VBR_Quality = 10;
            // The audio output device is chosen by its name string. Playback and recording are
            // both turned on.
            Audio_OutputDevice = "Default DirectSound Device";
            Audio_PlayAudio = true;
            Audio_RecordAudio = true;
            Debug_Dir = string.Empty;
            DV_Capture_Audio_Channels = 2;
            DV_Capture_Audio_SampleRate = 44100;

            // Only the threshold, greyscale comparison and drop-frames threshold are set here. The
            // matrix size is set at the end of this method.
            MotionDetection_Highlight_Threshold = 25;
            MotionDetection_Compare_Greyscale = true;
            MotionDetection_DropFrames_Threshold = 5;

            // This gives a 640x480 capture rectangle at 10 frames per second, taking Left and Top
            // as the 0 values from InitializeDefaults.
            Screen_Capture_FrameRate = 10d;
            Screen_Capture_Grab_Mouse_Cursor = true;
            Screen_Capture_Right = 640;
            Screen_Capture_Bottom = 480;

            // The three state values are returned to 0.
            stateValue1 = 0;
            stateValue2 = 0;
            stateValue3 = 0;

            // Chroma keying stays disabled, with blue as the key color and a contrast range of 70
            // (low) to 110 (high).
            ChromaKey_Enabled = false;
            chromaKeyColor = VisioForge.Types.VFChromaColor.COLOR_BLUE;
            chromaKeyContrastLow = 70;
            chromaKeyContrastHigh = 110;
            Video_CaptureDevice_Format_UseBest = true;
            Audio_CaptureDevice_Format_UseBest = true;

            // The renderer depends on UseLegacyRenderer: VMR7 when it returns true, otherwise
            // IVRUsingEVR.
            if (UseLegacyRenderer())
            {
                Video_Renderer = VisioForge.Types.VFVideoRendererInternal.VMR7;
            }
            else
            {
                Video_Renderer = VisioForge.Types.VFVideoRendererInternal.IVRUsingEVR;
            }

            Video_Resize_LetterBox = true;
            // Status is set to Free as part of the defaults.
            Status = VisioForge.Types.VFVideoCaptureStatus.Free;

            // Streaming stays disabled. Port 100 and a limit of 10 clients are set as defaults for
            // when it is enabled.
            Network_Streaming_Enabled = false;
            Network_Streaming_WMV_Profile_FileName = string.Empty;
            Network_Streaming_WMV_Maximum_Clients = 10;
            Network_Streaming_Network_Port = 100;
            Network_Streaming_URL = string.Empty;

            // Parameter A is set to 700 and parameter B to 0.
            defaultParameterA = 700;
            defaultParameterB = 0;
            Audio_LAME_UseInAVI = false;
            Video_ResizeOrCrop_Enabled = false;
            // STRETCH replaces the LETTERBOX mode from InitializeDefaults. Resize/crop stays
            // disabled with zero target size and zero crop margins.
            Video_Resize_Mode = VisioForge.Types.VFResizeMode.RESIZE_MODE_STRETCH;
            Video_Resize_NewWidth = 0;
            Video_Resize_NewHeight = 0;

            Video_Crop_Left = 0;
            Video_Crop_Top = 0;
            Video_Crop_Right = 0;
            Video_Crop_Bottom = 0;
            Debug_Mode = false;
            // Video and audio compression are both turned on here, reversing the false values from
            // InitializeDefaults.
            Video_Use_Compression = true;
            Audio_Use_Compression = true;

            Video_Use_Compression_DecodeUncompressedToRGB = true;
            // AVI output defaults to non-interleaved. The motion detection matrix, zero in
            // InitializeDefaults, becomes 8x8.
            Video_AVI_Interleaving = VisioForge.Types.VFAVIInterleaving.NON_INTERLEAVED;
            MotionDetection_Matrix_Width = 8;
            MotionDetection_Matrix_Height = 8;
        }

        #endregion
    }

    #endregion
}
