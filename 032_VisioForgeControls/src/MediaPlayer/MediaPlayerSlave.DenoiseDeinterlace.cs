/*
 * Adds or updates entries in the player's shared _videoEffectList, with one method for each
 * denoise or deinterlace effect kind. Each method looks up an entry by its ID and creates a new
 * one only when none matches, filling it with defaults first. It then writes the common ID,
 * Enabled, StartTime, StopTime and Type fields, followed by that effect's own parameters. An
 * existing entry is changed in place and is not added again, and only new entries are appended.
 * Any exception inside a method is caught there and never reaches the caller, and its message is
 * logged only when Debug_Mode is true.
 */
using System;

using VisioForge.Shared.MFP;
using VisioForge.Types;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// The media player slave class with supporting for special video effects.
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Sets the video_ effects_ denoise_ adaptive.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="startTime">
        /// The start time.
        /// </param>
        /// <param name="stopTime">
        /// The stop time.
        /// </param>
        /// <param name="enabled">
        /// The is enabled.
        /// </param>
        /// <param name="threshold">
        /// The threshold.
        /// </param>
        /// <param name="blurMode">
        /// The blur mode.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Video_Effects_Denoise_Adaptive(int id, int startTime, int stopTime, bool enabled, byte threshold, byte blurMode)
        {
            // Everything below sits inside the try, so a failure in the lookup, the defaults or
            // the list update stays inside this method, and the caller gets no exception or return
            // value to tell success from failure.
            try
            {
                // ef stays null only until one of the two branches below assigns it, and found
                // records which branch ran so the add at the end happens only for a new entry.
                VFMFPVideoEffect ef = null;
                bool found = false;
                // Linear search by ID that stops at the first match, so if the list ever held two
                // entries with the same ID only the earlier one would be updated. Example: with
                // IDs 3 and 7 in the list, id 7 matches at index 1 and the count stays 2, while id
                // 9 matches nothing and leads to a third entry.
                for (int i = 0; i < _videoEffectList.Count; i++)
                {
                    VFMFPVideoEffect effectNet = _videoEffectList[i];
                    if (effectNet.ID == id)
                    {
                        // ef is a reference type (it can hold null), so it now points at the
                        // object stored in the list and the writes below change that stored entry
                        // directly.
                        ef = effectNet;
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    // A fresh effect gets its defaults before the specific fields are assigned, so
                    // the values written below override whatever the defaults set.
                    ef = new VFMFPVideoEffect();
                    VideoEffects_SetDefaultValues(ref ef);
                }

                // Existing entries skip the default step, so any field not written here keeps the
                // value an earlier call left, including values set for a different effect type
                // under the same ID.
                ef.ID = id;
                ef.Enabled = enabled;
                ef.StartTime = startTime;
                ef.StopTime = stopTime;
                // Type is overwritten on every call, so calling a different effect method with the
                // same ID turns this entry into that effect.
                ef.Type = VFVideoEffectType.VF_VD_DENOISE_ADAPTIVE;
                // Both byte arguments, each in the range 0 to 255, go into the generic integer
                // slots: threshold into ValueI1 and blurMode into ValueI2.
                ef.ValueI1 = threshold;
                ef.ValueI2 = blurMode;
                // The add comes last, after all fields are set, so an exception in the steps above
                // leaves no new entry in the list. A found entry is already in the list, and
                // adding it again would put two entries with the same ID in it.
                if (!found)
                {
                    _videoEffectList.Add(ef);
                }
            }
            catch (Exception ex)
            {
                // Logging depends on Debug_Mode, so with it off the exception is dropped silently,
                // and even when it is on only ex.Message is recorded, not the stack trace.
                if (this.Debug_Mode)
                {
                    ClassLogger.Error(ex.Message);
                }
            }
        }

        /// <summary>
        /// Sets the video_ effects_ denoise_ cast.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="startTime">
        /// The start time.
        /// </param>
        /// <param name="stopTime">
        /// The stop time.
        /// </param>
        /// <param name="enabled">
        /// The is enabled.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Video_Effects_Denoise_CAST(int id, int startTime, int stopTime, bool enabled)
        {
            // Same find-or-create pattern as Video_Effects_Denoise_Adaptive, and only the Type and
            // the DenoiseCAST settings differ.
            try
            {
                VFMFPVideoEffect ef = null;
                bool found = false;
                for (int i = 0; i < _videoEffectList.Count; i++)
                {
                    VFMFPVideoEffect effectNet = _videoEffectList[i];
                    if (effectNet.ID == id)
                    {
                        ef = effectNet;
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    ef = new VFMFPVideoEffect();
                    // Defaults apply only to a new entry, so a reused one keeps its earlier fields
                    // apart from those written below.
                    VideoEffects_SetDefaultValues(ref ef);
                }

                ef.ID = id;
                ef.Enabled = enabled;
                ef.StartTime = startTime;
                ef.StopTime = stopTime;
                ef.Type = VFVideoEffectType.VF_VD_DENOISE_CAST;
                // Every DenoiseCAST setting is a fixed constant rather than a parameter, and all
                // of them are rewritten on each call, so values set on this entry between calls
                // are reset here.
                ef.DenoiseCAST.BlockWidth = 4;
                ef.DenoiseCAST.BlockHeight = 4;
                ef.DenoiseCAST.EdgePixelWeight = 128;
                ef.DenoiseCAST.NonEdgePixelWeight = 16;
                ef.DenoiseCAST.GaussianThresholdY = 12;
                ef.DenoiseCAST.GaussianThresholdUV = 6;
                ef.DenoiseCAST.TemporalDifferenceThreshold = 16;
                ef.DenoiseCAST.NumberOfMotionPixelsThreshold = 0;
                ef.DenoiseCAST.StrongEdgeThreshold = 8;
                ef.DenoiseCAST.HistoryWeight = 192;
                // Only a new entry is appended here, because an existing one was already updated
                // in place through ef.
                if (!found)
                {
                    _videoEffectList.Add(ef);
                }
            }
            catch (Exception ex)
            {
                if (this.Debug_Mode)
                {
                    ClassLogger.Error(ex.Message);
                }
            }
        }

        /// <summary>
        /// Sets the video_ effects_ denoise_ mosquito.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="startTime">
        /// The start time.
        /// </param>
        /// <param name="stopTime">
        /// The stop time.
        /// </param>
        /// <param name="enabled">
        /// The is enabled.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Video_Effects_Denoise_Mosquito(int id, int startTime, int stopTime, bool enabled)
        {
            // Same lookup and create logic as the other methods, but this effect takes no settings
            // beyond its timing and the enabled flag.
            try
            {
                VFMFPVideoEffect ef = null;
                bool found = false;
                for (int i = 0; i < _videoEffectList.Count; i++)
                {
                    VFMFPVideoEffect effectNet = _videoEffectList[i];
                    if (effectNet.ID == id)
                    {
                        ef = effectNet;
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    ef = new VFMFPVideoEffect();
                    VideoEffects_SetDefaultValues(ref ef);
                }

                ef.ID = id;
                ef.Enabled = enabled;
                ef.StartTime = startTime;
                ef.StopTime = stopTime;
                // Nothing after Type is written, so a reused entry keeps its ValueI1, ValueI2 and
                // other fields from before, while a new entry holds only what
                // VideoEffects_SetDefaultValues gave it.
                ef.Type = VFVideoEffectType.VF_VD_DENOISE_MOSQUITO;
                if (!found)
                {
                    _videoEffectList.Add(ef);
                }
            }
            catch (Exception ex)
            {
                if (this.Debug_Mode)
                {
                    ClassLogger.Error(ex.Message);
                }
            }
        }

        /// <summary>
        /// Sets the video_ effects_ deinterlace_ blend.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="startTime">
        /// The start time.
        /// </param>
        /// <param name="stopTime">
        /// The stop time.
        /// </param>
        /// <param name="enabled">
        /// The is enabled.
        /// </param>
        /// <param name="threshold1">
        /// The threshold1.
        /// </param>
        /// <param name="threshold2">
        /// The threshold2.
        /// </param>
        /// <param name="constants1">
        /// The constants1.
        /// </param>
        /// <param name="constants2">
        /// The constants2.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Video_Effects_Deinterlace_Blend(int id, int startTime, int stopTime, bool enabled, byte threshold1, byte threshold2, double constants1, double constants2)
        {
            // Same find-or-create flow, but this method stores its four settings in the entry's
            // DeintBlend values instead of in the generic value slots.
            try
            {
                VFMFPVideoEffect ef = null;
                bool found = false;
                for (int i = 0; i < _videoEffectList.Count; i++)
                {
                    VFMFPVideoEffect effectNet = _videoEffectList[i];
                    if (effectNet.ID == id)
                    {
                        ef = effectNet;
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    ef = new VFMFPVideoEffect();
                    VideoEffects_SetDefaultValues(ref ef);
                }

                ef.ID = id;
                ef.Enabled = enabled;
                ef.StartTime = startTime;
                ef.StopTime = stopTime;
                ef.Type = VFVideoEffectType.VF_VD_DEINTERLACE_BLEND;
                // The byte thresholds (0 to 255) and the double constants are stored in DeintBlend
                // as given, and no range check is made on the doubles here.
                ef.DeintBlend.BlendThresh1 = threshold1;
                ef.DeintBlend.BlendThresh2 = threshold2;
                ef.DeintBlend.BlendConstants1 = constants1;
                ef.DeintBlend.BlendConstants2 = constants2;
                if (!found)
                {
                    _videoEffectList.Add(ef);
                }
            }
            catch (Exception ex)
            {
                // As in the other methods, a caught exception is logged only in Debug_Mode and is
                // otherwise discarded.
                if (this.Debug_Mode)
                {
                    ClassLogger.Error(ex.Message);
                }
            }
        }

        /// <summary>
        /// Sets the video_ effects_ deinterlace_ cavt.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="startTime">
        /// The start time.
        /// </param>
        /// <param name="stopTime">
        /// The stop time.
        /// </param>
        /// <param name="enabled">
        /// The is enabled.
        /// </param>
        /// <param name="threshold">
        /// The threshold.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Video_Effects_Deinterlace_CAVT(int id, int startTime, int stopTime, bool enabled, byte threshold)
        {
            // Same flow, with the single threshold argument stored in ValueI1.
            try
            {
                VFMFPVideoEffect ef = null;
                bool found = false;
                for (int i = 0; i < _videoEffectList.Count; i++)
                {
                    VFMFPVideoEffect effectNet = _videoEffectList[i];
                    if (effectNet.ID == id)
                    {
                        ef = effectNet;
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    ef = new VFMFPVideoEffect();
                    VideoEffects_SetDefaultValues(ref ef);
                }

                ef.ID = id;
                ef.Enabled = enabled;
                ef.StartTime = startTime;
                ef.StopTime = stopTime;
                ef.Type = VFVideoEffectType.VF_VD_DEINTERLACE_CAVT;
                // ValueI2 is not written, so a reused entry keeps its old ValueI2, for example a
                // blurMode left by Video_Effects_Denoise_Adaptive under the same ID.
                ef.ValueI1 = threshold;
                if (!found)
                {
                    _videoEffectList.Add(ef);
                }
            }
            catch (Exception ex)
            {
                if (this.Debug_Mode)
                {
                    ClassLogger.Error(ex.Message);
                }
            }
        }

        /// <summary>
        /// Sets the video_ effects_ deinterlace_ triangle.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="startTime">
        /// The start time.
        /// </param>
        /// <param name="stopTime">
        /// The stop time.
        /// </param>
        /// <param name="enabled">
        /// The is enabled.
        /// </param>
        /// <param name="weight">
        /// The weight.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Video_Effects_Deinterlace_Triangle(int id, int startTime, int stopTime, bool enabled, byte weight)
        {
            // Same flow as Video_Effects_Deinterlace_CAVT, with the weight argument stored in
            // ValueI1 instead of a threshold.
            try
            {
                VFMFPVideoEffect ef = null;
                bool found = false;
                for (int i = 0; i < _videoEffectList.Count; i++)
                {
                    VFMFPVideoEffect effectNet = _videoEffectList[i];
                    if (effectNet.ID == id)
                    {
                        ef = effectNet;
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    ef = new VFMFPVideoEffect();
                    VideoEffects_SetDefaultValues(ref ef);
                }

                ef.ID = id;
                ef.Enabled = enabled;
                ef.StartTime = startTime;
                ef.StopTime = stopTime;
                ef.Type = VFVideoEffectType.VF_VD_DEINTERLACE_TRIANGLE;
                // The weight byte can take any value from 0 to 255, and it is stored without any
                // further check.
                ef.ValueI1 = weight;
                if (!found)
                {
                    // Appended only when the search found no entry with this ID, which keeps one
                    // entry per ID for entries added through these methods.
                    _videoEffectList.Add(ef);
                }
            }
            catch (Exception ex)
            {
                if (this.Debug_Mode)
                {
                    ClassLogger.Error(ex.Message);
                }
            }
        }
    }
}
