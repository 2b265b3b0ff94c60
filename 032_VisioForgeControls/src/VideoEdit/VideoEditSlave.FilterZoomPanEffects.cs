/*
 * Adds or updates timed video effects, one public method per effect kind, each keyed by an integer
 * id in the list DFo9nx7GU6. Each method scans the list for the first entry whose ID equals the
 * given id. On a match it writes the type, time range, enabled flag and that kind's parameters
 * onto that entry and stops. With no match it builds a new VFMFPVideoEffect, fills it through
 * SetDefaultVideoEffectSettings, writes the same values and appends it. Ids are shared across
 * kinds, so two calls with the same id let the second overwrite the first's Type, and any
 * exception is only logged, through Cwrq9A2HZC.Error when Debug_Mode is set.
 */
using System;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;
using VisioForge.Shared.MFP;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Upsert for the red filter: min goes to ValueI1 and max to ValueI2 as given, with no
        /// check that min &lt;= max, no range limit and no check of startTime against stopTime. For
        /// example, with the list holding ids 1 and 3, a call with id 3 rewrites the second entry
        /// and appends nothing, while a call with id 2 appends a third entry.
        /// </summary>
        public void Video_Effects_Filter_Red(int id, int startTime, int stopTime, bool enabled, int min, int max)
        {
            try
            {
                int i;
                VFMFPVideoEffect e;
                bool exist = false;

                // With an empty list the scan is skipped, exist stays false, and a new entry is
                // appended below.
                if (DFo9nx7GU6.Count != 0)
                {
                    for (i = 0; i < DFo9nx7GU6.Count; i++)
                    {                        
                        e = DFo9nx7GU6[i];

                        // The break means only the first entry with this id is written; a later
                        // entry with the same id is left as it was.
                        if (e.ID == id)
                        {
                            e.ID = id;
                            // Type is rewritten as well, so an id used earlier by another kind
                            // turns into a red filter, and fields this method does not set, such
                            // as ValueD1 from a marble effect, keep whatever e already held.
                            e.Type = VFVideoEffectType.FilterRed;
                            e.StartTime = startTime;
                            e.StopTime = stopTime;
                            e.Enabled = enabled;
                            e.ValueI1 = min;
                            e.ValueI2 = max;

                            exist = true;
                            break;
                        }
                    }
                }

                if (!exist)
                {
                    VFMFPVideoEffect new_effect = new VFMFPVideoEffect();
                    // SetDefaultVideoEffectSettings runs before any field is set, so the values passed to this method
                    // are the last ones written.
                    SetDefaultVideoEffectSettings(ref new_effect);
                    new_effect.ID = id;
                    new_effect.Type = VFVideoEffectType.FilterRed;
                    new_effect.StartTime = startTime;
                    new_effect.StopTime = stopTime;
                    new_effect.Enabled = enabled;
                    new_effect.ValueI1 = min;
                    new_effect.ValueI2 = max;
                    DFo9nx7GU6.Add(new_effect);
                }
            }
            catch (Exception ex)
            {
                // Outside debug mode the exception is dropped and the call just returns, possibly
                // after only some of the fields were written.
                if (Debug_Mode)
                {
                    Cwrq9A2HZC.Error("Video_Effects_Filter_Red: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Same upsert as the red filter, differing only in the Type written, FilterGreen; min and
        /// max again land in ValueI1 and ValueI2 without any range check.
        /// </summary>
        public void Video_Effects_Filter_Green(int id, int startTime, int stopTime, bool enabled, int min, int max)
        {
            try
            {
                int i;
                VFMFPVideoEffect e;
                bool exist = false;

                if (DFo9nx7GU6.Count != 0)
                {
                    for (i = 0; i < DFo9nx7GU6.Count; i++)
                    {
                        e = DFo9nx7GU6[i];

                        if (e.ID == id)
                        {
                            e.ID = id;
                            e.Type = VFVideoEffectType.FilterGreen;
                            e.StartTime = startTime;
                            e.StopTime = stopTime;
                            e.Enabled = enabled;
                            e.ValueI1 = min;
                            e.ValueI2 = max;

                            exist = true;
                            break;
                        }
                    }
                }

                if (!exist)
                {
                    VFMFPVideoEffect new_effect = new VFMFPVideoEffect();
                    // Fields not written below, such as ValueD1 and Value3B, keep the values left
                    // by SetDefaultVideoEffectSettings.
                    SetDefaultVideoEffectSettings(ref new_effect);
                    new_effect.ID = id;
                    new_effect.Type = VFVideoEffectType.FilterGreen;
                    new_effect.StartTime = startTime;
                    new_effect.StopTime = stopTime;
                    new_effect.Enabled = enabled;
                    new_effect.ValueI1 = min;
                    new_effect.ValueI2 = max;
                    DFo9nx7GU6.Add(new_effect);
                }
            }
            catch (Exception ex)
            {
                if (Debug_Mode)
                {
                    Cwrq9A2HZC.Error("Video_Effects_Filter_Green: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Unlike the colour filters, the scale goes into the double slot ValueD1 while turbulence
        /// uses ValueI2.
        /// </summary>
        public void Video_Effects_Marble(int id, int startTime, int stopTime, bool enabled, double scale, int turbulence)
        {
            try
            {
                int i;
                VFMFPVideoEffect e;
                bool exist = false;

                if (DFo9nx7GU6.Count != 0)
                {
                    for (i = 0; i < DFo9nx7GU6.Count; i++)
                    {
                        e = DFo9nx7GU6[i];

                        if (e.ID == id)
                        {
                            e.ID = id;
                            e.Type = VFVideoEffectType.FilterMarble;
                            e.StartTime = startTime;
                            e.StopTime = stopTime;
                            e.Enabled = enabled;
                            // ValueI1 is not written here, so on an entry reused from another kind
                            // it keeps its earlier value alongside the new scale and turbulence.
                            e.ValueD1 = scale;
                            e.ValueI2 = turbulence;

                            exist = true;
                            break;
                        }
                    }
                }

                if (!exist)
                {
                    VFMFPVideoEffect new_effect = new VFMFPVideoEffect();
                    SetDefaultVideoEffectSettings(ref new_effect);
                    new_effect.ID = id;
                    new_effect.Type = VFVideoEffectType.FilterMarble;
                    new_effect.StartTime = startTime;
                    new_effect.StopTime = stopTime;
                    new_effect.Enabled = enabled;
                    new_effect.ValueD1 = scale;
                    new_effect.ValueI2 = turbulence;
                    DFo9nx7GU6.Add(new_effect);
                }
            }
            catch (Exception ex)
            {
                if (Debug_Mode)
                {
                    Cwrq9A2HZC.Error("Video_Effects_Marble: " + ex.Message);
                }
            }
        }
        /// <summary>
        /// Stores the effect with Type FilterShake and writes only ValueI1, the factor. From here
        /// on the scan has no empty-list guard, which gives the same result because a zero Count
        /// skips the loop.
        /// </summary>
        public void Video_Effects_ShakeDown(int id, int startTime, int stopTime, bool enabled, int factor)
        {
            try
            {
                int i;
                VFMFPVideoEffect e;
                bool exists = false;

                for (i = 0; i < this.DFo9nx7GU6.Count; i++)
                {
                    e = this.DFo9nx7GU6[i];

                    if (e.ID == id)
                    {
                        // The flag is set before the fields are written, so if a write throws, the
                        // catch still ends the call without appending a second entry for this id.
                        exists = true;

                        e.ID = id;
                        e.Type = VFVideoEffectType.FilterShake;
                        e.StartTime = startTime;
                        e.StopTime = stopTime;
                        e.Enabled = enabled;
                        e.ValueI1 = factor;
                        break;
                    }
                }

                if (!exists)
                {
                    VFMFPVideoEffect new_effect = new VFMFPVideoEffect();
                    SetDefaultVideoEffectSettings(ref new_effect);
                    new_effect.ID = id;
                    new_effect.Type = VFVideoEffectType.FilterShake;
                    new_effect.StartTime = startTime;
                    new_effect.StopTime = stopTime;
                    new_effect.Enabled = enabled;
                    new_effect.ValueI1 = factor;

                    this.DFo9nx7GU6.Add(new_effect);
                }
            }
            catch (Exception ex)
            {
                if (Debug_Mode) Cwrq9A2HZC.Error("Video_Effects_ShakeDown: " + ex.Message);
            }
        }

        /// <summary>
        /// Zoom factors and shifts go into the nested Zoom member instead of the generic value
        /// slots, so a reused id keeps any ValueI1, ValueI2 or ValueD1 it had.
        /// </summary>
        public void Video_Effects_Zoom(int id, int startTime, int stopTime, bool enabled, double zoomX, double zoomY, int shiftX, int shiftY)
        {
            try
            {
                int i;
                VFMFPVideoEffect e;
                bool exists = false;

                for (i = 0; i < DFo9nx7GU6.Count; i++)
                {
                    e = DFo9nx7GU6[i];

                    if (e.ID == id)
                    {
                        exists = true;

                        e.ID = id;
                        e.Type = VFVideoEffectType.Zoom;
                        e.StartTime = startTime;
                        e.StopTime = stopTime;
                        e.Enabled = enabled;

                        // The values are stored as given: for example zoomX = 2.0, zoomY = 2.0,
                        // shiftX = 10, shiftY = -5 are kept exactly, with no clamping or scaling
                        // here.
                        e.Zoom.zoomX = zoomX;
                        e.Zoom.zoomY = zoomY;
                        e.Zoom.shiftX = shiftX;
                        e.Zoom.shiftY = shiftY;
                        break;
                    }
                }

                if (!exists)
                {
                    VFMFPVideoEffect new_effect = new VFMFPVideoEffect();
                    SetDefaultVideoEffectSettings(ref new_effect);
                    new_effect.ID = id;
                    new_effect.Type = VFVideoEffectType.Zoom;
                    new_effect.StartTime = startTime;
                    new_effect.StopTime = stopTime;
                    new_effect.Enabled = enabled;

                    new_effect.Zoom.zoomX = zoomX;
                    new_effect.Zoom.zoomY = zoomY;
                    new_effect.Zoom.shiftX = shiftX;
                    new_effect.Zoom.shiftY = shiftY;

                    DFo9nx7GU6.Add(new_effect);
                }
            }
            catch (Exception ex)
            {
                if (Debug_Mode) Cwrq9A2HZC.Error("Video_Effects_Zoom: " + ex.Message);
            }
        }

        /// <summary>
        /// angle goes into ValueD1 and stretch90Or270 into Value3B; the angle is not normalised
        /// here, so 450 is stored as 450, not 90.
        /// </summary>
        public void Video_Effects_Rotate(int id, int startTime, int stopTime, bool enabled, double angle, bool stretch90Or270)
        {
            try
            {
                int i;
                VFMFPVideoEffect e;
                bool exists = false;
                for (i = 0; i < DFo9nx7GU6.Count; i++)
                {
                    e = DFo9nx7GU6[i];

                    if (e.ID == id)
                    {
                        exists = true;

                        e.ID = id;
                        e.Type = VFVideoEffectType.Rotate;
                        e.StartTime = startTime;
                        e.StopTime = stopTime;
                        e.Enabled = enabled;

                        e.ValueD1 = angle;
                        e.Value3B = stretch90Or270;
                        break;
                    }
                }

                // A new rotate entry gets defaults first, so only ValueD1 and Value3B among the
                // parameter fields reflect this call.
                if (!exists)
                {
                    VFMFPVideoEffect new_effect = new VFMFPVideoEffect();
                    SetDefaultVideoEffectSettings(ref new_effect);
                    new_effect.ID = id;
                    new_effect.Type = VFVideoEffectType.Rotate;
                    new_effect.StartTime = startTime;
                    new_effect.StopTime = stopTime;
                    new_effect.Enabled = enabled;

                    new_effect.ValueD1 = angle;
                    new_effect.Value3B = stretch90Or270;

                    DFo9nx7GU6.Add(new_effect);
                }
            }
            catch (Exception ex)
            {
                // As in the other methods, the log call depends on Debug_Mode, so without it a
                // failure leaves no trace.
                if (Debug_Mode) Cwrq9A2HZC.Error("Video Effects Rotate: " + ex.Message);
            }
        }
        /// <summary>
        /// Keyframe pan: the start rectangle (startX, startY, startWidth, startHeight) and the stop
        /// rectangle are stored in the nested Pan member together with the time range. This is the
        /// only method here that checks an argument before touching the list.
        /// </summary>
        public void Video_Effects_Pan(int id, int startTime, int stopTime, bool enabled, int startX, int startY, int startWidth, int startHeight, int stopX, int stopY, int stopWidth, int stopHeight)
        {
            try
            {
                int i;
                VFMFPVideoEffect e;

                bool exists = false;
                // A zero stopTime is refused before the scan: the error is logged even when
                // Debug_Mode is off, and the method returns with no entry added or changed. Only
                // zero is refused, so a negative stopTime or one below startTime still passes.
                if (stopTime == 0)
                {
                    Cwrq9A2HZC.Error("Pan effect: Stop time can't be zero!");
                    return;
                }

                for (i = 0; i < DFo9nx7GU6.Count; i++)
                {
                    e = DFo9nx7GU6[i];

                    if (e.ID == id)
                    {
                        exists = true;

                        e.ID = id;
                        e.Type = VFVideoEffectType.Pan;
                        e.StartTime = startTime;
                        e.StopTime = stopTime;
                        e.Enabled = enabled;

                        // All eight rectangle values are written as given; nothing checks that
                        // widths and heights are positive or that the rectangles fit the frame.
                        e.Pan.startX = startX;
                        e.Pan.startY = startY;
                        e.Pan.startWidth = startWidth;
                        e.Pan.startHeight = startHeight;
                        e.Pan.stopX = stopX;
                        e.Pan.stopY = stopY;
                        e.Pan.stopWidth = stopWidth;
                        e.Pan.stopHeight = stopHeight;
                        break;
                    }
                }

                if (!exists)
                {
                    VFMFPVideoEffect new_effect = new VFMFPVideoEffect();
                    SetDefaultVideoEffectSettings(ref new_effect);
                    new_effect.ID = id;
                    new_effect.Type = VFVideoEffectType.Pan;
                    new_effect.StartTime = startTime;
                    new_effect.StopTime = stopTime;
                    new_effect.Enabled = enabled;

                    new_effect.Pan.startX = startX;
                    new_effect.Pan.startY = startY;
                    new_effect.Pan.startWidth = startWidth;
                    new_effect.Pan.startHeight = startHeight;
                    new_effect.Pan.stopX = stopX;
                    new_effect.Pan.stopY = stopY;
                    new_effect.Pan.stopWidth = stopWidth;
                    new_effect.Pan.stopHeight = stopHeight;

                    DFo9nx7GU6.Add(new_effect);
                }
            }
            catch (Exception ex)
            {
                // The early return above is outside this catch, so only exceptions from the scan
                // or the writes reach this debug-only log.
                if (Debug_Mode) Cwrq9A2HZC.Error("Video_Effects_Pan: " + ex.Message);
            }
        }
    }
}
