/*
 * Applies one set of distortion settings (edge, gain, post-EQ bandwidth and center frequency,
 * pre-lowpass cutoff) to a filter in one or all of the four audio processors held by the core. The
 * stream index is first checked against numstream, then a switch picks the processor or processors
 * to touch. Each chosen processor is skipped if it is null, if the filter index is past its filter
 * count, or if the filter there is not exactly a DSDistortion; otherwise the five properties are
 * set on that filter object in place. Any exception is logged through the shared logger when one
 * is set and is not rethrown, so callers get no signal of success or failure.
 */
using System;

using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DSP.DirectSound;
using Serilog;
using VisioForge.Types;

// ReSharper disable InconsistentNaming
namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// Represents the video edit core module.
    /// </summary>
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        #region Private fields

        /// <summary>
        /// The audio processor 1 (first stream).
        /// </summary>
        private AudioProcessor outaudio1_p;

        /// <summary>
        /// The audio processor 2 (second stream).
        /// </summary>
        private AudioProcessor outaudio2_p;

        /// <summary>
        /// The audio processor 3 (mixer).
        /// </summary>
        private AudioProcessor outaudio3_p;

        /// <summary>
        /// The audio processor 4 (common audio output).
        /// </summary>
        private AudioProcessor outaudio4_p;

        /// <summary>
        /// Number of streams.
        /// </summary>
        private int numstream;

        /// <summary>
        /// The log.
        /// </summary>
        private ILogger log;
        #endregion

        #region Methods

        #region Public methods

        /// <summary>
        /// Configures DirectSound distortion filter.
        /// </summary>
        /// <param name="streamIndex">0 - first audio stream, 1 - second audio stream, 2 - audio mixer, 3 - common audio output, -1 - all audio outputs</param>
        /// <param name="id">Filter ID</param>
        /// <param name="edge">Edge. Sets the distortion edge.</param>
        /// <param name="gain">Gain. Sets overall gain.</param>
        /// <param name="postEQBandwidth">PostEQBandwidth. Sets post-equalization filter bandwidth.</param>
        /// <param name="postEQCenterFrequency">PostEQCenterFrequency. Sets post-equalization filter center frequency.</param>
        /// <param name="preLowpassCutOff">PreLowpassCutoff. Sets pre-lowpass filter cutoff.</param>
        public void Audio_Effects_DS_Distortion(int streamIndex, int id, float edge, float gain, float postEQBandwidth, float postEQCenterFrequency, float preLowpassCutOff)
        {
            // Everything below runs inside this try, so an exception from a processor or a filter
            // property setter ends the call and is only logged.
            try
            {
                // Rejects indexes below -1 and any single index not below numstream, while -1
                // always passes. For example, with numstream = 2, index 1 is accepted, but 2
                // (mixer) and 3 (common output) return here; reaching index 3 needs numstream of
                // at least 4.
                if (streamIndex < -1 || (streamIndex >= numstream && streamIndex != -1))
                {
                    // A rejected index is a silent no-op with nothing logged.
                    return;
                }

                // Indexes 0 to 3 map to outaudio1_p to outaudio4_p in order, and -1 walks all
                // four. No other value reaches the switch after the check above.
                switch (streamIndex)
                {
                    // The all-outputs case ignores numstream and visits every processor, so a
                    // processor that is non-null but beyond numstream is still updated.
                    case -1:
                        #region DirectSound_Distortion
                        // The null check lets the all-outputs case skip a missing processor and
                        // move on to the next one. The count check skips a processor that has too
                        // few filters, so the same id can match in some processors and not in
                        // others.
                        if (this.outaudio1_p != null && id < this.outaudio1_p.Filters.Count)
                        {
                            // GetType() equality is an exact type match, so a type derived from
                            // DSDistortion at this slot is left unchanged, as is a filter of any
                            // other kind.
                            if (this.outaudio1_p.Filters[id].GetType() == typeof(DSDistortion))
                            {
                                ((DSDistortion)this.outaudio1_p.Filters[id]).Edge = edge;
                                ((DSDistortion)this.outaudio1_p.Filters[id]).Gain = gain;
                                ((DSDistortion)this.outaudio1_p.Filters[id]).PostEQBandwidth = postEQBandwidth;
                                ((DSDistortion)this.outaudio1_p.Filters[id]).PostEQCenterFrequency = postEQCenterFrequency;
                                ((DSDistortion)this.outaudio1_p.Filters[id]).PreLowpassCutoff = preLowpassCutOff;
                            }
                        }

                        // Second stream. This block is independent of the first, so it runs
                        // whether or not the first processor was updated.
                        if (this.outaudio2_p != null && id < this.outaudio2_p.Filters.Count)
                        {
                            if (this.outaudio2_p.Filters[id].GetType() == typeof(DSDistortion))
                            {
                                ((DSDistortion)this.outaudio2_p.Filters[id]).Edge = edge;
                                ((DSDistortion)this.outaudio2_p.Filters[id]).Gain = gain;
                                ((DSDistortion)this.outaudio2_p.Filters[id]).PostEQBandwidth = postEQBandwidth;
                                ((DSDistortion)this.outaudio2_p.Filters[id]).PostEQCenterFrequency = postEQCenterFrequency;
                                ((DSDistortion)this.outaudio2_p.Filters[id]).PreLowpassCutoff = preLowpassCutOff;
                            }
                        }

                        // Mixer processor, handled by the same three gates of null, filter count
                        // and exact type.
                        if (this.outaudio3_p != null && id < this.outaudio3_p.Filters.Count)
                        {
                            if (this.outaudio3_p.Filters[id].GetType() == typeof(DSDistortion))
                            {
                                ((DSDistortion)this.outaudio3_p.Filters[id]).Edge = edge;
                                ((DSDistortion)this.outaudio3_p.Filters[id]).Gain = gain;
                                ((DSDistortion)this.outaudio3_p.Filters[id]).PostEQBandwidth = postEQBandwidth;
                                ((DSDistortion)this.outaudio3_p.Filters[id]).PostEQCenterFrequency = postEQCenterFrequency;
                                ((DSDistortion)this.outaudio3_p.Filters[id]).PreLowpassCutoff = preLowpassCutOff;
                            }
                        }

                        // Common audio output. It is the last of the four in the all-outputs pass,
                        // and it uses the same id as the others.
                        if (this.outaudio4_p != null && id < this.outaudio4_p.Filters.Count)
                        {
                            if (this.outaudio4_p.Filters[id].GetType() == typeof(DSDistortion))
                            {
                                ((DSDistortion)this.outaudio4_p.Filters[id]).Edge = edge;
                                ((DSDistortion)this.outaudio4_p.Filters[id]).Gain = gain;
                                ((DSDistortion)this.outaudio4_p.Filters[id]).PostEQBandwidth = postEQBandwidth;
                                ((DSDistortion)this.outaudio4_p.Filters[id]).PostEQCenterFrequency = postEQCenterFrequency;
                                ((DSDistortion)this.outaudio4_p.Filters[id]).PreLowpassCutoff = preLowpassCutOff;
                            }
                        }
                        #endregion
                        // Without this break, control could not continue into case 0 anyway, since
                        // C# forbids fall-through between non-empty cases.
                        break;
                    // Only the first stream's processor is touched; a null processor or an
                    // out-of-range id makes the call do nothing.
                    case 0:
                        #region DirectSound_Distortion
                        // Reached only when numstream is at least 1, because of the range check at
                        // the top.
                        if (this.outaudio1_p != null && id < this.outaudio1_p.Filters.Count)
                        {
                            // The property sets below are not atomic as a group: if one setter
                            // throws, the earlier ones have already been applied.
                            if (this.outaudio1_p.Filters[id].GetType() == typeof(DSDistortion))
                            {
                                ((DSDistortion)this.outaudio1_p.Filters[id]).Edge = edge;
                                ((DSDistortion)this.outaudio1_p.Filters[id]).Gain = gain;
                                ((DSDistortion)this.outaudio1_p.Filters[id]).PostEQBandwidth = postEQBandwidth;
                                ((DSDistortion)this.outaudio1_p.Filters[id]).PostEQCenterFrequency = postEQCenterFrequency;
                                ((DSDistortion)this.outaudio1_p.Filters[id]).PreLowpassCutoff = preLowpassCutOff;
                            }
                        }
                        #endregion
                        break;
                    // Second stream only, accepted when numstream is at least 2.
                    case 1:
                        #region DirectSound_Distortion
                        // The filter id indexes this processor's own filter list, which can differ
                        // in length from the first stream's list.
                        if (this.outaudio2_p != null && id < this.outaudio2_p.Filters.Count)
                        {
                            if (this.outaudio2_p.Filters[id].GetType() == typeof(DSDistortion))
                            {
                                ((DSDistortion)this.outaudio2_p.Filters[id]).Edge = edge;
                                ((DSDistortion)this.outaudio2_p.Filters[id]).Gain = gain;
                                ((DSDistortion)this.outaudio2_p.Filters[id]).PostEQBandwidth = postEQBandwidth;
                                ((DSDistortion)this.outaudio2_p.Filters[id]).PostEQCenterFrequency = postEQCenterFrequency;
                                ((DSDistortion)this.outaudio2_p.Filters[id]).PreLowpassCutoff = preLowpassCutOff;
                            }
                        }
                        #endregion
                        break;
                    // Mixer only, accepted when numstream is at least 3.
                    case 2:
                        #region DirectSound_Distortion
                        // Same null, count and exact-type gates as the other cases, applied to the
                        // mixer's filters.
                        if (this.outaudio3_p != null && id < this.outaudio3_p.Filters.Count)
                        {
                            if (this.outaudio3_p.Filters[id].GetType() == typeof(DSDistortion))
                            {
                                ((DSDistortion)this.outaudio3_p.Filters[id]).Edge = edge;
                                ((DSDistortion)this.outaudio3_p.Filters[id]).Gain = gain;
                                ((DSDistortion)this.outaudio3_p.Filters[id]).PostEQBandwidth = postEQBandwidth;
                                ((DSDistortion)this.outaudio3_p.Filters[id]).PostEQCenterFrequency = postEQCenterFrequency;
                                ((DSDistortion)this.outaudio3_p.Filters[id]).PreLowpassCutoff = preLowpassCutOff;
                            }
                        }
                        #endregion
                        break;
                    // Common audio output only, accepted when numstream is at least 4.
                    case 3:
                        #region DirectSound_Distortion
                        // A null common-output processor makes this case a silent no-op, like the
                        // others.
                        if (this.outaudio4_p != null && id < this.outaudio4_p.Filters.Count)
                        {
                            if (this.outaudio4_p.Filters[id].GetType() == typeof(DSDistortion))
                            {
                                ((DSDistortion)this.outaudio4_p.Filters[id]).Edge = edge;
                                ((DSDistortion)this.outaudio4_p.Filters[id]).Gain = gain;
                                ((DSDistortion)this.outaudio4_p.Filters[id]).PostEQBandwidth = postEQBandwidth;
                                ((DSDistortion)this.outaudio4_p.Filters[id]).PostEQCenterFrequency = postEQCenterFrequency;
                                ((DSDistortion)this.outaudio4_p.Filters[id]).PreLowpassCutoff = preLowpassCutOff;
                            }
                        }
                        #endregion
                        break;
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed after logging; when log is null, the conditional call
                // is skipped and the failure leaves no trace.
                log?.Error(ex.Message, ex);
            }
        }
        #endregion
        #endregion      

    }
}
