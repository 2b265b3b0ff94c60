namespace VisioForge.Controls.VideoEdit
{
    #region Namespaces

    using System;
    using System.Diagnostics.CodeAnalysis;

    using VisioForge.MediaFramework.DSP;
    using Serilog;
    using VisioForge.Types;

    #endregion

    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        /// <summary>
        /// Sets delay, frequency, phase inversion and Separate on the flanger at position id in a
        /// stream's filter list. A streamIndex of -1 applies the change to all four streams, and 0
        /// to 3 pick one. Nothing is returned or thrown, so a skipped stream, a wrong filter type
        /// and a caught exception all look the same to the caller.
        /// </summary>
        public void Audio_Effects_Flanger(int streamIndex, int id, float delay, float frequency, bool phaseInvert, bool separate)
        {
            try
            {
                // Any index other than -1 that falls outside 0 up to F283eIbxsf returns without
                // change. An index that passes this check but is above 3 matches no branch below,
                // so it also changes nothing.
                if ((streamIndex < 0 || streamIndex >= F283eIbxsf) && streamIndex != -1)
                {
                    return;
                }

                // Each of the four streams is checked on its own, so a null stream or a shorter
                // filter list on one does not skip the others. An exception on one stream does
                // skip every stream after it, because the catch sits outside all four blocks.
                if (streamIndex == -1)
                {
                    if ((this.eMCzWLdXR != null) && (this.eMCzWLdXR.Filters.Count > id))
                    {
                        // This is an exact type comparison, so a class derived from Flanger at
                        // this position is left unchanged, as is any other effect. The setters run
                        // in order, so if one throws, the values set before it stay applied.
                        if (this.eMCzWLdXR.Filters[id].GetType() == typeof(Flanger))
                        {
                            ((Flanger)this.eMCzWLdXR.Filters[id]).SetDelay(delay);
                            ((Flanger)this.eMCzWLdXR.Filters[id]).SetFrequency(frequency);
                            ((Flanger)this.eMCzWLdXR.Filters[id]).SetPhaseInvert(phaseInvert);
                            ((BaseAudioEffect)(Flanger)this.eMCzWLdXR.Filters[id]).Separate = separate;
                        }
                    }

                    if ((this.s3I3YSHc5x != null) && (this.s3I3YSHc5x.Filters.Count > id))
                    {
                        if (this.s3I3YSHc5x.Filters[id].GetType() == typeof(Flanger))
                        {
                            ((Flanger)this.s3I3YSHc5x.Filters[id]).SetDelay(delay);
                            ((Flanger)this.s3I3YSHc5x.Filters[id]).SetFrequency(frequency);
                            ((Flanger)this.s3I3YSHc5x.Filters[id]).SetPhaseInvert(phaseInvert);
                            ((BaseAudioEffect)(Flanger)this.s3I3YSHc5x.Filters[id]).Separate = separate;
                        }
                    }

                    if ((this.SMt33byQ6s != null) && (this.SMt33byQ6s.Filters.Count > id))
                    {
                        if (this.SMt33byQ6s.Filters[id].GetType() == typeof(Flanger))
                        {
                            ((Flanger)this.SMt33byQ6s.Filters[id]).SetDelay(delay);
                            ((Flanger)this.SMt33byQ6s.Filters[id]).SetFrequency(frequency);
                            ((Flanger)this.SMt33byQ6s.Filters[id]).SetPhaseInvert(phaseInvert);
                            ((BaseAudioEffect)(Flanger)this.SMt33byQ6s.Filters[id]).Separate = separate;
                        }
                    }

                    if ((this.jBi3KkN7ef != null) && (this.jBi3KkN7ef.Filters.Count > id))
                    {
                        if (this.jBi3KkN7ef.Filters[id].GetType() == typeof(Flanger))
                        {
                            ((Flanger)this.jBi3KkN7ef.Filters[id]).SetDelay(delay);
                            ((Flanger)this.jBi3KkN7ef.Filters[id]).SetFrequency(frequency);
                            ((Flanger)this.jBi3KkN7ef.Filters[id]).SetPhaseInvert(phaseInvert);
                            ((BaseAudioEffect)(Flanger)this.jBi3KkN7ef.Filters[id]).Separate = separate;
                        }
                    }
                }
                else if (streamIndex == 0)
                {
                    if ((this.eMCzWLdXR != null) && (this.eMCzWLdXR.Filters.Count > id))
                    {
                        if (this.eMCzWLdXR.Filters[id].GetType() == typeof(Flanger))
                        {
                            ((Flanger)this.eMCzWLdXR.Filters[id]).SetDelay(delay);
                            ((Flanger)this.eMCzWLdXR.Filters[id]).SetFrequency(frequency);
                            ((Flanger)this.eMCzWLdXR.Filters[id]).SetPhaseInvert(phaseInvert);
                            ((BaseAudioEffect)(Flanger)this.eMCzWLdXR.Filters[id]).Separate = separate;
                        }
                    }
                }
                else if (streamIndex == 1)
                {
                    if ((this.s3I3YSHc5x != null) && (this.s3I3YSHc5x.Filters.Count > id))
                    {
                        if (this.s3I3YSHc5x.Filters[id].GetType() == typeof(Flanger))
                        {
                            ((Flanger)this.s3I3YSHc5x.Filters[id]).SetDelay(delay);
                            ((Flanger)this.s3I3YSHc5x.Filters[id]).SetFrequency(frequency);
                            ((Flanger)this.s3I3YSHc5x.Filters[id]).SetPhaseInvert(phaseInvert);
                            ((BaseAudioEffect)(Flanger)this.s3I3YSHc5x.Filters[id]).Separate = separate;
                        }
                    }
                }
                else if (streamIndex == 2)
                {
                    if ((this.SMt33byQ6s != null) && (this.SMt33byQ6s.Filters.Count > id))
                    {
                        if (this.SMt33byQ6s.Filters[id].GetType() == typeof(Flanger))
                        {
                            ((Flanger)this.SMt33byQ6s.Filters[id]).SetDelay(delay);
                            ((Flanger)this.SMt33byQ6s.Filters[id]).SetFrequency(frequency);
                            ((Flanger)this.SMt33byQ6s.Filters[id]).SetPhaseInvert(phaseInvert);
                            ((BaseAudioEffect)(Flanger)this.SMt33byQ6s.Filters[id]).Separate = separate;
                        }
                    }
                }
                else if (streamIndex == 3)
                {
                    if ((this.jBi3KkN7ef != null) && (this.jBi3KkN7ef.Filters.Count > id))
                    {
                        if (this.jBi3KkN7ef.Filters[id].GetType() == typeof(Flanger))
                        {
                            ((Flanger)this.jBi3KkN7ef.Filters[id]).SetDelay(delay);
                            ((Flanger)this.jBi3KkN7ef.Filters[id]).SetFrequency(frequency);
                            ((Flanger)this.jBi3KkN7ef.Filters[id]).SetPhaseInvert(phaseInvert);
                            ((BaseAudioEffect)(Flanger)this.jBi3KkN7ef.Filters[id]).Separate = separate;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Because of the null-conditional call, a failure is neither logged nor rethrown
                // when mVqdKCY8OM is null. Playback carries on either way.
                mVqdKCY8OM?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Sets the cutoff and Separate on the high-pass filter at position id. Stream selection
        /// and silent failure follow the same rules as Audio_Effects_Flanger.
        /// </summary>
        public void Audio_Effects_HighPass(int streamIndex, int id, int cutOff, bool separate)
        {
            try
            {
                // This uses the same range rule as the flanger: -1, or 0 up to F283eIbxsf.
                // Anything else returns without change.
                if ((streamIndex < 0 || streamIndex >= F283eIbxsf) && streamIndex != -1)
                {
                    return;
                }

                if (streamIndex == -1)
                {
                    // The cutoff is cast to uint with no range check. In the default unchecked
                    // context a negative value wraps, so -1 reaches SetCutoff as 4294967295.
                    if ((this.eMCzWLdXR != null) && (this.eMCzWLdXR.Filters.Count > id))
                    {
                        // Only an object whose exact type is Highpass is changed. The cutoff is
                        // set before Separate, so if SetCutoff throws, Separate keeps its old
                        // value.
                        if (this.eMCzWLdXR.Filters[id].GetType() == typeof(Highpass))
                        {
                            ((Highpass)this.eMCzWLdXR.Filters[id]).SetCutoff((uint)cutOff);
                            ((BaseAudioEffect)(Highpass)this.eMCzWLdXR.Filters[id]).Separate = separate;
                        }
                    }

                    if ((this.s3I3YSHc5x != null) && (this.s3I3YSHc5x.Filters.Count > id))
                    {
                        if (this.s3I3YSHc5x.Filters[id].GetType() == typeof(Highpass))
                        {
                            ((Highpass)this.s3I3YSHc5x.Filters[id]).SetCutoff((uint)cutOff);
                            ((BaseAudioEffect)(Highpass)this.s3I3YSHc5x.Filters[id]).Separate = separate;
                        }
                    }

                    if ((this.SMt33byQ6s != null) && (this.SMt33byQ6s.Filters.Count > id))
                    {
                        if (this.SMt33byQ6s.Filters[id].GetType() == typeof(Highpass))
                        {
                            ((Highpass)this.SMt33byQ6s.Filters[id]).SetCutoff((uint)cutOff);
                            ((BaseAudioEffect)(Highpass)this.SMt33byQ6s.Filters[id]).Separate = separate;
                        }
                    }

                    if ((this.jBi3KkN7ef != null) && (this.jBi3KkN7ef.Filters.Count > id))
                    {
                        if (this.jBi3KkN7ef.Filters[id].GetType() == typeof(Highpass))
                        {
                            ((Highpass)this.jBi3KkN7ef.Filters[id]).SetCutoff((uint)cutOff);
                            ((BaseAudioEffect)(Highpass)this.jBi3KkN7ef.Filters[id]).Separate = separate;
                        }
                    }
                }
                else if (streamIndex == 0)
                {
                    if ((this.eMCzWLdXR != null) && (this.eMCzWLdXR.Filters.Count > id))
                    {
                        if (this.eMCzWLdXR.Filters[id].GetType() == typeof(Highpass))
                        {
                            ((Highpass)this.eMCzWLdXR.Filters[id]).SetCutoff((uint)cutOff);
                            ((BaseAudioEffect)(Highpass)this.eMCzWLdXR.Filters[id]).Separate = separate;
                        }
                    }
                }
                else if (streamIndex == 1)
                {
                    if ((this.s3I3YSHc5x != null) && (this.s3I3YSHc5x.Filters.Count > id))
                    {
                        if (this.s3I3YSHc5x.Filters[id].GetType() == typeof(Highpass))
                        {
                            ((Highpass)this.s3I3YSHc5x.Filters[id]).SetCutoff((uint)cutOff);
                            ((BaseAudioEffect)(Highpass)this.s3I3YSHc5x.Filters[id]).Separate = separate;
                        }
                    }
                }
                else if (streamIndex == 2)
                {
                    if ((this.SMt33byQ6s != null) && (this.SMt33byQ6s.Filters.Count > id))
                    {
                        if (this.SMt33byQ6s.Filters[id].GetType() == typeof(Highpass))
                        {
                            ((Highpass)this.SMt33byQ6s.Filters[id]).SetCutoff((uint)cutOff);
                            ((BaseAudioEffect)(Highpass)this.SMt33byQ6s.Filters[id]).Separate = separate;
                        }
                    }
                }
                else if (streamIndex == 3)
                {
                    if ((this.jBi3KkN7ef != null) && (this.jBi3KkN7ef.Filters.Count > id))
                    {
                        if (this.jBi3KkN7ef.Filters[id].GetType() == typeof(Highpass))
                        {
                            ((Highpass)this.jBi3KkN7ef.Filters[id]).SetCutoff((uint)cutOff);
                            ((BaseAudioEffect)(Highpass)this.jBi3KkN7ef.Filters[id]).Separate = separate;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // As in the flanger method, a null logger means the error is dropped without
                // trace.
                mVqdKCY8OM?.Error(ex.Message, ex);
            }
        }
    }
}
