using System;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        /// <summary>
        /// Adds a channel-mapper filter after each audio stream's last filter, for at most four
        /// streams. Failures are logged, and the remaining streams are still tried, except when the
        /// channel count cannot be found.
        /// </summary>
        private void AddAudioChannelMapper()
        {
            IBaseFilter source1, source2, source3, source4;
            int streamsCount;

            // These source modes are always handled as one audio stream. Other modes use the
            // stored stream count.
            if (Source_Mode == VFMediaPlayerSource.Memory_FFMPEG || Source_Mode == VFMediaPlayerSource.Memory_DS
            || Source_Mode == VFMediaPlayerSource.File_FFMPEG)
            {
                streamsCount = 1;
            }
            else
            {
                streamsCount = KqyqiWAe9D;
            }

            // first audio stream
            if (streamsCount > 0)
            {
                // With no per-stream filter, the mapper is connected after the shared fallback
                // filter.
                source1 = WPBDSDD8N2?.Filter ?? audioOutputFilter;

                // Zero means "use the first audio stream's channel count". The value is written
                // into the shared settings, so the mappers for later streams get it too.
                if (Audio_Channel_Mapper.OutputChannelsCount == 0)
                {
                    if (sourceFileInfo.Audio_Streams_Count() > 0)
                    {
                        Audio_Channel_Mapper.OutputChannelsCount = (int)sourceFileInfo.Audio_Channels(0);
                    }
                    else
                    {
                        Logger?.Error("Channels amount is 0, unable to add audio channel mapper");
                        return;
                    }

                    // The first stream can also report zero channels. Either zero case returns
                    // before any mapper exists, so no stream gets one.
                    if (Audio_Channel_Mapper.OutputChannelsCount == 0)
                    {
                        Logger?.Error("Channels amount is 0, unable to add audio channel mapper");
                        return;
                    }
                }

                // adding audio mapper
                F7EDFLThTV = new DSAudioChannelMapper(Audio_Channel_Mapper, Logger);

                if (!F7EDFLThTV.Init(playerGraph))
                {
                    Logger?.Error("Unable to create audio channel mapper filter.");
                }
                else
                {
                    F7EDFLThTV.Apply();

                    // Any nonzero HRESULT, including S_FALSE, is logged as a failed connection.
                    if (captureBuilder.RenderStream(null, MediaType.Audio,
                        source1, null, F7EDFLThTV.Filter) != 0)
                    {
                        Logger?.Error("Unable to connect audio channel mapper filter.");
                    }
                }
            }

            // second audio stream
            if (streamsCount > 1)
            {
                source2 = yDpDpXt73C?.Filter ?? audioOutputFilter;

                scuDtC4Od0 = new DSAudioChannelMapper(Audio_Channel_Mapper, Logger);

                if (!scuDtC4Od0.Init(playerGraph))
                {
                    Logger?.Error("Unable to create audio channel mapper filter.");
                }
                else
                {
                    scuDtC4Od0.Apply();

                    if (captureBuilder.RenderStream(null, MediaType.Audio,
                        source2, null, scuDtC4Od0.Filter) != 0)
                    {
                        Logger?.Error("Unable to connect audio channel mapper filter.");
                    }
                }
            }

            // third audio stream
            if (streamsCount > 2)
            {
                source3 = Uo2DihpvVU?.Filter ?? audioOutputFilter;

                CBMD5ucAWZ = new DSAudioChannelMapper(Audio_Channel_Mapper, Logger);

                if (!CBMD5ucAWZ.Init(playerGraph))
                {
                    Logger?.Error("Unable to create audio channel mapper filter.");
                }
                else
                {
                    CBMD5ucAWZ.Apply();

                    if (captureBuilder.RenderStream(null, MediaType.Audio,
                        source3, null, CBMD5ucAWZ.Filter) != 0)
                    {
                        Logger?.Error("Unable to connect audio channel mapper filter.");
                    }
                }
            }

            // fourth audio stream
            if (streamsCount > 3)
            {
                source4 = oOnDWeep9e?.Filter ?? audioOutputFilter;

                EerDb0eGdP = new DSAudioChannelMapper(Audio_Channel_Mapper, Logger);

                if (!EerDb0eGdP.Init(playerGraph))
                {
                    Logger?.Error("Unable to create audio channel mapper filter.");
                    return;
                }

                EerDb0eGdP.Apply();

                if (captureBuilder.RenderStream(null, MediaType.Audio,
                    source4, null, EerDb0eGdP.Filter) != 0)
                {
                    Logger?.Error("Unable to connect audio channel mapper filter.");
                }
            }
        }

        /// <summary>
        /// Configures the effect processor of each sample grabber that exists, using that grabber's
        /// format, rate and channel count. Processors already initiated are left as they are, so
        /// repeat calls change nothing.
        /// </summary>
        private void ConfigureAudioEffects()
        {
            if (Audio_Effects_Enabled)
            {
                if (Uddqu7q245 != null)
                {
                    if (!tsaqOjyQbf.Initiated)
                    {
                        ConfigureProcessor(tsaqOjyQbf, Uddqu7q245.AudioFormat, Uddqu7q245.SampleRate, (byte)Uddqu7q245.Channels);
                    }
                }

                if (xebqV8fcVf != null)
                {
                    if (!KNcqjApA2O.Initiated)
                    {
                        ConfigureProcessor(KNcqjApA2O, xebqV8fcVf.AudioFormat, xebqV8fcVf.SampleRate, (byte)xebqV8fcVf.Channels);
                    }
                }

                if (FQtqZ38bsC != null)
                {
                    if (kkxqPVpEkt.Initiated == false)
                    {
                        ConfigureProcessor(kkxqPVpEkt, FQtqZ38bsC.AudioFormat, FQtqZ38bsC.SampleRate, (byte)FQtqZ38bsC.Channels);
                    }
                }
            }
        }
    }
}
