using VisioForge.MediaFramework.DSP.DirectSound;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore
    {
        #region Methods
                        
        /// <summary>
        /// Applies chorus settings to the filter at position id in one stream's effect chain, or in
        /// streams 0 to 3 when streamIndex is -1. The waveformTriangle argument is written to
        /// Waveform whatever value it holds.
        /// </summary>
        public void Audio_Effects_DS_Chorus(int streamIndex, int id, float delay, float depth, float feedback, float frequency, DSChorusPhase phase, DSChorusWaveForm waveformTriangle, float wetDryMix)
        {
            try
            {
                // An index at or past the source count returns with no change. Values below -1
                // pass this check but match no case, so nothing changes.
                if (streamIndex >= _audiosourcescount && streamIndex != -1)
                {
                    return;
                }

                // For example, -1 gives 0..3 and 2 gives 2..2. With -1 all four slots are visited
                // even when fewer sources exist; the null checks skip absent ones.
                int first = streamIndex == -1 ? 0 : streamIndex;
                int last = streamIndex == -1 ? 3 : streamIndex;

                for (int index = first; index <= last; index++)
                {
                    // Slot 0 is _audioGrabberNative, 1 is _audioGrabberSample, 2 is
                    // _audioProcessorStream2 and 3 is _audioBroadcast.
                    switch (index)
                    {
                        case 3:
                            if (_audioBroadcast != null)
                            {
                                if (id < _audioBroadcast.Filters.Count)
                                {
                                    // The exact type must match, so a subclass of DSChorus is left
                                    // unchanged, as is any other kind of filter.
                                    if (_audioBroadcast.Filters[id].GetType() == typeof(DSChorus))
                                    {
                                        ((DSChorus)_audioBroadcast.Filters[id]).Waveform = waveformTriangle;
                                        ((DSChorus)_audioBroadcast.Filters[id]).Phase = phase;
                                        ((DSChorus)_audioBroadcast.Filters[id]).Delay = delay;
                                        ((DSChorus)_audioBroadcast.Filters[id]).Depth = depth;
                                        ((DSChorus)_audioBroadcast.Filters[id]).Frequency = frequency;
                                        ((DSChorus)_audioBroadcast.Filters[id]).Feedback = feedback;
                                        ((DSChorus)_audioBroadcast.Filters[id]).WetDryMix = wetDryMix;
                                    }
                                }
                            }
                            break;
                        case 2:
                            if (_audioProcessorStream2 != null)
                            {
                                if (id < _audioProcessorStream2.Filters.Count)
                                {
                                    if (_audioProcessorStream2.Filters[id].GetType() == typeof(DSChorus))
                                    {
                                        ((DSChorus)_audioProcessorStream2.Filters[id]).Waveform = waveformTriangle;
                                        ((DSChorus)_audioProcessorStream2.Filters[id]).Phase = phase;
                                        ((DSChorus)_audioProcessorStream2.Filters[id]).Delay = delay;
                                        ((DSChorus)_audioProcessorStream2.Filters[id]).Depth = depth;
                                        ((DSChorus)_audioProcessorStream2.Filters[id]).Frequency = frequency;
                                        ((DSChorus)_audioProcessorStream2.Filters[id]).Feedback = feedback;
                                        ((DSChorus)_audioProcessorStream2.Filters[id]).WetDryMix = wetDryMix;
                                    }
                                }
                            }

                            break;
                        case 1:
                            if (_audioGrabberSample != null)
                            {
                                if (id < _audioGrabberSample.Filters.Count)
                                {
                                    if (_audioGrabberSample.Filters[id].GetType() == typeof(DSChorus))
                                    {
                                        ((DSChorus)_audioGrabberSample.Filters[id]).Waveform = waveformTriangle;
                                        ((DSChorus)_audioGrabberSample.Filters[id]).Phase = phase;
                                        ((DSChorus)_audioGrabberSample.Filters[id]).Delay = delay;
                                        ((DSChorus)_audioGrabberSample.Filters[id]).Depth = depth;
                                        ((DSChorus)_audioGrabberSample.Filters[id]).Frequency = frequency;
                                        ((DSChorus)_audioGrabberSample.Filters[id]).Feedback = feedback;
                                        ((DSChorus)_audioGrabberSample.Filters[id]).WetDryMix = wetDryMix;
                                    }
                                }
                            }

                            break;
                        case 0:
                            if (_audioGrabberNative != null)
                            {
                                if (id < _audioGrabberNative.Filters.Count)
                                {
                                    if (_audioGrabberNative.Filters[id].GetType() == typeof(DSChorus))
                                    {
                                        ((DSChorus)_audioGrabberNative.Filters[id]).Waveform = waveformTriangle;
                                        ((DSChorus)_audioGrabberNative.Filters[id]).Phase = phase;
                                        ((DSChorus)_audioGrabberNative.Filters[id]).Delay = delay;
                                        ((DSChorus)_audioGrabberNative.Filters[id]).Depth = depth;
                                        ((DSChorus)_audioGrabberNative.Filters[id]).Frequency = frequency;
                                        ((DSChorus)_audioGrabberNative.Filters[id]).Feedback = feedback;
                                        ((DSChorus)_audioGrabberNative.Filters[id]).WetDryMix = wetDryMix;
                                    }
                                }
                            }

                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Errors are only logged, and lost when Logger is null. A setter that throws
                // leaves the earlier properties applied, and with -1 the remaining streams are
                // skipped.
                Logger?.Error(ex.Message, ex);
            }
        }

        #endregion
    }
}
