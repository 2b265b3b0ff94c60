#pragma warning disable CS0618

namespace VisioForge.Controls.MediaPlayer
{
    #region References

    using System;
    using System.IO;
    using System.Security;
    using System.Windows.Forms;

    using VisioForge.MediaFramework.DSP;
    using VisioForge.Shared.MediaFoundation;
    using VisioForge.Types;
    using VisioForge.Types.OutputFormat;
    using Serilog;

    #endregion

    /// <summary>
    /// MediaPlayerX Core Engine (for custom controls development).
    /// </summary>
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        #region Members - Public

        /// <summary>
        /// Sets the phaser effect parameters.
        /// </summary>
        /// <param name="streamIndex">Stream index</param>
        /// <param name="id">Filter id</param>
        /// <param name="depth">Depth</param>
        /// <param name="dryWetRatio">Dry-Wet ratio</param>
        /// <param name="feedback">Feedback</param>
        /// <param name="frequency">Frequency</param>
        /// <param name="separate">Separate</param>
        /// <param name="stages">Stages</param>
        /// <param name="startPhase">Start phase</param>
        public void Audio_Effects_Phaser(
            int streamIndex,
            int id,
            byte depth,
            byte dryWetRatio,
            byte feedback,
            float frequency,
            bool separate,
            byte stages,
            float startPhase)
        {
            // The call never throws to the caller. Any exception from a setter or a cast is caught
            // below.
            try
            {
                // Only an index below KqyqiWAe9D reaches the switch, and -1 is held back for the
                // all-streams branch. An index at or above KqyqiWAe9D, or one the switch has no
                // case for (such as -2 or 4), changes nothing and raises no error.
                if (streamIndex < KqyqiWAe9D
                    && streamIndex != -1)
                {
                    // Each case holds the same check-then-set steps for one of the four streams. A
                    // change to the parameters must be made in all four cases and in the -1
                    // branch.
                    switch (streamIndex)
                    {
                        case 0:
                            // No filter chain for this stream means nothing to set. The break
                            // leaves the switch, not just the if.
                            if (OxdqvSxWYK == null)
                            {
                                break;
                            }

                            // GetType() must equal typeof(Phaser) exactly, so a class derived from
                            // Phaser at this slot is left untouched. An id at or past
                            // Filters.Count is skipped without error.
                            if (id < OxdqvSxWYK.Filters.Count)
                                if (OxdqvSxWYK.Filters[id].GetType() == typeof(Phaser))
                                {
                                    ((Phaser)OxdqvSxWYK.Filters[id]).SetDepth(depth);
                                    ((Phaser)OxdqvSxWYK.Filters[id]).SetDryWetRatio(dryWetRatio);
                                    ((Phaser)OxdqvSxWYK.Filters[id]).SetFeedback(feedback);
                                    ((Phaser)OxdqvSxWYK.Filters[id]).SetFrequency(frequency);
                                    ((Phaser)OxdqvSxWYK.Filters[id]).SetStages(stages);
                                    ((Phaser)OxdqvSxWYK.Filters[id]).SetStartPhase(startPhase);
                                    ((Phaser)OxdqvSxWYK.Filters[id]).Separate = separate;
                                }

                            break;
                        case 1:
                            // No filter chain for this stream means nothing to set.
                            if (tsaqOjyQbf == null)
                            {
                                break;
                            }

                            if (id < tsaqOjyQbf.Filters.Count)
                                if (tsaqOjyQbf.Filters[id].GetType() == typeof(Phaser))
                                {
                                    ((Phaser)tsaqOjyQbf.Filters[id]).SetDepth(depth);
                                    ((Phaser)tsaqOjyQbf.Filters[id]).SetDryWetRatio(dryWetRatio);
                                    ((Phaser)tsaqOjyQbf.Filters[id]).SetFeedback(feedback);
                                    ((Phaser)tsaqOjyQbf.Filters[id]).SetFrequency(frequency);
                                    ((Phaser)tsaqOjyQbf.Filters[id]).SetStages(stages);
                                    ((Phaser)tsaqOjyQbf.Filters[id]).SetStartPhase(startPhase);
                                    ((Phaser)tsaqOjyQbf.Filters[id]).Separate = separate;
                                }

                            break;
                        case 2:
                            // No filter chain for this stream means nothing to set.
                            if (KNcqjApA2O == null)
                            {
                                break;
                            }

                            if (id < KNcqjApA2O.Filters.Count)
                                if (KNcqjApA2O.Filters[id].GetType() == typeof(Phaser))
                                {
                                    ((Phaser)KNcqjApA2O.Filters[id]).SetDepth(depth);
                                    ((Phaser)KNcqjApA2O.Filters[id]).SetDryWetRatio(dryWetRatio);
                                    ((Phaser)KNcqjApA2O.Filters[id]).SetFeedback(feedback);
                                    ((Phaser)KNcqjApA2O.Filters[id]).SetFrequency(frequency);
                                    ((Phaser)KNcqjApA2O.Filters[id]).SetStages(stages);
                                    ((Phaser)KNcqjApA2O.Filters[id]).SetStartPhase(startPhase);
                                    ((Phaser)KNcqjApA2O.Filters[id]).Separate = separate;
                                }

                            break;
                        case 3:
                            // No filter chain for this stream means nothing to set.
                            if (kkxqPVpEkt == null)
                            {
                                break;
                            }

                            if (id < kkxqPVpEkt.Filters.Count)
                                if (kkxqPVpEkt.Filters[id].GetType() == typeof(Phaser))
                                {
                                    ((Phaser)kkxqPVpEkt.Filters[id]).SetDepth(depth);
                                    ((Phaser)kkxqPVpEkt.Filters[id]).SetDryWetRatio(dryWetRatio);
                                    ((Phaser)kkxqPVpEkt.Filters[id]).SetFeedback(feedback);
                                    ((Phaser)kkxqPVpEkt.Filters[id]).SetFrequency(frequency);
                                    ((Phaser)kkxqPVpEkt.Filters[id]).SetStages(stages);
                                    ((Phaser)kkxqPVpEkt.Filters[id]).SetStartPhase(startPhase);
                                    ((Phaser)kkxqPVpEkt.Filters[id]).Separate = separate;
                                }

                            break;
                    }
                }
                else
                {
                    // Applies the same settings to each of the four streams on its own. This
                    // branch ignores KqyqiWAe9D and acts on every stream that is not null. A
                    // stream with too few filters, or a different filter at id, is skipped while
                    // the others are still set.
                    if (streamIndex == -1)
                    {
                        if (OxdqvSxWYK != null)
                        {
                            // The same rules apply as in the single-stream cases: the id must be
                            // in range and the filter must be exactly Phaser.
                            if (id < OxdqvSxWYK.Filters.Count)
                                if (OxdqvSxWYK.Filters[id].GetType() == typeof(Phaser))
                                {
                                    ((Phaser)OxdqvSxWYK.Filters[id]).SetDepth(depth);
                                    ((Phaser)OxdqvSxWYK.Filters[id]).SetDryWetRatio(dryWetRatio);
                                    ((Phaser)OxdqvSxWYK.Filters[id]).SetFeedback(feedback);
                                    ((Phaser)OxdqvSxWYK.Filters[id]).SetFrequency(frequency);
                                    ((Phaser)OxdqvSxWYK.Filters[id]).SetStages(stages);
                                    ((Phaser)OxdqvSxWYK.Filters[id]).SetStartPhase(startPhase);
                                    ((Phaser)OxdqvSxWYK.Filters[id]).Separate = separate;
                                }
                        }

                        if (tsaqOjyQbf != null)
                        {
                            if (id < tsaqOjyQbf.Filters.Count)
                                if (tsaqOjyQbf.Filters[id].GetType() == typeof(Phaser))
                                {
                                    ((Phaser)tsaqOjyQbf.Filters[id]).SetDepth(depth);
                                    ((Phaser)tsaqOjyQbf.Filters[id]).SetDryWetRatio(dryWetRatio);
                                    ((Phaser)tsaqOjyQbf.Filters[id]).SetFeedback(feedback);
                                    ((Phaser)tsaqOjyQbf.Filters[id]).SetFrequency(frequency);
                                    ((Phaser)tsaqOjyQbf.Filters[id]).SetStages(stages);
                                    ((Phaser)tsaqOjyQbf.Filters[id]).SetStartPhase(startPhase);
                                    ((Phaser)tsaqOjyQbf.Filters[id]).Separate = separate;
                                }
                        }

                        if (KNcqjApA2O != null)
                        {
                            if (id < KNcqjApA2O.Filters.Count)
                                if (KNcqjApA2O.Filters[id].GetType() == typeof(Phaser))
                                {
                                    ((Phaser)KNcqjApA2O.Filters[id]).SetDepth(depth);
                                    ((Phaser)KNcqjApA2O.Filters[id]).SetDryWetRatio(dryWetRatio);
                                    ((Phaser)KNcqjApA2O.Filters[id]).SetFeedback(feedback);
                                    ((Phaser)KNcqjApA2O.Filters[id]).SetFrequency(frequency);
                                    ((Phaser)KNcqjApA2O.Filters[id]).SetStages(stages);
                                    ((Phaser)KNcqjApA2O.Filters[id]).SetStartPhase(startPhase);
                                    ((Phaser)KNcqjApA2O.Filters[id]).Separate = separate;
                                }
                        }

                        if (kkxqPVpEkt != null)
                        {
                            if (id < kkxqPVpEkt.Filters.Count)
                                if (kkxqPVpEkt.Filters[id].GetType() == typeof(Phaser))
                                {
                                    ((Phaser)kkxqPVpEkt.Filters[id]).SetDepth(depth);
                                    ((Phaser)kkxqPVpEkt.Filters[id]).SetDryWetRatio(dryWetRatio);
                                    ((Phaser)kkxqPVpEkt.Filters[id]).SetFeedback(feedback);
                                    ((Phaser)kkxqPVpEkt.Filters[id]).SetFrequency(frequency);
                                    ((Phaser)kkxqPVpEkt.Filters[id]).SetStages(stages);
                                    ((Phaser)kkxqPVpEkt.Filters[id]).SetStartPhase(startPhase);
                                    ((Phaser)kkxqPVpEkt.Filters[id]).Separate = separate;
                                }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure ends here, including one partway through the -1 branch. Streams
                // already set keep their new values, and later ones are not set. When Logger is
                // null, the error is dropped and the caller gets no sign of it.
                Logger?.Error(ex.Message, ex);
            }
        }

        #endregion
    }
}
