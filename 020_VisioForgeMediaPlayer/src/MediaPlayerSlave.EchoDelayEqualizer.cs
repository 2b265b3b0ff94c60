/*
 * Routes audio effect settings (echo/delay parameters, an on/off flag, equalizer FFT size and
 * separate mode, and single equalizer bands) to effect filters held by four containers,
 * dsAudioEffects1 to dsAudioEffects4, which stand for stream indices 0 to 3. Each method first
 * checks streamIndex against FAudioStreamsCount, where -1 instead means every container. It then
 * looks up the filter at position id with Filters_Get, but only after comparing id with that
 * container's Filters_Count. All these methods except the preset getter catch and drop every
 * exception, so callers get no error signal. The preset list always comes from the first
 * container.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Tools.MediaInfo;
using VisioForge.Shared;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using VisioForge.Types.Sources;

namespace VisioForge.MediaPlayer
{
    /// <summary>
    /// MediaPlayer class
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        // ReSharper disable InconsistentNaming

        public void Audio_Effects_EchoDelay(int streamIndex, int id, int delayAmp, int delay, bool highpass, bool killMain,
            byte numDelays)
        {
            // Any exception from a container or filter ends the call silently, and assignments
            // made before it stay in effect, so a container can be left with only some of the five
            // values changed.
            try
            {
                // Accepted values are -1 or 0 to FAudioStreamsCount - 1; for example, with
                // FAudioStreamsCount = 2, streamIndex 2 returns here, 1 goes on, and -1 goes on
                // whatever the count is, even when it is 0.
                if ((streamIndex >= FAudioStreamsCount || streamIndex < 0) && streamIndex != -1)
                {
                    return;
                }

                // The -1 path is not limited by FAudioStreamsCount: all four containers are tried,
                // each gated only by its own Filters_Count.
                if (streamIndex == -1)
                {
                    // main audio stream
                    if (id < dsAudioEffects1.Filters_Count())
                    {
                        // Filters_Get(id) is called again for every property, so each of the five
                        // assignments is a separate call to the same filter.
                        dsAudioEffects1.Filters_Get(id).EchoDelay_Delay = delay;
                        dsAudioEffects1.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
                        dsAudioEffects1.Filters_Get(id).EchoDelay_Highpass = highpass;
                        dsAudioEffects1.Filters_Get(id).EchoDelay_KillMain = killMain;
                        dsAudioEffects1.Filters_Get(id).EchoDelay_NumDelays = numDelays;
                    }

                    // Each container is checked on its own; with id 2, a container holding only
                    // two filters is skipped while one holding three is still updated.
                    if (id < dsAudioEffects2.Filters_Count())
                    {
                        dsAudioEffects2.Filters_Get(id).EchoDelay_Delay = delay;
                        dsAudioEffects2.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
                        dsAudioEffects2.Filters_Get(id).EchoDelay_Highpass = highpass;
                        dsAudioEffects2.Filters_Get(id).EchoDelay_KillMain = killMain;
                        dsAudioEffects2.Filters_Get(id).EchoDelay_NumDelays = numDelays;
                    }

                    if (id < dsAudioEffects3.Filters_Count())
                    {
                        dsAudioEffects3.Filters_Get(id).EchoDelay_Delay = delay;
                        dsAudioEffects3.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
                        dsAudioEffects3.Filters_Get(id).EchoDelay_Highpass = highpass;
                        dsAudioEffects3.Filters_Get(id).EchoDelay_KillMain = killMain;
                        dsAudioEffects3.Filters_Get(id).EchoDelay_NumDelays = numDelays;
                    }

                    if (id < dsAudioEffects4.Filters_Count())
                    {
                        dsAudioEffects4.Filters_Get(id).EchoDelay_Delay = delay;
                        dsAudioEffects4.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
                        dsAudioEffects4.Filters_Get(id).EchoDelay_Highpass = highpass;
                        dsAudioEffects4.Filters_Get(id).EchoDelay_KillMain = killMain;
                        dsAudioEffects4.Filters_Get(id).EchoDelay_NumDelays = numDelays;
                    }

                    // This return ends the -1 path before the switch, which has no -1 case and
                    // would do nothing for it anyway.
                    return;
                }

                // Indices map to containers by position: 0 to dsAudioEffects1, 1 to
                // dsAudioEffects2, 2 to dsAudioEffects3, 3 to dsAudioEffects4; an index of 4 or
                // more that passed the count check matches no case and changes nothing.
                switch (streamIndex)
                {
                    case 0:
                        // Only id values below the container's filter count reach Filters_Get, so
                        // an empty container makes the call a no-op for this stream.
                        if (id < dsAudioEffects1.Filters_Count())
                        {
                            dsAudioEffects1.Filters_Get(id).EchoDelay_Delay = delay;
                            dsAudioEffects1.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
                            dsAudioEffects1.Filters_Get(id).EchoDelay_Highpass = highpass;
                            dsAudioEffects1.Filters_Get(id).EchoDelay_KillMain = killMain;
                            dsAudioEffects1.Filters_Get(id).EchoDelay_NumDelays = numDelays;
                        }
                        break;
                    case 1:
                        if (id < dsAudioEffects2.Filters_Count())
                        {
                            dsAudioEffects2.Filters_Get(id).EchoDelay_Delay = delay;
                            dsAudioEffects2.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
                            dsAudioEffects2.Filters_Get(id).EchoDelay_Highpass = highpass;
                            dsAudioEffects2.Filters_Get(id).EchoDelay_KillMain = killMain;
                            dsAudioEffects2.Filters_Get(id).EchoDelay_NumDelays = numDelays;
                        }
                        break;
                    case 2:
                        if (id < dsAudioEffects3.Filters_Count())
                        {
                            dsAudioEffects3.Filters_Get(id).EchoDelay_Delay = delay;
                            dsAudioEffects3.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
                            dsAudioEffects3.Filters_Get(id).EchoDelay_Highpass = highpass;
                            dsAudioEffects3.Filters_Get(id).EchoDelay_KillMain = killMain;
                            dsAudioEffects3.Filters_Get(id).EchoDelay_NumDelays = numDelays;
                        }
                        break;
                    case 3:
                        if (id < dsAudioEffects4.Filters_Count())
                        {
                            dsAudioEffects4.Filters_Get(id).EchoDelay_Delay = delay;
                            dsAudioEffects4.Filters_Get(id).EchoDelay_DelayAmp = delayAmp;
                            dsAudioEffects4.Filters_Get(id).EchoDelay_Highpass = highpass;
                            dsAudioEffects4.Filters_Get(id).EchoDelay_KillMain = killMain;
                            dsAudioEffects4.Filters_Get(id).EchoDelay_NumDelays = numDelays;
                        }
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Switches the filter at position id on or off, using the same stream selection as the
        /// echo/delay setter: one container for 0 to 3, all four for -1.
        /// </summary>
        public void Audio_Effects_Enable(int streamIndex, int id, bool enable)
        {
            try
            {
                // Same range rule as the other setters; an out-of-range stream leaves every
                // filter's Enabled flag untouched.
                if ((streamIndex >= FAudioStreamsCount || streamIndex < 0) && streamIndex != -1)
                {
                    return;
                }

                // For -1, the flag is set in every container that holds a filter at position id,
                // so one call can switch the effect in up to four places.
                if (streamIndex == -1)
                {
                    // main audio stream
                    if (id < dsAudioEffects1.Filters_Count())
                    {
                        dsAudioEffects1.Filters_Get(id).Enabled = enable;
                    }

                    if (id < dsAudioEffects2.Filters_Count())
                    {
                        dsAudioEffects2.Filters_Get(id).Enabled = enable;
                    }

                    if (id < dsAudioEffects3.Filters_Count())
                    {
                        dsAudioEffects3.Filters_Get(id).Enabled = enable;
                    }

                    if (id < dsAudioEffects4.Filters_Count())
                    {
                        dsAudioEffects4.Filters_Get(id).Enabled = enable;
                    }

                    return;
                }

                // Single-stream path: only the container matching streamIndex is changed, and the
                // others keep their current Enabled flags.
                switch (streamIndex)
                {
                    case 0:
                        if (id < dsAudioEffects1.Filters_Count())
                        {
                            dsAudioEffects1.Filters_Get(id).Enabled = enable;
                        }
                        break;
                    case 1:
                        if (id < dsAudioEffects2.Filters_Count())
                        {
                            dsAudioEffects2.Filters_Get(id).Enabled = enable;
                        }
                        break;
                    case 2:
                        if (id < dsAudioEffects3.Filters_Count())
                        {
                            dsAudioEffects3.Filters_Get(id).Enabled = enable;
                        }
                        break;
                    case 3:
                        if (id < dsAudioEffects4.Filters_Count())
                        {
                            dsAudioEffects4.Filters_Get(id).Enabled = enable;
                        }
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the equalizer's FFT size and separate mode on the filter at position id, choosing
        /// containers by the same streamIndex rules as the other setters.
        /// </summary>
        public void Audio_Effects_Equalizer(int streamIndex, int id, VFFFTSize fftSize, bool separate)
        {
            try
            {
                if ((streamIndex >= FAudioStreamsCount || streamIndex < 0) && streamIndex != -1)
                {
                    return;
                }

                if (streamIndex == -1)
                {
                    // main audio stream
                    if (id < dsAudioEffects1.Filters_Count())
                    {
                        // The enum cast converts by underlying numeric value, so each VFFFTSize
                        // member takes the DCFFTSize member with the same number; the cast does
                        // not check that such a member exists.
                        dsAudioEffects1.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                        // FFT size is written before the separate flag, so if the first assignment
                        // throws, the flag is not written for this or any later container.
                        dsAudioEffects1.Filters_Get(id).Equalizer_Separate = separate;
                    }

                    if (id < dsAudioEffects2.Filters_Count())
                    {
                        dsAudioEffects2.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                        dsAudioEffects2.Filters_Get(id).Equalizer_Separate = separate;
                    }

                    if (id < dsAudioEffects3.Filters_Count())
                    {
                        dsAudioEffects3.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                        dsAudioEffects3.Filters_Get(id).Equalizer_Separate = separate;
                    }

                    if (id < dsAudioEffects4.Filters_Count())
                    {
                        dsAudioEffects4.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                        dsAudioEffects4.Filters_Get(id).Equalizer_Separate = separate;
                    }

                    return;
                }

                // Each case writes to exactly one container, and an id at or above its filter
                // count leaves that stream's equalizer unchanged.
                switch (streamIndex)
                {
                    case 0:
                        if (id < dsAudioEffects1.Filters_Count())
                        {
                            dsAudioEffects1.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                            dsAudioEffects1.Filters_Get(id).Equalizer_Separate = separate;
                        }
                        break;
                    case 1:
                        if (id < dsAudioEffects2.Filters_Count())
                        {
                            dsAudioEffects2.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                            dsAudioEffects2.Filters_Get(id).Equalizer_Separate = separate;
                        }
                        break;
                    case 2:
                        if (id < dsAudioEffects3.Filters_Count())
                        {
                            dsAudioEffects3.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                            dsAudioEffects3.Filters_Get(id).Equalizer_Separate = separate;
                        }
                        break;
                    case 3:
                        if (id < dsAudioEffects4.Filters_Count())
                        {
                            dsAudioEffects4.Filters_Get(id).Equalizer_FFTSize = (VisioForge.MediaFramework.AudioEffects.DCFFTSize)fftSize;
                            dsAudioEffects4.Filters_Get(id).Equalizer_Separate = separate;
                        }
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads one equalizer band value from the filter at position id. The result is 0 when the
        /// stream index is rejected, when no container has a filter at id, or when an exception is
        /// caught, so 0 can also be a real band value.
        /// </summary>
        public int Audio_Effects_Equalizer_Band_Get(int streamIndex, int id, int index)
        {
            // Starts at 0, and this is the value returned whenever no read succeeds.
            int result = 0;
            try
            {
                if ((streamIndex >= FAudioStreamsCount || streamIndex < 0) && streamIndex != -1)
                {
                    return result;
                }

                // With -1, all four containers are read in turn, and each successful read replaces
                // the previous result.
                if (streamIndex == -1)
                {
                    // main audio stream
                    if (id < dsAudioEffects1.Filters_Count())
                    {
                        // Because later reads overwrite earlier ones, the value returned is from
                        // the highest-numbered container that holds a filter at id. For example,
                        // if id is 1 and containers 1 and 3 hold two filters while 2 and 4 hold
                        // one, the value from container 3 is returned.
                        result = dsAudioEffects1.Filters_Get(id).GetEqualizer_Band(index);
                    }

                    if (id < dsAudioEffects2.Filters_Count())
                    {
                        result = dsAudioEffects2.Filters_Get(id).GetEqualizer_Band(index);
                    }

                    if (id < dsAudioEffects3.Filters_Count())
                    {
                        result = dsAudioEffects3.Filters_Get(id).GetEqualizer_Band(index);
                    }

                    if (id < dsAudioEffects4.Filters_Count())
                    {
                        result = dsAudioEffects4.Filters_Get(id).GetEqualizer_Band(index);
                    }

                    return result;
                }

                // A single stream reads only its own container, and a missing filter leaves result
                // at 0.
                switch (streamIndex)
                {
                    case 0:
                        if (id < dsAudioEffects1.Filters_Count())
                        {
                            result = dsAudioEffects1.Filters_Get(id).GetEqualizer_Band(index);
                        }
                        break;
                    case 1:
                        if (id < dsAudioEffects2.Filters_Count())
                        {
                            result = dsAudioEffects2.Filters_Get(id).GetEqualizer_Band(index);
                        }
                        break;
                    case 2:
                        if (id < dsAudioEffects3.Filters_Count())
                        {
                            result = dsAudioEffects3.Filters_Get(id).GetEqualizer_Band(index);
                        }
                        break;
                    case 3:
                        if (id < dsAudioEffects4.Filters_Count())
                        {
                            // index is passed straight to GetEqualizer_Band; how it treats an
                            // index past the last band is left to the filter, and any exception it
                            // throws returns the default 0 through the catch.
                            result = dsAudioEffects4.Filters_Get(id).GetEqualizer_Band(index);
                        }
                        break;
                }
            }
            catch
            { }
            // Reached after a normal switch and after a caught exception; the value is whatever
            // result held when control left the try block.
            return result;
        }

        /// <summary>
        /// Writes one equalizer band value to the filter at position id, using the same stream
        /// selection as the other setters.
        /// </summary>
        public void Audio_Effects_Equalizer_Band_Set(int streamIndex, int id, int index, int value)
        {
            try
            {
                if ((streamIndex >= FAudioStreamsCount || streamIndex < 0) && streamIndex != -1)
                {
                    return;
                }

                // With -1, the same index and value go to every container holding a filter at id,
                // keeping all streams' equalizers on that setting.
                if (streamIndex == -1)
                {
                    // main audio stream
                    if (id < dsAudioEffects1.Filters_Count())
                    {
                        // index and value are passed unchanged, so the band count and value range
                        // are set by the filter, not checked here.
                        dsAudioEffects1.Filters_Get(id).SetEqualizer_Band(index, value);
                    }

                    if (id < dsAudioEffects2.Filters_Count())
                    {
                        dsAudioEffects2.Filters_Get(id).SetEqualizer_Band(index, value);
                    }

                    if (id < dsAudioEffects3.Filters_Count())
                    {
                        dsAudioEffects3.Filters_Get(id).SetEqualizer_Band(index, value);
                    }

                    if (id < dsAudioEffects4.Filters_Count())
                    {
                        dsAudioEffects4.Filters_Get(id).SetEqualizer_Band(index, value);
                    }

                    return;
                }

                // Only the selected stream's container changes, so bands set earlier through -1
                // can later be set apart per stream.
                switch (streamIndex)
                {
                    case 0:
                        if (id < dsAudioEffects1.Filters_Count())
                        {
                            dsAudioEffects1.Filters_Get(id).SetEqualizer_Band(index, value);
                        }
                        break;
                    case 1:
                        if (id < dsAudioEffects2.Filters_Count())
                        {
                            dsAudioEffects2.Filters_Get(id).SetEqualizer_Band(index, value);
                        }
                        break;
                    case 2:
                        if (id < dsAudioEffects3.Filters_Count())
                        {
                            dsAudioEffects3.Filters_Get(id).SetEqualizer_Band(index, value);
                        }
                        break;
                    case 3:
                        if (id < dsAudioEffects4.Filters_Count())
                        {
                            dsAudioEffects4.Filters_Get(id).SetEqualizer_Band(index, value);
                        }
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the preset names held by the first container, whatever stream a caller has in
        /// mind, so the list is shared across all four streams.
        /// </summary>
        public List<string> Audio_Effects_Equalizer_Presets()
        {
            // This call is not inside a try block, so any exception from reading EqualizerPresets
            // reaches the caller, unlike in the other methods here.
            return dsAudioEffects1.EqualizerPresets;
        }
    }
}
