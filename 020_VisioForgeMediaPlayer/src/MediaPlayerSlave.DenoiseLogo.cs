/*
 * Adds or updates entries in the player's video-effect list (FEffectList) for a triangle
 * deinterlace, adaptive and CAST denoise, and a picture logo. Every method follows one pattern: it
 * searches the list for an entry with the caller's id, rewrites its settings, and pushes them to
 * the live effects interface; if no entry exists, it builds one from DefaultEffect, appends it,
 * and registers it with add_effect. The live interface is touched only while Status is Playing or
 * Paused and dsVideoEffects reports IntfAvailable, so calls made while stopped only change the
 * list. Exceptions are swallowed and logged only when Debug_Mode is set.
 */
namespace VisioForge.MediaPlayer
{
    #region Namespaces

    using System;

    using VisioForge.MediaFramework.Classes;
    using VisioForge.Types;

    #endregion

    /// <summary>
    /// Class MediaPlayerSlave.
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        ///     Adds (or updates) triangify (deinterlace) effect.
        /// </summary>
        /// <param name="id">Effect ID.</param>
        /// <param name="startTime">Effect start time (ms).</param>
        /// <param name="stopTime">Effect stop time (ms).</param>
        /// <param name="enabled">Is effect enabled?</param>
        /// <param name="weight">Weight</param>
        public void Video_Effects_Deinterlace_Triangle(int id, int startTime, int stopTime, bool enabled, byte weight)
        {
            // Any exception, from the list, the settings or the live interface, is caught below,
            // so callers never see a failure; the call simply has no effect past the point where
            // it threw.
            try
            {
                VFVideoEffect lpVFEffect;
                var add = false;

                // Linear search by id. Only the first entry with a matching id is changed, because
                // the loop breaks on the first match; later duplicates are left alone.
                for (var i = 0; i < FEffectList.Count; i++)
                {
                    lpVFEffect = FEffectList[i];
                    // The match is on ID alone, not on Type, so an id used earlier for a different
                    // kind of effect is taken over by this one.
                    if (lpVFEffect.smp.ID != id)
                    {
                        continue;
                    }

                    // The update branch writes the same fields as the new-entry branch below, so
                    // an update and a fresh add end in the same settings for this effect.
                    lpVFEffect.smp.Enabled = enabled;
                    lpVFEffect.smp.StartTime = startTime;
                    lpVFEffect.smp.StopTime = stopTime;
                    // Type is rewritten on every update, which is what turns an entry created by
                    // another effect method into this one.
                    lpVFEffect.smp.Type = 34;
                    lpVFEffect.smp.DeintTriangleWeight = weight;

                    // An existing effect is pushed to the running graph only when playback is
                    // active and the effects interface is present; otherwise the change stays only
                    // in FEffectList.
                    if ((Status == VFMediaPlayerStatus.Playing || Status == VFMediaPlayerStatus.Paused)
                        && dsVideoEffects != null
                        && dsVideoEffects.IntfAvailable)
                    {
                        // For an entry that is already registered, the new settings are assigned
                        // through effect_settings rather than add_effect, so the filter is not
                        // given a second copy.
                        dsVideoEffects.EffectsIntf.effect_settings = lpVFEffect.smp;
                    }

                    // The flag means "found and handled", not "added": it tells the code after the
                    // loop to skip the append path.
                    add = true;
                    break;
                }

                // Reached with the flag false when the list is empty or no entry has this id, in
                // which case a new entry is created.
                if (add)
                {
                    return;
                }

                // A new entry starts from DefaultEffect, so any field not set below keeps that
                // default.
                var effect = new VFVideoEffect();

                // DefaultEffect must run before the specific fields are set, or it would overwrite
                // them.
                DefaultEffect(ref effect);

                effect.smp.ID = id;
                effect.smp.Enabled = enabled;
                effect.smp.StartTime = startTime;
                effect.smp.StopTime = stopTime;
                effect.smp.Type = 34;
                effect.smp.DeintTriangleWeight = weight;

                // The new entry is appended whether or not playback is running, so it is kept even
                // if the live interface cannot take it yet.
                FEffectList.Add(effect);

                // When not playing or paused, the method stops after storing the entry, and
                // add_effect is not called.
                if (Status != VFMediaPlayerStatus.Playing
                    && Status != VFMediaPlayerStatus.Paused)
                {
                    return;
                }

                // A missing or unavailable interface also ends the call quietly, with the entry
                // already in the list.
                if (dsVideoEffects == null
                    || !dsVideoEffects.IntfAvailable)
                {
                    return;
                }

                // Only newly appended entries reach add_effect; updates use effect_settings
                // instead.
                dsVideoEffects.EffectsIntf.add_effect(effect.smp);
            }
            catch (Exception ex)
            {
                // Errors are logged only in debug mode; this method logs ex.ToString(), which
                // includes the stack trace.
                if (Debug_Mode)
                {
                    Logger.Error(GetDeinterlaceTriangleResource() + ex.ToString());
                }
            }
        }

        /// <summary>
        ///     Adds (or updates) adaptive denoise effect.
        /// </summary>
        /// <param name="id">Effect ID.</param>
        /// <param name="startTime">Effect start time (ms).</param>
        /// <param name="stopTime">Effect stop time (ms).</param>
        /// <param name="enabled">Is effect enabled?</param>
        public void Video_Effects_Denoise_Adaptive(int id, int startTime, int stopTime, bool enabled, byte threshold, byte blurMode)
        {
            try
            {
                VFVideoEffect lpVFEffect;
                var add = false;

                for (var i = 0; i < FEffectList.Count; i++)
                {
                    lpVFEffect = FEffectList[i];
                    if (lpVFEffect.smp.ID != id)
                    {
                        continue;
                    }

                    lpVFEffect.smp.Enabled = enabled;
                    lpVFEffect.smp.StartTime = startTime;
                    lpVFEffect.smp.StopTime = stopTime;
                    lpVFEffect.smp.Type = 31;
                    // Threshold and blur mode are passed through as given, with no range check,
                    // for both the update and the add path.
                    lpVFEffect.smp.DenoiseAdaptiveThreshold = threshold;
                    lpVFEffect.smp.DenoiseAdaptiveBlurMode = blurMode;

                    if ((Status == VFMediaPlayerStatus.Playing || Status == VFMediaPlayerStatus.Paused)
                        && dsVideoEffects != null
                        && dsVideoEffects.IntfAvailable)
                    {
                        dsVideoEffects.EffectsIntf.effect_settings = lpVFEffect.smp;
                    }

                    add = true;
                    break;
                }

                if (add)
                {
                    return;
                }

                var effect = new VFVideoEffect();

                DefaultEffect(ref effect);

                effect.smp.ID = id;
                effect.smp.Enabled = enabled;
                effect.smp.StartTime = startTime;
                effect.smp.StopTime = stopTime;
                effect.smp.Type = 31;
                effect.smp.DenoiseAdaptiveThreshold = threshold;
                effect.smp.DenoiseAdaptiveBlurMode = blurMode;

                FEffectList.Add(effect);

                if (Status != VFMediaPlayerStatus.Playing
                    && Status != VFMediaPlayerStatus.Paused)
                {
                    return;
                }

                if (dsVideoEffects == null
                    || !dsVideoEffects.IntfAvailable)
                {
                    return;
                }

                dsVideoEffects.EffectsIntf.add_effect(effect.smp);
            }
            catch (Exception ex)
            {
                if (Debug_Mode)
                {
                    // This method logs only ex.Message, so the stack trace is not recorded, unlike
                    // the triangle and logo methods.
                    Logger.Error(GetDenoiseAdaptiveResource() + ex.Message);
                }
            }
        }

        /// <summary>
        ///     Adds (or updates) CAST denoise effect.
        /// </summary>
        /// <param name="id">Effect ID.</param>
        /// <param name="startTime">Effect start time (ms).</param>
        /// <param name="stopTime">Effect stop time (ms).</param>
        /// <param name="enabled">Is effect enabled?</param>
        public void Video_Effects_Denoise_CAST(int id, int startTime, int stopTime, bool enabled)
        {
            try
            {
                VFVideoEffect lpVFEffect;
                var add = false;

                for (var i = 0; i < FEffectList.Count; i++)
                {
                    lpVFEffect = FEffectList[i];
                    if (lpVFEffect.smp.ID != id)
                    {
                        continue;
                    }

                    lpVFEffect.smp.Enabled = enabled;
                    lpVFEffect.smp.StartTime = startTime;
                    lpVFEffect.smp.StopTime = stopTime;
                    lpVFEffect.smp.Type = 30;
                    // This overload sets no CAST tuning from the caller; every field gets the
                    // fixed value written here, so a call replaces any values set earlier by
                    // Video_Effects_Denoise_CAST_Parameters for the same id.
                    lpVFEffect.smp.DenoiseCAST.TemporalDifferenceThreshold = 16;
                    lpVFEffect.smp.DenoiseCAST.NumberOfMotionPixelsThreshold = 0;
                    lpVFEffect.smp.DenoiseCAST.StrongEdgeThreshold = 8;
                    lpVFEffect.smp.DenoiseCAST.BlockWidth = 4;
                    lpVFEffect.smp.DenoiseCAST.BlockHeight = 4;
                    lpVFEffect.smp.DenoiseCAST.EdgePixelWeight = 128;
                    lpVFEffect.smp.DenoiseCAST.NonEdgePixelWeight = 16;
                    lpVFEffect.smp.DenoiseCAST.GaussianThresholdY = 12;
                    lpVFEffect.smp.DenoiseCAST.GaussianThresholdUV = 6;
                    lpVFEffect.smp.DenoiseCAST.HistoryWeight = 192;

                    // As in the other methods, the live push needs both an active status and an
                    // available interface.
                    if ((Status == VFMediaPlayerStatus.Playing || Status == VFMediaPlayerStatus.Paused)
                        && dsVideoEffects != null
                        && dsVideoEffects.IntfAvailable)
                    {
                        dsVideoEffects.EffectsIntf.effect_settings = lpVFEffect.smp;
                    }

                    add = true;
                    break;
                }

                if (add)
                {
                    return;
                }

                var effect = new VFVideoEffect();

                DefaultEffect(ref effect);

                effect.smp.ID = id;
                effect.smp.Enabled = enabled;
                effect.smp.StartTime = startTime;
                effect.smp.StopTime = stopTime;
                effect.smp.Type = 30;
                // The new-entry path repeats the fixed CAST values of the update branch, so a new
                // entry and an updated one end up with the same tuning.
                effect.smp.DenoiseCAST.TemporalDifferenceThreshold = 16;
                effect.smp.DenoiseCAST.NumberOfMotionPixelsThreshold = 0;
                effect.smp.DenoiseCAST.StrongEdgeThreshold = 8;
                effect.smp.DenoiseCAST.BlockWidth = 4;
                effect.smp.DenoiseCAST.BlockHeight = 4;
                effect.smp.DenoiseCAST.EdgePixelWeight = 128;
                effect.smp.DenoiseCAST.NonEdgePixelWeight = 16;
                effect.smp.DenoiseCAST.GaussianThresholdY = 12;
                effect.smp.DenoiseCAST.GaussianThresholdUV = 6;
                effect.smp.DenoiseCAST.HistoryWeight = 192;

                FEffectList.Add(effect);

                if (Status != VFMediaPlayerStatus.Playing
                    && Status != VFMediaPlayerStatus.Paused)
                {
                    return;
                }

                if (dsVideoEffects == null
                    || !dsVideoEffects.IntfAvailable)
                {
                    return;
                }

                dsVideoEffects.EffectsIntf.add_effect(effect.smp);
            }
            catch (Exception ex)
            {
                if (Debug_Mode)
                {
                    // Logs ex.ToString(), so the full exception text with stack trace is kept in
                    // debug mode.
                    Logger.Error(Resources.Resources.E_Video_Effects_Denoise_CAST + ex.ToString());
                }
            }
        }

        /// <summary>
        ///     Adds (or updates) CAST denoise effect.
        /// </summary>
        /// <param name="id">Effect ID.</param>
        /// <param name="enabled">Is effect enabled?</param>
        public void Video_Effects_Denoise_CAST_Parameters(
            int id,
            bool enabled,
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
            try
            {
                VFVideoEffect lpVFEffect;
                var add = false;

                for (var i = 0; i < FEffectList.Count; i++)
                {
                    lpVFEffect = FEffectList[i];
                    if (lpVFEffect.smp.ID != id)
                    {
                        continue;
                    }

                    // StartTime and StopTime are not touched here, so an existing entry keeps its
                    // timing and only the enable flag, type and CAST tuning change.
                    lpVFEffect.smp.Enabled = enabled;
                    lpVFEffect.smp.Type = 30;
                    // All ten tuning bytes come straight from the caller with no validation; for
                    // example, blockWidth 4 and blockHeight 4 give the same block size that
                    // Video_Effects_Denoise_CAST writes.
                    lpVFEffect.smp.DenoiseCAST.TemporalDifferenceThreshold = temporalDifferenceThreshold;
                    lpVFEffect.smp.DenoiseCAST.NumberOfMotionPixelsThreshold = numberOfMotionPixelsThreshold;
                    lpVFEffect.smp.DenoiseCAST.StrongEdgeThreshold = strongEdgeThreshold;
                    lpVFEffect.smp.DenoiseCAST.BlockWidth = blockWidth;
                    lpVFEffect.smp.DenoiseCAST.BlockHeight = blockHeight;
                    lpVFEffect.smp.DenoiseCAST.EdgePixelWeight = edgePixelWeight;
                    lpVFEffect.smp.DenoiseCAST.NonEdgePixelWeight = nonEdgePixelWeight;
                    lpVFEffect.smp.DenoiseCAST.GaussianThresholdY = gaussianThresholdY;
                    lpVFEffect.smp.DenoiseCAST.GaussianThresholdUV = gaussianThresholdUv;
                    lpVFEffect.smp.DenoiseCAST.HistoryWeight = historyWeight;

                    if ((Status == VFMediaPlayerStatus.Playing || Status == VFMediaPlayerStatus.Paused)
                        && dsVideoEffects != null
                        && dsVideoEffects.IntfAvailable)
                    {
                        dsVideoEffects.EffectsIntf.effect_settings = lpVFEffect.smp;
                    }

                    add = true;
                    break;
                }

                if (add)
                {
                    return;
                }

                var effect = new VFVideoEffect();

                // Because no start or stop time is set below, a new entry created here takes its
                // timing from DefaultEffect.
                DefaultEffect(ref effect);

                // The id links this entry to later calls; calling Video_Effects_Denoise_CAST with
                // the same id afterward resets the tuning to the fixed values there.
                effect.smp.ID = id;
                effect.smp.Enabled = enabled;
                effect.smp.Type = 30;
                effect.smp.DenoiseCAST.TemporalDifferenceThreshold = temporalDifferenceThreshold;
                effect.smp.DenoiseCAST.NumberOfMotionPixelsThreshold = numberOfMotionPixelsThreshold;
                effect.smp.DenoiseCAST.StrongEdgeThreshold = strongEdgeThreshold;
                effect.smp.DenoiseCAST.BlockWidth = blockWidth;
                effect.smp.DenoiseCAST.BlockHeight = blockHeight;
                effect.smp.DenoiseCAST.EdgePixelWeight = edgePixelWeight;
                effect.smp.DenoiseCAST.NonEdgePixelWeight = nonEdgePixelWeight;
                effect.smp.DenoiseCAST.GaussianThresholdY = gaussianThresholdY;
                effect.smp.DenoiseCAST.GaussianThresholdUV = gaussianThresholdUv;
                effect.smp.DenoiseCAST.HistoryWeight = historyWeight;

                FEffectList.Add(effect);

                if (Status != VFMediaPlayerStatus.Playing
                    && Status != VFMediaPlayerStatus.Paused)
                {
                    return;
                }

                if (dsVideoEffects == null
                    || !dsVideoEffects.IntfAvailable)
                {
                    return;
                }

                dsVideoEffects.EffectsIntf.add_effect(effect.smp);
            }
            catch (Exception ex)
            {
                if (Debug_Mode)
                {
                    // Only ex.Message is logged here, not the full exception text.
                    Logger.Error(Resources.Resources.E_Video_Effects_Denoise_CAST_Parameters + ex.Message);
                }
            }
        }

        /// <summary>
        ///     Adds (or updates) picture logo effect.
        /// </summary>
        /// <param name="id">Effect ID.</param>
        /// <param name="startTime">Effect start time (ms).</param>
        /// <param name="stopTime">Effect stop time (ms).</param>
        /// <param name="enabled">Is effect enabled?</param>
        /// <param name="filename">Picture file name.</param>
        /// <param name="x">Effect X position.</param>
        /// <param name="y">Effect Y position.</param>
        public void Video_Effects_Picture_Logo(int id, int startTime, int stopTime, bool enabled, string filename, uint x, uint y)
        {
            try
            {
                VFVideoEffect lpVFEffect;
                var add = false;

                for (var i = 0; i < FEffectList.Count; i++)
                {
                    lpVFEffect = FEffectList[i];
                    if (lpVFEffect.smp.ID != id)
                    {
                        continue;
                    }

                    lpVFEffect.smp.Enabled = enabled;
                    lpVFEffect.smp.StartTime = startTime;
                    lpVFEffect.smp.StopTime = stopTime;
                    lpVFEffect.smp.Type = 1;
                    // X and Y are unsigned, so negative positions cannot be passed; the caller
                    // supplies only the position, file name, timing and enable flag.
                    lpVFEffect.smp.GraphicalLogo.X = x;
                    lpVFEffect.smp.GraphicalLogo.Y = y;
                    // Transparency, stretch mode, color key, HBmp and the color-key switch are
                    // fixed values, so every update resets them whatever they were before.
                    lpVFEffect.smp.GraphicalLogo.TranspLevel = 0;
                    lpVFEffect.smp.GraphicalLogo.Filename = filename;
                    // StretchMode is always set to 3 here; the caller cannot choose another mode
                    // through this method.
                    lpVFEffect.smp.GraphicalLogo.StretchMode = 3;
                    lpVFEffect.smp.GraphicalLogo.ColorKey = 0;
                    lpVFEffect.smp.GraphicalLogo.HBmp = 0;
                    lpVFEffect.smp.GraphicalLogo.UseColorKey = false;

                    if ((Status == VFMediaPlayerStatus.Playing || Status == VFMediaPlayerStatus.Paused)
                        && dsVideoEffects != null
                        && dsVideoEffects.IntfAvailable)
                    {
                        dsVideoEffects.EffectsIntf.effect_settings = lpVFEffect.smp;
                    }

                    add = true;
                    break;
                }

                if (add)
                {
                    return;
                }

                var effect = new VFVideoEffect();

                DefaultEffect(ref effect);

                effect.smp.ID = id;
                effect.smp.Enabled = enabled;
                effect.smp.StartTime = startTime;
                effect.smp.StopTime = stopTime;
                effect.smp.Type = 1;
                effect.smp.GraphicalLogo.X = x;
                effect.smp.GraphicalLogo.Y = y;
                effect.smp.GraphicalLogo.TranspLevel = 0;
                // The file name is stored as given, with no check here that the file exists or can
                // be read.
                effect.smp.GraphicalLogo.Filename = filename;
                effect.smp.GraphicalLogo.StretchMode = 3;
                effect.smp.GraphicalLogo.ColorKey = 0;
                effect.smp.GraphicalLogo.HBmp = 0;
                effect.smp.GraphicalLogo.UseColorKey = false;

                FEffectList.Add(effect);

                // As with the denoise methods, a logo added while stopped is stored in FEffectList
                // without being sent to the interface.
                if (Status != VFMediaPlayerStatus.Playing
                    && Status != VFMediaPlayerStatus.Paused)
                {
                    return;
                }

                if (dsVideoEffects == null
                    || !dsVideoEffects.IntfAvailable)
                {
                    return;
                }

                // The new logo entry is registered with the running effects filter only at this
                // point.
                dsVideoEffects.EffectsIntf.add_effect(effect.smp);
            }
            catch (Exception ex)
            {
                if (Debug_Mode)
                {
                    // Logs ex.ToString() after the method's resource message, and only in debug
                    // mode.
                    Logger.Error(Resources.Resources.E_Video_Effects_Picture_Logo + ex.ToString());
                }
            }
        }
    }
}
