namespace VisioForge.Types
{
    /// <summary>
    /// OK is 0; every nonzero value is a failure.
    /// </summary>
    public enum VFFilePlaybackError
    {
        OK = 0,
        AudioError = 1,
        VideoError = 2,
        OtherStreamError = 3,
        OutOfMemory = 4,
        CannotConnectFilters = 5,
        CannotLoadSourceFilter = 6,
        CannotRender = 7,
        InvalidFileFormat = 8,
        UnknownFileType = 9,
        UnsupportedStream = 10,
        UnknownError = 11,
        Fail = 12,
        GraphCreationError = 13,
        VideoRenderingError = 14,
        AudioRenderingError = 15,
        FileIsDRMProtected = 16,
        FileIsEncrypted = 17,

        // The name of OK that the file-check code uses.
        fpeNoErrors = OK,

        // The names 022's IsFilePlayable gives the same results (by the HRESULT each stands for).
        NoError = OK,
        SomeAudioNotRendered = AudioError,
        PartialError = VideoError,
        SomeUnsupportedVideo = OtherStreamError,
        NoMatchingFilters = CannotConnectFilters,
        NoSourceFilterLoaded = CannotLoadSourceFilter,
        NoMatchingIntermediateFilters = CannotRender,
        FileFormatInvalid = InvalidFileFormat,
        MediaTypeNotRecognized = UnknownFileType,
        NotSupportedFormat = UnsupportedStream,
        Unknown = Fail,

        // The names 041's playability check sorts the results by.
        NoErrors = OK,
        FileNotFound = CannotLoadSourceFilter,
        AudioDecoderNotFound = AudioError,
        VideoDecoderNotFound = VideoError,
        AudioVideoDecoderNotFound = CannotConnectFilters,
        MediaRenderingError = CannotRender,
        IncorrectMediaFile = InvalidFileFormat
    }
}
