/*
 * Keeps lists of audio effects for eight audio stream slots, and lets callers clear them, count
 * them and retune a chorus effect that is already in a list. Slot 0 is served by the field
 * Bv9JHJlWTR and slots 1 to 7 by audioStreamEffects1 through audioStreamEffects7. Each method uses
 * a switch to turn the stream index into one of these eight objects, then calls Filters_Clear,
 * Filters_Count or Filters_Get on it. The value -1 selects all eight slots when clearing or
 * setting chorus parameters, but counting gives 0 for it. The chorus setter only edits filters
 * already present in a slot, checks the filter index against that slot's count first, and hides
 * any exception raised along the way.
 */
namespace VisioForge.Controls.VideoEdit
{
    #region Namespaces

    using System;

    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.AudioEffects;
    using VisioForge.MediaFramework.Classes;

    #endregion

    public sealed partial class VideoEditSlave : IDisposable
    {
        #region Audio_Effects Group Functions

        /// <summary>
        /// Removes all audio effects of the selected stream.
        /// </summary>
        /// <param name="streamIndex">Stream index (or <b>-1</b> for all streams).</param>
        public void Audio_Effects_Clear(int streamIndex)
        {
            // Only -1 and 0 to 7 do anything; any other index, such as -2 or 8, matches no case,
            // and the call returns without clearing anything.
            switch (streamIndex)
            {
                // All eight slots are cleared in turn, slot 0 first; nothing here catches
                // exceptions, so if one Filters_Clear call throws, the slots after it are not
                // cleared.
                case -1:
                    this.Bv9JHJlWTR.Filters_Clear();
                    this.audioStreamEffects1.Filters_Clear();
                    this.audioStreamEffects2.Filters_Clear();
                    this.audioStreamEffects3.Filters_Clear();
                    this.audioStreamEffects4.Filters_Clear();
                    this.audioStreamEffects5.Filters_Clear();
                    this.audioStreamEffects6.Filters_Clear();
                    this.audioStreamEffects7.Filters_Clear();
                    break;
                // Each single index clears only its own slot, so clearing stream 3 leaves the
                // filters of streams 0 to 2 and 4 to 7 in place.
                case 0:
                    this.Bv9JHJlWTR.Filters_Clear();
                    break;
                case 1:
                    this.audioStreamEffects1.Filters_Clear();
                    break;
                case 2:
                    this.audioStreamEffects2.Filters_Clear();
                    break;
                case 3:
                    this.audioStreamEffects3.Filters_Clear();
                    break;
                case 4:
                    this.audioStreamEffects4.Filters_Clear();
                    break;
                case 5:
                    this.audioStreamEffects5.Filters_Clear();
                    break;
                case 6:
                    this.audioStreamEffects6.Filters_Clear();
                    break;
                case 7:
                    this.audioStreamEffects7.Filters_Clear();
                    break;
            }
        }

        /// <summary>
        /// Returns count of audio effects.
        /// </summary>
        /// <param name="streamIndex">Stream index (<b>-1</b> returns <b>0</b>).</param>
        /// <returns>Number of effects.</returns>
        public int Audio_Effects_Count(int streamIndex)
        {
            // Starts at 0 so that every path that doesn't reach a slot still returns 0.
            int effectCount = 0;
            switch (streamIndex)
            {
                // Unlike clearing and the chorus setter, -1 doesn't combine the slots here: the
                // result is 0 even when slots hold filters, so a total across streams must be
                // summed by calling this for 0 to 7 in turn.
                case -1:
                    effectCount = 0;
                    break;
                // Example: if audioStreamEffects3 holds two filters, Audio_Effects_Count(3) takes
                // case 3 and returns 2; the index only picks which of the eight objects is asked.
                case 0:
                    effectCount = this.Bv9JHJlWTR.Filters_Count();
                    break;
                case 1:
                    effectCount = this.audioStreamEffects1.Filters_Count();
                    break;
                case 2:
                    effectCount = this.audioStreamEffects2.Filters_Count();
                    break;
                case 3:
                    effectCount = this.audioStreamEffects3.Filters_Count();
                    break;
                case 4:
                    effectCount = this.audioStreamEffects4.Filters_Count();
                    break;
                case 5:
                    effectCount = this.audioStreamEffects5.Filters_Count();
                    break;
                case 6:
                    effectCount = this.audioStreamEffects6.Filters_Count();
                    break;
                case 7:
                    effectCount = this.audioStreamEffects7.Filters_Count();
                    break;
                // Out-of-range indexes such as 8 or -5 end here and return the initial 0, so a
                // caller gets the same answer for an unknown stream as for an empty one.
                default:
                    return effectCount;
            }

            // Reached for -1 and for 0 to 7, each of which has set effectCount in its case.
            return effectCount;
        }

        /// <summary>
        /// Sets the parameters of a DS Chorus filter.
        /// </summary>
        /// <param name="streamIndex">Stream index (or <b>-1</b> for all streams).</param>
        /// <param name="id">Index of the filter to modify.</param>
        /// <param name="delay">Chorus delay.</param>
        /// <param name="depth">Chorus depth.</param>
        /// <param name="feedback">Chorus feedback.</param>
        /// <param name="frequency">Chorus frequency.</param>
        /// <param name="phase">Chorus phase.</param>
        /// <param name="waveformTriangle">True for triangle mode, false for sine mode.</param>
        /// <param name="wetDryMix">Chorus wet/dry mix.</param>
        public void Audio_Effects_DS_Chorus(int streamIndex, int id, float delay, float depth, float feedback, float frequency, int phase, bool waveformTriangle, float wetDryMix)
        {
            // The whole body runs inside a catch-all block, so any exception from Filters_Count,
            // Filters_Get or a property setter ends the call quietly, and the caller gets no sign
            // of it; values already passed to setters before the throw are not undone here.
            try
            {
                int selectedStreamIndex;
                // Indexes of 0 and above are taken as given here; the switch below decides whether
                // they name a real slot.
                if (streamIndex >= 0)
                {
                    selectedStreamIndex = streamIndex;
                }
                else
                {
                    // Any negative value other than -1, for example -3, returns at once and leaves
                    // every filter unchanged.
                    if (streamIndex != -1)
                    {
                        return;
                    }

                    selectedStreamIndex = streamIndex;
                }

                // From here selectedStreamIndex holds the same value as streamIndex. The all-streams branch below
                // does not use it.
                if (streamIndex != -1)
                {
                    int effectCount;
                    // The slot's current count is read first so that id can be checked before any
                    // Filters_Get call on that slot.
                    switch (selectedStreamIndex)
                    {
                        case 0:
                            effectCount = this.Bv9JHJlWTR.Filters_Count();
                            break;
                        case 1:
                            effectCount = this.audioStreamEffects1.Filters_Count();
                            break;
                        case 2:
                            effectCount = this.audioStreamEffects2.Filters_Count();
                            break;
                        case 3:
                            effectCount = this.audioStreamEffects3.Filters_Count();
                            break;
                        case 4:
                            effectCount = this.audioStreamEffects4.Filters_Count();
                            break;
                        case 5:
                            effectCount = this.audioStreamEffects5.Filters_Count();
                            break;
                        case 6:
                            effectCount = this.audioStreamEffects6.Filters_Count();
                            break;
                        case 7:
                            effectCount = this.audioStreamEffects7.Filters_Count();
                            break;
                        // Indexes above 7 reach this default and return without changes, so an
                        // index of 8 is ignored just like -3 above.
                        default:
                            return;
                    }

                    // The check bounds id only from above: with three filters, ids 0, 1 and 2 pass
                    // and 3 is skipped silently. A negative id also passes, so the outcome then
                    // depends on Filters_Get, and any exception it raises is swallowed by the
                    // catch below.
                    if (id < effectCount)
                    {
                        // The second switch on the same index selects the same slot that was
                        // counted above, so the bounds check and the writes always concern one
                        // object.
                        switch (selectedStreamIndex)
                        {
                            case 0:
                                // Filters_Get(id) is called again for each of the seven
                                // parameters, so they are handed over one property at a time
                                // rather than as one unit; if a setter throws partway through, the
                                // parameters before it have already been passed on.
                                this.Bv9JHJlWTR.Filters_Get(id).DS_Chorus_Delay = delay;
                                this.Bv9JHJlWTR.Filters_Get(id).DS_Chorus_Depth = depth;
                                this.Bv9JHJlWTR.Filters_Get(id).DS_Chorus_Feedback = feedback;
                                this.Bv9JHJlWTR.Filters_Get(id).DS_Chorus_Frequency = frequency;
                                this.Bv9JHJlWTR.Filters_Get(id).DS_Chorus_Phase = phase;
                                this.Bv9JHJlWTR.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
                                this.Bv9JHJlWTR.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
                                break;
                            case 1:
                                this.audioStreamEffects1.Filters_Get(id).DS_Chorus_Delay = delay;
                                this.audioStreamEffects1.Filters_Get(id).DS_Chorus_Depth = depth;
                                this.audioStreamEffects1.Filters_Get(id).DS_Chorus_Feedback = feedback;
                                this.audioStreamEffects1.Filters_Get(id).DS_Chorus_Frequency = frequency;
                                this.audioStreamEffects1.Filters_Get(id).DS_Chorus_Phase = phase;
                                this.audioStreamEffects1.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
                                this.audioStreamEffects1.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
                                break;
                            case 2:
                                this.audioStreamEffects2.Filters_Get(id).DS_Chorus_Delay = delay;
                                this.audioStreamEffects2.Filters_Get(id).DS_Chorus_Depth = depth;
                                this.audioStreamEffects2.Filters_Get(id).DS_Chorus_Feedback = feedback;
                                this.audioStreamEffects2.Filters_Get(id).DS_Chorus_Frequency = frequency;
                                this.audioStreamEffects2.Filters_Get(id).DS_Chorus_Phase = phase;
                                this.audioStreamEffects2.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
                                this.audioStreamEffects2.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
                                break;
                            case 3:
                                this.audioStreamEffects3.Filters_Get(id).DS_Chorus_Delay = delay;
                                this.audioStreamEffects3.Filters_Get(id).DS_Chorus_Depth = depth;
                                this.audioStreamEffects3.Filters_Get(id).DS_Chorus_Feedback = feedback;
                                this.audioStreamEffects3.Filters_Get(id).DS_Chorus_Frequency = frequency;
                                this.audioStreamEffects3.Filters_Get(id).DS_Chorus_Phase = phase;
                                this.audioStreamEffects3.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
                                this.audioStreamEffects3.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
                                break;
                            case 4:
                                this.audioStreamEffects4.Filters_Get(id).DS_Chorus_Delay = delay;
                                this.audioStreamEffects4.Filters_Get(id).DS_Chorus_Depth = depth;
                                this.audioStreamEffects4.Filters_Get(id).DS_Chorus_Feedback = feedback;
                                this.audioStreamEffects4.Filters_Get(id).DS_Chorus_Frequency = frequency;
                                this.audioStreamEffects4.Filters_Get(id).DS_Chorus_Phase = phase;
                                this.audioStreamEffects4.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
                                this.audioStreamEffects4.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
                                break;
                            case 5:
                                this.audioStreamEffects5.Filters_Get(id).DS_Chorus_Delay = delay;
                                this.audioStreamEffects5.Filters_Get(id).DS_Chorus_Depth = depth;
                                this.audioStreamEffects5.Filters_Get(id).DS_Chorus_Feedback = feedback;
                                this.audioStreamEffects5.Filters_Get(id).DS_Chorus_Frequency = frequency;
                                this.audioStreamEffects5.Filters_Get(id).DS_Chorus_Phase = phase;
                                this.audioStreamEffects5.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
                                this.audioStreamEffects5.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
                                break;
                            case 6:
                                this.audioStreamEffects6.Filters_Get(id).DS_Chorus_Delay = delay;
                                this.audioStreamEffects6.Filters_Get(id).DS_Chorus_Depth = depth;
                                this.audioStreamEffects6.Filters_Get(id).DS_Chorus_Feedback = feedback;
                                this.audioStreamEffects6.Filters_Get(id).DS_Chorus_Frequency = frequency;
                                this.audioStreamEffects6.Filters_Get(id).DS_Chorus_Phase = phase;
                                this.audioStreamEffects6.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
                                this.audioStreamEffects6.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
                                break;
                            case 7:
                                this.audioStreamEffects7.Filters_Get(id).DS_Chorus_Delay = delay;
                                this.audioStreamEffects7.Filters_Get(id).DS_Chorus_Depth = depth;
                                this.audioStreamEffects7.Filters_Get(id).DS_Chorus_Feedback = feedback;
                                this.audioStreamEffects7.Filters_Get(id).DS_Chorus_Frequency = frequency;
                                this.audioStreamEffects7.Filters_Get(id).DS_Chorus_Phase = phase;
                                this.audioStreamEffects7.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
                                this.audioStreamEffects7.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
                                break;
                        }
                    }
                }
                else
                {
                    // In the all-streams case each slot is checked on its own: with id 1, a slot
                    // holding two or more filters is updated, a slot holding zero or one is
                    // skipped, and the remaining slots are still processed.
                    if (id < this.Bv9JHJlWTR.Filters_Count())
                    {
                        this.Bv9JHJlWTR.Filters_Get(id).DS_Chorus_Delay = delay;
                        this.Bv9JHJlWTR.Filters_Get(id).DS_Chorus_Depth = depth;
                        this.Bv9JHJlWTR.Filters_Get(id).DS_Chorus_Feedback = feedback;
                        this.Bv9JHJlWTR.Filters_Get(id).DS_Chorus_Frequency = frequency;
                        this.Bv9JHJlWTR.Filters_Get(id).DS_Chorus_Phase = phase;
                        this.Bv9JHJlWTR.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
                        this.Bv9JHJlWTR.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
                    }
                    // Slots are visited in order from 0 to 7; an exception in one slot ends the
                    // whole call through the catch, so the slots after it never receive the new
                    // chorus values.
                    if (id < this.audioStreamEffects1.Filters_Count())
                    {
                        this.audioStreamEffects1.Filters_Get(id).DS_Chorus_Delay = delay;
                        this.audioStreamEffects1.Filters_Get(id).DS_Chorus_Depth = depth;
                        this.audioStreamEffects1.Filters_Get(id).DS_Chorus_Feedback = feedback;
                        this.audioStreamEffects1.Filters_Get(id).DS_Chorus_Frequency = frequency;
                        this.audioStreamEffects1.Filters_Get(id).DS_Chorus_Phase = phase;
                        this.audioStreamEffects1.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
                        this.audioStreamEffects1.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
                    }
                    if (id < this.audioStreamEffects2.Filters_Count())
                    {
                        this.audioStreamEffects2.Filters_Get(id).DS_Chorus_Delay = delay;
                        this.audioStreamEffects2.Filters_Get(id).DS_Chorus_Depth = depth;
                        this.audioStreamEffects2.Filters_Get(id).DS_Chorus_Feedback = feedback;
                        this.audioStreamEffects2.Filters_Get(id).DS_Chorus_Frequency = frequency;
                        this.audioStreamEffects2.Filters_Get(id).DS_Chorus_Phase = phase;
                        this.audioStreamEffects2.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
                        this.audioStreamEffects2.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
                    }
                    if (id < this.audioStreamEffects3.Filters_Count())
                    {
                        this.audioStreamEffects3.Filters_Get(id).DS_Chorus_Delay = delay;
                        this.audioStreamEffects3.Filters_Get(id).DS_Chorus_Depth = depth;
                        this.audioStreamEffects3.Filters_Get(id).DS_Chorus_Feedback = feedback;
                        this.audioStreamEffects3.Filters_Get(id).DS_Chorus_Frequency = frequency;
                        this.audioStreamEffects3.Filters_Get(id).DS_Chorus_Phase = phase;
                        this.audioStreamEffects3.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
                        this.audioStreamEffects3.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
                    }
                    if (id < this.audioStreamEffects4.Filters_Count())
                    {
                        this.audioStreamEffects4.Filters_Get(id).DS_Chorus_Delay = delay;
                        this.audioStreamEffects4.Filters_Get(id).DS_Chorus_Depth = depth;
                        this.audioStreamEffects4.Filters_Get(id).DS_Chorus_Feedback = feedback;
                        this.audioStreamEffects4.Filters_Get(id).DS_Chorus_Frequency = frequency;
                        this.audioStreamEffects4.Filters_Get(id).DS_Chorus_Phase = phase;
                        this.audioStreamEffects4.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
                        this.audioStreamEffects4.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
                    }
                    if (id < this.audioStreamEffects5.Filters_Count())
                    {
                        this.audioStreamEffects5.Filters_Get(id).DS_Chorus_Delay = delay;
                        this.audioStreamEffects5.Filters_Get(id).DS_Chorus_Depth = depth;
                        this.audioStreamEffects5.Filters_Get(id).DS_Chorus_Feedback = feedback;
                        this.audioStreamEffects5.Filters_Get(id).DS_Chorus_Frequency = frequency;
                        this.audioStreamEffects5.Filters_Get(id).DS_Chorus_Phase = phase;
                        this.audioStreamEffects5.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
                        this.audioStreamEffects5.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
                    }
                    if (id < this.audioStreamEffects6.Filters_Count())
                    {
                        this.audioStreamEffects6.Filters_Get(id).DS_Chorus_Delay = delay;
                        this.audioStreamEffects6.Filters_Get(id).DS_Chorus_Depth = depth;
                        this.audioStreamEffects6.Filters_Get(id).DS_Chorus_Feedback = feedback;
                        this.audioStreamEffects6.Filters_Get(id).DS_Chorus_Frequency = frequency;
                        this.audioStreamEffects6.Filters_Get(id).DS_Chorus_Phase = phase;
                        this.audioStreamEffects6.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
                        this.audioStreamEffects6.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
                    }
                    // Slot 7 is handled last with the same count check; the method then returns
                    // without reporting which slots, if any, were changed.
                    if (id < this.audioStreamEffects7.Filters_Count())
                    {
                        this.audioStreamEffects7.Filters_Get(id).DS_Chorus_Delay = delay;
                        this.audioStreamEffects7.Filters_Get(id).DS_Chorus_Depth = depth;
                        this.audioStreamEffects7.Filters_Get(id).DS_Chorus_Feedback = feedback;
                        this.audioStreamEffects7.Filters_Get(id).DS_Chorus_Frequency = frequency;
                        this.audioStreamEffects7.Filters_Get(id).DS_Chorus_Phase = phase;
                        this.audioStreamEffects7.Filters_Get(id).DS_Chorus_Waveform_Triangle = waveformTriangle;
                        this.audioStreamEffects7.Filters_Get(id).DS_Chorus_WetDryMix = wetDryMix;
                    }
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
