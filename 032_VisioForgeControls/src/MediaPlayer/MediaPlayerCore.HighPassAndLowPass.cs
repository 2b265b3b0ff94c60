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
        /// Sets the cutoff and the separate flag of the high-pass filter at position id in one
        /// audio processor, or in all four when streamIndex is -1. Failures are logged and never
        /// thrown to the caller.
        /// </summary>
        public void Audio_Effects_HighPass(int streamIndex, int id, int cutOff, bool separate)
        {
            // Any exception, even one raised partway through the all-streams pass, lands in the
            // catch below. Processors already updated stay updated, and the ones after it are
            // skipped.
            try
            {
                // Only -1 or an index below KqyqiWAe9D gets through. Anything else returns without
                // effect or log. Only 0 to 3 have a branch below, so a larger index that passes
                // this check also changes nothing.
                if (streamIndex == -1 || (streamIndex >= 0 && streamIndex < KqyqiWAe9D))
                {
                    // All-streams mode checks each processor on its own. A missing processor, or
                    // one with fewer filters, is skipped while the others are still set.
                    if (streamIndex == -1)
                    {
                        // A null processor is skipped without logging.
                        if (this.OxdqvSxWYK != null)
                        {
                            // Only the upper bound of id is checked here. A negative id reaches
                            // the indexer, and anything it throws goes to the catch.
                            if (id < this.OxdqvSxWYK.Filters.Count)
                            {
                                // Exact type match: a subclass of Highpass, or any other filter at
                                // this position, is left untouched without a log. In the default
                                // unchecked context, (uint)cutOff turns a negative value into a
                                // large one, e.g. -1 becomes 4294967295. SetCutoff runs before
                                // Separate, so if it throws, the flag keeps its old value.
                                if (this.OxdqvSxWYK.Filters[id].GetType() == typeof(Highpass))
                                {
                                    ((Highpass)this.OxdqvSxWYK.Filters[id]).SetCutoff((uint)cutOff);
                                    ((Highpass)this.OxdqvSxWYK.Filters[id]).Separate = separate;
                                }
                            }
                        }
                        if (this.tsaqOjyQbf != null)
                        {
                            if (id < this.tsaqOjyQbf.Filters.Count)
                            {
                                if (this.tsaqOjyQbf.Filters[id].GetType() == typeof(Highpass))
                                {
                                    ((Highpass)this.tsaqOjyQbf.Filters[id]).SetCutoff((uint)cutOff);
                                    ((Highpass)this.tsaqOjyQbf.Filters[id]).Separate = separate;
                                }
                            }
                        }
                        if (this.KNcqjApA2O != null)
                        {
                            if (id < this.KNcqjApA2O.Filters.Count)
                            {
                                if (this.KNcqjApA2O.Filters[id].GetType() == typeof(Highpass))
                                {
                                    ((Highpass)this.KNcqjApA2O.Filters[id]).SetCutoff((uint)cutOff);
                                    ((Highpass)this.KNcqjApA2O.Filters[id]).Separate = separate;
                                }
                            }
                        }
                        if (this.kkxqPVpEkt != null)
                        {
                            if (id < this.kkxqPVpEkt.Filters.Count)
                            {
                                if (this.kkxqPVpEkt.Filters[id].GetType() == typeof(Highpass))
                                {
                                    ((Highpass)this.kkxqPVpEkt.Filters[id]).SetCutoff((uint)cutOff);
                                    ((Highpass)this.kkxqPVpEkt.Filters[id]).Separate = separate;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Each index maps to one fixed processor. 0, 1, 2 and 3 follow the same
                        // order as the all-streams pass above.
                        if (streamIndex == 0)
                        {
                            if (this.OxdqvSxWYK != null)
                            {
                                if (id < this.OxdqvSxWYK.Filters.Count)
                                {
                                    if (this.OxdqvSxWYK.Filters[id].GetType() == typeof(Highpass))
                                    {
                                        ((Highpass)this.OxdqvSxWYK.Filters[id]).SetCutoff((uint)cutOff);
                                        ((Highpass)this.OxdqvSxWYK.Filters[id]).Separate = separate;
                                    }
                                }
                            }
                        }
                        else if (streamIndex == 1)
                        {
                            if (this.tsaqOjyQbf != null)
                            {
                                if (id < this.tsaqOjyQbf.Filters.Count)
                                {
                                    if (this.tsaqOjyQbf.Filters[id].GetType() == typeof(Highpass))
                                    {
                                        ((Highpass)this.tsaqOjyQbf.Filters[id]).SetCutoff((uint)cutOff);
                                        ((Highpass)this.tsaqOjyQbf.Filters[id]).Separate = separate;
                                    }
                                }
                            }
                        }
                        else if (streamIndex == 2)
                        {
                            if (this.KNcqjApA2O != null)
                            {
                                if (id < this.KNcqjApA2O.Filters.Count)
                                {
                                    if (this.KNcqjApA2O.Filters[id].GetType() == typeof(Highpass))
                                    {
                                        ((Highpass)this.KNcqjApA2O.Filters[id]).SetCutoff((uint)cutOff);
                                        ((Highpass)this.KNcqjApA2O.Filters[id]).Separate = separate;
                                    }
                                }
                            }
                        }
                        else if (streamIndex == 3)
                        {
                            if (this.kkxqPVpEkt != null)
                            {
                                if (id < this.kkxqPVpEkt.Filters.Count)
                                {
                                    if (this.kkxqPVpEkt.Filters[id].GetType() == typeof(Highpass))
                                    {
                                        ((Highpass)this.kkxqPVpEkt.Filters[id]).SetCutoff((uint)cutOff);
                                        ((Highpass)this.kkxqPVpEkt.Filters[id]).Separate = separate;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // With no logger the exception is dropped, and the caller gets no sign of failure.
                if (this.Logger != null)
                {
                    Logger.Error(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Low-pass counterpart of Audio_Effects_HighPass. It keeps the same stream rules, bounds
        /// check, exact type match, cast, step order and logging.
        /// </summary>
        public void Audio_Effects_LowPass(int streamIndex, int id, int cutOff, bool separate)
        {
            try
            {
                // -1 targets all four processors. Indexes 0 to 3 pass only while below KqyqiWAe9D,
                // and any other value is ignored without a log.
                if (streamIndex == -1 || (streamIndex >= 0 && streamIndex < KqyqiWAe9D))
                {
                    if (streamIndex == -1)
                    {
                        // In all-streams mode one processor throwing stops the pass. The ones
                        // before it keep their new settings.
                        if (this.OxdqvSxWYK != null)
                        {
                            if (id < this.OxdqvSxWYK.Filters.Count)
                            {
                                // Exact type match against Lowpass. A filter of any other type at
                                // position id, including a subclass, is left as is.
                                if (this.OxdqvSxWYK.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Lowpass))
                                {
                                    ((VisioForge.MediaFramework.DSP.Lowpass)this.OxdqvSxWYK.Filters[id]).SetCutoff((uint)cutOff);
                                    ((VisioForge.MediaFramework.DSP.Lowpass)this.OxdqvSxWYK.Filters[id]).Separate = separate;
                                }
                            }
                        }
                        if (this.tsaqOjyQbf != null)
                        {
                            if (id < this.tsaqOjyQbf.Filters.Count)
                            {
                                if (this.tsaqOjyQbf.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Lowpass))
                                {
                                    ((VisioForge.MediaFramework.DSP.Lowpass)this.tsaqOjyQbf.Filters[id]).SetCutoff((uint)cutOff);
                                    ((VisioForge.MediaFramework.DSP.Lowpass)this.tsaqOjyQbf.Filters[id]).Separate = separate;
                                }
                            }
                        }
                        if (this.KNcqjApA2O != null)
                        {
                            if (id < this.KNcqjApA2O.Filters.Count)
                            {
                                if (this.KNcqjApA2O.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Lowpass))
                                {
                                    ((VisioForge.MediaFramework.DSP.Lowpass)this.KNcqjApA2O.Filters[id]).SetCutoff((uint)cutOff);
                                    ((VisioForge.MediaFramework.DSP.Lowpass)this.KNcqjApA2O.Filters[id]).Separate = separate;
                                }
                            }
                        }
                        if (this.kkxqPVpEkt != null)
                        {
                            if (id < this.kkxqPVpEkt.Filters.Count)
                            {
                                if (this.kkxqPVpEkt.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Lowpass))
                                {
                                    ((VisioForge.MediaFramework.DSP.Lowpass)this.kkxqPVpEkt.Filters[id]).SetCutoff((uint)cutOff);
                                    ((VisioForge.MediaFramework.DSP.Lowpass)this.kkxqPVpEkt.Filters[id]).Separate = separate;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (streamIndex == 0)
                        {
                            if (this.OxdqvSxWYK != null)
                            {
                                if (id < this.OxdqvSxWYK.Filters.Count)
                                {
                                    if (this.OxdqvSxWYK.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Lowpass))
                                    {
                                        ((VisioForge.MediaFramework.DSP.Lowpass)this.OxdqvSxWYK.Filters[id]).SetCutoff((uint)cutOff);
                                        ((VisioForge.MediaFramework.DSP.Lowpass)this.OxdqvSxWYK.Filters[id]).Separate = separate;
                                    }
                                }
                            }
                        }
                        else if (streamIndex == 1)
                        {
                            if (this.tsaqOjyQbf != null)
                            {
                                if (id < this.tsaqOjyQbf.Filters.Count)
                                {
                                    if (this.tsaqOjyQbf.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Lowpass))
                                    {
                                        ((VisioForge.MediaFramework.DSP.Lowpass)this.tsaqOjyQbf.Filters[id]).SetCutoff((uint)cutOff);
                                        ((VisioForge.MediaFramework.DSP.Lowpass)this.tsaqOjyQbf.Filters[id]).Separate = separate;
                                    }
                                }
                            }
                        }
                        else if (streamIndex == 2)
                        {
                            if (this.KNcqjApA2O != null)
                            {
                                if (id < this.KNcqjApA2O.Filters.Count)
                                {
                                    if (this.KNcqjApA2O.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Lowpass))
                                    {
                                        ((VisioForge.MediaFramework.DSP.Lowpass)this.KNcqjApA2O.Filters[id]).SetCutoff((uint)cutOff);
                                        ((VisioForge.MediaFramework.DSP.Lowpass)this.KNcqjApA2O.Filters[id]).Separate = separate;
                                    }
                                }
                            }
                        }
                        else if (streamIndex == 3)
                        {
                            if (this.kkxqPVpEkt != null)
                            {
                                if (id < this.kkxqPVpEkt.Filters.Count)
                                {
                                    if (this.kkxqPVpEkt.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Lowpass))
                                    {
                                        ((VisioForge.MediaFramework.DSP.Lowpass)this.kkxqPVpEkt.Filters[id]).SetCutoff((uint)cutOff);
                                        ((VisioForge.MediaFramework.DSP.Lowpass)this.kkxqPVpEkt.Filters[id]).Separate = separate;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // With no logger the exception is dropped silently.
                if (this.Logger != null)
                {
                    Logger.Error(ex.Message, ex);
                }
            }
        }
    }
}
