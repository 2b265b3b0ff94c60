// The editor core's hidden strings (its output, callback and call-proxy pieces): references to their entries, as HiddenStrings.cs gives them.
namespace Yvhy1V9XS29b4gJpIB
{
    internal static partial class VjWYK5HMXtJ94eJJQv
    {
        internal static string Unable_to_connect_audio_sample_grabber => Entry(nameof(Unable_to_connect_audio_sample_grabber));
    }
}
