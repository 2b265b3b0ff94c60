/*
 * Names filter categories by integer code. The unvalued members continue from 8 (AudioDecoder) to
 * 19 (VIDEOVMR9REN), and the trailing aliases reuse existing codes.
 */
namespace VisioForge.Types
{
    public enum VFSpecialFilterType
    {
        MPEG12Muxer = 0,
        MPEG12Splitter = 1,
        MPEG12VideoDecoder = 2,
        MPEG1AudioDecoder = 3,
        Muxers = 4,
        AudioEncoders = 5,
        VideoEncoders = 6,
        HardwareVideoEncoder = 7,

        // Values only the capture code uses
        AudioDecoder,
        VideoDecoder,
        AudioEffect,
        VideoEffect,
        AudioInput,
        AudioOutput,
        VideoInput,
        MKV_DEMUX,
        VIDEOMPEG1,
        SPDIF,
        PCM,
        VIDEOVMR9REN,

        // The capture code's names for members above
        Multiplexer = Muxers,
        /// <summary>
        /// Each alias shares its value with its target, so a switch cannot list both as cases, and
        /// ToString may return either name.
        /// </summary>
        AudioEncoder = AudioEncoders,
        VideoEncoder = VideoEncoders,
        AudioCompressor = AudioEncoders,
        VideoCompress = VideoEncoders,
        STREAMMPEG2 = MPEG12Splitter,
        VIDEOMPEG2 = MPEG12VideoDecoder,
        AUDIOMPEG1 = MPEG1AudioDecoder,
        AudioDecompressor = AudioDecoder,
        VideoDecompress = VideoDecoder
    }
}
