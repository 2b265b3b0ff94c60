/*
 * Keeps chroma-key and video effect settings for the player and mirrors them onto dsVideoEffects
 * when that object exists. The chroma setters store a value in a backing field. If dsVideoEffects
 * is present, they also copy the value there and call UpdateChroma. The effect methods use
 * FEffectList as the local record of effects, keyed by smp.ID. Each one searches that list, then
 * either pushes an existing entry through effect_settings or builds a new one from DefaultEffect
 * and adds it through add_effect. The live interface is touched only while Status is Free or Play
 * and IntfAvailable is true, and exceptions are swallowed except for Debug_Mode logging.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using VisioForge.MediaFramework.Classes;
using VisioForge.MediaPlayer.Resources;
using VisioForge.Types;

namespace VisioForge.MediaPlayer
{
	/// <summary>
	/// Video effects and chroma key settings.
	/// </summary>
	public sealed partial class MediaPlayerSlave : IDisposable
	{
		/// <summary>
		/// This is the AForge.NET Motion Detection MotionAmountToHighlight property.
		/// </summary>
		public float AForge_Motion_Detection_MotionAmountToHighlight
		{
			// The setter only stores the value in the backing field; nothing is pushed to
			// dsVideoEffects here.
			get { return FAForgeMotionDetectionMotionAmountToHighlight; }
			set { FAForgeMotionDetectionMotionAmountToHighlight = value; }
		}

		/// <summary>
		/// This is the ChromaKeyEffect Contrast High property.
		/// </summary>
		public int ChromaKey_ContrastHigh
		{
			get { return FChromaKeyContrastHigh; }
			set
			{
				// The field is written before the null check, so the value is kept even when no
				// effects object exists yet and can be read back through the getter.
				FChromaKeyContrastHigh = value;

                if (dsVideoEffects != null)
                {
                    dsVideoEffects.ChromaContrastHigh = value;

                    // UpdateChroma receives dsVideoEffects after ChromaContrastHigh has been
                    // assigned, so the update it applies already includes the new value.
                    UpdateChroma(dsVideoEffects);
                }
			}
		}

		/// <summary>
		/// This is the ChromaKeyEffect Contrast Low property.
		/// </summary>
		public int ChromaKey_ContrastLow
		{
			get { return FChromaKeyContrastLow; }
			// Same pattern as ChromaKey_ContrastHigh: store the value, then copy it to
			// dsVideoEffects and call UpdateChroma only if that object exists.
			set { FChromaKeyContrastLow = value; if (dsVideoEffects != null) { dsVideoEffects.ChromaContrastLow = value; UpdateChroma(dsVideoEffects); } }
		}

        /// <summary>
		/// This is the ChromaKeyEffect Enabled property.
		/// </summary>
		public bool ChromaKey_Enabled
        {
            get { return FChromaKeyEnabled; }
            // Only the backing field changes; unlike the contrast and color setters, nothing is
            // copied to dsVideoEffects and UpdateChroma is not called.
            set { FChromaKeyEnabled = value; }
        }

		/// <summary>
		/// This is the ChromaKeyEffect Color property.
		/// </summary>
		public VFChromaColor ChromaKey_Color
		{
			get
			{
				return FChromaKeyColor;
			}
			set
			{
				FChromaKeyColor = value;

				// Copies the stored color and reapplies the chroma settings only when
				// dsVideoEffects exists; otherwise the color just waits in FChromaKeyColor.
				if (dsVideoEffects != null) { dsVideoEffects.ChromaColor = FChromaKeyColor; UpdateChroma(dsVideoEffects); }
			}
		}

		/// <summary>
		/// This is the ChromaKeyEffect Image Filename property.
		/// </summary>
		public string ChromaKey_ImageFilename
		{
			get { return FChromaKeyImageFilename; }
			// Stored only; no effects object is touched when the filename changes.
			set { FChromaKeyImageFilename = value; }
		}

        /// <summary>
        /// Removes effect with specified ID.
        /// </summary>
        /// <param name="id">ID of the effect.</param>
        public void Video_Effects_Remove(int id)
        {
            // When feature flag 268 is set, the call does nothing: neither the live effect nor the
            // FEffectList entry is removed.
            if (AppFeatures.FeatureGate.GetFlag(268)) return;

            try
            {
                // The live effect is dropped only when Status is Free or Play and the interface is
                // available; in other states only the local list entry goes. remove_effect is
                // called even if id is not in FEffectList.
                if ((Status == VFMediaPlayerStatus.Free || Status == VFMediaPlayerStatus.Play) && dsVideoEffects != null && dsVideoEffects.IntfAvailable)
                {
                    dsVideoEffects.EffectsIntf.remove_effect(id);
                }

                // Removes only the first entry with a matching ID; the setter methods below add an
                // ID only when it is not already listed. If no entry matches, the list is left
                // unchanged.
                for (var i = 0; i < FEffectList.Count; i++)
                {
                    if (FEffectList[i].smp.ID == id)
                    {
                        FEffectList.RemoveAt(i);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are swallowed and logged only in Debug_Mode, so a failing remove is
                // silent otherwise.
                if (Debug_Mode)
                    Logger.Error(Resources.Resources.E_Video_Effects_Remove + ex);
            }
        }

        /// <summary>
        /// Removes all video effects.
        /// </summary>
        public void Video_Effects_Clear()
        {
            try
            {
                // Unlike the other methods, this makes no Status or IntfAvailable check; a
                // non-null EffectsIntf is the only requirement for clearing the live effects.
                if (dsVideoEffects != null && dsVideoEffects.EffectsIntf != null)
                {
                    dsVideoEffects.EffectsIntf.clear_effects();
                }

                // The local list is cleared even when no effects interface exists. It is not
                // cleared if clear_effects throws, because the exception jumps straight to the
                // catch.
                FEffectList.Clear();
            }
            catch (Exception ex)
            {
                if (Debug_Mode) Logger.Error(Resources.Resources.E_Video_Effects_Clear + ex);
            }
        }

        /// <summary>
        /// Resets every numeric and flag field of smp and its TextLogo to a fixed baseline, so a
        /// new effect does not carry leftover values. Callers then overwrite ID, Enabled, the
        /// times, Type and the effect-specific fields.
        /// </summary>
        private static void DefaultEffect(ref VFVideoEffect eff)
        {
            // Returns with eff untouched when feature flag 272 is not set; new effects then keep
            // whatever values new VFVideoEffect() gave them.
            if (!AppFeatures.FeatureGate.GetFlag(272)) return;

            eff.smp.MinI = 0;
            eff.smp.AmountI = 0;
            eff.smp.MaxI = 0;
            eff.smp.AmountD = 0;
            eff.smp.ScaleD = 0;
            eff.smp.TurbulenceI = 0;
            eff.smp.SizeI = 0;
            eff.smp.SeamI = 0;
            eff.smp.FactorI = 0;
            eff.smp.InferenceI = 0;
            eff.smp.StyleI = 0;
            eff.smp.Enabled = false;
            eff.smp.StartTime = 0;
            eff.smp.StopTime = 0;
            eff.smp.ID = 0;

            eff.smp.TextLogo.X = 0;
            eff.smp.TextLogo.Y = 0;
            eff.smp.TextLogo.Align = 0;
            eff.smp.TextLogo.DrawQuality = 0;
            // The text logo defaults are not all zero: text "Text", font Arial at size 32, border
            // sizes 1, a transparent background and Transp 255.
            eff.smp.TextLogo.Text = "Text";
            eff.smp.TextLogo.FontName = "Arial";
            eff.smp.TextLogo.FontSize = 32;
            eff.smp.TextLogo.FontColor = 0;
            eff.smp.TextLogo.FontBold = false;
            eff.smp.TextLogo.FontItalic = false;
            eff.smp.TextLogo.FontUnderline = false;
            eff.smp.TextLogo.FontStrikeout = false;
            eff.smp.TextLogo.TransparentBg = true;
            eff.smp.TextLogo.BGColor = 0;
            eff.smp.TextLogo.Antialiasing = 0;
            eff.smp.TextLogo.Vertical = false;
            eff.smp.TextLogo.RightToLeft = false;
            eff.smp.TextLogo.BorderMode = 0;
            eff.smp.TextLogo.InnerBorderColor = 0;
            eff.smp.TextLogo.InnerBorderSize = 1;
            eff.smp.TextLogo.OuterBorderColor = 0;
            eff.smp.TextLogo.OuterBorderSize = 1;
            eff.smp.TextLogo.BGShape = false;
            eff.smp.TextLogo.BGShapeType = 0;
            eff.smp.TextLogo.BGShapeX = 0;
            eff.smp.TextLogo.BGShapeY = 0;
            eff.smp.TextLogo.BGShapeWidth = 0;
            eff.smp.TextLogo.BGShapeHeight = 0;
            eff.smp.TextLogo.BGShapeColor = 0;
            eff.smp.TextLogo.Gradient = false;
            eff.smp.TextLogo.GradientMode = 0;
            eff.smp.TextLogo.GradientColor1 = 0;
            eff.smp.TextLogo.GradientColor2 = 0;
            eff.smp.TextLogo.RectWidth = 0;
            eff.smp.TextLogo.RectHeight = 0;
            eff.smp.TextLogo.RotationMode = 0;
            eff.smp.TextLogo.FlipMode = 0;
            eff.smp.TextLogo.Transp = 255;
        }

        /// <summary>
        /// Set/Get deinterlace blend effect.
        /// </summary>
        /// <param name="id">Id</param>
        /// <param name="startTime">Start time.</param>
        /// <param name="stopTime">Stop time.</param>
        /// <param name="enabled">If <c>true</c> - enabled</param>
        /// <param name="threshold1">Threshold 1</param>
        /// <param name="threshold2">Threshold 2</param>
        /// <param name="constants1">Constants 1</param>
        /// <param name="constants2">Constants 2</param>
        /// <remarks>Use GraphEdit to see what is constants and thresholds.</remarks>
        public void Video_Effects_Deinterlace_Blend(int id, int startTime, int stopTime, bool enabled, byte threshold1, byte threshold2, double constants1, double constants2)
        {
            // Feature flag 276 turns this method into a no-op.
            if (AppFeatures.FeatureGate.GetFlag(276)) return;

            try
            {
                VFVideoEffect eff = new VFVideoEffect();
                VFVideoEffect old_eff = new VFVideoEffect();
                bool found = false;

                // Searches FEffectList by ID. For example, a first call with id 5 finds nothing
                // and takes the add path below; a second call with id 5 finds it and takes the
                // update path instead.
                for (int i = 0; i < FEffectList.Count; i++)
                {
                    old_eff = FEffectList[i];

                    if (old_eff.smp.ID == id)
                    {
                        found = true;
                        old_eff.smp.Enabled = enabled;
                        old_eff.smp.StartTime = startTime;
                        old_eff.smp.StopTime = stopTime;
                        // Type 33 is written in both the update and the add path; the two must
                        // stay equal so that an update does not change the effect's kind.
                        old_eff.smp.Type = 33;
                        old_eff.smp.DeintBlend.BlendThresh1 = threshold1;
                        old_eff.smp.DeintBlend.BlendThresh2 = threshold2;
                        old_eff.smp.DeintBlend.BlendConstants1 = constants1;
                        old_eff.smp.DeintBlend.BlendConstants2 = constants2;

                        if ((Status == VFMediaPlayerStatus.Free || Status == VFMediaPlayerStatus.Play) && dsVideoEffects != null && dsVideoEffects.IntfAvailable)
                        {
                            // For a listed ID, the whole smp is assigned through effect_settings
                            // rather than add_effect, which the add path uses only for IDs not yet
                            // listed.
                            dsVideoEffects.EffectsIntf.effect_settings = old_eff.smp;
                        }
                    }

                    // Stops at the first match, so later entries with the same ID are never
                    // visited.
                    if (found) break;
                }

                if (!found)
                {
                    eff = new VFVideoEffect();
                    // The baseline must be applied before the specific fields are set; otherwise
                    // DefaultEffect would reset them, including setting ID to 0.
                    DefaultEffect(ref eff);

                    eff.smp.ID = id;
                    eff.smp.Enabled = enabled;
                    eff.smp.StartTime = startTime;
                    eff.smp.StopTime = stopTime;
                    eff.smp.Type = 33;
                    eff.smp.DeintBlend.BlendThresh1 = threshold1;
                    eff.smp.DeintBlend.BlendThresh2 = threshold2;
                    eff.smp.DeintBlend.BlendConstants1 = constants1;
                    eff.smp.DeintBlend.BlendConstants2 = constants2;

                    // The entry joins FEffectList before add_effect is called; if add_effect
                    // throws, the entry stays listed and the error only reaches the catch.
                    FEffectList.Add(eff);

                    // Outside Free or Play, the effect is only recorded in FEffectList and is not
                    // sent to the interface.
                    if (Status == VFMediaPlayerStatus.Free || Status == VFMediaPlayerStatus.Play)
                    {
                        if (dsVideoEffects != null && dsVideoEffects.IntfAvailable)
                        {
                            dsVideoEffects.EffectsIntf.add_effect(eff.smp);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged only in Debug_Mode; the caller gets no indication that the
                // effect was not applied.
                if (Debug_Mode)
                    Logger.Error(Resources.Resources.E_Video_Effects_Deinterlace_Blend + ex);
            }
        }

        /// <summary>
        /// Set/Get deinterlace CAVT effect.
        /// </summary>
        /// <param name="id">Id</param>
        /// <param name="startTime">Start time.</param>
        /// <param name="stopTime">Stop time.</param>
        /// <param name="enabled">If <c>true</c> - enabled</param>
        /// <param name="threshold">Threshold</param>
        /// <remarks>Use GraphEdit to see what is constants and thresholds.</remarks>
        public void Video_Effects_Deinterlace_CAVT(int id, int startTime, int stopTime, bool enabled, byte threshold)
        {            
            // Feature flag 280 makes this method a no-op.
            if (AppFeatures.FeatureGate.GetFlag(280)) return;

            try
            {
                VFVideoEffect eff = new VFVideoEffect();
                VFVideoEffect old_eff = new VFVideoEffect();
                bool found = false;

                for (int i = 0; i < FEffectList.Count; i++)
                {
                    old_eff = FEffectList[i];

                    if (old_eff.smp.ID == id)
                    {
                        found = true;
                        old_eff.smp.Enabled = enabled;
                        old_eff.smp.StartTime = startTime;
                        old_eff.smp.StopTime = stopTime;
                        // Type 35 goes with DeintCAVTThreshold; the add path below writes the same
                        // pair.
                        old_eff.smp.Type = 35;
                        old_eff.smp.DeintCAVTThreshold = threshold;
                        
                        // The same Free-or-Play, non-null and IntfAvailable checks as the other
                        // effects decide whether the update is pushed to the live interface.
                        if ((Status == VFMediaPlayerStatus.Free || Status == VFMediaPlayerStatus.Play) && dsVideoEffects != null && dsVideoEffects.IntfAvailable)
                        {
                            dsVideoEffects.EffectsIntf.effect_settings = old_eff.smp;
                        }
                    }

                    if (found) break;
                }

                if (!found)
                {
                    eff = new VFVideoEffect();
                    DefaultEffect(ref eff);

                    eff.smp.ID = id;
                    eff.smp.Enabled = enabled;
                    eff.smp.StartTime = startTime;
                    eff.smp.StopTime = stopTime;
                    eff.smp.Type = 35;
                    // A new CAVT effect needs only the threshold beyond the common fields set by
                    // DefaultEffect and the lines above.
                    eff.smp.DeintCAVTThreshold = threshold;

                    FEffectList.Add(eff);

                    if (Status == VFMediaPlayerStatus.Free || Status == VFMediaPlayerStatus.Play)
                    {
                        if (dsVideoEffects != null && dsVideoEffects.IntfAvailable)
                        {
                            dsVideoEffects.EffectsIntf.add_effect(eff.smp);
                        }
                    }                        
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged here, while the other methods append the whole
                // exception.
                if (Debug_Mode)
                    Logger.Error(Resources.Resources.E_Video_Effects_Deinterlace_CAVT + ex.Message);
            }
        }

        /// <summary>
        /// Set/Get denoise mosquito effect.
        /// </summary>
        /// <param name="id">Id</param>
        /// <param name="startTime">Start time.</param>
        /// <param name="stopTime">Stop time.</param>
        /// <param name="enabled">If <c>true</c> - enabled</param>
        public void Video_Effects_Denoise_Mosquito(int id, int startTime, int stopTime, bool enabled)
        {
            // Feature flag 284 makes this method a no-op.
            if (AppFeatures.FeatureGate.GetFlag(284)) return;

            try
            {
                VFVideoEffect eff = new VFVideoEffect();
                VFVideoEffect old_eff = new VFVideoEffect();
                bool found = false;

                for (int i = 0; i < FEffectList.Count; i++)
                {
                    old_eff = FEffectList[i];

                    if (old_eff.smp.ID == id)
                    {
                        found = true;
                        old_eff.smp.Enabled = enabled;
                        old_eff.smp.StartTime = startTime;
                        old_eff.smp.StopTime = stopTime;
                        // Type 32 has no extra parameters; only Enabled, StartTime, StopTime and
                        // the type are set.
                        old_eff.smp.Type = 32;

                        if ((Status == VFMediaPlayerStatus.Free || Status == VFMediaPlayerStatus.Play) && dsVideoEffects != null && dsVideoEffects.IntfAvailable)
                        {
                            dsVideoEffects.EffectsIntf.effect_settings = old_eff.smp;
                        }
                    }

                    if (found) break;
                }

                if (!found)
                {
                    eff = new VFVideoEffect();
                    DefaultEffect(ref eff);

                    eff.smp.ID = id;
                    eff.smp.Enabled = enabled;
                    eff.smp.StartTime = startTime;
                    eff.smp.StopTime = stopTime;
                    eff.smp.Type = 32;

                    FEffectList.Add(eff);

                    // When Status is Free or Play but the interface is unavailable or
                    // dsVideoEffects is null, the effect is still listed locally and nothing is
                    // sent.
                    if (Status == VFMediaPlayerStatus.Free || Status == VFMediaPlayerStatus.Play)
                    {
                        if (dsVideoEffects != null && dsVideoEffects.IntfAvailable)
                        {
                            dsVideoEffects.EffectsIntf.add_effect(eff.smp);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // As in the other effect methods, the exception is logged only in Debug_Mode and
                // never rethrown.
                if (Debug_Mode)
                    Logger.Error(Resources.Resources.E_Video_Effects_Denoise_Mosquito + ex);
            }
        }
    }
}
