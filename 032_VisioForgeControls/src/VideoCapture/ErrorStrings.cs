// The error texts the capture pieces read as VisioForge.MediaFramework.Shared.ErrorStrings: the same texts as the
// resources of this assembly under the same names.
namespace VisioForge.MediaFramework.Shared
{
    internal static class ErrorStrings
    {
        public static string Incorrect_TV_format => VisioForge.Controls.Resources.Resources.Incorrect_TV_format;

        public static string Unable_to_connect_GMF_bridge_to_audio_output_pin => VisioForge.Controls.Resources.Resources.Unable_to_connect_GMF_bridge_to_audio_output_pin;

        public static string Unable_to_connect_GMF_bridge_to_video_output_pin => VisioForge.Controls.Resources.Resources.Unable_to_connect_GMF_bridge_to_video_output_pin;

        public static string Unable_to_get_audio_output_pin_from_GMF_bridge => VisioForge.Controls.Resources.Resources.Unable_to_get_audio_output_pin_from_GMF_bridge;

        public static string Unable_to_get_video_output_pin_from_GMF_bridge => VisioForge.Controls.Resources.Resources.Unable_to_get_video_output_pin_from_GMF_bridge;

        public static string Unable_to_insert_source_filter_to_GMF_bridge => VisioForge.Controls.Resources.Resources.Unable_to_insert_source_filter_to_GMF_bridge;

        public static string Unable_to_read_TV_Tuner_properties => VisioForge.Controls.Resources.Resources.Unable_to_read_TV_Tuner_properties;
    }
}
