// Members of VideoEditCore that its pieces SettingsSaveEnhancer, NetworkStreamingEnhancer, FFMPEGEXEWebMOutputs,
// EncoderOutputs, WMVDecklinkGIF, EnhancerSampleGrabbers, AudioMotionCallbacks, VideoFrameCallback, OutputCallProxies and
// the left-out TimelineWrapperTransitions and MixerWriterProxies (and StreamingVUMeters, ConvertMain, ProgressFrames,
// ResumeLicense and Start beside them) use and no piece declares: the
// handler of the AForge motion detector, the obfuscator's call proxies of the audio sample grabbers (written as their uses show), and
// the message holders the pieces read, which forward to the resource strings (their names' text where none exists).
namespace VisioForge.Controls.VideoEdit
{
    using System;

    using VisioForge.MediaFramework.Classes;
    using VisioForge.MediaFramework.DSP;
    using VisioForge.Types;

    public sealed partial class VideoEditCore
    {
        /// <summary>
        /// Progress in percent, posted to the event worker from the sample grabbers' threads.
        /// </summary>
        private delegate void ProgressDelegate(int progress);

        /// <summary>
        /// Raised with the AForge motion detector's level, objects and grid (Motion_DetectionEx).
        /// </summary>
        public event EventHandler<AFMotionDetectionEventArgs> OnAForgeMotionDetection;

        private void AForgeDetector_OnMotionDetection(object sender, AFMotionDetectionEventArgs e)
        {
            this.OnAForgeMotionDetection?.Invoke(this, e);
        }

        private static void SetGrabberBufferSamples(DSSampleGrabber grabber, bool bufferSamples) => grabber.BufferSamples = bufferSamples;

        private static object LXJjCvcoX4FsKTPhmi9() => Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.Unable_to_connect_audio_sample_grabber;

        private static AudioFormat GetGrabberAudioFormat(SampleGrabberBufferCBEventArgs e) => e.AudioFormat;

        private static short GetGrabberChannels(SampleGrabberBufferCBEventArgs e) => e.Channels;

        private static IntPtr GetGrabberBufferPtr(SampleGrabberBufferCBEventArgs e) => e.Buffer;

        /// <summary>
        /// Runs the effects on one buffer; the grabber's sample time is in seconds.
        /// </summary>
        private static bool ProcessAudioBuffer(AudioProcessor processor, IntPtr buffer, int size, double sampleTime)
        {
            return processor.Process(buffer, size, TimeSpan.FromSeconds(sampleTime));
        }

        private static class Messages
        {
            public static string VideoEditCore_Start_Unregistered_version => "VideoEditCore Start Unregistered version";

            public static string sample_text => global::VisioForge.Controls.Resources.Resources.sample_text;

            public static string Unable_to_create_output_file => global::VisioForge.Controls.Resources.Resources.Unable_to_create_output_file;

            public static string ExceptionText => global::VisioForge.Controls.Resources.Resources.ExceptionText;

            public static string Unable_to_save_SDK_control_settings => global::VisioForge.Controls.Resources.Resources.Unable_to_save_SDK_control_settings;

            public static string Unable_to_init_AVI_output => global::VisioForge.Controls.Resources.Resources.Unable_to_init_AVI_output;

            public static string Unable_to_init_Custom_Output_Encoder => global::VisioForge.Controls.Resources.Resources.Unable_to_init_Custom_Output_Encoder;
        }

        private static class LogMessages
        {
            public static string VideoEditSettingsSaving => "Video edit settings saving";
        }

        private static class Localization
        {
            public static class Strings
            {
                public static string Unable_to_init_LAME_encoder => global::VisioForge.Controls.Resources.Resources.Unable_to_init_LAME_encoder;

                public static string Unable_to_init_OGG_Vorbis_encoder => global::VisioForge.Controls.Resources.Resources.Unable_to_init_OGG_Vorbis_encoder;

                public static string Unable_to_select_output_format_for_PCM_encoder => "Unable to select output format for PCM encoder";

                public static string Unable_to_init_Windows_Media_encoder => global::VisioForge.Controls.Resources.Resources.Unable_to_init_Windows_Media_encoder;

                public static string Unable_to_connect_WMV_Encoder_to_audio_source => global::VisioForge.Controls.Resources.Resources.Unable_to_connect_WMV_Encoder_to_audio_source;
            }
        }

        private static class Properties
        {
            public static class Resources
            {
                public static string Unable_to_init_LAME_encoder => global::VisioForge.Controls.Resources.Resources.Unable_to_init_LAME_encoder;

                public static string Unable_to_init_ACM_Encoder => global::VisioForge.Controls.Resources.Resources.Unable_to_init_ACM_Encoder;

                public static string Unable_to_connect_WMV_Encoder_to_video_source => global::VisioForge.Controls.Resources.Resources.Unable_to_connect_WMV_Encoder_to_video_source;

                public static string Unable_to_init_Windows_Media_encoder => global::VisioForge.Controls.Resources.Resources.Unable_to_init_Windows_Media_encoder;

                public static string Unable_to_connect_audio_sample_grabber => global::VisioForge.Controls.Resources.Resources.Unable_to_connect_audio_sample_grabber;

                public static string Unable_to_create_temp_WMV_file_for_WMV_network_translation__NS => global::VisioForge.Controls.Resources.Resources.Unable_to_create_temp_WMV_file_for_WMV_network_translation__NS;
            }
        }
    }
}
