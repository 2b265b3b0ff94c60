namespace WA
{
    /// <summary>
    /// Defines the enumerated type of set item.
    /// </summary>
    public enum SetItemType
    {
        /// <summary>
        /// Members number from zero in order; inserting one shifts later values.
        /// </summary>
        Song,
        Text,
        PowerPoint,
        Video,
        Photo,
        Audio
    };

    /// <summary>
    /// Defines enumerated mouse button type.
    /// </summary>
    public enum MouseButton
    {
        /// <summary>
        /// Each value is a distinct single bit, so buttons can be tested with bitwise masks.
        /// </summary>
        Left = 0x02,
        Right = 0x08,
        Middle = 0x20
    };

    internal enum PlayState
    {
        /// <summary>
        /// Init is zero, so an unset PlayState reads as Init.
        /// </summary>
        Init,
        Playing,
        Paused,
        Stopped
    }

    /// <summary>
    /// Defines the type of presentation chord to be displayed.
    /// </summary>
    public struct Chord
    {
        public string Text;
        public float Pos;
    }

    /// <summary>
    /// Defines the type of presentation panel.
    /// </summary>
    public struct Segment
    {
        public string Key;
        public int BeginLine;
        public int EndLine;
    }

    internal enum WATextAlign
    {
        Left,
        Center,
        Right
    }

    internal enum PresentFontStyles
    {
        None,
        Shadow,
        Emboss,
        Engrave,
        Outline,
        Outline2
    }
}
