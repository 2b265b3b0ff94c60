// The player core's hidden strings (MediaPlayerCore pieces): as in HiddenStrings.cs, each getter gives a reference to
// its entry ("#" and its name), never text.
namespace Yvhy1V9XS29b4gJpIB
{
    internal static partial class VjWYK5HMXtJ94eJJQv
    {
        internal static string AsyncEx_filter_unknown_error => Entry(nameof(AsyncEx_filter_unknown_error));

        internal static string MediaPlayerCore_DVDAdd_Please_use_WinForms_SDK_control_to_play_DVD => Entry(nameof(MediaPlayerCore_DVDAdd_Please_use_WinForms_SDK_control_to_play_DVD));

        internal static string Source_stream_not_found => Entry(nameof(Source_stream_not_found));

        internal static string Unable_to_configure_DVD_audio_streams_ => Entry(nameof(Unable_to_configure_DVD_audio_streams_));

        internal static string Unable_to_create_AsyncEx_filter => Entry(nameof(Unable_to_create_AsyncEx_filter));

        internal static string Unable_to_get_AsyncEx_filter_interface => Entry(nameof(Unable_to_get_AsyncEx_filter_interface));

        internal static string Unable_to_init_custom_video_decoder => Entry(nameof(Unable_to_init_custom_video_decoder));

        internal static string Unable_to_set_DVD_directory => Entry(nameof(Unable_to_set_DVD_directory));

        internal static string Unable_to_set_seeking_time_format__MediaTime => Entry(nameof(Unable_to_set_seeking_time_format__MediaTime));

        internal static string qC3F9PfbnGv0ZC7kBsp => Entry(nameof(qC3F9PfbnGv0ZC7kBsp));

        internal static string yD2B1sfsh5PIVVZRE2Q => Entry(nameof(yD2B1sfsh5PIVVZRE2Q));

        internal static string LIPZTtf77VjVAMlk6B5 => Entry(nameof(LIPZTtf77VjVAMlk6B5));
    }
}

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// The player core's string decoder call (MediaPlayerCore.FrameStepPauseAndKeyCheck): the text stays hidden, so the call gives a
    /// reference to its entry, "#" and the encoded text as the code holds it.
    /// </summary>
    internal static class TaNMmQd4xjoKLiGMyZg
    {
        internal static string SLC0LrHFioZSj4rarH6(string encoded) => "#" + encoded;
    }
}
