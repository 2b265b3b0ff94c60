/*
 * Records video deinterlace and denoise settings in the shared FMFPEffect list, keyed by an
 * integer id. Each method does the same upsert. It scans for the first entry whose ID matches,
 * assigns its fields and stops; if none matches, it builds a new entry, applies
 * SetDefaultVideoEffectSettings, assigns the same fields and appends it. The CAST denoise uses two
 * methods on one entry: Video_Effects_Denoise_CAST sets the time range and resets ten tuning
 * values, and Video_Effects_Denoise_CAST_Parameters sets those values only. Exceptions are
 * swallowed and logged only when Debug_Mode is set.
 */
using System;
using System.Runtime.CompilerServices;
using VisioForge.Shared.MFP;
using VisioForge.Types;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave
    {
        /// <summary>
        /// Sets the CAVT deinterlace for the given id, with threshold stored in ValueI1. Times are
        /// stored as given, with no check that startTime precedes stopTime. Since the id is the
        /// only lookup key, an id held by another effect type becomes DeintCAVT, and fields this
        /// method does not assign, such as ValueI2, keep their earlier values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Deinterlace_CAVT(int id, int startTime, int stopTime, bool enabled, byte threshold)
        {
            // The body runs only when GetModuleStatus(1464) returns false; otherwise the call
            // returns without touching the list.
            if (!AntiCrackProtection.antiCrack.GetModuleStatus(1464))
            {
                // Any exception from the list access or the assignments is caught below, so
                // callers never see a failure.
                try
                {
                    bool current_effect_found = false;

                    // Linear scan from index 0; on an empty list the body never runs and the entry
                    // is created below. Example: with entries whose IDs are 3 and 7, id 7 matches
                    // at i = 1 and is updated, so the count stays 2; id 9 matches nothing, so the
                    // count becomes 3.
                    for (int i = 0; i < FMFPEffect.Count; i++)
                    {
                        var current_effect = FMFPEffect[i];

                        if (current_effect.ID == id)
                        {
                            current_effect_found = true;
                            current_effect.Enabled = enabled;
                            current_effect.StartTime = startTime;
                            current_effect.StopTime = stopTime;
                            current_effect.Type = VFVideoEffectType.DeintCAVT;
                            // threshold is a byte, so the stored value lies in 0 to 255.
                            current_effect.ValueI1 = threshold;
                            // Stopping here means only the first entry with this id is changed;
                            // any later duplicate keeps its old values.
                            break;
                        }
                    }

                    // No entry with this id exists, so a new one is built. SetDefaultVideoEffectSettings fills
                    // in the fields this method does not set.
                    if (!current_effect_found)
                    {
                        var new_effect = new VFMFPVideoEffect();
                        // Called before the assignments below, so anything it sets for those
                        // fields is then replaced by the caller's values.
                        SetDefaultVideoEffectSettings(ref new_effect);

                        new_effect.Enabled = enabled;
                        new_effect.StartTime = startTime;
                        new_effect.StopTime = stopTime;
                        new_effect.Type = VFVideoEffectType.DeintCAVT;
                        new_effect.ValueI1 = threshold;
                        new_effect.ID = id;

                        // New entries go to the end, so list order follows the order in which ids
                        // were first registered.
                        FMFPEffect.Add(new_effect);
                    }
                }
                catch (Exception ex)
                {
                    if (Debug_Mode)
#pragma warning disable 618
                        logger0.Error("Video_Effects_Deinterlace_CAVT: " + ex.Message);
#pragma warning restore 618
                }
            }
        }

        /// <summary>
        /// Sets the mosquito denoise for the given id. It takes no strength value, so only Enabled,
        /// the time range and Type are written, and the value fields of an existing entry stay as
        /// they were.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Denoise_Mosquito(int id, int startTime, int stopTime, bool enabled)
        {
            // As in the other methods, work proceeds only when GetModuleStatus(1468) returns
            // false.
            if (!AntiCrackProtection.antiCrack.GetModuleStatus(1468))
            {
                try
                {
                    bool current_effect_found = false;

                    for (int i = 0; i < FMFPEffect.Count; i++)
                    {
                        var current_effect = FMFPEffect[i];

                        // Matching is on ID alone; the stored Type is not compared, so any effect
                        // registered under this id is converted.
                        if (current_effect.ID == id)
                        {
                            current_effect_found = true;
                            current_effect.Enabled = enabled;
                            current_effect.StartTime = startTime;
                            current_effect.StopTime = stopTime;
                            current_effect.Type = VFVideoEffectType.DenoiseMosquito;
                            break;
                        }
                    }

                    // No match: a fresh entry is built, defaulted and appended, as in the CAVT
                    // method.
                    if (!current_effect_found)
                    {                   
                        var new_effect = new VFMFPVideoEffect();
                        SetDefaultVideoEffectSettings(ref new_effect);
                        
                        new_effect.Enabled = enabled;
                        new_effect.StartTime = startTime;
                        new_effect.StopTime = stopTime;
                        new_effect.Type = VFVideoEffectType.DenoiseMosquito;
                        new_effect.ID = id;

                        FMFPEffect.Add(new_effect);
                    }
                }
                catch (Exception ex)
                {
                    // Only the exception message is logged, prefixed with the method name; the
                    // stack trace is not kept.
                    if (Debug_Mode)
                        logger0.Error("Video_Effects_Denoise_Mosquito: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Sets the triangle deinterlace for the given id, storing weight in ValueI1, the same slot
        /// the CAVT deinterlace uses for its threshold, so switching an id between the two reuses
        /// that value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Deinterlace_Triangle(int id, int startTime, int stopTime, bool enabled, byte weight)
        {
            // GetModuleStatus(1472) must return false for the update to happen.
            if (!AntiCrackProtection.antiCrack.GetModuleStatus(1472))
            {
                try
                {
                    bool current_effect_found = false;

                    for (int i = 0; i < FMFPEffect.Count; i++)
                    {
                        var current_effect = FMFPEffect[i];

                        if (current_effect.ID == id)
                        {
                            current_effect_found = true;
                            current_effect.Enabled = enabled;
                            current_effect.StartTime = startTime;
                            current_effect.StopTime = stopTime;
                            current_effect.Type = VFVideoEffectType.DeintTriangle;
                            // weight is widened from a byte, so ValueI1 holds 0 to 255.
                            current_effect.ValueI1 = weight;
                            break;
                        }
                    }

                    if (!current_effect_found)
                    {
                        var new_effect = new VFMFPVideoEffect();
                        SetDefaultVideoEffectSettings(ref new_effect);
                        
                        new_effect.Enabled = enabled;
                        new_effect.StartTime = startTime;
                        new_effect.StopTime = stopTime;
                        new_effect.Type = VFVideoEffectType.DeintTriangle;
                        new_effect.ValueI1 = weight;
                        new_effect.ID = id;

                        FMFPEffect.Add(new_effect);
                    }
                }
                catch (Exception ex)
                {
                    // The exception text is logged only in Debug_Mode; otherwise the call fails
                    // silently.
                    if (Debug_Mode)
                        logger0.Error("Video_Effects_Deinterlace_Triangle: " + ex.Message);
                    
                }
            }
        }

        /// <summary>
        /// Sets the adaptive denoise for the given id using two value slots, threshold in ValueI1
        /// and blurMode in ValueI2. Both are written on update and on creation, so no earlier value
        /// survives in either slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Denoise_Adaptive(int id, int startTime, int stopTime, bool enabled, byte threshold, byte blurMode)
        {
            if (AntiCrackProtection.antiCrack.GetModuleStatus(1476))
            {
                try
                {
                    bool current_effect_found = false;

                    for (int i = 0; i < FMFPEffect.Count; i++)
                    {
                        var current_effect = FMFPEffect[i];

                        if (current_effect.ID == id)
                        {
                            current_effect_found = true;
                            current_effect.Enabled = enabled;
                            current_effect.StartTime = startTime;
                            current_effect.StopTime = stopTime;
                            current_effect.Type = VFVideoEffectType.DenoiseAdaptive;
                            current_effect.ValueI1 = threshold;
                            // blurMode is stored as passed; nothing here limits it to particular
                            // modes.
                            current_effect.ValueI2 = blurMode;
                            break;
                        }
                    }

                    // Creation writes the same fields as the update branch, plus ID.
                    if (!current_effect_found)
                    {
                        var new_effect = new VFMFPVideoEffect();
                        SetDefaultVideoEffectSettings(ref new_effect);
                        
                        new_effect.Enabled = enabled;
                        new_effect.StartTime = startTime;
                        new_effect.StopTime = stopTime;
                        new_effect.Type = VFVideoEffectType.DenoiseAdaptive;
                        new_effect.ValueI1 = threshold;
                        new_effect.ValueI2 = blurMode;
                        new_effect.ID = id;

                        FMFPEffect.Add(new_effect);
                    }
                }
                catch (Exception ex)
                {
                    if (Debug_Mode)
                        logger0.Error("Video_Effects_Denoise_Adaptive: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Sets the CAST denoise for the given id with a fixed tuning set; it has no parameters for
        /// the ten DenoiseCAST values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Denoise_CAST(int id, int startTime, int stopTime, bool enabled)
        {
            if (!AntiCrackProtection.antiCrack.GetModuleStatus(1480))
            {
                try
                {
                    bool current_effect_found = false;

                    for (int i = 0; i < FMFPEffect.Count; i++)
                    {
                        var current_effect = FMFPEffect[i];

                        if (current_effect.ID == id)
                        {
                            current_effect_found = true;
                            current_effect.Enabled = enabled;
                            current_effect.StartTime = startTime;
                            current_effect.StopTime = stopTime;
                            current_effect.Type = VFVideoEffectType.DenoiseCAST;

                            // These values are written on every call, also for an existing entry.
                            // Calling this after Video_Effects_Denoise_CAST_Parameters therefore
                            // replaces custom tuning with these numbers, so call this first and
                            // the parameter method after.
                            current_effect.DenoiseCAST.TemporalDifferenceThreshold = 16;
                            current_effect.DenoiseCAST.NumberOfMotionPixelsThreshold = 0;
                            current_effect.DenoiseCAST.StrongEdgeThreshold = 8;
                            current_effect.DenoiseCAST.BlockWidth = 4;
                            current_effect.DenoiseCAST.BlockHeight = 4;
                            current_effect.DenoiseCAST.EdgePixelWeight = 128;
                            current_effect.DenoiseCAST.NonEdgePixelWeight = 16;
                            current_effect.DenoiseCAST.GaussianThresholdY = 12;
                            current_effect.DenoiseCAST.GaussianThresholdUV = 6;
                            current_effect.DenoiseCAST.HistoryWeight = 192;
                            break;
                        }
                    }

                    if (!current_effect_found)
                    {
                        var new_effect = new VFMFPVideoEffect();
                        SetDefaultVideoEffectSettings(ref new_effect);
                        
                        new_effect.Enabled = enabled;
                        new_effect.StartTime = startTime;
                        new_effect.StopTime = stopTime;
                        new_effect.Type = VFVideoEffectType.DenoiseCAST;

                        // The same ten values as in the update branch; a change to one set needs
                        // the same change to the other, or new and existing entries end up tuned
                        // differently.
                        new_effect.DenoiseCAST.TemporalDifferenceThreshold = 16;
                        new_effect.DenoiseCAST.NumberOfMotionPixelsThreshold = 0;
                        new_effect.DenoiseCAST.StrongEdgeThreshold = 8;
                        new_effect.DenoiseCAST.BlockWidth = 4;
                        new_effect.DenoiseCAST.BlockHeight = 4;
                        new_effect.DenoiseCAST.EdgePixelWeight = 128;
                        new_effect.DenoiseCAST.NonEdgePixelWeight = 16;
                        new_effect.DenoiseCAST.GaussianThresholdY = 12;
                        new_effect.DenoiseCAST.GaussianThresholdUV = 6;
                        new_effect.DenoiseCAST.HistoryWeight = 192;

                        new_effect.ID = id;
                        
                        FMFPEffect.Add(new_effect);
                    }
                }
                catch (Exception ex)
                {
                    if (Debug_Mode)
                        logger0.Error("Video_Effects_Denoise_CAST: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Sets the ten DenoiseCAST tuning values and Enabled for the given id and forces Type to
        /// DenoiseCAST. It takes no time range and leaves StartTime and StopTime of an existing
        /// entry untouched, so the range set by Video_Effects_Denoise_CAST survives.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Denoise_CAST_Parameters(int id, bool enabled, 
            byte temporalDifferenceThreshold, 
            byte numberOfMotionPixelsThreshold, 
            byte strongEdgeThreshold, 
            byte blockWidth,
            byte blockHeight, 
            byte edgePixelWeight,
            byte nonEdgePixelWeight, 
            byte gaussianThresholdY, 
            byte gaussianThresholdUv, 
            byte historyWeight)
        {
            // Proceeds only when GetModuleStatus(1484) returns false.
            if (!AntiCrackProtection.antiCrack.GetModuleStatus(1484))
            {
                try
                {
                    bool current_effect_found = false;

                    for (int i = 0; i < FMFPEffect.Count; i++)
                    {
                        var current_effect = FMFPEffect[i];

                        if (current_effect.ID == id)
                        {
                            current_effect_found = true;
                            current_effect.Enabled = enabled;

                            // Forcing Type here turns an id that held another effect into a CAST
                            // denoise, keeping its old start and stop times.
                            current_effect.Type = VFVideoEffectType.DenoiseCAST;

                            // Each argument is a byte, so every tuning field lies in 0 to 255.
                            current_effect.DenoiseCAST.TemporalDifferenceThreshold = temporalDifferenceThreshold;
                            current_effect.DenoiseCAST.NumberOfMotionPixelsThreshold = numberOfMotionPixelsThreshold;
                            current_effect.DenoiseCAST.StrongEdgeThreshold = strongEdgeThreshold;
                            current_effect.DenoiseCAST.BlockWidth = blockWidth;
                            current_effect.DenoiseCAST.BlockHeight = blockHeight;
                            current_effect.DenoiseCAST.EdgePixelWeight = edgePixelWeight;
                            current_effect.DenoiseCAST.NonEdgePixelWeight = nonEdgePixelWeight;
                            current_effect.DenoiseCAST.GaussianThresholdY = gaussianThresholdY;
                            current_effect.DenoiseCAST.GaussianThresholdUV = gaussianThresholdUv;
                            current_effect.DenoiseCAST.HistoryWeight = historyWeight;
                            break;
                        }
                    }

                    if (!current_effect_found)
                    {
                        // A new entry made here gets no explicit time range. StartTime and
                        // StopTime stay as SetDefaultVideoEffectSettings left them.
                        var new_effect = new VFMFPVideoEffect();
                        SetDefaultVideoEffectSettings(ref new_effect);
                        
                        new_effect.Enabled = enabled;
                        new_effect.Type = VFVideoEffectType.DenoiseCAST;

                        new_effect.DenoiseCAST.TemporalDifferenceThreshold = temporalDifferenceThreshold;
                        new_effect.DenoiseCAST.NumberOfMotionPixelsThreshold = numberOfMotionPixelsThreshold;
                        new_effect.DenoiseCAST.StrongEdgeThreshold = strongEdgeThreshold;
                        new_effect.DenoiseCAST.BlockWidth = blockWidth;
                        new_effect.DenoiseCAST.BlockHeight = blockHeight;
                        new_effect.DenoiseCAST.EdgePixelWeight = edgePixelWeight;
                        new_effect.DenoiseCAST.NonEdgePixelWeight = nonEdgePixelWeight;
                        new_effect.DenoiseCAST.GaussianThresholdY = gaussianThresholdY;
                        new_effect.DenoiseCAST.GaussianThresholdUV = gaussianThresholdUv;
                        new_effect.DenoiseCAST.HistoryWeight = historyWeight;

                        // ID is assigned before the Add so later calls with the same id find this
                        // entry instead of appending another.
                        new_effect.ID = id;

                        FMFPEffect.Add(new_effect);
                    }
                }
                catch (Exception ex)
                {
                    // Same warning 618 suppression around the log call as in the CAVT method.
                    if (Debug_Mode)
#pragma warning disable 618
                        logger0.Error("Video_Effects_Denoise_CAST_Parameters: " + ex.Message);
#pragma warning restore 618
                }
            }
        }
    }
}
