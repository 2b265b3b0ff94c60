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
            IBaseFilter tfilter;
            IPin pin;

            // Each block runs only when this value exceeds its zero-based track index, so 2 sets
            // up at most the first two grabbers.
            if (KqyqiWAe9D > 0)
            {
                jxHqlfD1yx = new DSSampleGrabber(Logger);
                jxHqlfD1yx.Name = "Main Audio Sample Grabber (1)";
                jxHqlfD1yx.Init(playerGraph);

                // The first of these filters that exists feeds the grabber, tried in this order,
                // with audioOutputFilter as the last resort.
                if (F7EDFLThTV?.Filter != null)
                    tfilter = F7EDFLThTV.Filter;
                else if (s9Kq44dPPb?.Filter != null)
                    tfilter = s9Kq44dPPb.Filter;
                else if (WPBDSDD8N2?.Filter != null)
                    tfilter = WPBDSDD8N2.Filter;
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
                    // The pin is released as soon as its format is read, before the rest of the
                    // grabber setup.
                    Marshal.ReleaseComObject(pin);
                }
                else if (sourceFileInfo.Audio_Streams_Count() > 0)
                {
                    channels = sourceFileInfo.Audio_Channels(0);
                    sample_rate = sourceFileInfo.Audio_SampleRate(0);
                    bps = sourceFileInfo.Audio_BPS(0);

                    // A stream reporting zero bits per sample is taken as 16-bit.
                    if (bps == 0)
                    {
                        bps = 16;
                    }
                }
                else
                {
                    // Returning here also skips every later grabber, and the grabber created above
                    // stays with no callback attached.
                    Logger?.Error("Unable to add audio sample grabber. Pin is null.");
                    return;
                }

                // Only the pin path can set floatSample, so a format taken from the stream info
                // always becomes integer PCM.
                if (!floatSample)
                    jxHqlfD1yx.GrabberMediaType = VFSampleGrabberMediaType.PCM;
                else
                    jxHqlfD1yx.GrabberMediaType = VFSampleGrabberMediaType.PCMFloat;

                // Capture is continuous, with buffers delivered for every sample instead of
                // stopping after the first one.
                jxHqlfD1yx.OneShot = false;
                jxHqlfD1yx.BufferSamples = true;

                // Removing the handler before adding it keeps it attached exactly once.
                jxHqlfD1yx.OnBufferCB -= AudioFrameCB1;
                jxHqlfD1yx.OnBufferCB += AudioFrameCB1;

                jxHqlfD1yx.MethodToCall = 1;
                jxHqlfD1yx.MediaTypeFilled = false;
            }

            // When this is set, setup stops after the first grabber, so tracks two to four get no
            // capture.
            if (UKJqLx0jl8 != null)
            {
                return;
            }

            if (KqyqiWAe9D > 1)
            {
                Uddqu7q245 = new DSSampleGrabber(Logger);
                Uddqu7q245.Name = "Main Audio Sample Grabber (2)";
                Uddqu7q245.Init(playerGraph);

                if (scuDtC4Od0?.Filter != null)
                    tfilter = scuDtC4Od0.Filter;
                else if (UGiqoSJZwH?.Filter != null)
                    tfilter = UGiqoSJZwH.Filter;
                else if (yDpDpXt73C?.Filter != null)
                    tfilter = yDpDpXt73C.Filter;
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
                    // Failing here skips grabbers three and four as well.
                    Logger?.Error("Unable to add audio sample grabber. Pin is null.");
                    return;
                }

                if (!floatSample)
                    Uddqu7q245.GrabberMediaType = VFSampleGrabberMediaType.PCM;
                else
                    Uddqu7q245.GrabberMediaType = VFSampleGrabberMediaType.PCMFloat;

                Uddqu7q245.OneShot = false;
                Uddqu7q245.BufferSamples = true;

                Uddqu7q245.OnBufferCB -= AudioFrameCB2;
                Uddqu7q245.OnBufferCB += AudioFrameCB2;

                Uddqu7q245.MethodToCall = 1;
                Uddqu7q245.MediaTypeFilled = false;
            }

            if (KqyqiWAe9D > 2)
            {
                xebqV8fcVf = new DSSampleGrabber(Logger);
                xebqV8fcVf.Name = "Main Audio Sample Grabber (3)";
                xebqV8fcVf.Init(playerGraph);

                if (CBMD5ucAWZ?.Filter != null)
                    tfilter = CBMD5ucAWZ.Filter;
                else if (b9lqBJrcco?.Filter != null)
                    tfilter = b9lqBJrcco.Filter;
                else if (Uo2DihpvVU?.Filter != null)
                    tfilter = Uo2DihpvVU.Filter;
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
                    // Failing here skips grabber four as well.
                    Logger?.Error("Unable to add audio sample grabber. Pin is null.");
                    return;
                }

                if (!floatSample)
                    xebqV8fcVf.GrabberMediaType = VFSampleGrabberMediaType.PCM;
                else
                    xebqV8fcVf.GrabberMediaType = VFSampleGrabberMediaType.PCMFloat;

                xebqV8fcVf.OneShot = false;
                xebqV8fcVf.BufferSamples = true;

                xebqV8fcVf.OnBufferCB -= AudioFrameCB3;
                xebqV8fcVf.OnBufferCB += AudioFrameCB3;

                xebqV8fcVf.MethodToCall = 1;
                xebqV8fcVf.MediaTypeFilled = false;
            }

            if (KqyqiWAe9D > 3)
            {
                FQtqZ38bsC = new DSSampleGrabber(Logger);
                FQtqZ38bsC.Name = "Main Audio Sample Grabber (4)";
                FQtqZ38bsC.Init(playerGraph);

                if (EerDb0eGdP?.Filter != null)
                    tfilter = EerDb0eGdP.Filter;
                else if (h1qqSrl4MF?.Filter != null)
                    tfilter = h1qqSrl4MF.Filter;
                else if (oOnDWeep9e?.Filter != null)
                    tfilter = oOnDWeep9e.Filter;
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
                    FQtqZ38bsC.GrabberMediaType = VFSampleGrabberMediaType.PCM;
                else
                    FQtqZ38bsC.GrabberMediaType = VFSampleGrabberMediaType.PCMFloat;

                FQtqZ38bsC.OneShot = false;
                FQtqZ38bsC.BufferSamples = true;

                FQtqZ38bsC.OnBufferCB -= AudioFrameCB4;
                FQtqZ38bsC.OnBufferCB += AudioFrameCB4;

                FQtqZ38bsC.MethodToCall = 1;
                FQtqZ38bsC.MediaTypeFilled = false;
            }
        }

        /// <summary>
        /// Add audio VU meter filter.
        /// </summary>
        private void AddAudioVUMeter()
        {
            try
            {
                // An existing meter is reused, and its format is overwritten from the first
                // grabber on every call.
                if (HVcqx2g6QZ == null)
                {
                    HVcqx2g6QZ = new DSVUMeter();
                }

                // The meter takes its format from the first grabber only, so it measures track
                // one's audio.
                HVcqx2g6QZ.SampleRate = jxHqlfD1yx.SampleRate;
                HVcqx2g6QZ.Channels = (int)jxHqlfD1yx.Channels;
                HVcqx2g6QZ.BytesPerSecond = jxHqlfD1yx.BytesPerSecond;
                HVcqx2g6QZ.BitsPerSample = (int)jxHqlfD1yx.BitsPerSample;
                HVcqx2g6QZ.BlockAlign = jxHqlfD1yx.BlockAlign;

                // Removing before adding keeps a reused meter from raising the handler twice per
                // level report.
                HVcqx2g6QZ.OnAudioVUMeter -= eVtTLSotCo;
                HVcqx2g6QZ.OnAudioVUMeter += eVtTLSotCo;

                HVcqx2g6QZ.Start();
            }
            catch (Exception e)
            {
                // Any exception here is only logged at debug level and leaves the meter unstarted
                // without stopping the caller.
                Logger?.Debug(e.Message, e);
            }
        }
    }
}
