using System;
using VisioForge.MediaFramework.DSP;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore
    {
        /// <summary>
        /// Updates the ParametricEQ at position id in one stream's effect list, or in every stream
        /// when streamIndex is -1. Streams or effects that are absent or of another type are left
        /// alone, and the call never throws to its caller.
        /// </summary>
        public void Audio_Effects_ParametricEQ(int streamIndex, int id, float frequency, float gain, float q, bool separate)
        {
            try
            {
                // Any streamIndex not below this value changes nothing. The -1 "all streams" value
                // passes only while this value is above -1.
                if (streamIndex < this.VA8HkoulLA)
                {
                    if (streamIndex == -1 || streamIndex == 0)
                    {
                        if (this.KrfMumwNsZ != null)
                        {
                            if (id < this.KrfMumwNsZ.Filters.Count)
                            {
                                // This is an exact type match, so a class derived from
                                // ParametricEQ at this position is skipped rather than updated.
                                if (this.KrfMumwNsZ.Filters[id].GetType() == typeof(ParametricEQ))
                                {
                                    ((ParametricEQ) this.KrfMumwNsZ.Filters[id]).SetFrequency(frequency);
                                    ((ParametricEQ) this.KrfMumwNsZ.Filters[id]).SetGainDB(gain);
                                    ((ParametricEQ) this.KrfMumwNsZ.Filters[id]).SetQ(q);
                                    ((ParametricEQ) this.KrfMumwNsZ.Filters[id]).Separate = separate;
                                }
                            }
                        }
                    }

                    if ((streamIndex != -1) && (streamIndex != 1))
                    {
                        return;
                    }

                    if (this.xNKMVVDkft != null)
                    {
                        if (id < this.xNKMVVDkft.Filters.Count)
                        {
                            if (this.xNKMVVDkft.Filters[id].GetType() == typeof(ParametricEQ))
                            {
                                ((ParametricEQ) this.xNKMVVDkft.Filters[id]).SetFrequency(frequency);
                                ((ParametricEQ) this.xNKMVVDkft.Filters[id]).SetGainDB(gain);
                                ((ParametricEQ) this.xNKMVVDkft.Filters[id]).SetQ(q);
                                ((ParametricEQ) this.xNKMVVDkft.Filters[id]).Separate = separate;
                            }
                        }
                    }

                    if ((streamIndex != -1) && (streamIndex != 2))
                    {
                        return;
                    }

                    if (this.twdMZNxaWV != null)
                    {
                        if (id < this.twdMZNxaWV.Filters.Count)
                        {
                            if (this.twdMZNxaWV.Filters[id].GetType() == typeof(ParametricEQ))
                            {
                                ((ParametricEQ) this.twdMZNxaWV.Filters[id]).SetFrequency(frequency);
                                ((ParametricEQ) this.twdMZNxaWV.Filters[id]).SetGainDB(gain);
                                ((ParametricEQ) this.twdMZNxaWV.Filters[id]).SetQ(q);
                                ((ParametricEQ) this.twdMZNxaWV.Filters[id]).Separate = separate;
                            }
                        }
                    }

                    if ((streamIndex == -1) || (streamIndex == 3))
                    {
                        if (this.hEBMyZCqJR != null)
                        {
                            if (id < this.hEBMyZCqJR.Filters.Count)
                            {
                                if (this.hEBMyZCqJR.Filters[id].GetType() == typeof(ParametricEQ))
                                {
                                    ((ParametricEQ) this.hEBMyZCqJR.Filters[id]).SetFrequency(frequency);
                                    ((ParametricEQ) this.hEBMyZCqJR.Filters[id]).SetGainDB(gain);
                                    ((ParametricEQ) this.hEBMyZCqJR.Filters[id]).SetQ(q);
                                    ((ParametricEQ) this.hEBMyZCqJR.Filters[id]).Separate = separate;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown. When there is no logger, the error is dropped
                // silently.
                this.ay3sxBWpDT?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Sets phase inversion on the PhaseInvert effect at position id, with the same stream
        /// selection, skipping rules and error handling as Audio_Effects_ParametricEQ.
        /// </summary>
        public void Audio_Effects_PhaseInvert(int streamIndex, int id, bool invert, bool separate)
        {            
            try
            {
                if (streamIndex < this.VA8HkoulLA)
                {
                    if (streamIndex == -1 || streamIndex == 0)
                    {
                        if (this.KrfMumwNsZ != null)
                        {
                            if (id < this.KrfMumwNsZ.Filters.Count)
                            {
                                // This is an exact type match, so subclasses of PhaseInvert are
                                // not updated.
                                if (this.KrfMumwNsZ.Filters[id].GetType() == typeof(PhaseInvert))
                                {
                                    ((PhaseInvert) this.KrfMumwNsZ.Filters[id]).SetInvert(invert);
                                    ((BaseAudioEffect) (PhaseInvert) this.KrfMumwNsZ.Filters[id]).Separate = separate;
                                }
                            }
                        }
                    }

                    if ((streamIndex != -1) && (streamIndex != 1))
                    {
                        return;
                    }

                    if (this.xNKMVVDkft != null)
                    {
                        if (id < this.xNKMVVDkft.Filters.Count)
                        {
                            if (this.xNKMVVDkft.Filters[id].GetType() == typeof(PhaseInvert))
                            {
                                ((PhaseInvert) this.xNKMVVDkft.Filters[id]).SetInvert(invert);
                                ((BaseAudioEffect) (PhaseInvert) this.xNKMVVDkft.Filters[id]).Separate = separate;
                            }
                        }
                    }

                    if ((streamIndex != -1) && (streamIndex != 2))
                    {
                        return;
                    }

                    if (this.twdMZNxaWV != null)
                    {
                        if (id < this.twdMZNxaWV.Filters.Count)
                        {
                            if (this.twdMZNxaWV.Filters[id].GetType() == typeof(PhaseInvert))
                            {
                                ((PhaseInvert) this.twdMZNxaWV.Filters[id]).SetInvert(invert);
                                ((BaseAudioEffect) (PhaseInvert) this.twdMZNxaWV.Filters[id]).Separate = separate;
                            }
                        }
                    }

                    if ((streamIndex == -1) || (streamIndex == 3))
                    {
                        if (this.hEBMyZCqJR != null)
                        {
                            if (id < this.hEBMyZCqJR.Filters.Count)
                            {
                                if (this.hEBMyZCqJR.Filters[id].GetType() == typeof(PhaseInvert))
                                {
                                    ((PhaseInvert) this.hEBMyZCqJR.Filters[id]).SetInvert(invert);
                                    ((BaseAudioEffect) (PhaseInvert) this.hEBMyZCqJR.Filters[id]).Separate = separate;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are logged, not rethrown. When there is no logger, the error is dropped
                // silently.
                this.ay3sxBWpDT?.Error(exception.Message, exception);
            }
        }
    }
}
