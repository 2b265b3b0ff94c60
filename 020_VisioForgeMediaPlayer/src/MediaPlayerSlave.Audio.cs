using VisioForge.MediaFramework.AudioEffects;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;
using System.Runtime.CompilerServices;
        #if !FXPACK && !DMO
		#if !CORE

namespace VisioForge.MediaPlayer
{
    public sealed partial class MediaPlayerSlave
    {
        #region Methods

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_BandPass(int streamIndex, int id, float cutOffHigh, float cutOffLow, bool separate)
        {
            // Sometimes error (null) when form closed.
            try
            {
                if (streamIndex >= FAudioStreamsCount)
                {
                    return;
                }
                if (streamIndex == -1)
                {
                    if (id < dsAudioEffects1.Filters_Count())
                    {
                        dsAudioEffects1.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
                        dsAudioEffects1.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
                        dsAudioEffects1.Filters_Get(id).BandPass_Separate = separate;
                    }

                    if (id < dsAudioEffects2.Filters_Count())
                    {
                        dsAudioEffects2.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
                        dsAudioEffects2.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
                        dsAudioEffects2.Filters_Get(id).BandPass_Separate = separate;
                    }

                    if (id < dsAudioEffects3.Filters_Count())
                    {
                        dsAudioEffects3.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
                        dsAudioEffects3.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
                        dsAudioEffects3.Filters_Get(id).BandPass_Separate = separate;
                    }

                    if (id < dsAudioEffects4.Filters_Count())
                    {
                        dsAudioEffects4.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
                        dsAudioEffects4.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
                        dsAudioEffects4.Filters_Get(id).BandPass_Separate = separate;
                    }

                    return;
                }

                switch (streamIndex)
                {
                    case 0:
                        if (id >= dsAudioEffects1.Filters_Count())
                        {
                            return;
                        }
                        dsAudioEffects1.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
                        dsAudioEffects1.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
                        dsAudioEffects1.Filters_Get(id).BandPass_Separate = separate;
                        break;
                    case 1:
                        if (id >= dsAudioEffects2.Filters_Count())
                        {
                            return;
                        }
                        dsAudioEffects2.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
                        dsAudioEffects2.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
                        dsAudioEffects2.Filters_Get(id).BandPass_Separate = separate;
                        break;
                    case 2:
                        if (id >= dsAudioEffects3.Filters_Count())
                        {
                            return;
                        }
                        dsAudioEffects3.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
                        dsAudioEffects3.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
                        dsAudioEffects3.Filters_Get(id).BandPass_Separate = separate;
                        break;
                    case 3:
                        if (id >= dsAudioEffects4.Filters_Count())
                        {
                            return;
                        }
                        dsAudioEffects4.Filters_Get(id).BandPass_CutOffHigh = cutOffHigh;
                        dsAudioEffects4.Filters_Get(id).BandPass_CutOffLow = cutOffLow;
                        dsAudioEffects4.Filters_Get(id).BandPass_Separate = separate;
                        break;
                }
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_ChannelOrder(int streamIndex, int id, int order)
        {
            // Sometimes error (null) when form closed.
            try
            {
                if (streamIndex >= FAudioStreamsCount)
                {
                    return;
                }
                if (streamIndex == -1)
                {
                    if (id < dsAudioEffects1.Filters_Count())
                    {
                        dsAudioEffects1.Filters_Get(id).ChannelOrder_Order = order;
                    }

                    if (id < dsAudioEffects2.Filters_Count())
                    {
                        dsAudioEffects2.Filters_Get(id).ChannelOrder_Order = order;
                    }

                    if (id < dsAudioEffects3.Filters_Count())
                    {
                        dsAudioEffects3.Filters_Get(id).ChannelOrder_Order = order;
                    }

                    if (id < dsAudioEffects4.Filters_Count())
                    {
                        dsAudioEffects4.Filters_Get(id).ChannelOrder_Order = order;
                    }
                    return;
                }

                switch (streamIndex)
                {
                    case 0:
                        if (id >= dsAudioEffects1.Filters_Count())
                        {
                            return;
                        }
                        dsAudioEffects1.Filters_Get(id).ChannelOrder_Order = order;
                        break;
                    case 1:
                        if (id >= dsAudioEffects2.Filters_Count())
                        {
                            return;
                        }
                        dsAudioEffects2.Filters_Get(id).ChannelOrder_Order = order;
                        break;
                    case 2:
                        if (id >= dsAudioEffects3.Filters_Count())
                        {
                            return;
                        }
                        dsAudioEffects3.Filters_Get(id).ChannelOrder_Order = order;
                        break;
                    case 3:
                        if (id >= dsAudioEffects4.Filters_Count())
                        {
                            return;
                        }
                        dsAudioEffects4.Filters_Get(id).ChannelOrder_Order = order;
                        break;
                }
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_Clear(int streamIndex)
        {
            if (streamIndex >= FAudioStreamsCount)
            {
                return;
            }
            if (streamIndex == -1)
            {
                dsAudioEffects1.Filters_Clear();
                dsAudioEffects2.Filters_Clear();
                dsAudioEffects3.Filters_Clear();
                dsAudioEffects4.Filters_Clear();
                return;
            }
            switch (streamIndex)
            {
                case 0:
                    dsAudioEffects1.Filters_Clear();
                    break;
                case 1:
                    dsAudioEffects2.Filters_Clear();
                    break;
                case 2:
                    dsAudioEffects3.Filters_Clear();
                    break;
                case 3:
                    dsAudioEffects4.Filters_Clear();
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Audio_Effects_Count(int streamIndex)
        {
            int result = 0;
            if (streamIndex >= FAudioStreamsCount)
            {
                return result;
            }
            switch (streamIndex)
            {
                case 0:
                    result = dsAudioEffects1.Filters_Count();
                    break;
                case 1:
                    result = dsAudioEffects2.Filters_Count();
                    break;
                case 2:
                    result = dsAudioEffects3.Filters_Count();
                    break;
                case 3:
                    result = dsAudioEffects4.Filters_Count();
                    break;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_Chorus(int streamIndex, int id, float delay, float depth, float feedback, float frequency, int phase, bool waveformTriangle, float wetDryMix)
        {
            // Sometimes error (null) when form closed.
            try
            {
                if (streamIndex >= FAudioStreamsCount)
                {
                    return;
                }
                if (streamIndex == -1)
                {
                    if (id < dsAudioEffects1.Filters_Count())
                    {
                        dsAudioEffects1.Filters_Get(id).DS_Chorus_Delay = delay;
                        dsAudioEffects1.Filters_Get(id).DS_Chorus_Depth = depth;
                        dsAudioEffects1.Filters_Get(id).DS_Chorus_Feedback = feedback;
                        dsAudioEffects1.Filters_Get(id).DS_Chorus_Frequency = frequency;
                        dsAudioEffects1.Filters_Get(id).DS_Chorus_Phase = phase;
                        dsAudioEffects1.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
                        dsAudioEffects1.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
                    }

                    if (id < dsAudioEffects2.Filters_Count())
                    {
                        dsAudioEffects2.Filters_Get(id).DS_Chorus_Delay = delay;
                        dsAudioEffects2.Filters_Get(id).DS_Chorus_Depth = depth;
                        dsAudioEffects2.Filters_Get(id).DS_Chorus_Feedback = feedback;
                        dsAudioEffects2.Filters_Get(id).DS_Chorus_Frequency = frequency;
                        dsAudioEffects2.Filters_Get(id).DS_Chorus_Phase = phase;
                        dsAudioEffects2.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
                        dsAudioEffects2.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
                    }

                    if (id < dsAudioEffects3.Filters_Count())
                    {
                        dsAudioEffects3.Filters_Get(id).DS_Chorus_Delay = delay;
                        dsAudioEffects3.Filters_Get(id).DS_Chorus_Depth = depth;
                        dsAudioEffects3.Filters_Get(id).DS_Chorus_Feedback = feedback;
                        dsAudioEffects3.Filters_Get(id).DS_Chorus_Frequency = frequency;
                        dsAudioEffects3.Filters_Get(id).DS_Chorus_Phase = phase;
                        dsAudioEffects3.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
                        dsAudioEffects3.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
                    }

                    if (id < dsAudioEffects4.Filters_Count())
                    {
                        dsAudioEffects4.Filters_Get(id).DS_Chorus_Delay = delay;
                        dsAudioEffects4.Filters_Get(id).DS_Chorus_Depth = depth;
                        dsAudioEffects4.Filters_Get(id).DS_Chorus_Feedback = feedback;
                        dsAudioEffects4.Filters_Get(id).DS_Chorus_Frequency = frequency;
                        dsAudioEffects4.Filters_Get(id).DS_Chorus_Phase = phase;
                        dsAudioEffects4.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
                        dsAudioEffects4.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
                    }

                    return;
                }

                switch (streamIndex)
                {

                    case 0:
                        if (id >= dsAudioEffects1.Filters_Count())
                        {
                            return;
                        }
                        dsAudioEffects1.Filters_Get(id).DS_Chorus_Delay = delay;
                        dsAudioEffects1.Filters_Get(id).DS_Chorus_Depth = depth;
                        dsAudioEffects1.Filters_Get(id).DS_Chorus_Feedback = feedback;
                        dsAudioEffects1.Filters_Get(id).DS_Chorus_Frequency = frequency;
                        dsAudioEffects1.Filters_Get(id).DS_Chorus_Phase = phase;
                        dsAudioEffects1.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
                        dsAudioEffects1.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
                        break;
                    case 1:
                        if (id >= dsAudioEffects2.Filters_Count())
                        {
                            return;
                        }
                        dsAudioEffects2.Filters_Get(id).DS_Chorus_Delay = delay;
                        dsAudioEffects2.Filters_Get(id).DS_Chorus_Depth = depth;
                        dsAudioEffects2.Filters_Get(id).DS_Chorus_Feedback = feedback;
                        dsAudioEffects2.Filters_Get(id).DS_Chorus_Frequency = frequency;
                        dsAudioEffects2.Filters_Get(id).DS_Chorus_Phase = phase;
                        dsAudioEffects2.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
                        dsAudioEffects2.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
                        break;
                    case 2:
                        if (id >= dsAudioEffects3.Filters_Count())
                        {
                            return;
                        }
                        dsAudioEffects3.Filters_Get(id).DS_Chorus_Delay = delay;
                        dsAudioEffects3.Filters_Get(id).DS_Chorus_Depth = depth;
                        dsAudioEffects3.Filters_Get(id).DS_Chorus_Feedback = feedback;
                        dsAudioEffects3.Filters_Get(id).DS_Chorus_Frequency = frequency;
                        dsAudioEffects3.Filters_Get(id).DS_Chorus_Phase = phase;
                        dsAudioEffects3.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
                        dsAudioEffects3.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
                        break;
                    case 3:
                        if (id >= dsAudioEffects4.Filters_Count())
                        {
                            return;
                        }
                        dsAudioEffects4.Filters_Get(id).DS_Chorus_Delay = delay;
                        dsAudioEffects4.Filters_Get(id).DS_Chorus_Depth = depth;
                        dsAudioEffects4.Filters_Get(id).DS_Chorus_Feedback = feedback;
                        dsAudioEffects4.Filters_Get(id).DS_Chorus_Frequency = frequency;
                        dsAudioEffects4.Filters_Get(id).DS_Chorus_Phase = phase;
                        dsAudioEffects4.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
                        dsAudioEffects4.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
                        break;
                }
            }
            catch
            {
            }
        }

        #endregion Methods
    }
}

		#endif
        #endif
