/*
 * Keeps a per-instance list of timed video effects, videoEffectList, in step with caller requests
 * for deinterlace and denoise filters. Each public method follows the same pattern. It searches
 * the list for the effect ID; on a match it reassigns that entry's type, enabled flag, time window
 * and parameters. Otherwise it prepares a fresh VFMFPVideoEffect with InitVideoEffect, fills it in
 * and appends it. The ID alone is the key, so any method can retarget an ID already used by
 * another effect type. Exceptions from any step are caught and logged only when Debug_Mode is on,
 * so callers never see a failure.
 */
using System;
using System.Runtime.CompilerServices;

using NLog;

using VisioForge.Shared.MFP;

using VisioForge.Types;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// Video effects.
    /// </summary>
    public sealed partial class VideoCaptureSlave
    {
        #region Deinterlace
        /// <summary>
        /// Video effect: Deinterlace/CAVT.
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="startTime">Start Time, ms</param>
        /// <param name="stopTime">Stop Time, ms</param>
        /// <param name="enabled">Enabled</param>
        /// <param name="threshold">Threshold</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Deinterlace_CAVT(int id, int startTime, int stopTime, bool enabled,
                                               byte threshold)
        {
            // Any exception in the search or the append is swallowed below, so the method returns
            // normally either way and the caller gets no signal when nothing was stored.
            try
            {
                // Stays false unless the loop hits an entry with the same ID, and it alone decides
                // whether a new entry is appended after the loop.
                bool found = false;
                VFMFPVideoEffect effect;
                // Linear scan in list order. With IDs 3 and 7 stored and id 7 passed, i=0 misses,
                // i=1 matches and the loop breaks, so nothing is appended. With id 9 both entries
                // miss and a third entry is added.
                for (int i = 0; i < this.videoEffectList.Count; i++)
                {
                    effect = this.videoEffectList[i];

                    // Matching looks at the ID only, not the type, so an ID that held a different
                    // effect is switched to CAVT here. If several entries share the ID, only the
                    // first one is touched because of the break below.
                    if (effect.ID == id)
                    {
                        found = true;

                        effect.Enabled = enabled;
                        effect.StartTime = startTime;
                        effect.StopTime = stopTime;
                        effect.Type = VFVideoEffectType.vfCAVT;
                        // The byte threshold widens into ValueI1 without any range check, so every
                        // value from 0 to 255 is stored exactly as given.
                        effect.ValueI1 = threshold;
                        break;
                    }
                }

                // Reached with found still false when the list is empty or holds no entry with
                // this ID.
                if (!found)
                {
                    var dElem = new VFMFPVideoEffect();
                    // InitVideoEffect runs before the specific fields are set, so the assignments
                    // that follow override whatever it writes for type, value, ID, enabled flag
                    // and times.
                    InitVideoEffect(ref dElem);
                    dElem.Type = VFVideoEffectType.vfCAVT;
                    dElem.ValueI1 = threshold;

                    // The ID is assigned after initialisation; this is the value later calls
                    // compare against in their search loops.
                    dElem.ID = id;
                    dElem.Enabled = enabled;

                    dElem.StartTime = startTime;
                    dElem.StopTime = stopTime;

                    // Added at the end of the list, so from now on calls with this ID find this
                    // entry instead of creating another one.
                    this.videoEffectList.Add(dElem);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged only in debug mode, and then only ex.Message, not the stack
                // trace. With Debug_Mode off, the exception leaves no record at all.
                if (this.Debug_Mode)
                {
                    _logger.Error("Video_Effects_Deinterlace_CAVT: " + ex.Message);
                }
            }
        }
        #endregion

        #region Denoise
        /// <summary>
        /// Video effect: Denoise/Mosquito.
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="startTime">Start Time, ms</param>
        /// <param name="stopTime">Stop Time, ms</param>
        /// <param name="enabled">Enabled</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Denoise_Mosquito(int id, int startTime, int stopTime, bool enabled)
        {
            // Same find-or-append flow as the CAVT method, but this effect takes no numeric
            // parameter.
            try
            {
                bool found = false;
                VFMFPVideoEffect effect;
                for (int i = 0; i < this.videoEffectList.Count; i++)
                {
                    effect = this.videoEffectList[i];

                    if (effect.ID == id)
                    {
                        found = true;

                        // Only the enabled flag, the time window and the type are reassigned here.
                        // ValueI1, ValueI2 and the DenoiseCAST fields left by a previous effect
                        // type with this ID are not cleared.
                        effect.Enabled = enabled;
                        effect.StartTime = startTime;
                        effect.StopTime = stopTime;
                        effect.Type = VFVideoEffectType.vfDenoiseMosquito;
                        break;
                    }
                }

                if (!found)
                {
                    var dElem = new VFMFPVideoEffect();
                    InitVideoEffect(ref dElem);
                    // No value fields are set on the new element, so ValueI1 and the rest keep
                    // whatever InitVideoEffect gave them.
                    dElem.Type = VFVideoEffectType.vfDenoiseMosquito;

                    dElem.ID = id;
                    dElem.Enabled = enabled;

                    dElem.StartTime = startTime;
                    dElem.StopTime = stopTime;

                    this.videoEffectList.Add(dElem);
                }
            }
            catch (Exception ex)
            {
                if (this.Debug_Mode)
                {
                    _logger.Error("Video Effects (Denoise Mosquito): " + ex.Message);
                }
            }
        }
        #endregion

        #region Deinterlace
        /// <summary>
        /// Video effect: Deinterlace/Triangle.
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="startTime">Start Time, ms</param>
        /// <param name="stopTime">Stop Time, ms</param>
        /// <param name="enabled">Enabled</param>
        /// <param name="weight">Weights</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Deinterlace_Triangle(int id, int startTime, int stopTime, bool enabled, byte weight)
        {
            // Same flow as the CAVT method, except that the weight byte is stored in ValueI1
            // instead of a threshold.
            try
            {
                bool found = false;
                VFMFPVideoEffect effect;
                for (int i = 0; i < this.videoEffectList.Count; i++)
                {
                    effect = this.videoEffectList[i];

                    if (effect.ID == id)
                    {
                        found = true;

                        effect.Enabled = enabled;
                        effect.StartTime = startTime;
                        effect.StopTime = stopTime;
                        // CAVT also keeps its single parameter in ValueI1. Reusing an ID between
                        // the two deinterlace methods therefore replaces just the type and that
                        // one value.
                        effect.Type = VFVideoEffectType.vfTriangle;
                        effect.ValueI1 = weight;
                        break;
                    }
                }

                if (!found)
                {
                    var dElem = new VFMFPVideoEffect();
                    InitVideoEffect(ref dElem);
                    dElem.Type = VFVideoEffectType.vfTriangle;
                    dElem.ValueI1 = weight;

                    dElem.ID = id;
                    dElem.Enabled = enabled;

                    dElem.StartTime = startTime;
                    dElem.StopTime = stopTime;

                    this.videoEffectList.Add(dElem);
                }
            }
            catch (Exception ex)
            {
                if (this.Debug_Mode)
                {
                    _logger.Error("Video_Effects_Deinterlace_Triangle: " + ex.Message);
                }
            }
        }
        #endregion
        #region Denoise
        /// <summary>
        /// Video effect: Denoise/Adaptive.
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="startTime">Start Time, ms</param>
        /// <param name="stopTime">Stop Time, ms</param>
        /// <param name="enabled">Enabled</param>
        /// <param name="threshold">Threshold</param>
        /// <param name="blurMode">Blur Mode</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Denoise_Adaptive(int id, int startTime, int stopTime, bool enabled,
                                               byte threshold, byte blurMode)
        {
            // NoDenoiseAdaptive
            try
            {
                // Find-or-append as above, but with two parameters: the threshold goes to ValueI1
                // and blurMode to ValueI2.
                bool found = false;
                VFMFPVideoEffect effect;
                for (int i = 0; i < videoEffectList.Count; i++)
                {
                    effect = this.videoEffectList[i];

                    if (effect.ID == id)
                    {
                        found = true;
                        effect.Enabled = enabled;
                        effect.StartTime = startTime;
                        effect.StopTime = stopTime;
                        effect.Type = VFVideoEffectType.vfNoDenoiseAdaptive;
                        effect.ValueI1 = threshold;
                        // ValueI2 is written in both branches. The other methods in this group
                        // leave ValueI2 untouched on a matched entry, so a value set here persists
                        // until another Adaptive call replaces it.
                        effect.ValueI2 = blurMode;
                        break;
                    }
                }

                if (!found)
                {
                    var dElem = new VFMFPVideoEffect();
                    InitVideoEffect(ref dElem);
                    // Both value fields are written right after initialisation, before ID, enabled
                    // flag and times, in the same order as the other methods.
                    dElem.Type = VFVideoEffectType.vfNoDenoiseAdaptive;
                    dElem.ValueI1 = threshold;
                    dElem.ValueI2 = blurMode;

                    dElem.ID = id;
                    dElem.Enabled = enabled;

                    dElem.StartTime = startTime;
                    dElem.StopTime = stopTime;

                    this.videoEffectList.Add(dElem);
                }
            }
            catch (Exception ex)
            {
                if (this.Debug_Mode)
                {
                    _logger.Error("Video Effects (NoDenoiseAdaptive): " + ex.Message);
                }
            }
        }
        #endregion

        #region Denoise
        /// <summary>
        /// Video effect: Denoise/CAST.
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="startTime">Start Time, ms</param>
        /// <param name="stopTime">Stop Time, ms</param>
        /// <param name="enabled">Enabled</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Denoise_CAST(int id, int startTime, int stopTime, bool enabled)
        {
            // Stores the CAST denoise effect with a fixed parameter set instead of caller values.
            // Video_Effects_Denoise_CAST_Parameters is the variant that takes each value from the
            // caller.
            try
            {
                bool found = false;
                VFMFPVideoEffect effect;
                for (int i = 0; i < videoEffectList.Count; i++)
                {
                    effect = this.videoEffectList[i];

                    if (effect.ID == id)
                    {
                        found = true;
                        effect.Enabled = enabled;
                        effect.StartTime = startTime;
                        effect.StopTime = stopTime;
                        effect.Type = VFVideoEffectType.vfDenoiseCAST;
                        // The matched-entry branch writes the same ten constants as the new-entry
                        // branch below. Editing one list without the other would make the result
                        // depend on whether the ID already existed.
                        effect.DenoiseCAST.TemporalDifferenceThreshold = 16;
                        effect.DenoiseCAST.NumberOfMotionPixelsThreshold = 0;
                        effect.DenoiseCAST.StrongEdgeThreshold = 8;
                        effect.DenoiseCAST.BlockWidth = 4;
                        effect.DenoiseCAST.BlockHeight = 4;
                        effect.DenoiseCAST.EdgePixelWeight = 128;
                        effect.DenoiseCAST.NonEdgePixelWeight = 16;
                        effect.DenoiseCAST.GaussianThresholdY = 12;
                        effect.DenoiseCAST.GaussianThresholdUV = 6;
                        effect.DenoiseCAST.HistoryWeight = 192;
                        break;
                    }
                }

                // As in the other methods, the new-entry branch runs only when no existing entry
                // carries this ID.
                if (!found)
                {
                    var dElem = new VFMFPVideoEffect();
                    // InitVideoEffect comes first, and the DenoiseCAST fields are then written one
                    // by one on the new element, so its own settings for them do not survive.
                    InitVideoEffect(ref dElem);

                    dElem.Type = VFVideoEffectType.vfDenoiseCAST;
                    dElem.DenoiseCAST.TemporalDifferenceThreshold = 16;
                    dElem.DenoiseCAST.NumberOfMotionPixelsThreshold = 0;
                    dElem.DenoiseCAST.StrongEdgeThreshold = 8;
                    dElem.DenoiseCAST.BlockWidth = 4;
                    dElem.DenoiseCAST.BlockHeight = 4;
                    dElem.DenoiseCAST.EdgePixelWeight = 128;
                    dElem.DenoiseCAST.NonEdgePixelWeight = 16;
                    dElem.DenoiseCAST.GaussianThresholdY = 12;
                    dElem.DenoiseCAST.GaussianThresholdUV = 6;
                    dElem.DenoiseCAST.HistoryWeight = 192;

                    dElem.ID = id;
                    dElem.Enabled = enabled;

                    dElem.StartTime = startTime;
                    dElem.StopTime = stopTime;

                    this.videoEffectList.Add(dElem);
                }
            }
            catch (Exception ex)
            {
                if (this.Debug_Mode)
                {
                    _logger.Error("Video Effects (Denoise CAST): " + ex.Message);
                }
            }
        }
        
        /// <summary>
        /// Video effect: Denoise/CAST.
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="enabled">Enabled</param>
        /// <param name="temporalDifferenceThreshold"></param>
        /// <param name="numberOfMotionPixelsThreshold"></param>
        /// <param name="strongEdgeThreshold"></param>
        /// <param name="blockWidth"></param>
        /// <param name="blockHeight"></param>
        /// <param name="edgePixelWeight"></param>
        /// <param name="nonEdgePixelWeight"></param>
        /// <param name="gaussianThresholdY"></param>
        /// <param name="gaussianThresholdUv"></param>
        /// <param name="historyWeight"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Denoise_CAST_Parameters(int id, bool enabled,
                                                      byte temporalDifferenceThreshold,
                                                      byte numberOfMotionPixelsThreshold, byte strongEdgeThreshold,
                                                      byte blockWidth, byte blockHeight, byte edgePixelWeight,
                                                      byte nonEdgePixelWeight, byte gaussianThresholdY,
                                                      byte gaussianThresholdUv, byte historyWeight)
        {
            // Unlike the method above, this takes every CAST parameter from the caller and has no
            // start or stop time arguments.
            try
            {
                bool found = false;
                VFMFPVideoEffect effect;
                for (int i = 0; i < videoEffectList.Count; i++)
                {
                    effect = this.videoEffectList[i];

                    if (effect.ID == id)
                    {
                        found = true;
                        // The type is forced to CAST even if this ID held another effect, so this
                        // call can turn any matched entry into a CAST denoise.
                        effect.Type = VFVideoEffectType.vfDenoiseCAST;
                        // Each byte argument maps one to one onto the DenoiseCAST field of the
                        // same name, with no range checks. For example, blockWidth 4 and
                        // blockHeight 4 are stored as given.
                        effect.DenoiseCAST.TemporalDifferenceThreshold = temporalDifferenceThreshold;
                        effect.DenoiseCAST.NumberOfMotionPixelsThreshold = numberOfMotionPixelsThreshold;
                        effect.DenoiseCAST.StrongEdgeThreshold = strongEdgeThreshold;
                        effect.DenoiseCAST.BlockWidth = blockWidth;
                        effect.DenoiseCAST.BlockHeight = blockHeight;
                        effect.DenoiseCAST.EdgePixelWeight = edgePixelWeight;
                        effect.DenoiseCAST.NonEdgePixelWeight = nonEdgePixelWeight;
                        effect.DenoiseCAST.GaussianThresholdY = gaussianThresholdY;
                        effect.DenoiseCAST.GaussianThresholdUV = gaussianThresholdUv;
                        effect.DenoiseCAST.HistoryWeight = historyWeight;

                        // StartTime and StopTime are not assigned in this branch, so a matched
                        // entry keeps its existing time window.
                        effect.Enabled = enabled;
                        break;
                    }
                }

                // The new-entry branch copies the same ten arguments in the same order as the
                // matched-entry branch above.
                if (!found)
                {
                    var dElem = new VFMFPVideoEffect();
                    InitVideoEffect(ref dElem);
                    dElem.Type = VFVideoEffectType.vfDenoiseCAST;
                    dElem.DenoiseCAST.TemporalDifferenceThreshold = temporalDifferenceThreshold;
                    dElem.DenoiseCAST.NumberOfMotionPixelsThreshold = numberOfMotionPixelsThreshold;
                    dElem.DenoiseCAST.StrongEdgeThreshold = strongEdgeThreshold;
                    dElem.DenoiseCAST.BlockWidth = blockWidth;
                    dElem.DenoiseCAST.BlockHeight = blockHeight;
                    dElem.DenoiseCAST.EdgePixelWeight = edgePixelWeight;
                    dElem.DenoiseCAST.NonEdgePixelWeight = nonEdgePixelWeight;
                    dElem.DenoiseCAST.GaussianThresholdY = gaussianThresholdY;
                    dElem.DenoiseCAST.GaussianThresholdUV = gaussianThresholdUv;
                    dElem.DenoiseCAST.HistoryWeight = historyWeight;

                    // No time window is set on a new entry either, so it keeps the StartTime and
                    // StopTime that InitVideoEffect gave it.
                    dElem.ID = id;
                    dElem.Enabled = enabled;

                    this.videoEffectList.Add(dElem);
                }
            }
            catch (Exception ex)
            {
                // Same debug-only logging. With Debug_Mode off, a failed call leaves no record and
                // the list may be left without the requested entry.
                if (this.Debug_Mode)
                {
                    _logger.Error("Video_Effects_Denoise_CAST_Parameters: " + ex.Message);
                }
            }
        }
        #endregion
    }
}
