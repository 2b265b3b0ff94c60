/*
 * Sets the six compressor properties (attack, gain, pre-delay, ratio, release, threshold) on one
 * filter slot in one or all of four audio effect chains, audioEffectsProcessor through
 * audioEffectsProcessor4. The stream index is first checked against audioEffectsStreamsCount. The
 * value -1 then walks all four chains in order, and 0 to 3 picks a single chain through the
 * switch. A filter changes only when its chain is non-null, id is below that chain's Filters.Count
 * and the filter's runtime type is exactly DSCompressor; otherwise that chain is passed over
 * silently.
 */
using System;
using VisioForge.MediaFramework.DSP.DirectSound;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// Control for capturing video from webcams and other devices; playing and exporting video files.
    /// </summary>
    public partial class VideoCaptureCore
    {
        /// <summary>
        /// Sets audio compressor parameters by audio stream and filter
        /// </summary>
        /// <param name="streamIndex">Audio stream index, or -1 for all streams</param>
        /// <param name="id">Compressor filter index</param>
        /// <param name="attack">Attack in milliseconds</param>
        /// <param name="gain">Gain</param>
        /// <param name="preDelay">Predelay in milliseconds</param>
        /// <param name="ratio">Ratio</param>
        /// <param name="release">Release in milliseconds</param>
        /// <param name="threshold">Threshold in dB</param>
        public void Audio_Effects_DS_Compressor(int streamIndex, int id, float attack, float gain, float preDelay, float ratio, float release, float threshold)
        {
            // The whole body sits in one try, so the range check, the chain lookups and every
            // property write share the single catch below.
            try
            {
                // Any index outside 0 to audioEffectsStreamsCount - 1, other than the -1 "all streams" value,
                // returns without a change or a log entry. For example, -2 or audioEffectsStreamsCount itself
                // does nothing.
                if ((streamIndex < 0 || streamIndex >= this.audioEffectsStreamsCount) && streamIndex != -1)
                {
                    return;
                }

                // The -1 path does not consult audioEffectsStreamsCount. If that count is 2, for
                // example, a -1 call still writes to audioEffectsProcessor3 and
                // audioEffectsProcessor4 whenever those chains are non-null and hold a compressor
                // at id.
                if (streamIndex == -1)
                {
                    // The && order matters: the null test and the Count test short-circuit before
                    // Filters[id] is read. GetType() == typeof(DSCompressor) matches the exact
                    // type only, so an object of a type derived from DSCompressor is left
                    // unchanged.
                    if (this.audioEffectsProcessor != null && id < this.audioEffectsProcessor.Filters.Count && this.audioEffectsProcessor.Filters[id].GetType() == typeof(DSCompressor))
                    {
                        ((DSCompressor)this.audioEffectsProcessor.Filters[id]).Attack = attack;
                        ((DSCompressor)this.audioEffectsProcessor.Filters[id]).Gain = gain;
                        ((DSCompressor)this.audioEffectsProcessor.Filters[id]).PreDelay = preDelay;
                        ((DSCompressor)this.audioEffectsProcessor.Filters[id]).Ratio = ratio;
                        ((DSCompressor)this.audioEffectsProcessor.Filters[id]).Release = release;
                        ((DSCompressor)this.audioEffectsProcessor.Filters[id]).Threshold = threshold;
                    }

                    // Each chain is tested on its own. A null second chain, or a non-compressor
                    // filter at id, does not stop the third and fourth chains from being updated.
                    if (this.audioEffectsProcessor2 != null && id < this.audioEffectsProcessor2.Filters.Count && this.audioEffectsProcessor2.Filters[id].GetType() == typeof(DSCompressor))
                    {
                        ((DSCompressor)this.audioEffectsProcessor2.Filters[id]).Attack = attack;
                        ((DSCompressor)this.audioEffectsProcessor2.Filters[id]).Gain = gain;
                        ((DSCompressor)this.audioEffectsProcessor2.Filters[id]).PreDelay = preDelay;
                        ((DSCompressor)this.audioEffectsProcessor2.Filters[id]).Ratio = ratio;
                        ((DSCompressor)this.audioEffectsProcessor2.Filters[id]).Release = release;
                        ((DSCompressor)this.audioEffectsProcessor2.Filters[id]).Threshold = threshold;
                    }

                    // The same id addresses a slot in every chain, so the chains are expected to
                    // keep the compressor at the same filter position for -1 to reach all of them.
                    if (this.audioEffectsProcessor3 != null && id < this.audioEffectsProcessor3.Filters.Count && this.audioEffectsProcessor3.Filters[id].GetType() == typeof(DSCompressor))
                    {
                        ((DSCompressor)this.audioEffectsProcessor3.Filters[id]).Attack = attack;
                        ((DSCompressor)this.audioEffectsProcessor3.Filters[id]).Gain = gain;
                        ((DSCompressor)this.audioEffectsProcessor3.Filters[id]).PreDelay = preDelay;
                        ((DSCompressor)this.audioEffectsProcessor3.Filters[id]).Ratio = ratio;
                        ((DSCompressor)this.audioEffectsProcessor3.Filters[id]).Release = release;
                        ((DSCompressor)this.audioEffectsProcessor3.Filters[id]).Threshold = threshold;
                    }

                    // The fourth chain is last, so a setter that throws in an earlier chain leaves
                    // it untouched.
                    if (this.audioEffectsProcessor4 != null && id < this.audioEffectsProcessor4.Filters.Count && this.audioEffectsProcessor4.Filters[id].GetType() == typeof(DSCompressor))
                    {
                        ((DSCompressor)this.audioEffectsProcessor4.Filters[id]).Attack = attack;
                        ((DSCompressor)this.audioEffectsProcessor4.Filters[id]).Gain = gain;
                        ((DSCompressor)this.audioEffectsProcessor4.Filters[id]).PreDelay = preDelay;
                        ((DSCompressor)this.audioEffectsProcessor4.Filters[id]).Ratio = ratio;
                        ((DSCompressor)this.audioEffectsProcessor4.Filters[id]).Release = release;
                        ((DSCompressor)this.audioEffectsProcessor4.Filters[id]).Threshold = threshold;
                    }

                    // This return keeps the -1 case out of the switch, which has no case for it.
                    return;
                }

                // Index n selects chain n + 1: 0 goes to audioEffectsProcessor, 1 to
                // audioEffectsProcessor2, 2 to audioEffectsProcessor3 and 3 to
                // audioEffectsProcessor4. An index of 4 or more that passes the range check
                // matches no case and changes nothing.
                switch (streamIndex)
                {
                    case 0:
                        // A stream whose chain is still null is skipped without logging, so
                        // settings sent before the chain exists are not kept for later.
                        if (this.audioEffectsProcessor != null)
                        {
                            if (id < this.audioEffectsProcessor.Filters.Count)
                            {
                                // Each property write re-reads Filters[id] and casts it again. For
                                // example, streamIndex 0, id 1, attack 10, ratio 4 and threshold
                                // -20 change only audioEffectsProcessor.Filters[1], and only when
                                // that filter is a DSCompressor.
                                if (this.audioEffectsProcessor != null && this.audioEffectsProcessor.Filters[id].GetType() == typeof(DSCompressor))
                                {
                                    ((DSCompressor)this.audioEffectsProcessor.Filters[id]).Attack = attack;
                                    ((DSCompressor)this.audioEffectsProcessor.Filters[id]).Gain = gain;
                                    ((DSCompressor)this.audioEffectsProcessor.Filters[id]).PreDelay = preDelay;
                                    ((DSCompressor)this.audioEffectsProcessor.Filters[id]).Ratio = ratio;
                                    ((DSCompressor)this.audioEffectsProcessor.Filters[id]).Release = release;
                                    ((DSCompressor)this.audioEffectsProcessor.Filters[id]).Threshold = threshold;
                                }
                            }
                        }
                        break;

                    case 1:
                        // Stream 1 uses the same three tests as stream 0: chain present, id below
                        // Count, exact DSCompressor type.
                        if (this.audioEffectsProcessor2 != null)
                        {
                            // Without braces, this if governs only the nested type check and its
                            // block. Nothing else in the case depends on it.
                            if (id < this.audioEffectsProcessor2.Filters.Count)
                                if (this.audioEffectsProcessor2.Filters[id].GetType() == typeof(DSCompressor))
                                {
                                    ((DSCompressor)this.audioEffectsProcessor2.Filters[id]).Attack = attack;
                                    ((DSCompressor)this.audioEffectsProcessor2.Filters[id]).Gain = gain;
                                    ((DSCompressor)this.audioEffectsProcessor2.Filters[id]).PreDelay = preDelay;
                                    ((DSCompressor)this.audioEffectsProcessor2.Filters[id]).Ratio = ratio;
                                    ((DSCompressor)this.audioEffectsProcessor2.Filters[id]).Release = release;
                                    ((DSCompressor)this.audioEffectsProcessor2.Filters[id]).Threshold = threshold;
                                }
                        }
                        break;

                    case 2:
                        // Stream 2 maps to audioEffectsProcessor3, following the offset-by-one
                        // naming of the chain fields.
                        if (this.audioEffectsProcessor3 != null)
                        {
                            if (id < this.audioEffectsProcessor3.Filters.Count)
                                if (this.audioEffectsProcessor3.Filters[id].GetType() == typeof(DSCompressor))
                                {
                                    ((DSCompressor)this.audioEffectsProcessor3.Filters[id]).Attack = attack;
                                    ((DSCompressor)this.audioEffectsProcessor3.Filters[id]).Gain = gain;
                                    ((DSCompressor)this.audioEffectsProcessor3.Filters[id]).PreDelay = preDelay;
                                    ((DSCompressor)this.audioEffectsProcessor3.Filters[id]).Ratio = ratio;
                                    ((DSCompressor)this.audioEffectsProcessor3.Filters[id]).Release = release;
                                    ((DSCompressor)this.audioEffectsProcessor3.Filters[id]).Threshold = threshold;
                                }
                        }
                        break;

                    case 3:
                        // Stream 3 maps to audioEffectsProcessor4, the highest chain this method
                        // can reach through a single index.
                        if (this.audioEffectsProcessor4 != null)
                        {
                            if (id < this.audioEffectsProcessor4.Filters.Count)
                                if (this.audioEffectsProcessor4.Filters[id].GetType() == typeof(DSCompressor))
                                {
                                    ((DSCompressor)this.audioEffectsProcessor4.Filters[id]).Attack = attack;
                                    ((DSCompressor)this.audioEffectsProcessor4.Filters[id]).Gain = gain;
                                    ((DSCompressor)this.audioEffectsProcessor4.Filters[id]).PreDelay = preDelay;
                                    ((DSCompressor)this.audioEffectsProcessor4.Filters[id]).Ratio = ratio;
                                    ((DSCompressor)this.audioEffectsProcessor4.Filters[id]).Release = release;
                                    ((DSCompressor)this.audioEffectsProcessor4.Filters[id]).Threshold = threshold;
                                }
                        }
                        // After any case, control falls to the end of the try. The method returns
                        // nothing, so a caller cannot tell whether a filter was changed.
                        break;
                }
            }
            catch (Exception ex)
            {
                // The method never throws to its caller: any failure is only logged here, and is
                // dropped without a trace when logger is null. A setter that throws leaves the
                // earlier properties already applied and the later ones unset; with -1 it also
                // skips every chain after the failing one.
                logger?.Error(ex.ToString(), ex);
            }
        }
    }
}
