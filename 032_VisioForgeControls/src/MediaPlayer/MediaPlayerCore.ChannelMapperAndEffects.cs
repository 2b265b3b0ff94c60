/*
 * Adds audio channel mapper filters to the DirectShow playback graph and prepares audio effect
 * processors from the formats seen by sample grabbers. AddAudioChannelMapper works out how many
 * audio streams to handle and then builds a mapper for each of up to four streams. For each one it
 * creates the mapper in playerGraph, applies its settings, and renders audio from that stream's
 * source filter into it. ConfigureAudioEffects runs on its own. When effects are enabled, it sets
 * up each processor that is not yet initiated, using the format of the grabber paired with it.
 */
using System;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        private void AddAudioChannelMapper()
        {
            IBaseFilter source1, source2, source3, source4;
            int streamsCount;

            // Memory sources and FFMPEG file sources are handled as one audio stream, and other
            // modes use totalAudioStreams. Streams beyond the fourth never get a mapper.
            if (Source_Mode == VFMediaPlayerSource.Memory_FFMPEG || Source_Mode == VFMediaPlayerSource.Memory_DS
            || Source_Mode == VFMediaPlayerSource.File_FFMPEG)
            {
                streamsCount = 1;
            }
            else
            {
                streamsCount = totalAudioStreams;
            }

            // first audio stream
            if (streamsCount > 0)
            {
                // Stream one reads from its custom decoder when there is one, and otherwise from
                // the shared audioOutputFilter. Streams two to four repeat this fallback with
                // their own decoders.
                source1 = customAudioDecoder1?.Filter ?? audioOutputFilter;

                // Zero means the output channel count is unset, so it is taken from the first
                // audio stream, for example 2 for a stereo file. If the file has no audio streams
                // or reports 0 channels, the method returns and no stream gets a mapper.
                if (Audio_Channel_Mapper.OutputChannelsCount == 0)
                {
                    if (sourceFileInfo.Audio_Streams_Count() > 0)
                    {
                        Audio_Channel_Mapper.OutputChannelsCount = sourceFileInfo.Audio_Channels(0);
                    }
                    else
                    {
                        Logger?.Error("Channels amount is 0, unable to add audio channel mapper");
                        return;
                    }

                    if (Audio_Channel_Mapper.OutputChannelsCount == 0)
                    {
                        Logger?.Error("Channels amount is 0, unable to add audio channel mapper");
                        return;
                    }
                }

                // adding audio mapper
                audioChannelMapper1 = new DSAudioChannelMapper(Audio_Channel_Mapper, Logger);

                // A failed Init is only logged, and the streams after this one are still tried.
                // Apply runs before the mapper is connected.
                if (!audioChannelMapper1.Init(playerGraph))
                {
                    Logger?.Error("Unable to create audio channel mapper filter.");
                }
                else
                {
                    audioChannelMapper1.Apply();

                    // RenderStream connects the source filter into the mapper, which acts as the
                    // sink. Any nonzero result is logged as a failed connection.
                    if (captureBuilder.RenderStream(null, MediaType.Audio,
                        source1, null, audioChannelMapper1.Filter) != 0)
                    {
                        Logger?.Error("Unable to connect audio channel mapper filter.");
                    }
                }
            }

            // second audio stream
            if (streamsCount > 1)
            {
                source2 = customAudioDecoder2?.Filter ?? audioOutputFilter;

                audioChannelMapper2 = new DSAudioChannelMapper(Audio_Channel_Mapper, Logger);

                if (!audioChannelMapper2.Init(playerGraph))
                {
                    Logger?.Error("Unable to create audio channel mapper filter.");
                }
                else
                {
                    audioChannelMapper2.Apply();

                    if (captureBuilder.RenderStream(null, MediaType.Audio,
                        source2, null, audioChannelMapper2.Filter) != 0)
                    {
                        Logger?.Error("Unable to connect audio channel mapper filter.");
                    }
                }
            }

            // third audio stream
            if (streamsCount > 2)
            {
                source3 = customAudioDecoder3?.Filter ?? audioOutputFilter;

                audioChannelMapper3 = new DSAudioChannelMapper(Audio_Channel_Mapper, Logger);

                if (!audioChannelMapper3.Init(playerGraph))
                {
                    Logger?.Error("Unable to create audio channel mapper filter.");
                }
                else
                {
                    audioChannelMapper3.Apply();

                    if (captureBuilder.RenderStream(null, MediaType.Audio,
                        source3, null, audioChannelMapper3.Filter) != 0)
                    {
                        Logger?.Error("Unable to connect audio channel mapper filter.");
                    }
                }
            }

            // fourth audio stream
            if (streamsCount > 3)
            {
                source4 = customAudioDecoder4?.Filter ?? audioOutputFilter;

                audioChannelMapper4 = new DSAudioChannelMapper(Audio_Channel_Mapper, Logger);

                // Streams one to three continue after a failed Init, but here the method returns.
                // This is the last stream, so no later work is skipped.
                if (!audioChannelMapper4.Init(playerGraph))
                {
                    Logger?.Error("Unable to create audio channel mapper filter.");
                    return;
                }

                audioChannelMapper4.Apply();

                if (captureBuilder.RenderStream(null, MediaType.Audio,
                    source4, null, audioChannelMapper4.Filter) != 0)
                {
                    Logger?.Error("Unable to connect audio channel mapper filter.");
                }
            }
        }

        private void ConfigureAudioEffects()
        {
            if (Audio_Effects_Enabled)
            {
                // Each grabber is paired with the processor numbered one lower: grabber 2 with
                // processor 1, 3 with 2, and 4 with 3. A null grabber leaves its processor
                // untouched. The Initiated check stops repeated calls from setting up a processor
                // twice.
                if (audioSampleGrabber2 != null)
                {
                    if (!audioProcessor1.Initiated)
                    {
                        // The grabber's channel count is cast to byte to match what
                        // ConfigureProcessor takes.
                        ConfigureProcessor(audioProcessor1, audioSampleGrabber2.AudioFormat, audioSampleGrabber2.SampleRate, (byte)audioSampleGrabber2.Channels);
                    }
                }

                if (audioSampleGrabber3 != null)
                {
                    if (!audioProcessor2.Initiated)
                    {
                        ConfigureProcessor(audioProcessor2, audioSampleGrabber3.AudioFormat, audioSampleGrabber3.SampleRate, (byte)audioSampleGrabber3.Channels);
                    }
                }

                if (audioSampleGrabber4 != null)
                {
                    if (audioProcessor3.Initiated == false)
                    {
                        ConfigureProcessor(audioProcessor3, audioSampleGrabber4.AudioFormat, audioSampleGrabber4.SampleRate, (byte)audioSampleGrabber4.Channels);
                    }
                }
            }
        }
    }
}
