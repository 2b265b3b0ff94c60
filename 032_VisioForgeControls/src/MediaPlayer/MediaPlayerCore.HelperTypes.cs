// Helper types and members of MediaPlayerCore that its pieces use and no piece declared, written from their uses.
using System;
using System.Diagnostics;
using System.Windows.Forms;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore
    {
        /// <summary>Runs the next playlist item once the current one has stopped (Core.DirectShowEventsAndSplitter posts it to the event worker).</summary>
        private delegate void PlaylistPlayDelegate();

        /// <summary>Redraws the host after a frame (Core.VideoFrameProcessing posts ScreenUpdateDelegateMethod to the host control).</summary>
        private delegate void MediaPlayerCore_OnFrame_OneArgDelegate();

        /// <summary>
        /// One window of the multiscreen output as Clear releases it: the renderer drawing into it and the screen that
        /// shows it.
        /// </summary>
        private sealed class MultiScreenItem
        {
            public object Renderer;

            public IDisposable Screen;
        }

        /// <summary>The DVD navigator's messages, under the names Core.DirectShowEventsAndSplitter reads (the resource strings where they exist).</summary>
        private static class Languages
        {
            public static class Strings
            {
                public static string DirectShow_event => Resources.Resources.DirectShow_event;

                public static string Key_exchange_for_DVD_copy_protection_failed => Resources.Resources.Key_exchange_for_DVD_copy_protection_failed;

                public static string No_DVD___Video_disc_can_be_played_on_this_system => Resources.Resources.No_DVD___Video_disc_can_be_played_on_this_system;

                public static string DVD_Error__Disc_and_decoder_regions_are_incompatible => "DVD Error: Disc and decoder regions are incompatible";

                public static string DVD_Error__Macrovision_protection_failed => "DVD Error: Macrovision protection failed";

                public static string DVD_Error__Other_Errors_Reason_Not_Provided_ => "DVD Error: Other errors (reason not provided)";

                public static string DVD_Warning__Could_not_seek_in_a_file_on_the_DVD_disc => "DVD Warning: Could not seek in a file on the DVD disc";

                public static string DVD_Warning__Current_disc_is_not_v1_0_spec_compliant => "DVD Warning: Current disc is not v1.0 spec compliant";

                public static string DVD_Warning__Illegal_navigation_command => "DVD Warning: Illegal navigation command";

                public static string DVD_Warning__Other_Warnings => "DVD Warning: Other warnings";

                public static string DVD_Warning__Could_not_open_a_file_on_the_DVD_disc__A_file_on_the_DVD_disc_could_not_be_opened_Playback_may_not_continue_ => "DVD Warning: Could not open a file on the DVD disc. A file on the DVD disc could not be opened. Playback may not continue.";

                public static string DVD_Warning__Could_not_seek_in_a_file_on_the_DVD_disc__A_file_read_error_occurred_Playback_may_not_continue_ => "DVD Warning: Could not seek in a file on the DVD disc. A file read error occurred. Playback may not continue.";

                public static string DVD_Warning__The_decoder_does_not_support_the_new_format => "DVD Warning: The decoder does not support the new format";

                public static string Player_parental_level_is_set_lower_than_the_lowest_parental_level_available_in_this_DVD => "Player parental level is set lower than the lowest parental level available in this DVD";

                public static string This_DVD___Video_disc_cannot_be_played__because_it_is_not_authored_to_play_in_the_current_system_region => "This DVD-Video disc cannot be played, because it is not authored to play in the current system region";

                public static string This_DVD___Video_disc_is_incorrectly_authored_for_v1_0_of_the_spec => "This DVD-Video disc is incorrectly authored for v1.0 of the spec";
            }
        }

        /// <summary>Checks the reference count a COM release leaves: a count above zero is noted in the debug output.</summary>
        private static class COMHelper
        {
            public static void CheckReleaseCOMObject(int count, string name)
            {
                if (count > 0 && name != null)
                {
                    Debug.WriteLine(name + ": " + count + " references left");
                }
            }
        }

        private static class MessageBoxHelper
        {
            public static void Show(Control owner, string text)
            {
                if (owner != null)
                {
                    MessageBox.Show(owner, text);
                }
                else
                {
                    MessageBox.Show(text);
                }
            }
        }

        /// <summary>The logger's levels as the error event's levels.</summary>
        private static class SerilogConverters
        {
            public static DebugLevel To(Serilog.Events.LogEventLevel level)
            {
                switch (level)
                {
                    case Serilog.Events.LogEventLevel.Fatal:
                    case Serilog.Events.LogEventLevel.Error:
                        return DebugLevel.Error;
                    case Serilog.Events.LogEventLevel.Warning:
                        return DebugLevel.Warning;
                    default:
                        return DebugLevel.Debug;
                }
            }
        }

        /// <summary>The logger that drops everything, put in place of the closed one.</summary>
        private static class SilentLogger
        {
            public static Serilog.ILogger Instance => Serilog.Core.Logger.None;
        }
    }
}
