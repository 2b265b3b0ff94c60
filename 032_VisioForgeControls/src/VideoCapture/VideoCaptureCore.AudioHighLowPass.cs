/*
 * Retunes existing high-pass and low-pass filters inside up to four audio effect chains held by
 * the capture core, without adding or removing filters. Both methods follow the same path. The
 * stream index picks one chain, or -1 picks all four in turn. The id is a position in that chain's
 * Filters list, and the filter there is changed only if its runtime type is exactly the expected
 * filter class. They read the shared processor fields and audioEffectsStreamsCount, so the chains
 * must already be built for a call to have any effect. Failures are logged and swallowed, and
 * callers get no result or error back.
 */
using System;
using VisioForge.MediaFramework.DSP;
using Serilog;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        /// <summary>
        /// Sets the cutoff and Separate flag on the Highpass at position id. Nothing happens, and
        /// nothing is reported, when the chain is null, id is too large, or the filter there is of
        /// another class. Example: with audioEffectsStreamsCount 2, streamIndex 1 updates
        /// audioEffectsProcessor2, while streamIndex 2 fails the guard and does nothing.
        /// </summary>
        public void Audio_Effects_HighPass(int streamIndex, int id, int cutOff, bool separate)
        {
            // Any exception from the indexer, the cast or SetCutoff ends the whole call here, so
            // chains not yet reached are left untouched.
            try
            {
                // -1 passes whatever audioEffectsStreamsCount holds. Any other negative index also passes this
                // test but matches no case, so it does nothing. Indices from 4 up match no case
                // either.
                if (streamIndex < this.audioEffectsStreamsCount || streamIndex == -1)
                {
                    switch (streamIndex)
                    {
                        // Each of the four chains is checked on its own, in order from
                        // audioEffectsProcessor to audioEffectsProcessor4. A null chain or a list
                        // too short for id only skips that chain. If one chain throws, chains
                        // before it keep their new settings and those after it keep their old
                        // ones.
                        case -1:
                            if (this.audioEffectsProcessor != null)
                            {
                                // Only the upper bound is checked. A negative id reaches the
                                // indexer, and whatever that throws is caught and logged below.
                                if (id < this.audioEffectsProcessor.Filters.Count)
                                {
                                    // Exact type equality rather than an is test, so a subclass of
                                    // Highpass at this position is left unchanged.
                                    if (this.audioEffectsProcessor.Filters[id].GetType() == typeof(Highpass))
                                    {
                                        ((Highpass)this.audioEffectsProcessor.Filters[id]).SetCutoff((uint)cutOff);
                                        ((Highpass)this.audioEffectsProcessor.Filters[id]).Separate = separate;
                                    }
                                }
                            }

                            // The second chain is reached even when the first was null or skipped.
                            if (this.audioEffectsProcessor2 != null)
                            {
                                if (id < this.audioEffectsProcessor2.Filters.Count)
                                {
                                    if (this.audioEffectsProcessor2.Filters[id].GetType() == typeof(Highpass))
                                    {
                                        ((Highpass)this.audioEffectsProcessor2.Filters[id]).SetCutoff((uint)cutOff);
                                        ((Highpass)this.audioEffectsProcessor2.Filters[id]).Separate = separate;
                                    }
                                }
                            }
                            if (this.audioEffectsProcessor3 != null)
                            {
                                if (id < this.audioEffectsProcessor3.Filters.Count)
                                {
                                    if (this.audioEffectsProcessor3.Filters[id].GetType() == typeof(Highpass))
                                    {
                                        ((Highpass)this.audioEffectsProcessor3.Filters[id]).SetCutoff((uint)cutOff);
                                        ((Highpass)this.audioEffectsProcessor3.Filters[id]).Separate = separate;
                                    }
                                }
                            }
                            // Same checks as the nested form above, joined with a short-circuit
                            // &&, so Filters is never read on a null chain.
                            if (this.audioEffectsProcessor4 != null && id < this.audioEffectsProcessor4.Filters.Count)
                            {
                                if (this.audioEffectsProcessor4.Filters[id].GetType() == typeof(Highpass))
                                {
                                    ((Highpass)this.audioEffectsProcessor4.Filters[id]).SetCutoff((uint)cutOff);
                                    ((Highpass)this.audioEffectsProcessor4.Filters[id]).Separate = separate;
                                }
                            }
                            break;
                        // Indices 0 to 3 each select a single chain, but only if the index is also
                        // below audioEffectsStreamsCount.
                        case 0:
                            // Stream 0 maps to audioEffectsProcessor with no suffix, stream 1 to
                            // audioEffectsProcessor2, and so on. The digit in the field name is
                            // one above the stream index.
                            if (this.audioEffectsProcessor != null && id < this.audioEffectsProcessor.Filters.Count)
                            {
                                // SetCutoff runs before Separate is set, so if it throws, Separate
                                // keeps its old value. cutOff is cast to uint, and in C#'s default
                                // unchecked context a negative value wraps, so -1 arrives as
                                // 4294967295.
                                if (this.audioEffectsProcessor.Filters[id].GetType() == typeof(Highpass))
                                {
                                    ((Highpass)this.audioEffectsProcessor.Filters[id]).SetCutoff((uint)cutOff);
                                    ((Highpass)this.audioEffectsProcessor.Filters[id]).Separate = separate;
                                }
                            }
                            break;
                        case 1:
                            if (this.audioEffectsProcessor2 != null && id < this.audioEffectsProcessor2.Filters.Count)
                            {
                                if (this.audioEffectsProcessor2.Filters[id].GetType() == typeof(Highpass))
                                {
                                    ((Highpass)this.audioEffectsProcessor2.Filters[id]).SetCutoff((uint)cutOff);
                                    ((Highpass)this.audioEffectsProcessor2.Filters[id]).Separate = separate;
                                }
                            }
                            break;
                        case 2:
                            if (this.audioEffectsProcessor3 != null && id < this.audioEffectsProcessor3.Filters.Count)
                            {
                                if (this.audioEffectsProcessor3.Filters[id].GetType() == typeof(Highpass))
                                {
                                    ((Highpass)this.audioEffectsProcessor3.Filters[id]).SetCutoff((uint)cutOff);
                                    ((Highpass)this.audioEffectsProcessor3.Filters[id]).Separate = separate;
                                }
                            }
                            break;
                        case 3:
                            // Stream 3 is the highest index handled, and it reaches here only when
                            // audioEffectsStreamsCount is at least 4.
                            if (this.audioEffectsProcessor4 != null && id < this.audioEffectsProcessor4.Filters.Count)
                            {
                                if (this.audioEffectsProcessor4.Filters[id].GetType() == typeof(Highpass))
                                {
                                    ((Highpass)this.audioEffectsProcessor4.Filters[id]).SetCutoff((uint)cutOff);
                                    ((Highpass)this.audioEffectsProcessor4.Filters[id]).Separate = separate;
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                // The logger field is read once into a local, so the null test and the call use
                // the same instance.
                ILogger logger = this.logger;
                if (logger != null)
                {
                    // The exception's message is passed as the Serilog message template and the
                    // exception itself as its property value. Nothing is rethrown, so the method
                    // returns normally after a failure.
                    logger.Error<Exception>(exception.Message, exception);
                }
            }
        }

        /// <summary>
        /// Mirror of Audio_Effects_HighPass for Lowpass filters, with the same guard,
        /// stream-to-chain mapping and silent skips. It differs only in the class it matches and
        /// casts to, so a rule changed in one method has to be changed in the other to keep them
        /// consistent.
        /// </summary>
        public void Audio_Effects_LowPass(int streamIndex, int id, int cutOff, bool separate)
        {
            try
            {
                // Same guard as the high-pass method: -1 always passes, 0 to 3 pass only below
                // audioEffectsStreamsCount, and other values do nothing.
                if (streamIndex < this.audioEffectsStreamsCount || streamIndex == -1)
                {
                    switch (streamIndex)
                    {
                        // All-chains case. A Lowpass at position id in one chain and some other
                        // filter at id in another gives a partial update, with only the matching
                        // chains changed.
                        case -1:
                            if (this.audioEffectsProcessor != null)
                            {
                                if (id < this.audioEffectsProcessor.Filters.Count)
                                {
                                    // Exact type match only, so a Highpass at this position is
                                    // ignored and calling the wrong method for an id is a silent
                                    // no-op.
                                    if (this.audioEffectsProcessor.Filters[id].GetType() == typeof(Lowpass))
                                    {
                                        ((Lowpass)this.audioEffectsProcessor.Filters[id]).SetCutoff((uint)cutOff);
                                        ((Lowpass)this.audioEffectsProcessor.Filters[id]).Separate = separate;
                                    }
                                }
                            }
                            // The short-circuit && keeps Filters.Count from being read when this
                            // chain is null.
                            if (this.audioEffectsProcessor2 != null && id < this.audioEffectsProcessor2.Filters.Count)
                            {
                                if (this.audioEffectsProcessor2.Filters[id].GetType() == typeof(Lowpass))
                                {
                                    ((Lowpass)this.audioEffectsProcessor2.Filters[id]).SetCutoff((uint)cutOff);
                                    ((Lowpass)this.audioEffectsProcessor2.Filters[id]).Separate = separate;
                                }
                            }
                            if (this.audioEffectsProcessor3 != null && id < this.audioEffectsProcessor3.Filters.Count)
                            {
                                if (this.audioEffectsProcessor3.Filters[id].GetType() == typeof(Lowpass))
                                {
                                    ((Lowpass)this.audioEffectsProcessor3.Filters[id]).SetCutoff((uint)cutOff);
                                    ((Lowpass)this.audioEffectsProcessor3.Filters[id]).Separate = separate;
                                }
                            }
                            if (this.audioEffectsProcessor4 != null && id < this.audioEffectsProcessor4.Filters.Count)
                            {
                                if (this.audioEffectsProcessor4.Filters[id].GetType() == typeof(Lowpass))
                                {
                                    ((Lowpass)this.audioEffectsProcessor4.Filters[id]).SetCutoff((uint)cutOff);
                                    ((Lowpass)this.audioEffectsProcessor4.Filters[id]).Separate = separate;
                                }
                            }
                            break;
                        // Single-chain cases touch only one processor field. When
                        // audioEffectsStreamsCount is 0, even streamIndex 0 was already rejected
                        // by the guard and never reaches here.
                        case 0:
                            if (this.audioEffectsProcessor != null && id < this.audioEffectsProcessor.Filters.Count)
                            {
                                if (this.audioEffectsProcessor.Filters[id].GetType() == typeof(Lowpass))
                                {
                                    ((Lowpass)this.audioEffectsProcessor.Filters[id]).SetCutoff((uint)cutOff);
                                    ((Lowpass)this.audioEffectsProcessor.Filters[id]).Separate = separate;
                                }
                            }
                            break;
                        case 1:
                            if (this.audioEffectsProcessor2 != null && id < this.audioEffectsProcessor2.Filters.Count)
                            {
                                if (this.audioEffectsProcessor2.Filters[id].GetType() == typeof(Lowpass))
                                {
                                    ((Lowpass)this.audioEffectsProcessor2.Filters[id]).SetCutoff((uint)cutOff);
                                    ((Lowpass)this.audioEffectsProcessor2.Filters[id]).Separate = separate;
                                }
                            }
                            break;
                        case 2:
                            if (this.audioEffectsProcessor3 != null && id < this.audioEffectsProcessor3.Filters.Count)
                            {
                                if (this.audioEffectsProcessor3.Filters[id].GetType() == typeof(Lowpass))
                                {
                                    ((Lowpass)this.audioEffectsProcessor3.Filters[id]).SetCutoff((uint)cutOff);
                                    ((Lowpass)this.audioEffectsProcessor3.Filters[id]).Separate = separate;
                                }
                            }
                            break;
                        case 3:
                            // Reached only when audioEffectsStreamsCount is at least 4, since 3
                            // must be below it.
                            if (this.audioEffectsProcessor4 != null && id < this.audioEffectsProcessor4.Filters.Count)
                            {
                                if (this.audioEffectsProcessor4.Filters[id].GetType() == typeof(Lowpass))
                                {
                                    ((Lowpass)this.audioEffectsProcessor4.Filters[id]).SetCutoff((uint)cutOff);
                                    ((Lowpass)this.audioEffectsProcessor4.Filters[id]).Separate = separate;
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                // Same logging path as the high-pass method, so the caller cannot tell a failed
                // update from a skipped one.
                ILogger logger = this.logger;
                if (logger != null)
                {
                    logger.Error<Exception>(exception.Message, exception);
                }
            }
        }
    }
}
