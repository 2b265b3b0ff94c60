/*
 * Attaches audio sample grabbers, one per audio stream for up to four streams, to the player
 * graph, and starts a VU meter that uses the first grabber's audio format. AddAudioSampleGrabber
 * gives each grabber the last filter present on its stream's chain, or audioOutputFilter if none
 * is present. It reads the sample format from that filter's free audio output pin, or from
 * sourceFileInfo if there is no such pin, and routes buffers to the matching AudioFrameCB handler.
 * AddAudioVUMeter copies its format from audioSampleGrabber1, so it depends on that grabber having
 * been created.
 */
using System;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using VisioForge.MediaFramework;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        /// <summary>
        /// Add audio sample grabber.
        /// </summary>
        private void AddAudioSampleGrabber()
        {
            // Shared by all four stream blocks and reassigned in each, so a later block never
            // reuses an earlier stream's filter.
            IBaseFilter tfilter;
            IPin pin;

            // Stream numbering is positional: stream N gets a grabber only when totalAudioStreams
            // exceeds N-1. For example, a value of 2 sets up grabbers 1 and 2 and skips 3 and 4.
            if (totalAudioStreams > 0)
            {
                audioSampleGrabber1 = new DSSampleGrabber(Logger);
                audioSampleGrabber1.Name = "Main Audio Sample Grabber (1)";
                // The grabber joins playerGraph here, before its source filter is chosen and
                // before any format is known.
                audioSampleGrabber1.Init(playerGraph);

                // The first of these filters that exists feeds the grabber, tried in this order,
                // with audioOutputFilter as the last resort.
                if (audioChannelMapper1?.Filter != null)
                    tfilter = audioChannelMapper1.Filter;
                else if (audioEnhancer1?.Filter != null)
                    tfilter = audioEnhancer1.Filter;
                else if (customAudioDecoder1?.Filter != null)
                    tfilter = customAudioDecoder1.Filter;
                else
                    tfilter = audioOutputFilter;

                // These defaults stay in place when the fallback path is used. floatSample is
                // never changed on that path, so a fallback stream is always treated as integer
                // PCM.
                int channels = 0;
                int sample_rate = 0;
                int bps = 0;
                bool floatSample = false;

                // Looks for an output pin on the chosen filter that is still unconnected and
                // carries audio. When no such pin exists, it returns null and the source-info
                // branch below is used.
                pin = FilterHelper.GetFreePinWithMediaType(tfilter, PinDirection.Output, MediaType.Audio, Logger);
                if (pin != null)
                {
                    // The four values come from the pin's current media type. Only floatSample is
                    // read afterwards, when choosing the grabber media type.
                    PinHelper.GetPinAudioInfo(pin, out channels, out sample_rate, out bps, out floatSample);
                    // Releases the COM reference returned by the pin lookup as soon as the format
                    // has been read. The pin is not touched after this point.
                    Marshal.ReleaseComObject(pin);
                }
                else if (sourceFileInfo.Audio_Streams_Count() > 0)
                {
                    // Index 0 refers to the first audio stream known to sourceFileInfo. It is
                    // reached only when the filter has no free audio pin but the file reports at
                    // least one audio stream.
                    channels = sourceFileInfo.Audio_Channels(0);
                    sample_rate = sourceFileInfo.Audio_SampleRate(0);
                    bps = sourceFileInfo.Audio_BPS(0);

                    // A reported bit depth of 0 is replaced with 16, so later code never works
                    // with a zero sample size.
                    if (bps == 0)
                    {
                        bps = 16;
                    }
                }
                else
                {
                    // Returns from the whole method, not just this block. A failure on stream 1
                    // therefore leaves grabbers 2 to 4 uncreated, and audioSampleGrabber1 stays
                    // created and in the graph but unconfigured.
                    Logger?.Error("Unable to add audio sample grabber. Pin is null.");
                    return;
                }

                // The grabber asks for float samples only when the pin reported a float format. In
                // every other case it asks for integer PCM.
                if (!floatSample)
                    audioSampleGrabber1.GrabberMediaType = VFSampleGrabberMediaType.PCM;
                else
                    audioSampleGrabber1.GrabberMediaType = VFSampleGrabberMediaType.PCMFloat;

                // Continuous capture: the grabber keeps delivering every buffer instead of
                // stopping after the first sample.
                audioSampleGrabber1.OneShot = false;
                audioSampleGrabber1.BufferSamples = true;

                // Unsubscribing before subscribing means AudioFrameCB1 is attached to this grabber
                // at most once.
                audioSampleGrabber1.OnBufferCB -= AudioFrameCB1;
                audioSampleGrabber1.OnBufferCB += AudioFrameCB1;

                audioSampleGrabber1.MethodToCall = 1;
                audioSampleGrabber1.MediaTypeFilled = false;
            }

            // With a stream selector present, only the first grabber is built and streams 2 to 4
            // get none, whatever totalAudioStreams says.
            if (streamSelector != null)
            {
                return;
            }

            // The second stream follows the same steps as the first, using the chain-2 filters,
            // index 1 in sourceFileInfo, and AudioFrameCB2.
            if (totalAudioStreams > 1)
            {
                audioSampleGrabber2 = new DSSampleGrabber(Logger);
                audioSampleGrabber2.Name = "Main Audio Sample Grabber (2)";
                audioSampleGrabber2.Init(playerGraph);

                if (audioChannelMapper2?.Filter != null)
                    tfilter = audioChannelMapper2.Filter;
                else if (audioEnhancer2?.Filter != null)
                    tfilter = audioEnhancer2.Filter;
                else if (customAudioDecoder2?.Filter != null)
                    tfilter = customAudioDecoder2.Filter;
                else
                    tfilter = audioOutputFilter;

                int channels = 0;
                int sample_rate = 0;
                int bps = 0;
                bool floatSample = false;

                pin = FilterHelper.GetFreePinWithMediaType(tfilter, PinDirection.Output, MediaType.Audio, Logger);
                if (pin != null)
                {
                    PinHelper.GetPinAudioInfo(pin, out channels, out sample_rate, out bps, out floatSample);
                    Marshal.ReleaseComObject(pin);
                }
                else if (sourceFileInfo.Audio_Streams_Count() > 1)
                {
                    channels = sourceFileInfo.Audio_Channels(1);
                    sample_rate = sourceFileInfo.Audio_SampleRate(1);
                    bps = sourceFileInfo.Audio_BPS(1);

                    if (bps == 0)
                    {
                        bps = 16;
                    }
                }
                else
                {
                    // As with stream 1, this return also skips grabbers 3 and 4, while grabber 1
                    // stays fully configured.
                    Logger?.Error("Unable to add audio sample grabber. Pin is null.");
                    return;
                }

                if (!floatSample)
                    audioSampleGrabber2.GrabberMediaType = VFSampleGrabberMediaType.PCM;
                else
                    audioSampleGrabber2.GrabberMediaType = VFSampleGrabberMediaType.PCMFloat;

                audioSampleGrabber2.OneShot = false;
                audioSampleGrabber2.BufferSamples = true;

                audioSampleGrabber2.OnBufferCB -= AudioFrameCB2;
                audioSampleGrabber2.OnBufferCB += AudioFrameCB2;

                audioSampleGrabber2.MethodToCall = 1;
                audioSampleGrabber2.MediaTypeFilled = false;
            }

            // The third stream repeats the pattern with the chain-3 filters, index 2, and
            // AudioFrameCB3. It is reached only if the first two blocks did not return early.
            if (totalAudioStreams > 2)
            {
                audioSampleGrabber3 = new DSSampleGrabber(Logger);
                audioSampleGrabber3.Name = "Main Audio Sample Grabber (3)";
                audioSampleGrabber3.Init(playerGraph);

                if (audioChannelMapper3?.Filter != null)
                    tfilter = audioChannelMapper3.Filter;
                else if (audioEnhancer3?.Filter != null)
                    tfilter = audioEnhancer3.Filter;
                else if (customAudioDecoder3?.Filter != null)
                    tfilter = customAudioDecoder3.Filter;
                else
                    tfilter = audioOutputFilter;

                int channels = 0;
                int sample_rate = 0;
                int bps = 0;
                bool floatSample = false;

                pin = FilterHelper.GetFreePinWithMediaType(tfilter, PinDirection.Output, MediaType.Audio, Logger);
                if (pin != null)
                {
                    PinHelper.GetPinAudioInfo(pin, out channels, out sample_rate, out bps, out floatSample);
                    Marshal.ReleaseComObject(pin);
                }
                else if (sourceFileInfo.Audio_Streams_Count() > 2)
                {
                    channels = sourceFileInfo.Audio_Channels(2);
                    sample_rate = sourceFileInfo.Audio_SampleRate(2);
                    bps = sourceFileInfo.Audio_BPS(2);

                    if (bps == 0)
                    {
                        bps = 16;
                    }
                }
                else
                {
                    Logger?.Error("Unable to add audio sample grabber. Pin is null.");
                    return;
                }

                if (!floatSample)
                    audioSampleGrabber3.GrabberMediaType = VFSampleGrabberMediaType.PCM;
                else
                    audioSampleGrabber3.GrabberMediaType = VFSampleGrabberMediaType.PCMFloat;

                audioSampleGrabber3.OneShot = false;
                audioSampleGrabber3.BufferSamples = true;

                audioSampleGrabber3.OnBufferCB -= AudioFrameCB3;
                audioSampleGrabber3.OnBufferCB += AudioFrameCB3;

                audioSampleGrabber3.MethodToCall = 1;
                audioSampleGrabber3.MediaTypeFilled = false;
            }

            // The fourth stream is the last one handled. Any streams beyond four get no grabber
            // from this method.
            if (totalAudioStreams > 3)
            {
                audioSampleGrabber4 = new DSSampleGrabber(Logger);
                audioSampleGrabber4.Name = "Main Audio Sample Grabber (4)";
                audioSampleGrabber4.Init(playerGraph);

                if (audioChannelMapper4?.Filter != null)
                    tfilter = audioChannelMapper4.Filter;
                else if (audioEnhancer4?.Filter != null)
                    tfilter = audioEnhancer4.Filter;
                else if (customAudioDecoder4?.Filter != null)
                    tfilter = customAudioDecoder4.Filter;
                else
                    tfilter = audioOutputFilter;

                int channels = 0;
                int sample_rate = 0;
                int bps = 0;
                bool floatSample = false;

                pin = FilterHelper.GetFreePinWithMediaType(tfilter, PinDirection.Output, MediaType.Audio, Logger);
                if (pin != null)
                {
                    PinHelper.GetPinAudioInfo(pin, out channels, out sample_rate, out bps, out floatSample);
                    Marshal.ReleaseComObject(pin);
                }
                else if (sourceFileInfo.Audio_Streams_Count() > 3)
                {
                    channels = sourceFileInfo.Audio_Channels(3);
                    sample_rate = sourceFileInfo.Audio_SampleRate(3);
                    bps = sourceFileInfo.Audio_BPS(3);

                    if (bps == 0)
                    {
                        bps = 16;
                    }
                }
                else
                {
                    Logger?.Error("Unable to add audio sample grabber. Pin is null.");
                    return;
                }

                if (!floatSample)
                    audioSampleGrabber4.GrabberMediaType = VFSampleGrabberMediaType.PCM;
                else
                    audioSampleGrabber4.GrabberMediaType = VFSampleGrabberMediaType.PCMFloat;

                audioSampleGrabber4.OneShot = false;
                audioSampleGrabber4.BufferSamples = true;

                audioSampleGrabber4.OnBufferCB -= AudioFrameCB4;
                audioSampleGrabber4.OnBufferCB += AudioFrameCB4;

                audioSampleGrabber4.MethodToCall = 1;
                audioSampleGrabber4.MediaTypeFilled = false;
            }
        }

        /// <summary>
        /// Add audio VU meter filter.
        /// </summary>
        private void AddAudioVUMeter()
        {
            try
            {
                // An existing meter is reused rather than replaced, so repeated calls reconfigure
                // and restart the same object.
                if (vuMeterFilter == null)
                {
                    vuMeterFilter = new DSVUMeter();
                }

                // All five format values are copied from audioSampleGrabber1. If that grabber is
                // null, the resulting NullReferenceException is caught below and the meter is not
                // started.
                vuMeterFilter.SampleRate = audioSampleGrabber1.SampleRate;
                vuMeterFilter.Channels = audioSampleGrabber1.Channels;
                vuMeterFilter.BytesPerSecond = audioSampleGrabber1.BytesPerSecond;
                vuMeterFilter.BitsPerSample = audioSampleGrabber1.BitsPerSample;
                vuMeterFilter.BlockAlign = audioSampleGrabber1.BlockAlign;

                // The meter object may be reused, so removing the handler before adding it
                // prevents vuMeterEvent from firing twice per update after repeated calls.
                vuMeterFilter.OnAudioVUMeter -= vuMeterEvent;
                vuMeterFilter.OnAudioVUMeter += vuMeterEvent;

                // Start runs last, after format and handler are set, so the meter never runs with
                // the previous call's settings.
                vuMeterFilter.Start();
            }
            catch (Exception e)
            {
                // Failures are only logged at Debug level and swallowed, so the caller gets no
                // signal that the VU meter did not start.
                Logger?.Debug(e.Message, e);
            }
        }
    }
}
