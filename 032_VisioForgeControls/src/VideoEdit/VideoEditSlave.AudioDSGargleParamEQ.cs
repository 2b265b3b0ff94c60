/*
 * Lets a caller change the DS_Gargle and DS_ParamEQ settings held in the audio effect filter lists
 * of up to eight audio streams of the slave editing control. Both methods take a stream index and
 * a filter index. A stream index of -1 applies the values to every stream, and 0 to 7 picks one
 * stream: stream 0 lives in Bv9JHJlWTR and streams 1 to 7 in audioStreamEffects1 to
 * audioStreamEffects7. A filter index past the end of a stream's list is skipped rather than
 * rejected. Each method wraps its work in a catch-all, so any failure ends the call silently with
 * no return value or error.
 */
using System;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// Slave video edit control.
    /// </summary>
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Writes a gargle rate and waveform flag into one filter slot on one or all audio streams.
        /// NoInlining keeps the JIT from inlining the method, so it always runs as its own call
        /// frame.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_Gargle(int streamIndex, int id, int rateHz, bool waveFormTriangle)
        {
            // Everything below runs inside a catch-all that discards any exception, so a caller
            // gets no sign of a failed lookup or setter and cannot tell whether the values were
            // applied.
            try
            {
                // Negative indexes take a separate path. Only -1 is accepted, meaning all streams,
                // while -2 or lower returns without touching anything.
                if (streamIndex < 0)
                {
                    if (streamIndex != -1)
                    {
                        return;
                    }

                    // In the all-streams path each stream is checked on its own, so a stream with
                    // fewer filters is simply skipped. For example, with id 2, stream 0 holding
                    // three filters and stream 1 holding two, stream 0 is updated and stream 1 is
                    // not. The check is only an upper bound: a negative id passes it and reaches
                    // Filters_Get.
                    if (id < this.Bv9JHJlWTR.Filters_Count())
                    {
                        // Rate and waveform are set through two separate Filters_Get calls, and
                        // both calls use the same id.
                        this.Bv9JHJlWTR.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                        this.Bv9JHJlWTR.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                    }

                    // Streams are visited in order 0 to 7. If one of them throws, the catch ends
                    // the call, so earlier streams keep the new values and later ones keep the
                    // old.
                    if (id < this.audioStreamEffects1.Filters_Count())
                    {
                        this.audioStreamEffects1.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                        this.audioStreamEffects1.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                    }

                    if (id < this.audioStreamEffects2.Filters_Count())
                    {
                        this.audioStreamEffects2.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                        this.audioStreamEffects2.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                    }

                    if (id < this.audioStreamEffects3.Filters_Count())
                    {
                        this.audioStreamEffects3.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                        this.audioStreamEffects3.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                    }

                    if (id < this.audioStreamEffects4.Filters_Count())
                    {
                        this.audioStreamEffects4.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                        this.audioStreamEffects4.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                    }

                    if (id < this.audioStreamEffects5.Filters_Count())
                    {
                        this.audioStreamEffects5.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                        this.audioStreamEffects5.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                    }

                    if (id < this.audioStreamEffects6.Filters_Count())
                    {
                        this.audioStreamEffects6.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                        this.audioStreamEffects6.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                    }

                    if (id < this.audioStreamEffects7.Filters_Count())
                    {
                        this.audioStreamEffects7.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                        this.audioStreamEffects7.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                    }

                    // Returning here keeps the all-streams case from falling into the
                    // single-stream switch below.
                    return;
                }

                // Indexes 0 to 7 map to one stream each. The switch has no default, so 8 or above
                // matches nothing and the call changes nothing.
                switch (streamIndex)
                {
                    // Stream 0 is held in Bv9JHJlWTR, not in a numbered audioStreamEffects field,
                    // and is checked against its own filter count.
                    case 0:
                        if (id < this.Bv9JHJlWTR.Filters_Count())
                        {
                            this.Bv9JHJlWTR.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                            this.Bv9JHJlWTR.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                        }

                        break;
                    // Streams 1 to 7 each use the audioStreamEffects field with the same number,
                    // with the same upper-bound check on id.
                    case 1:
                        if (id < this.audioStreamEffects1.Filters_Count())
                        {
                            this.audioStreamEffects1.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                            this.audioStreamEffects1.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                        }

                        break;
                    case 2:
                        if (id < this.audioStreamEffects2.Filters_Count())
                        {
                            this.audioStreamEffects2.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                            this.audioStreamEffects2.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                        }

                        break;
                    case 3:
                        if (id < this.audioStreamEffects3.Filters_Count())
                        {
                            this.audioStreamEffects3.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                            this.audioStreamEffects3.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                        }

                        break;
                    case 4:
                        if (id < this.audioStreamEffects4.Filters_Count())
                        {
                            this.audioStreamEffects4.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                            this.audioStreamEffects4.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                        }

                        break;
                    case 5:
                        if (id < this.audioStreamEffects5.Filters_Count())
                        {
                            this.audioStreamEffects5.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                            this.audioStreamEffects5.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                        }

                        break;
                    case 6:
                        if (id < this.audioStreamEffects6.Filters_Count())
                        {
                            this.audioStreamEffects6.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                            this.audioStreamEffects6.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                        }

                        break;
                    case 7:
                        if (id < this.audioStreamEffects7.Filters_Count())
                        {
                            this.audioStreamEffects7.Filters_Get(id).DS_Gargle_RateHz = rateHz;
                            this.audioStreamEffects7.Filters_Get(id).DS_Gargle_WaveForm_Triangle = waveFormTriangle;
                        }

                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes bandwidth, center and gain into one filter slot on one or all streams, following
        /// the same index rules as Audio_Effects_DS_Gargle. The three floats are passed through
        /// unchanged, with no range check in this method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_DS_ParamEQ(int streamIndex, int id, float bandwidth, float center, float gain)
        {
            // As in the gargle method, any exception is swallowed and the call just returns.
            try
            {
                // A stream index of -1 means every stream, and any other negative value is ignored
                // without changing anything.
                if (streamIndex < 0)
                {
                    if (streamIndex != -1)
                    {
                        return;
                    }

                    // Each stream's filter count is read separately. A stream whose list has no
                    // slot at id is left alone while the other streams are still updated. For
                    // example, id 0 on a stream with an empty list is skipped, because 0 is not
                    // less than 0.
                    if (id < this.Bv9JHJlWTR.Filters_Count())
                    {
                        // The three values are written one at a time. If a setter throws partway,
                        // the filter can keep a new bandwidth alongside the old center and gain.
                        this.Bv9JHJlWTR.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                        this.Bv9JHJlWTR.Filters_Get(id).DS_ParamEQ_Center = center;
                        this.Bv9JHJlWTR.Filters_Get(id).DS_ParamEQ_Gain = gain;
                    }

                    // Same sequence for stream 1. A failure on an earlier stream means this and
                    // later streams are never reached.
                    if (id < this.audioStreamEffects1.Filters_Count())
                    {
                        this.audioStreamEffects1.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                        this.audioStreamEffects1.Filters_Get(id).DS_ParamEQ_Center = center;
                        this.audioStreamEffects1.Filters_Get(id).DS_ParamEQ_Gain = gain;
                    }

                    if (id < this.audioStreamEffects2.Filters_Count())
                    {
                        this.audioStreamEffects2.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                        this.audioStreamEffects2.Filters_Get(id).DS_ParamEQ_Center = center;
                        this.audioStreamEffects2.Filters_Get(id).DS_ParamEQ_Gain = gain;
                    }

                    if (id < this.audioStreamEffects3.Filters_Count())
                    {
                        this.audioStreamEffects3.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                        this.audioStreamEffects3.Filters_Get(id).DS_ParamEQ_Center = center;
                        this.audioStreamEffects3.Filters_Get(id).DS_ParamEQ_Gain = gain;
                    }

                    if (id < this.audioStreamEffects4.Filters_Count())
                    {
                        this.audioStreamEffects4.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                        this.audioStreamEffects4.Filters_Get(id).DS_ParamEQ_Center = center;
                        this.audioStreamEffects4.Filters_Get(id).DS_ParamEQ_Gain = gain;
                    }

                    if (id < this.audioStreamEffects5.Filters_Count())
                    {
                        this.audioStreamEffects5.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                        this.audioStreamEffects5.Filters_Get(id).DS_ParamEQ_Center = center;
                        this.audioStreamEffects5.Filters_Get(id).DS_ParamEQ_Gain = gain;
                    }

                    if (id < this.audioStreamEffects6.Filters_Count())
                    {
                        this.audioStreamEffects6.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                        this.audioStreamEffects6.Filters_Get(id).DS_ParamEQ_Center = center;
                        this.audioStreamEffects6.Filters_Get(id).DS_ParamEQ_Gain = gain;
                    }

                    if (id < this.audioStreamEffects7.Filters_Count())
                    {
                        this.audioStreamEffects7.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                        this.audioStreamEffects7.Filters_Get(id).DS_ParamEQ_Center = center;
                        this.audioStreamEffects7.Filters_Get(id).DS_ParamEQ_Gain = gain;
                    }

                    // Returning here keeps the all-streams case out of the switch below.
                    return;
                }

                // In the single-stream path, 0 to 7 each select one effects holder. Values above 7
                // match no case and change nothing.
                switch (streamIndex)
                {
                    case 0:
                        // A stream whose filter count is at or below id is skipped here too,
                        // without error, and the method returns normally.
                        if (id < this.Bv9JHJlWTR.Filters_Count())
                        {
                            this.Bv9JHJlWTR.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                            this.Bv9JHJlWTR.Filters_Get(id).DS_ParamEQ_Center = center;
                            this.Bv9JHJlWTR.Filters_Get(id).DS_ParamEQ_Gain = gain;
                        }

                        break;
                    case 1:
                        if (id < this.audioStreamEffects1.Filters_Count())
                        {
                            this.audioStreamEffects1.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                            this.audioStreamEffects1.Filters_Get(id).DS_ParamEQ_Center = center;
                            this.audioStreamEffects1.Filters_Get(id).DS_ParamEQ_Gain = gain;
                        }

                        break;
                    case 2:
                        if (id < this.audioStreamEffects2.Filters_Count())
                        {
                            this.audioStreamEffects2.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                            this.audioStreamEffects2.Filters_Get(id).DS_ParamEQ_Center = center;
                            this.audioStreamEffects2.Filters_Get(id).DS_ParamEQ_Gain = gain;
                        }

                        break;
                    case 3:
                        if (id < this.audioStreamEffects3.Filters_Count())
                        {
                            this.audioStreamEffects3.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                            this.audioStreamEffects3.Filters_Get(id).DS_ParamEQ_Center = center;
                            this.audioStreamEffects3.Filters_Get(id).DS_ParamEQ_Gain = gain;
                        }

                        break;
                    case 4:
                        if (id < this.audioStreamEffects4.Filters_Count())
                        {
                            this.audioStreamEffects4.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                            this.audioStreamEffects4.Filters_Get(id).DS_ParamEQ_Center = center;
                            this.audioStreamEffects4.Filters_Get(id).DS_ParamEQ_Gain = gain;
                        }

                        break;
                    case 5:
                        if (id < this.audioStreamEffects5.Filters_Count())
                        {
                            this.audioStreamEffects5.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                            this.audioStreamEffects5.Filters_Get(id).DS_ParamEQ_Center = center;
                            this.audioStreamEffects5.Filters_Get(id).DS_ParamEQ_Gain = gain;
                        }

                        break;
                    case 6:
                        if (id < this.audioStreamEffects6.Filters_Count())
                        {
                            this.audioStreamEffects6.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                            this.audioStreamEffects6.Filters_Get(id).DS_ParamEQ_Center = center;
                            this.audioStreamEffects6.Filters_Get(id).DS_ParamEQ_Gain = gain;
                        }

                        break;
                    // Stream 7 is the highest index either method handles. This case mirrors the
                    // others, using audioStreamEffects7.
                    case 7:
                        if (id < this.audioStreamEffects7.Filters_Count())
                        {
                            this.audioStreamEffects7.Filters_Get(id).DS_ParamEQ_Bandwidth = bandwidth;
                            this.audioStreamEffects7.Filters_Get(id).DS_ParamEQ_Center = center;
                            this.audioStreamEffects7.Filters_Get(id).DS_ParamEQ_Gain = gain;
                        }

                        break;
                }
            }
            catch
            {
            }
        }
    }
}
