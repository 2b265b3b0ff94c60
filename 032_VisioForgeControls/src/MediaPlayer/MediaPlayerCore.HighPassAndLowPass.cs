/*
 * Changes the cutoff and the Separate flag of high-pass and low-pass filters that already sit in
 * the audio processing chains held in the fields audioProcessor0 to audioProcessor3. Both methods
 * work the same way. The stream index picks one processor, or all four when it is -1, and id picks
 * a position in that processor's Filters list. The filter at that position is changed only if its
 * runtime type is exactly the expected class, and nothing is added, removed or created, so a
 * filter must already be at that position for a call to have any effect. Exceptions raised inside
 * are caught and handed to Logger when one is set, so they do not reach the caller.
 */
using System;

using VisioForge.MediaFramework.DSP;
namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// MediaPlayer control.
    /// </summary>
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        /// <summary>
        /// Sets the cutoff and Separate on the Highpass filter at position id for the chosen
        /// stream, or on every present processor when streamIndex is -1. The call does nothing when
        /// the processor is null, when id is at or past Filters.Count, or when the entry is another
        /// filter type. cutOff is cast to uint, so in the default unchecked context -1 arrives as
        /// 4294967295.
        /// </summary>
        public void Audio_Effects_HighPass(int streamIndex, int id, int cutOff, bool separate)
        {
            // One try block covers all four processors, so an exception on one stops the rest.
            // With streamIndex -1, if processor 1 throws, processor 0 keeps its new settings while
            // processors 2 and 3 stay untouched.
            try
            {
                // Only -1 or an index below totalAudioStreams gets through. Anything else returns without
                // effect or log. Only 0 to 3 have a branch below, so a larger index that passes
                // this check also changes nothing.
                if (streamIndex == -1 || (streamIndex >= 0 && streamIndex < totalAudioStreams))
                {
                    // With -1 the four processors are visited in order 0 to 3 and
                    // totalAudioStreams is not consulted, so any non-null processor is updated
                    // even if it lies past the stream count.
                    if (streamIndex == -1)
                    {
                        if (this.audioProcessor0 != null)
                        {
                            // Only the upper bound is tested, so a negative id reaches the
                            // indexer, and whatever that throws is caught and logged below.
                            if (id < this.audioProcessor0.Filters.Count)
                            {
                                // The exact type comparison skips a subclass of Highpass at this
                                // slot, and a null entry makes GetType throw a
                                // NullReferenceException that ends in the catch block. SetCutoff
                                // runs first, so if it throws, Separate keeps its old value.
                                if (this.audioProcessor0.Filters[id].GetType() == typeof(Highpass))
                                {
                                    ((Highpass)this.audioProcessor0.Filters[id]).SetCutoff((uint)cutOff);
                                    ((Highpass)this.audioProcessor0.Filters[id]).Separate = separate;
                                }
                            }
                        }
                        // Each processor block is independent, so a processor with fewer filters
                        // just skips an id it does not hold. For example, id 2 changes processor 0
                        // when it holds three filters but skips processor 1 when it holds two, as
                        // long as the type matches.
                        if (this.audioProcessor1 != null)
                        {
                            if (id < this.audioProcessor1.Filters.Count)
                            {
                                if (this.audioProcessor1.Filters[id].GetType() == typeof(Highpass))
                                {
                                    ((Highpass)this.audioProcessor1.Filters[id]).SetCutoff((uint)cutOff);
                                    ((Highpass)this.audioProcessor1.Filters[id]).Separate = separate;
                                }
                            }
                        }
                        if (this.audioProcessor2 != null)
                        {
                            if (id < this.audioProcessor2.Filters.Count)
                            {
                                if (this.audioProcessor2.Filters[id].GetType() == typeof(Highpass))
                                {
                                    ((Highpass)this.audioProcessor2.Filters[id]).SetCutoff((uint)cutOff);
                                    ((Highpass)this.audioProcessor2.Filters[id]).Separate = separate;
                                }
                            }
                        }
                        if (this.audioProcessor3 != null)
                        {
                            if (id < this.audioProcessor3.Filters.Count)
                            {
                                if (this.audioProcessor3.Filters[id].GetType() == typeof(Highpass))
                                {
                                    ((Highpass)this.audioProcessor3.Filters[id]).SetCutoff((uint)cutOff);
                                    ((Highpass)this.audioProcessor3.Filters[id]).Separate = separate;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Each explicit index touches only its own processor. The range check
                        // above already compared it with totalAudioStreams, so when
                        // totalAudioStreams is 2, an index of 3 never reaches this chain.
                        if (streamIndex == 0)
                        {
                            if (this.audioProcessor0 != null)
                            {
                                if (id < this.audioProcessor0.Filters.Count)
                                {
                                    if (this.audioProcessor0.Filters[id].GetType() == typeof(Highpass))
                                    {
                                        ((Highpass)this.audioProcessor0.Filters[id]).SetCutoff((uint)cutOff);
                                        ((Highpass)this.audioProcessor0.Filters[id]).Separate = separate;
                                    }
                                }
                            }
                        }
                        else if (streamIndex == 1)
                        {
                            if (this.audioProcessor1 != null)
                            {
                                if (id < this.audioProcessor1.Filters.Count)
                                {
                                    if (this.audioProcessor1.Filters[id].GetType() == typeof(Highpass))
                                    {
                                        ((Highpass)this.audioProcessor1.Filters[id]).SetCutoff((uint)cutOff);
                                        ((Highpass)this.audioProcessor1.Filters[id]).Separate = separate;
                                    }
                                }
                            }
                        }
                        else if (streamIndex == 2)
                        {
                            if (this.audioProcessor2 != null)
                            {
                                if (id < this.audioProcessor2.Filters.Count)
                                {
                                    if (this.audioProcessor2.Filters[id].GetType() == typeof(Highpass))
                                    {
                                        ((Highpass)this.audioProcessor2.Filters[id]).SetCutoff((uint)cutOff);
                                        ((Highpass)this.audioProcessor2.Filters[id]).Separate = separate;
                                    }
                                }
                            }
                        }
                        else if (streamIndex == 3)
                        {
                            if (this.audioProcessor3 != null)
                            {
                                if (id < this.audioProcessor3.Filters.Count)
                                {
                                    if (this.audioProcessor3.Filters[id].GetType() == typeof(Highpass))
                                    {
                                        ((Highpass)this.audioProcessor3.Filters[id]).SetCutoff((uint)cutOff);
                                        ((Highpass)this.audioProcessor3.Filters[id]).Separate = separate;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging is optional. With no Logger the exception is dropped and the call
                // returns as if it had succeeded.
                if (this.Logger != null)
                {
                    Logger.Error(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Works like Audio_Effects_HighPass but for Lowpass filters: the same stream selection,
        /// the same id bound, the same exact-type test and the same cutoff-then-Separate order,
        /// with the class named by its full namespace. A stream can hold a high-pass and a low-pass
        /// filter at different ids, and each method changes only the type it expects, so passing a
        /// high-pass id here changes nothing.
        /// </summary>
        public void Audio_Effects_LowPass(int streamIndex, int id, int cutOff, bool separate)
        {
            // As in the high-pass method, one try covers all four processors, so a throw partway
            // through a -1 call leaves the earlier processors changed and the later ones as they
            // were.
            try
            {
                // -1 targets all four processors. Indexes 0 to 3 pass only while below totalAudioStreams,
                // and any other value is ignored without a log.
                if (streamIndex == -1 || (streamIndex >= 0 && streamIndex < totalAudioStreams))
                {
                    // Every non-null processor is updated here, whatever totalAudioStreams holds.
                    if (streamIndex == -1)
                    {
                        if (this.audioProcessor0 != null)
                        {
                            // A negative id passes this bound and fails at the indexer, landing in
                            // the catch below.
                            if (id < this.audioProcessor0.Filters.Count)
                            {
                                // Only an exact Lowpass match is changed, so a derived type or a
                                // Highpass at the same id is left alone, and a null entry throws
                                // into the catch. If SetCutoff throws, the Separate assignment
                                // after it does not run.
                                if (this.audioProcessor0.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Lowpass))
                                {
                                    ((VisioForge.MediaFramework.DSP.Lowpass)this.audioProcessor0.Filters[id]).SetCutoff((uint)cutOff);
                                    ((VisioForge.MediaFramework.DSP.Lowpass)this.audioProcessor0.Filters[id]).Separate = separate;
                                }
                            }
                        }
                        if (this.audioProcessor1 != null)
                        {
                            if (id < this.audioProcessor1.Filters.Count)
                            {
                                if (this.audioProcessor1.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Lowpass))
                                {
                                    ((VisioForge.MediaFramework.DSP.Lowpass)this.audioProcessor1.Filters[id]).SetCutoff((uint)cutOff);
                                    ((VisioForge.MediaFramework.DSP.Lowpass)this.audioProcessor1.Filters[id]).Separate = separate;
                                }
                            }
                        }
                        if (this.audioProcessor2 != null)
                        {
                            if (id < this.audioProcessor2.Filters.Count)
                            {
                                if (this.audioProcessor2.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Lowpass))
                                {
                                    ((VisioForge.MediaFramework.DSP.Lowpass)this.audioProcessor2.Filters[id]).SetCutoff((uint)cutOff);
                                    ((VisioForge.MediaFramework.DSP.Lowpass)this.audioProcessor2.Filters[id]).Separate = separate;
                                }
                            }
                        }
                        if (this.audioProcessor3 != null)
                        {
                            if (id < this.audioProcessor3.Filters.Count)
                            {
                                if (this.audioProcessor3.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Lowpass))
                                {
                                    ((VisioForge.MediaFramework.DSP.Lowpass)this.audioProcessor3.Filters[id]).SetCutoff((uint)cutOff);
                                    ((VisioForge.MediaFramework.DSP.Lowpass)this.audioProcessor3.Filters[id]).Separate = separate;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Indexes 0 to 3 each map to the processor field with the same digit.
                        if (streamIndex == 0)
                        {
                            if (this.audioProcessor0 != null)
                            {
                                if (id < this.audioProcessor0.Filters.Count)
                                {
                                    if (this.audioProcessor0.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Lowpass))
                                    {
                                        ((VisioForge.MediaFramework.DSP.Lowpass)this.audioProcessor0.Filters[id]).SetCutoff((uint)cutOff);
                                        ((VisioForge.MediaFramework.DSP.Lowpass)this.audioProcessor0.Filters[id]).Separate = separate;
                                    }
                                }
                            }
                        }
                        else if (streamIndex == 1)
                        {
                            if (this.audioProcessor1 != null)
                            {
                                if (id < this.audioProcessor1.Filters.Count)
                                {
                                    if (this.audioProcessor1.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Lowpass))
                                    {
                                        ((VisioForge.MediaFramework.DSP.Lowpass)this.audioProcessor1.Filters[id]).SetCutoff((uint)cutOff);
                                        ((VisioForge.MediaFramework.DSP.Lowpass)this.audioProcessor1.Filters[id]).Separate = separate;
                                    }
                                }
                            }
                        }
                        else if (streamIndex == 2)
                        {
                            if (this.audioProcessor2 != null)
                            {
                                if (id < this.audioProcessor2.Filters.Count)
                                {
                                    if (this.audioProcessor2.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Lowpass))
                                    {
                                        ((VisioForge.MediaFramework.DSP.Lowpass)this.audioProcessor2.Filters[id]).SetCutoff((uint)cutOff);
                                        ((VisioForge.MediaFramework.DSP.Lowpass)this.audioProcessor2.Filters[id]).Separate = separate;
                                    }
                                }
                            }
                        }
                        else if (streamIndex == 3)
                        {
                            if (this.audioProcessor3 != null)
                            {
                                if (id < this.audioProcessor3.Filters.Count)
                                {
                                    // The same three guards apply as in every branch: the
                                    // processor is present, id is below Count, and the type is
                                    // exactly Lowpass.
                                    if (this.audioProcessor3.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Lowpass))
                                    {
                                        ((VisioForge.MediaFramework.DSP.Lowpass)this.audioProcessor3.Filters[id]).SetCutoff((uint)cutOff);
                                        ((VisioForge.MediaFramework.DSP.Lowpass)this.audioProcessor3.Filters[id]).Separate = separate;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Without a Logger the exception is discarded, so a failed call and a successful
                // one look the same to the caller.
                if (this.Logger != null)
                {
                    Logger.Error(ex.Message, ex);
                }
            }
        }
    }
}
