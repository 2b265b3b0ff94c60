/*
 * Describes an analyzed media file by path, extension, duration and format, with lists of video
 * and audio streams and a primary stream of each kind.
 */
using System;
using System.Collections.Generic;

namespace VisioForge.MediaFramework.FFMPEGCore
{
    public interface IMediaAnalysis
    {
        string Path { get; }

        string Extension { get; }

        TimeSpan Duration { get; }

        MediaFormat Format { get; }

        AudioStream PrimaryAudioStream { get; }

        VideoStream PrimaryVideoStream { get; }

        List<VideoStream> VideoStreams { get; }

        List<AudioStream> AudioStreams { get; }
    }
}
