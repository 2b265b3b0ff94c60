// The player's hidden strings (the holders of HiddenStrings.cs): each getter gives a reference to its entry ("#" and
// the getter's name), never text.
namespace AkmVLeWZ90mUFU5EBH
{
    internal static partial class NxgUrREAIjIbi6kkmH
    {
        internal static string BuORPbYTrR() => Entry(nameof(BuORPbYTrR));

        internal static string HxoRp0iePK() => Entry(nameof(HxoRp0iePK));

        internal static string LMa1QQocLw() => Entry(nameof(LMa1QQocLw));

        internal static string NHDKQjq1bm() => Entry(nameof(NHDKQjq1bm));

        internal static string OkJRBJLMcn() => Entry(nameof(OkJRBJLMcn));

        internal static string W1ORQ48r5Q() => Entry(nameof(W1ORQ48r5Q));

        internal static string W5UfgRF6me() => Entry(nameof(W5UfgRF6me));

        internal static string WolAnd3SuT() => Entry(nameof(WolAnd3SuT));

        internal static string ciufBIBHcj() => Entry(nameof(ciufBIBHcj));

        internal static string cptfifZvfw() => Entry(nameof(cptfifZvfw));

        internal static string gJ2A7BmZUg() => Entry(nameof(gJ2A7BmZUg));

        internal static string hsVMxfkhBN() => Entry(nameof(hsVMxfkhBN));

        internal static string iDpk6QxYNo() => Entry(nameof(iDpk6QxYNo));

        internal static string impAoKdRH0() => Entry(nameof(impAoKdRH0));

        internal static string jUiUGsPNR4() => Entry(nameof(jUiUGsPNR4));

        internal static string lUsA2X2em3() => Entry(nameof(lUsA2X2em3));

        internal static string oSLMBG95Ml() => Entry(nameof(oSLMBG95Ml));

        internal static string psZrPp5wxR() => Entry(nameof(psZrPp5wxR));

        internal static string r9wfoLnY4M() => Entry(nameof(r9wfoLnY4M));

        internal static string ud3fnjhBRI() => Entry(nameof(ud3fnjhBRI));

        internal static string uubkheNQZ5() => Entry(nameof(uubkheNQZ5));

        internal static string v9vR02tsOK() => Entry(nameof(v9vR02tsOK));

        internal static string zpvF7qXVO1() => Entry(nameof(zpvF7qXVO1));
    }
}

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
    }
}
