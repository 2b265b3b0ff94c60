namespace VisioForge.Types
{
    using System;

    /// <summary>
    /// Playback stopped; the position where it ended.
    /// </summary>
    public class MediaPlayerStopEventArgs : EventArgs
    {
        public MediaPlayerStopEventArgs(TimeSpan position)
        {
            Position = position;
        }

        public TimeSpan Position { get; }
    }

    /// <summary>
    /// Playback of another file started in the same graph.
    /// </summary>
    public class NewFilePlaybackEventArgs : EventArgs
    {
    }

    /// <summary>
    /// A video page's stream is ready for playback.
    /// </summary>
    public class YouTubeVideoPlaybackEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The descriptive fields a MIDI file carries (the parser's media content).
    /// </summary>
    public class MIDIInfo
    {
        public string Author { get; set; }

        public string BaseURL { get; set; }

        public string Copyright { get; set; }

        public string Description { get; set; }

        public string LogoIconURL { get; set; }

        public string LogoURL { get; set; }

        public string MoreInfoBannerImage { get; set; }

        public string MoreInfoBannerURL { get; set; }

        public string MoreInfoText { get; set; }

        public string MoreInfoURL { get; set; }

        public string Rating { get; set; }

        public string Title { get; set; }

        public string WatermarkURL { get; set; }
    }

    /// <summary>
    /// A MIDI file was loaded: its descriptive fields.
    /// </summary>
    public class MIDIInfoEventArgs : EventArgs
    {
        public MIDIInfoEventArgs(MIDIInfo info)
        {
            Info = info;
        }

        public MIDIInfo Info { get; }
    }
}
