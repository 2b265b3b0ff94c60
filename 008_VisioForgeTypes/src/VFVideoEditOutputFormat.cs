/*
 * Lists the editor's output formats as an enum numbered from 0 in declaration order, from AVI at 0
 * to M2TS_TMPG at 32. The trailing group only gives extra names to those values.
 */
namespace VisioForge.Types
{
    /// <summary>
    /// Video edit output format
    /// </summary>
    public enum VFVideoEditOutputFormat
    {
        AVI,
        WMV,
        DV,
        MKV,
        PCM_ACM,
        WMA,
        LAME,
        Custom,
        OggVorbis,
        FFMPEG_DLL,
        FFMPEG_EXE,
        WebM,
        MP4_CUDA,
        MP4,
        Encrypted,
        FLAC,
        Speex,
        M4A,
        AnimatedGIF,

        // Values only the editor's code uses
        MP4v11,
        MKVv2,
        MP4_Legacy,
        MOV,
        MPEGTS,
        FragmentedMP4,
        AVI_PCM,
        MPEG1,
        MPEG2,
        M2TS,
        MPEG2_TMPG,
        MPEG2VMR_TMPG,
        MPEG2VMR9_TMPG,
        M2TS_TMPG,

        // The editor's names for members above
        CUSTOM = Custom,
        FFMPEG = FFMPEG_DLL,
        WEBM = WebM,
        ENCRYPTED_MP4 = Encrypted,
        MP3 = LAME,
        OGG = OggVorbis,
        OGG_Vorbis = OggVorbis,
        MKVv1 = MKV,
        /// <summary>
        /// MP4V and MP4_HW equal MP4v11 (19), not MP4 (13). Likewise MKV_HW equals MKVv2 (20),
        /// while MKVv1 equals MKV (3).
        /// </summary>
        MP4V = MP4v11,
        MP4_HW = MP4v11,
        MKV_HW = MKVv2,
        MPEG_TS = MPEGTS,
        ASF_WMV = WMV,
        ASF_WMA = WMA,
    }
}
