using System;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore
    {
        /// <summary>
        /// Applies phaser settings to filter slot id on one audio stream, or on all four when
        /// streamIndex is -1. A null processor, an id past the end of its filter list, or a filter
        /// that is not a Phaser is skipped without error.
        /// </summary>
        public void Audio_Effects_Phaser(int streamIndex, int id, byte depth, byte dryWetRatio, byte feedback, float frequency, bool separate, byte stages, float startPhase)
        {
            try
            {
                // The stream index -1 gets past this check because it means every stream. Any
                // other negative index, or one at or above VA8HkoulLA, returns without changing
                // anything.
                if ((streamIndex < 0 || streamIndex >= VA8HkoulLA) && streamIndex != -1)
                {
                    return;
                }

                if (streamIndex == -1)
                {
                    // A null processor is skipped, so the -1 case still works when only some
                    // streams are set up.
                    foreach (var processor in new[] { KrfMumwNsZ, xNKMVVDkft, twdMZNxaWV, hEBMyZCqJR })
                    {
                        if (processor != null && id < processor.Filters.Count)
                        {
                            // The match is on the exact runtime type, so a subclass of Phaser in
                            // this slot is left unchanged.
                            if (processor.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Phaser))
                            {
                                (processor.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetDepth(depth);
                                (processor.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetDryWetRatio(dryWetRatio);
                                (processor.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetFeedback(feedback);
                                (processor.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetFrequency(frequency);
                                (processor.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetStages(stages);
                                (processor.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetStartPhase(startPhase);
                                (processor.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).Separate = separate;
                            }
                        }
                    }

                    // Returning here keeps the single-stream switch from running after every
                    // stream has been updated.
                    return;
                }

                switch (streamIndex)
                {
                    // Cases 0 to 3 map to the same four processors the -1 branch loops over. An
                    // index above 3 that passes the range check reaches no case and changes
                    // nothing.
                    case 0:
                        if (KrfMumwNsZ != null && id < KrfMumwNsZ.Filters.Count)
                        {
                            if (KrfMumwNsZ.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Phaser))
                            {
                                (KrfMumwNsZ.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetDepth(depth);
                                (KrfMumwNsZ.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetDryWetRatio(dryWetRatio);
                                (KrfMumwNsZ.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetFeedback(feedback);
                                (KrfMumwNsZ.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetFrequency(frequency);
                                (KrfMumwNsZ.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetStages(stages);
                                (KrfMumwNsZ.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetStartPhase(startPhase);
                                (KrfMumwNsZ.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).Separate = separate;
                                // This break leaves the switch just as the one after the if block
                                // does. Both paths end the call.
                                break;
                            }
                        }
                        break;
                    case 1:
                        if (xNKMVVDkft != null && id < xNKMVVDkft.Filters.Count)
                        {
                            if (xNKMVVDkft.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Phaser))
                            {
                                (xNKMVVDkft.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetDepth(depth);
                                (xNKMVVDkft.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetDryWetRatio(dryWetRatio);
                                (xNKMVVDkft.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetFeedback(feedback);
                                (xNKMVVDkft.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetFrequency(frequency);
                                (xNKMVVDkft.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetStages(stages);
                                (xNKMVVDkft.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetStartPhase(startPhase);
                                (xNKMVVDkft.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).Separate = separate;
                                break;
                            }
                        }
                        break;
                    case 2:
                        if (twdMZNxaWV != null && id < twdMZNxaWV.Filters.Count)
                        {
                            if (twdMZNxaWV.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Phaser))
                            {
                                (twdMZNxaWV.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetDepth(depth);
                                (twdMZNxaWV.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetDryWetRatio(dryWetRatio);
                                (twdMZNxaWV.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetFeedback(feedback);
                                (twdMZNxaWV.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetFrequency(frequency);
                                (twdMZNxaWV.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetStages(stages);
                                (twdMZNxaWV.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetStartPhase(startPhase);
                                (twdMZNxaWV.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).Separate = separate;
                                break;
                            }
                        }
                        break;
                    case 3:
                        if (hEBMyZCqJR != null && id < hEBMyZCqJR.Filters.Count)
                        {
                            if (hEBMyZCqJR.Filters[id].GetType() == typeof(VisioForge.MediaFramework.DSP.Phaser))
                            {
                                (hEBMyZCqJR.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetDepth(depth);
                                (hEBMyZCqJR.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetDryWetRatio(dryWetRatio);
                                (hEBMyZCqJR.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetFeedback(feedback);
                                (hEBMyZCqJR.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetFrequency(frequency);
                                (hEBMyZCqJR.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetStages(stages);
                                (hEBMyZCqJR.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).SetStartPhase(startPhase);
                                (hEBMyZCqJR.Filters[id] as VisioForge.MediaFramework.DSP.Phaser).Separate = separate;
                                break;
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // With no logger set, the exception is swallowed, and the caller gets no sign that
                // the settings were not applied.
                if (this.ay3sxBWpDT != null)
                {
                    this.ay3sxBWpDT.Error(ex.ToString(), ex);
                }
            }
        }
    }
}
