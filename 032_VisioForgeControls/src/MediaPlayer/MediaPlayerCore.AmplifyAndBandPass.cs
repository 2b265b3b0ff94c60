using System;
using VisioForge.MediaFramework.DSP;

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    ///     Media player core.
    /// </summary>
    public partial class MediaPlayerCore
    {
        /// <summary>
        /// Applies the amplitude audio effect.
        /// </summary>
        /// <param name="streamIndex">The index of the stream. <para>Use -1 if you want to apply the effect to all streams.</para></param>
        /// <param name="id">The audio effect identifier.</param>
        /// <param name="volume">The volume.</param>
        /// <param name="separate">The separate.</param>
        public void Audio_Effects_Amplify(int streamIndex, int id, int volume, bool separate)
        {
            // Any exception also stops the streams not yet reached in the -1 case. Streams already
            // updated keep their new settings.
            try
            {
                // Only -1 or an index from 0 up to, but not including, KqyqiWAe9D gets past this
                // check. Any other value returns silently, so the caller gets no sign that nothing
                // changed.
                if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= KqyqiWAe9D))
                {
                    return;
                }

                switch (streamIndex)
                {
                    // -1 updates the same four fields as cases 0 to 3, without checking
                    // KqyqiWAe9D. A stream is skipped when its field is null, its filter list is
                    // shorter than id, or the filter at id is not an Amplify. The other streams
                    // are still updated.
                    case -1:
                        if (OxdqvSxWYK != null)
                        {
                            if (id < OxdqvSxWYK.Filters.Count)
                            {
                                // This is an exact type match. A filter of a type derived from
                                // Amplify is skipped here, even though a cast to Amplify would
                                // succeed.
                                if (OxdqvSxWYK.Filters[id].GetType() == typeof(Amplify))
                                {
                                    ((BaseAudioEffect)(Amplify)OxdqvSxWYK.Filters[id]).Separate = separate;
                                    ((Amplify)OxdqvSxWYK.Filters[id]).SetVolume((uint)volume);
                                }
                            }
                        }

                        if (tsaqOjyQbf != null)
                        {
                            if (id < tsaqOjyQbf.Filters.Count)
                            {
                                if (tsaqOjyQbf.Filters[id].GetType() == typeof(Amplify))
                                {
                                    ((BaseAudioEffect)(Amplify)tsaqOjyQbf.Filters[id]).Separate = separate;
                                    ((Amplify)tsaqOjyQbf.Filters[id]).SetVolume((uint)volume);
                                }
                            }
                        }

                        if (KNcqjApA2O != null)
                        {
                            if (id < KNcqjApA2O.Filters.Count)
                            {
                                if (KNcqjApA2O.Filters[id].GetType() == typeof(Amplify))
                                {
                                    ((BaseAudioEffect)(Amplify)KNcqjApA2O.Filters[id]).Separate = separate;
                                    ((Amplify)KNcqjApA2O.Filters[id]).SetVolume((uint)volume);
                                }
                            }
                        }

                        if (kkxqPVpEkt != null)
                        {
                            if (id < kkxqPVpEkt.Filters.Count)
                            {
                                if (kkxqPVpEkt.Filters[id].GetType() == typeof(Amplify))
                                {
                                    ((BaseAudioEffect)(Amplify)kkxqPVpEkt.Filters[id]).Separate = separate;
                                    ((Amplify)kkxqPVpEkt.Filters[id]).SetVolume((uint)volume);
                                }
                            }
                        }

                        break;
                    // Each break below leaves the whole switch, so a short filter list or a
                    // different effect type at id ends the call for this stream.
                    case 0:
                        if (OxdqvSxWYK != null)
                        {
                            // A count of zero or a null Filters property is not treated as "all
                            // streams" here. It simply skips this stream.
                            if (id >= OxdqvSxWYK.Filters.Count)
                            {
                                break;
                            }

                            if (OxdqvSxWYK.Filters[id].GetType() != typeof(Amplify))
                            {
                                break;
                            }

                            ((BaseAudioEffect)(Amplify)OxdqvSxWYK.Filters[id]).Separate = separate;
                            ((Amplify)OxdqvSxWYK.Filters[id]).SetVolume((uint)volume);
                            // Separate is set before the volume for the single filter at id. The
                            // other filters in the chain keep their own settings.
                            break;
                        }

                        break;
                    case 1:
                        if (tsaqOjyQbf != null)
                        {
                            if (id >= tsaqOjyQbf.Filters.Count)
                            {
                                break;
                            }

                            if (tsaqOjyQbf.Filters[id].GetType() != typeof(Amplify))
                            {
                                break;
                            }

                            ((BaseAudioEffect)(Amplify)tsaqOjyQbf.Filters[id]).Separate = separate;
                            ((Amplify)tsaqOjyQbf.Filters[id]).SetVolume((uint)volume);
                            break;
                        }

                        break;
                    case 2:
                        if (KNcqjApA2O != null)
                        {
                            if (id >= KNcqjApA2O.Filters.Count)
                            {
                                break;
                            }

                            if (KNcqjApA2O.Filters[id].GetType() != typeof(Amplify))
                            {
                                break;
                            }

                            ((BaseAudioEffect)(Amplify)KNcqjApA2O.Filters[id]).Separate = separate;
                            ((Amplify)KNcqjApA2O.Filters[id]).SetVolume((uint)volume);
                            break;
                        }

                        break;
                    case 3:
                        if (kkxqPVpEkt != null)
                        {
                            if (id >= kkxqPVpEkt.Filters.Count)
                            {
                                break;
                            }

                            if (kkxqPVpEkt.Filters[id].GetType() != typeof(Amplify))
                            {
                                break;
                            }

                            ((BaseAudioEffect)(Amplify)kkxqPVpEkt.Filters[id]).Separate = separate;
                            ((Amplify)kkxqPVpEkt.Filters[id]).SetVolume((uint)volume);
                            break;
                        }

                        break;
                    // An index above 3 that passes the KqyqiWAe9D check ends here and changes
                    // nothing.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions never reach the caller. When Logger is null, the failure leaves no
                // trace.
                Logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Applies the band pass audio effect.
        /// </summary>
        /// <param name="streamIndex">The index of the stream. <para>Use -1 if you want to apply the effect to all streams.</para></param>
        /// <param name="id">The audio effect identifier.</param>
        /// <param name="cutOffHigh">The cut off high.</param>
        /// <param name="cutOffLow">The cut off low.</param>
        /// <param name="separate">The separate.</param>
        public void Audio_Effects_BandPass(int streamIndex, int id, float cutOffHigh, float cutOffLow, bool separate)
        {
            // The high cut-off is always set before the low one, on each matching filter. If an
            // exception comes between the two calls, the high value stays changed and the low one
            // does not.
            try
            {
                // The range rule is the same as for Amplify: -1 means all streams, and any other
                // value outside 0 up to KqyqiWAe9D returns without a change.
                if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= KqyqiWAe9D))
                {
                    return;
                }

                switch (streamIndex)
                {
                    // As with Amplify, each of the four streams is checked on its own. A missing
                    // stream, a short filter list or a filter at id that is not a Bandpass skips
                    // only that stream.
                    case -1:
                        if (OxdqvSxWYK != null)
                        {
                            if (id < OxdqvSxWYK.Filters.Count)
                            {
                                // This is an exact type match, so a filter derived from Bandpass
                                // is left unchanged.
                                if (OxdqvSxWYK.Filters[id].GetType() == typeof(Bandpass))
                                {
                                    ((BaseAudioEffect)(Bandpass)OxdqvSxWYK.Filters[id]).Separate = separate;
                                    ((Bandpass)OxdqvSxWYK.Filters[id]).SetCutoffHigh(cutOffHigh);
                                    ((Bandpass)OxdqvSxWYK.Filters[id]).SetCutoffLow(cutOffLow);
                                }
                            }
                        }

                        if (tsaqOjyQbf != null)
                        {
                            if (id < tsaqOjyQbf.Filters.Count)
                            {
                                if (tsaqOjyQbf.Filters[id].GetType() == typeof(Bandpass))
                                {
                                    ((BaseAudioEffect)(Bandpass)tsaqOjyQbf.Filters[id]).Separate = separate;
                                    ((Bandpass)tsaqOjyQbf.Filters[id]).SetCutoffHigh(cutOffHigh);
                                    ((Bandpass)tsaqOjyQbf.Filters[id]).SetCutoffLow(cutOffLow);
                                }
                            }
                        }

                        if (KNcqjApA2O != null)
                        {
                            if (id < KNcqjApA2O.Filters.Count)
                            {
                                if (KNcqjApA2O.Filters[id].GetType() == typeof(Bandpass))
                                {
                                    ((BaseAudioEffect)(Bandpass)KNcqjApA2O.Filters[id]).Separate = separate;
                                    ((Bandpass)KNcqjApA2O.Filters[id]).SetCutoffHigh(cutOffHigh);
                                    ((Bandpass)KNcqjApA2O.Filters[id]).SetCutoffLow(cutOffLow);
                                }
                            }
                        }

                        if (kkxqPVpEkt != null)
                        {
                            if (id < kkxqPVpEkt.Filters.Count)
                            {
                                if (kkxqPVpEkt.Filters[id].GetType() == typeof(Bandpass))
                                {
                                    ((BaseAudioEffect)(Bandpass)kkxqPVpEkt.Filters[id]).Separate = separate;
                                    ((Bandpass)kkxqPVpEkt.Filters[id]).SetCutoffHigh(cutOffHigh);
                                    ((Bandpass)kkxqPVpEkt.Filters[id]).SetCutoffLow(cutOffLow);
                                }
                            }
                        }
                        break;
                    case 0:
                        if (OxdqvSxWYK != null)
                        {
                            if (id < OxdqvSxWYK.Filters.Count)
                            {
                                if (OxdqvSxWYK.Filters[id].GetType() == typeof(Bandpass))
                                {
                                    ((BaseAudioEffect)(Bandpass)OxdqvSxWYK.Filters[id]).Separate = separate;
                                    ((Bandpass)OxdqvSxWYK.Filters[id]).SetCutoffHigh(cutOffHigh);
                                    ((Bandpass)OxdqvSxWYK.Filters[id]).SetCutoffLow(cutOffLow);
                                }
                            }
                        }
                        break;
                    case 1:
                        if (tsaqOjyQbf != null)
                        {
                            if (id < tsaqOjyQbf.Filters.Count)
                            {
                                if (tsaqOjyQbf.Filters[id].GetType() == typeof(Bandpass))
                                {
                                    ((BaseAudioEffect)(Bandpass)tsaqOjyQbf.Filters[id]).Separate = separate;
                                    ((Bandpass)tsaqOjyQbf.Filters[id]).SetCutoffHigh(cutOffHigh);
                                    ((Bandpass)tsaqOjyQbf.Filters[id]).SetCutoffLow(cutOffLow);
                                }
                            }
                        }
                        break;
                    case 2:
                        if (KNcqjApA2O != null)
                        {
                            if (id < KNcqjApA2O.Filters.Count)
                            {
                                if (KNcqjApA2O.Filters[id].GetType() == typeof(Bandpass))
                                {
                                    ((BaseAudioEffect)(Bandpass)KNcqjApA2O.Filters[id]).Separate = separate;
                                    ((Bandpass)KNcqjApA2O.Filters[id]).SetCutoffHigh(cutOffHigh);
                                    ((Bandpass)KNcqjApA2O.Filters[id]).SetCutoffLow(cutOffLow);
                                }
                            }
                        }
                        break;
                    case 3:
                        if (kkxqPVpEkt != null)
                        {
                            if (id < kkxqPVpEkt.Filters.Count)
                            {
                                if (kkxqPVpEkt.Filters[id].GetType() == typeof(Bandpass))
                                {
                                    ((BaseAudioEffect)(Bandpass)kkxqPVpEkt.Filters[id]).Separate = separate;
                                    ((Bandpass)kkxqPVpEkt.Filters[id]).SetCutoffHigh(cutOffHigh);
                                    ((Bandpass)kkxqPVpEkt.Filters[id]).SetCutoffLow(cutOffLow);
                                }
                            }
                        }
                        break;
                    // Indexes above 3 that pass the range check change nothing.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed in the same way as in Audio_Effects_Amplify.
                Logger?.Error(ex.Message, ex);
            }
        }
    }
}
