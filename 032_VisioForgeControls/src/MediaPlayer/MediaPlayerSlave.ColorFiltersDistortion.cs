/*
 * Keeps the player's shared video_effects list up to date: each public method here inserts or
 * updates one timed video effect, keyed by its integer ID. Every method follows the same steps. It
 * scans the list for the first entry with the same ID and overwrites that entry's timing, enabled
 * flag, effect type and parameters. If no entry has that ID, it clears a fresh VFMFPVideoEffect,
 * fills it and appends it. The methods differ only in the effect type they set and in which value
 * slots (ValueI1, ValueI2, ValueD1, the Stop variants, Value3B) carry their parameters. Exceptions
 * are caught and logged only when Debug_Mode is set, so callers never see a failure.
 */
using System;
using System.Windows.Forms;

using VisioForge.Shared.MFP;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using NLog;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// Media Player Slave
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Video effect
        /// </summary>
        /// <param name="id">effect id</param>
        /// <param name="startTime">start time</param>
        /// <param name="stopTime">stop time, -1 - to the end</param>
        /// <param name="enabled">enable effect state</param>
        /// <param name="effect">effect type</param>
        /// <param name="startAmount">start amount</param>
        /// <param name="stopAmount">stop amount</param>
        public void Video_Effect_Ex(int id, int startTime, int stopTime, bool enabled, VFVideoEffectType effect, double startAmount, double stopAmount)
        {
            // Everything, including list access, runs inside this try, so no exception leaves the
            // method; see the catch at the end.
            try
            {
                bool exist = false;

                // This is a linear scan, so with n effects a call makes up to n ID comparisons.
                // The break below means only the first entry with this ID is changed, even if the
                // list holds several.
                for (int i = 0; i < video_effects.Count; i++)
                {
                    var vf = this.video_effects[i];
                    // Matching is by ID only, not by effect type. An ID used earlier for a red
                    // filter, for example, is turned into whatever effect this call sets, and no
                    // second entry is added.
                    if (vf.ID == id)
                    {
                        exist = true;

                        // The update path does not call Clear, so slots this method does not write
                        // are not reset on the found entry. Reassigning ID changes nothing, since
                        // it already equals id.
                        vf.ID = id;
                        vf.StartTime = startTime;
                        // StopTime is stored exactly as passed; a value of -1 is not turned into a
                        // real end time here.
                        vf.StopTime = stopTime;
                        vf.Enabled = enabled;
                        vf.Type = effect;
                        // Each amount is stored twice, as a truncated int and as the exact double.
                        // For startAmount 2.7, ValueI1 becomes 2 and ValueD1 stays 2.7. For -1.5,
                        // the int is -1, because the cast truncates toward zero.
                        vf.ValueI1 = (int)startAmount;
                        vf.ValueD1 = startAmount;
                        vf.ValueI1Stop = (int)stopAmount;
                        vf.ValueD1Stop = stopAmount;
                        break;
                    }
                }

                // This branch is reached only when the scan found no entry with this ID, which
                // includes the case of an empty list.
                if (!exist)
                {
                    VFMFPVideoEffect vf = new VFMFPVideoEffect();
                    // Clear is called on the new object before any field is set, so slots not
                    // written below keep the values Clear gives them.
                    vf.Clear();
                    vf.ID = id;
                    vf.StartTime = startTime;
                    vf.StopTime = stopTime;
                    vf.Enabled = enabled;
                    vf.Type = effect;
                    vf.ValueI1 = (int)startAmount;
                    vf.ValueD1 = startAmount;
                    vf.ValueI1Stop = (int)stopAmount;
                    vf.ValueD1Stop = stopAmount;

                    // The new entry is appended after all existing ones. A later call with the
                    // same ID, from any method in this class, will find and update it instead of
                    // adding another.
                    video_effects.Add(vf);
                }
            }
            catch (Exception ex)
            {
                // The error is logged only in Debug_Mode and is never rethrown. A failure is
                // therefore invisible to the caller, and any fields already written before the
                // exception stay written.
                if (Debug_Mode)
                logger.Error(string.Concat("Video_Effect: ", ex.Message));
            }
        }

        /// <summary>
        /// Video effect
        /// </summary>
        /// <param name="id">effect id</param>
        /// <param name="startTime">start time</param>
        /// <param name="stopTime">stop time, -1 - to the end</param>
        /// <param name="enabled">enable effect state</param>
        /// <param name="min">min value, 0-255</param>
        /// <param name="max">max value, 0-255</param>
        public void Video_Effects_Filter_Blue(int id, int startTime, int stopTime, bool enabled, int min, int max)
        {
            try
            {
                bool exist = false;

                // The flow matches Video_Effect_Ex, but the type is fixed to FilterBlue and there
                // are no separate start and stop amounts.
                for (int i = 0; i < video_effects.Count; i++)
                {
                    var vf = this.video_effects[i];
                    if (vf.ID == id)
                    {
                        exist = true;

                        vf.ID = id;
                        vf.StartTime = startTime;
                        vf.StopTime = stopTime;
                        vf.Enabled = enabled;
                        vf.Type = VFVideoEffectType.FilterBlue;
                        // min and max go into ValueI1 and ValueI2 unchanged. The documented 0-255
                        // range is not checked here, so values outside it are stored as given.
                        vf.ValueI1 = min;
                        vf.ValueI2 = max;
                        break;
                    }
                }

                if (!exist)
                {
                    VFMFPVideoEffect vf = new VFMFPVideoEffect();
                    vf.Clear();
                    vf.ID = id;
                    vf.StartTime = startTime;
                    vf.StopTime = stopTime;
                    vf.Enabled = enabled;
                    vf.Type = VFVideoEffectType.FilterBlue;
                    vf.ValueI1 = min;
                    vf.ValueI2 = max;
                    video_effects.Add(vf);
                }
            }
            catch (Exception ex)
            {
                if (Debug_Mode)
                logger.Error(string.Concat("Video_Effect: ", ex.Message));
            }
        }

        /// <summary>
        /// Video effect
        /// </summary>
        /// <param name="id">effect id</param>
        /// <param name="startTime">start time</param>
        /// <param name="stopTime">stop time, -1 - to the end</param>
        /// <param name="enabled">enable effect state</param>
        /// <param name="min">min value, 0-255</param>
        /// <param name="max">max value, 0-255</param>
        public void Video_Effects_Filter_Red(int id, int startTime, int stopTime, bool enabled, int min, int max)
        {
            try
            {
                bool exist = false;

                for (int i = 0; i < video_effects.Count; i++)
                {
                    var vf = this.video_effects[i];
                    if (vf.ID == id)
                    {
                        exist = true;

                        vf.ID = id;
                        vf.StartTime = startTime;
                        vf.StopTime = stopTime;
                        vf.Enabled = enabled;
                        // This is the same upsert as the blue filter except for the FilterRed
                        // type. An entry created as FilterBlue with this ID is switched to red,
                        // with min still in ValueI1 and max in ValueI2.
                        vf.Type = VFVideoEffectType.FilterRed;
                        vf.ValueI1 = min;
                        vf.ValueI2 = max;
                        break;
                    }
                }

                if (!exist)
                {
                    VFMFPVideoEffect vf = new VFMFPVideoEffect();
                    vf.Clear();
                    vf.ID = id;
                    vf.StartTime = startTime;
                    vf.StopTime = stopTime;
                    vf.Enabled = enabled;
                    vf.Type = VFVideoEffectType.FilterRed;
                    vf.ValueI1 = min;
                    vf.ValueI2 = max;
                    video_effects.Add(vf);
                }
            }
            catch (Exception ex)
            {
                if (Debug_Mode)
                logger.Error(string.Concat("Video_Effect: ", ex.Message));
            }
        }

        /// <summary>
        /// Video effect
        /// </summary>
        /// <param name="id">effect id</param>
        /// <param name="startTime">start time</param>
        /// <param name="stopTime">stop time, -1 - to the end</param>
        /// <param name="enabled">enable effect state</param>
        /// <param name="min">min value, 0-255</param>
        /// <param name="max">max value, 0-255</param>
        public void Video_Effects_Filter_Green(int id, int startTime, int stopTime, bool enabled, int min, int max)
        {
            try
            {
                bool exist = false;

                for (int i = 0; i < this.video_effects.Count; i++)
                {
                    var vf = this.video_effects[i];
                    if (vf.ID == id)
                    {
                        exist = true;

                        vf.ID = id;
                        vf.StartTime = startTime;
                        vf.StopTime = stopTime;
                        vf.Enabled = enabled;
                        // The green filter uses the same slot layout as red and blue, so switching
                        // an ID among the three filters only changes Type and the two bounds.
                        vf.Type = VFVideoEffectType.FilterGreen;
                        vf.ValueI1 = min;
                        vf.ValueI2 = max;
                        break;
                    }
                }

                if (!exist)
                {
                    VFMFPVideoEffect vf = new VFMFPVideoEffect();
                    vf.Clear();
                    vf.ID = id;
                    vf.StartTime = startTime;
                    vf.StopTime = stopTime;
                    vf.Enabled = enabled;
                    vf.Type = VFVideoEffectType.FilterGreen;
                    vf.ValueI1 = min;
                    vf.ValueI2 = max;
                    this.video_effects.Add(vf);
                }
            }
            catch (Exception ex)
            {
                if (Debug_Mode)
                logger.Error(string.Concat("Video_Effect: ", ex.Message));
            }
        }

        /// <summary>
        /// Video effect marble
        /// </summary>
        /// <param name="id">effect id</param>
        /// <param name="startTime">start time</param>
        /// <param name="stopTime">stop time, -1 - to the end</param>
        /// <param name="enabled">enable effect state</param>
        /// <param name="scale">marble scale</param>
        /// <param name="turbulence">turbulence of effect</param>
        public void Video_Effects_Marble(int id, int startTime, int stopTime, bool enabled, double scale, int turbulence)
        {
            try
            {
                bool exist = false;

                for (int i = 0; i < video_effects.Count; i++)
                {
                    var vf = this.video_effects[i];
                    if (vf.ID == id)
                    {
                        exist = true;

                        vf.ID = id;
                        vf.StartTime = startTime;
                        vf.StopTime = stopTime;
                        vf.Enabled = enabled;
                        vf.Type = VFVideoEffectType.Marble;
                        // scale is a double and goes into ValueD1, while turbulence goes into
                        // ValueI2. ValueI1 is not written, so on a new entry it holds whatever
                        // Clear set.
                        vf.ValueD1 = scale;
                        vf.ValueI2 = turbulence;
                        break;
                    }
                }

                if (!exist)
                {
                    VFMFPVideoEffect vf = new VFMFPVideoEffect();
                    vf.Clear();
                    vf.ID = id;
                    vf.StartTime = startTime;
                    vf.StopTime = stopTime;
                    vf.Enabled = enabled;
                    vf.Type = VFVideoEffectType.Marble;
                    vf.ValueD1 = scale;
                    // Marble's slot layout differs from the colour filters: its integer parameter
                    // sits in ValueI2, not ValueI1.
                    vf.ValueI2 = turbulence;
                    video_effects.Add(vf);
                }
            }
            catch (Exception ex)
            {
                if (Debug_Mode)
                logger.Error(string.Concat("Video_Effect: ", ex.Message));
            }
        }

        /// <summary>
        /// Video effect shake down
        /// </summary>
        /// <param name="id">effect id</param>
        /// <param name="startTime">start time</param>
        /// <param name="stopTime">stop time, -1 - to the end</param>
        /// <param name="enabled">enable effect state</param>
        /// <param name="factor">shake factor</param>
        public void Video_Effects_ShakeDown(int id, int startTime, int stopTime, bool enabled, int factor)
        {
            try
            {
                bool exist = false;

                for (int i = 0; i < video_effects.Count; i++)
                {
                    var vf = this.video_effects[i];
                    if (vf.ID == id)
                    {
                        exist = true;

                        vf.ID = id;
                        vf.StartTime = startTime;
                        vf.StopTime = stopTime;
                        vf.Enabled = enabled;
                        vf.Type = VFVideoEffectType.ShakeDown;
                        // Only ValueI1 carries a parameter. ValueI2 and the double slots are not
                        // written on this path, so whatever a reused entry held there is left in
                        // place.
                        vf.ValueI1 = factor;
                        break;
                    }
                }

                if (!exist)
                {
                    VFMFPVideoEffect vf = new VFMFPVideoEffect();
                    vf.Clear();
                    vf.ID = id;
                    vf.StartTime = startTime;
                    vf.StopTime = stopTime;
                    vf.Enabled = enabled;
                    vf.Type = VFVideoEffectType.ShakeDown;
                    // A new ShakeDown entry gets its factor in ValueI1, and Clear's values fill
                    // every other parameter slot.
                    vf.ValueI1 = factor;
                    video_effects.Add(vf);
                }
            }
            catch (Exception ex)
            {
                if (Debug_Mode)
                logger.Error(string.Concat("Video_Effect: ", ex.Message));
            }
        }

        /// <summary>
        /// Video effect
        /// </summary>
        /// <param name="id">effect id</param>
        /// <param name="startTime">start time</param>
        /// <param name="stopTime">stop time, -1 - to the end</param>
        /// <param name="enabled">enable effect state</param>
        /// <param name="angle">angle in degrees</param>
        /// <param name="stretch90Or270">stretch picture or do not when 90 or 270 degree rotation</param>
        public void Video_Effects_Rotate(int id, int startTime, int stopTime, bool enabled, double angle, bool stretch90Or270)
        {
            try
            {
                bool exist = false;

                for (int i = 0; i < video_effects.Count; i++)
                {
                    var vf = this.video_effects[i];
                    if (vf.ID == id)
                    {
                        exist = true;

                        vf.ID = id;
                        vf.StartTime = startTime;
                        vf.StopTime = stopTime;
                        vf.Enabled = enabled;
                        vf.Type = VFVideoEffectType.Rotate;
                        // The stretch flag goes into Value3B and the angle, in degrees, into
                        // ValueD1. The angle is stored as given with no wrapping, so 450 stays 450
                        // rather than becoming 90.
                        vf.Value3B = stretch90Or270;
                        vf.ValueD1 = angle;
                        break;
                    }
                }

                if (!exist)
                {
                    VFMFPVideoEffect vf = new VFMFPVideoEffect();
                    vf.Clear();
                    vf.ID = id;
                    vf.StartTime = startTime;
                    vf.StopTime = stopTime;
                    vf.Enabled = enabled;
                    vf.Type = VFVideoEffectType.Rotate;
                    vf.Value3B = stretch90Or270;
                    vf.ValueD1 = angle;
                    video_effects.Add(vf);
                }
            }
            catch (Exception ex)
            {
                // Rotate logs with its own prefix, which sets its errors apart from the other
                // methods here; those all use the Video_Effect prefix.
                if (Debug_Mode)
                logger.Error(string.Concat("Video Effects Rotate: ", ex.Message));
            }
        }
    }
}
