/*
 * Sends audio effect settings (an equalizer preset, flanger, high-pass, low-pass and notch
 * parameters) to filters held in four effect chains, dsAudioEffects1 to dsAudioEffects4, one per
 * audio stream. Every method takes a stream index and a filter id: -1 writes to each of the four
 * chains, while 0 to 3 picks one chain through a switch, after the index is checked against
 * FAudioStreamsCount. A filter is touched only when id is below that chain's Filters_Count. Each
 * method swallows any exception and returns nothing, so callers get no sign of whether a setting
 * was applied.
 */
namespace VisioForge.MediaPlayer
{
    using System;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Types;

    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Applies a named equalizer preset to filter id. The name is passed on unchanged with no
        /// lookup or check here, so what SetEqualizer_Preset does with an unknown name decides the
        /// outcome, and any exception it throws is discarded by the empty catch below.
        /// </summary>
        public void Audio_Effects_Equalizer_Preset_Set(int streamIndex, int id, string name)
        {
            // One try block spans the whole method, so an exception from any chain stops the
            // remaining chains from being updated: with streamIndex -1, a throw from
            // dsAudioEffects2 leaves dsAudioEffects1 changed and chains 3 and 4 untouched.
            try
            {
                // Accepts -1 or an index from 0 up to FAudioStreamsCount - 1. Example: with
                // FAudioStreamsCount 2, indices -1, 0 and 1 pass and 2 is ignored without any
                // error. An index of 4 or more that passes this test matches no case in the switch
                // below, so nothing changes.
                if ((streamIndex >= 0 && streamIndex < this.FAudioStreamsCount) || streamIndex == -1)
                {
                    // -1 is the all-streams case; it does not consult FAudioStreamsCount, so all
                    // four chains are visited even when fewer streams are open.
                    if (streamIndex == -1)
                    {
                        // Each chain is tested against its own Filters_Count, so chains with fewer
                        // filters are skipped rather than failing. Example: id 2 with chain counts
                        // 3, 1, 3 and 0 updates chains 1 and 3 only.
                        if (id < this.dsAudioEffects1.Filters_Count())
                        {
                            this.dsAudioEffects1.Filters_Get(id).SetEqualizer_Preset(name);
                        }

                        if (id < this.dsAudioEffects2.Filters_Count())
                        {
                            this.dsAudioEffects2.Filters_Get(id).SetEqualizer_Preset(name);
                        }

                        if (id < this.dsAudioEffects3.Filters_Count())
                        {
                            this.dsAudioEffects3.Filters_Get(id).SetEqualizer_Preset(name);
                        }

                        if (id < this.dsAudioEffects4.Filters_Count())
                        {
                            this.dsAudioEffects4.Filters_Get(id).SetEqualizer_Preset(name);
                        }
                    }
                    else
                    {
                        // Maps stream index to chain: 0 to dsAudioEffects1, 1 to dsAudioEffects2,
                        // 2 to dsAudioEffects3, 3 to dsAudioEffects4. The same mapping is repeated
                        // in every method in this file, so a change to it must be made in all
                        // five.
                        switch (streamIndex)
                        {
                            case 0:
                                if (id < this.dsAudioEffects1.Filters_Count())
                                {
                                    this.dsAudioEffects1.Filters_Get(id).SetEqualizer_Preset(name);
                                }
                                break;

                            case 1:
                                if (id < this.dsAudioEffects2.Filters_Count())
                                {
                                    this.dsAudioEffects2.Filters_Get(id).SetEqualizer_Preset(name);
                                }
                                break;

                            case 2:
                                if (id < this.dsAudioEffects3.Filters_Count())
                                {
                                    this.dsAudioEffects3.Filters_Get(id).SetEqualizer_Preset(name);
                                }
                                break;

                            case 3:
                                if (id < this.dsAudioEffects4.Filters_Count())
                                {
                                    this.dsAudioEffects4.Filters_Get(id).SetEqualizer_Preset(name);
                                }
                                break;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the four flanger parameters on filter id. delay, frequency, phaseInvert and
        /// separate are forwarded as given with no range check here; any limits are left to the
        /// filter object.
        /// </summary>
        public void Audio_Effects_Flanger(int streamIndex, int id, float delay, float frequency, bool phaseInvert, bool separate)
        {
            // The four property writes are separate statements inside one try, so a throw after
            // the first write leaves the filter with a mix of new and old flanger values, and the
            // catch hides that.
            try
            {
                if ((streamIndex >= 0 && streamIndex < this.FAudioStreamsCount) || streamIndex == -1)
                {
                    if (streamIndex == -1)
                    {
                        // Filters_Get(id) is called once per property rather than cached; every
                        // write goes to whatever that call returns at that moment.
                        if (id < this.dsAudioEffects1.Filters_Count())
                        {
                            // Flanger_Delay is written first and Flanger_Separate last; with -1
                            // the same four values go to every chain that has filter id, so all
                            // those streams end up with identical flanger settings.
                            this.dsAudioEffects1.Filters_Get(id).Flanger_Delay = delay;
                            this.dsAudioEffects1.Filters_Get(id).Flanger_Frequency = frequency;
                            this.dsAudioEffects1.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
                            this.dsAudioEffects1.Filters_Get(id).Flanger_Separate = separate;
                        }

                        if (id < this.dsAudioEffects2.Filters_Count())
                        {
                            this.dsAudioEffects2.Filters_Get(id).Flanger_Delay = delay;
                            this.dsAudioEffects2.Filters_Get(id).Flanger_Frequency = frequency;
                            this.dsAudioEffects2.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
                            this.dsAudioEffects2.Filters_Get(id).Flanger_Separate = separate;
                        }

                        if (id < this.dsAudioEffects3.Filters_Count())
                        {
                            this.dsAudioEffects3.Filters_Get(id).Flanger_Delay = delay;
                            this.dsAudioEffects3.Filters_Get(id).Flanger_Frequency = frequency;
                            this.dsAudioEffects3.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
                            this.dsAudioEffects3.Filters_Get(id).Flanger_Separate = separate;
                        }

                        if (id < this.dsAudioEffects4.Filters_Count())
                        {
                            this.dsAudioEffects4.Filters_Get(id).Flanger_Delay = delay;
                            this.dsAudioEffects4.Filters_Get(id).Flanger_Frequency = frequency;
                            this.dsAudioEffects4.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
                            this.dsAudioEffects4.Filters_Get(id).Flanger_Separate = separate;
                        }
                    }
                    else
                    {
                        // Single-stream path: only the chain chosen by streamIndex changes; the
                        // other three keep their current flanger settings.
                        switch (streamIndex)
                        {
                            case 0:
                                if (id < this.dsAudioEffects1.Filters_Count())
                                {
                                    this.dsAudioEffects1.Filters_Get(id).Flanger_Delay = delay;
                                    this.dsAudioEffects1.Filters_Get(id).Flanger_Frequency = frequency;
                                    this.dsAudioEffects1.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
                                    this.dsAudioEffects1.Filters_Get(id).Flanger_Separate = separate;
                                }
                                break;

                            case 1:
                                if (id < this.dsAudioEffects2.Filters_Count())
                                {
                                    this.dsAudioEffects2.Filters_Get(id).Flanger_Delay = delay;
                                    this.dsAudioEffects2.Filters_Get(id).Flanger_Frequency = frequency;
                                    this.dsAudioEffects2.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
                                    this.dsAudioEffects2.Filters_Get(id).Flanger_Separate = separate;
                                }
                                break;

                            case 2:
                                if (id < this.dsAudioEffects3.Filters_Count())
                                {
                                    this.dsAudioEffects3.Filters_Get(id).Flanger_Delay = delay;
                                    this.dsAudioEffects3.Filters_Get(id).Flanger_Frequency = frequency;
                                    this.dsAudioEffects3.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
                                    this.dsAudioEffects3.Filters_Get(id).Flanger_Separate = separate;
                                }
                                break;

                            case 3:
                                if (id < this.dsAudioEffects4.Filters_Count())
                                {
                                    this.dsAudioEffects4.Filters_Get(id).Flanger_Delay = delay;
                                    this.dsAudioEffects4.Filters_Get(id).Flanger_Frequency = frequency;
                                    this.dsAudioEffects4.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
                                    this.dsAudioEffects4.Filters_Get(id).Flanger_Separate = separate;
                                }
                                break;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the high-pass cutoff and separate flag on filter id. cutOff is an int passed
        /// through unchanged; no unit conversion or clamping happens here.
        /// </summary>
        public void Audio_Effects_HighPass(int streamIndex, int id, int cutOff, bool separate)
        {
            try
            {
                if ((streamIndex >= 0 && streamIndex < this.FAudioStreamsCount) || streamIndex == -1)
                {
                    if (streamIndex == -1)
                    {
                        // CutOff is written before Separate in every branch; if the first write
                        // throws, the flag keeps its previous value.
                        if (id < this.dsAudioEffects1.Filters_Count())
                        {
                            this.dsAudioEffects1.Filters_Get(id).HighPass_CutOff = cutOff;
                            this.dsAudioEffects1.Filters_Get(id).HighPass_Separate = separate;
                        }

                        if (id < this.dsAudioEffects2.Filters_Count())
                        {
                            this.dsAudioEffects2.Filters_Get(id).HighPass_CutOff = cutOff;
                            this.dsAudioEffects2.Filters_Get(id).HighPass_Separate = separate;
                        }

                        if (id < this.dsAudioEffects3.Filters_Count())
                        {
                            this.dsAudioEffects3.Filters_Get(id).HighPass_CutOff = cutOff;
                            this.dsAudioEffects3.Filters_Get(id).HighPass_Separate = separate;
                        }

                        if (id < this.dsAudioEffects4.Filters_Count())
                        {
                            this.dsAudioEffects4.Filters_Get(id).HighPass_CutOff = cutOff;
                            this.dsAudioEffects4.Filters_Get(id).HighPass_Separate = separate;
                        }
                    }
                    else
                    {
                        // Unlike the -1 branch above, at most one chain is written here, and a
                        // streamIndex between 4 and FAudioStreamsCount - 1 falls through every
                        // case.
                        switch (streamIndex)
                        {
                            case 0:
                                if (id < this.dsAudioEffects1.Filters_Count())
                                {
                                    this.dsAudioEffects1.Filters_Get(id).HighPass_CutOff = cutOff;
                                    this.dsAudioEffects1.Filters_Get(id).HighPass_Separate = separate;
                                }
                                break;

                            case 1:
                                if (id < this.dsAudioEffects2.Filters_Count())
                                {
                                    this.dsAudioEffects2.Filters_Get(id).HighPass_CutOff = cutOff;
                                    this.dsAudioEffects2.Filters_Get(id).HighPass_Separate = separate;
                                }
                                break;

                            case 2:
                                if (id < this.dsAudioEffects3.Filters_Count())
                                {
                                    this.dsAudioEffects3.Filters_Get(id).HighPass_CutOff = cutOff;
                                    this.dsAudioEffects3.Filters_Get(id).HighPass_Separate = separate;
                                }
                                break;

                            case 3:
                                if (id < this.dsAudioEffects4.Filters_Count())
                                {
                                    this.dsAudioEffects4.Filters_Get(id).HighPass_CutOff = cutOff;
                                    this.dsAudioEffects4.Filters_Get(id).HighPass_Separate = separate;
                                }
                                break;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Low-pass counterpart of Audio_Effects_HighPass with the same routing, bounds checks and
        /// exception handling; only the LowPass_CutOff and LowPass_Separate properties differ.
        /// </summary>
        public void Audio_Effects_LowPass(int streamIndex, int id, int cutOff, bool separate)
        {
            try
            {
                if ((streamIndex >= 0 && streamIndex < this.FAudioStreamsCount) || streamIndex == -1)
                {
                    if (streamIndex == -1)
                    {
                        // An id at or above a chain's Filters_Count makes that chain a no-op.
                        // Example: id 0 against a chain with Filters_Count 0 is skipped, so
                        // calling this before filters exist changes nothing and raises nothing.
                        if (id < this.dsAudioEffects1.Filters_Count())
                        {
                            this.dsAudioEffects1.Filters_Get(id).LowPass_CutOff = cutOff;
                            this.dsAudioEffects1.Filters_Get(id).LowPass_Separate = separate;
                        }

                        if (id < this.dsAudioEffects2.Filters_Count())
                        {
                            this.dsAudioEffects2.Filters_Get(id).LowPass_CutOff = cutOff;
                            this.dsAudioEffects2.Filters_Get(id).LowPass_Separate = separate;
                        }

                        if (id < this.dsAudioEffects3.Filters_Count())
                        {
                            this.dsAudioEffects3.Filters_Get(id).LowPass_CutOff = cutOff;
                            this.dsAudioEffects3.Filters_Get(id).LowPass_Separate = separate;
                        }

                        if (id < this.dsAudioEffects4.Filters_Count())
                        {
                            this.dsAudioEffects4.Filters_Get(id).LowPass_CutOff = cutOff;
                            this.dsAudioEffects4.Filters_Get(id).LowPass_Separate = separate;
                        }
                    }
                    else
                    {
                        // Example: streamIndex 1 with FAudioStreamsCount 2 reaches case 1 and
                        // writes to dsAudioEffects2 only.
                        switch (streamIndex)
                        {
                            case 0:
                                if (id < this.dsAudioEffects1.Filters_Count())
                                {
                                    this.dsAudioEffects1.Filters_Get(id).LowPass_CutOff = cutOff;
                                    this.dsAudioEffects1.Filters_Get(id).LowPass_Separate = separate;
                                }
                                break;

                            case 1:
                                if (id < this.dsAudioEffects2.Filters_Count())
                                {
                                    this.dsAudioEffects2.Filters_Get(id).LowPass_CutOff = cutOff;
                                    this.dsAudioEffects2.Filters_Get(id).LowPass_Separate = separate;
                                }
                                break;

                            case 2:
                                if (id < this.dsAudioEffects3.Filters_Count())
                                {
                                    this.dsAudioEffects3.Filters_Get(id).LowPass_CutOff = cutOff;
                                    this.dsAudioEffects3.Filters_Get(id).LowPass_Separate = separate;
                                }
                                break;

                            case 3:
                                if (id < this.dsAudioEffects4.Filters_Count())
                                {
                                    this.dsAudioEffects4.Filters_Get(id).LowPass_CutOff = cutOff;
                                    this.dsAudioEffects4.Filters_Get(id).LowPass_Separate = separate;
                                }
                                break;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the notch filter's cutoff and separate flag on filter id, routed like the other
        /// effect methods. Calling it twice with the same arguments just rewrites the same values.
        /// </summary>
        public void Audio_Effects_Notch(int streamIndex, int id, int cutOff, bool separate)
        {
            try
            {
                // FAudioStreamsCount is read at call time, so whether a given index is accepted
                // depends on how many streams the player reports right then.
                if ((streamIndex >= 0 && streamIndex < this.FAudioStreamsCount) || streamIndex == -1)
                {
                    if (streamIndex == -1)
                    {
                        // With -1, every chain holding filter id receives the same cutoff; there
                        // is no per-stream offset or scaling.
                        if (id < this.dsAudioEffects1.Filters_Count())
                        {
                            this.dsAudioEffects1.Filters_Get(id).Notch_CutOff = cutOff;
                            this.dsAudioEffects1.Filters_Get(id).Notch_Separate = separate;
                        }

                        if (id < this.dsAudioEffects2.Filters_Count())
                        {
                            this.dsAudioEffects2.Filters_Get(id).Notch_CutOff = cutOff;
                            this.dsAudioEffects2.Filters_Get(id).Notch_Separate = separate;
                        }

                        if (id < this.dsAudioEffects3.Filters_Count())
                        {
                            this.dsAudioEffects3.Filters_Get(id).Notch_CutOff = cutOff;
                            this.dsAudioEffects3.Filters_Get(id).Notch_Separate = separate;
                        }

                        if (id < this.dsAudioEffects4.Filters_Count())
                        {
                            this.dsAudioEffects4.Filters_Get(id).Notch_CutOff = cutOff;
                            this.dsAudioEffects4.Filters_Get(id).Notch_Separate = separate;
                        }
                    }
                    else
                    {
                        // Each case checks its own chain's count before writing, so a valid stream
                        // index combined with an out-of-range id ends without touching any filter
                        // and without an error.
                        switch (streamIndex)
                        {
                            case 0:
                                if (id < this.dsAudioEffects1.Filters_Count())
                                {
                                    this.dsAudioEffects1.Filters_Get(id).Notch_CutOff = cutOff;
                                    this.dsAudioEffects1.Filters_Get(id).Notch_Separate = separate;
                                }
                                break;

                            case 1:
                                if (id < this.dsAudioEffects2.Filters_Count())
                                {
                                    this.dsAudioEffects2.Filters_Get(id).Notch_CutOff = cutOff;
                                    this.dsAudioEffects2.Filters_Get(id).Notch_Separate = separate;
                                }
                                break;

                            case 2:
                                if (id < this.dsAudioEffects3.Filters_Count())
                                {
                                    this.dsAudioEffects3.Filters_Get(id).Notch_CutOff = cutOff;
                                    this.dsAudioEffects3.Filters_Get(id).Notch_Separate = separate;
                                }
                                break;

                            case 3:
                                if (id < this.dsAudioEffects4.Filters_Count())
                                {
                                    this.dsAudioEffects4.Filters_Get(id).Notch_CutOff = cutOff;
                                    this.dsAudioEffects4.Filters_Get(id).Notch_Separate = separate;
                                }
                                break;
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
