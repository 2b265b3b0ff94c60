namespace VisioForge.Types
{
    /// <summary>
    /// Video stream type
    /// </summary>
    public enum VFVideoStreamType
    {
        /// <summary>
        /// Unknown type
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Main video stream
        /// </summary>
        Main,

        /// <summary>
        /// Preview video stream
        /// </summary>
        Preview,

        /// <summary>
        /// Capture video stream
        /// </summary>
        Capture,

        /// <summary>
        /// Still stream 
        /// </summary>
        Still,

        /// <summary>
        /// PIP 1 video stream
        /// </summary>
        PIP1, 

        /// <summary>
        /// PIP 2 video stream
        /// </summary>
        PIP2, 

        /// <summary>
        /// PIP 3 video stream
        /// </summary>
        PIP3, 

        /// <summary>
        /// PIP 4 video stream
        /// </summary>
        PIP4, 

        /// <summary>
        /// PIP 5 video stream
        /// </summary>
        PIP5, 

        /// <summary>
        /// PIP 6 video stream
        /// </summary>
        PIP6, 

        /// <summary>
        /// PIP 7 video stream
        /// </summary>
        PIP7,
        
        /// <summary>
        /// PIP 8 video stream
        /// </summary>
        PIP8,

        /// <summary>
        /// FFMPEG Video C# video source
        /// </summary>
        FFMPEGVideo,

        /// <summary>
        /// FFMPEG Audio C# video source
        /// </summary>
        FFMPEGAudio,

        /// <summary>
        /// MediaPlayer cache video stream
        /// </summary>
        MediaPlayerCache,
    
        MainVideoStream,

        Left,

        FFMPEGEXEAudio,

        FFMPEGEXEVideo,

        Input,

        Decoder,

        // Values only the capture code uses
        Streaming,
        ScreenCapture,
        VirtualCam,
        All,

        // The capture code's names for members above (Video: the main sample grabber's frames, which its frame
        // processing counts and applies effects to as the preview stream)
        Video = Preview,
        VideoPreview = Preview,
        VideoCapture = Capture,
        PIP1Preview = PIP1,
        PIP2Preview = PIP2,
        PIP3Preview = PIP3,
        VideoStreaming = Streaming,

        // The editor's three effect streams
        First = All + 1,
        Second,
        Third
}
}
