/*
 * Holds the public setters that change text-logo and general video-effect settings on the media
 * player, looked up by effect ID. Each one scans FEffectList in index order for the first entry
 * whose smp.ID equals the given id and writes the new values into that entry's smp block. The
 * whole block is pushed to the running effects filter through effect_settings only when Status is
 * Playing or Paused, dsVideoEffects is non-null and its IntfAvailable is true; otherwise the
 * values are only stored in the list entry. The text-logo setters do nothing for an unknown id,
 * while Video_Effect_Ex adds a new entry built from DefaultEffect and registers it with
 * AddEffectHandler. Every method catches all exceptions and logs them only in Debug_Mode.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using NLog;
using VisioForge.MediaPlayer.Resources;
using VisioForge.Types;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Sets the text logo's rectangle for the effect with this id. When rectEnabled is false,
        /// both sizes are written as 0 and the given values are ignored, so (5, false, 640, 80)
        /// stores a 0x0 rectangle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Text_Logo_Parameters_Rect(int id, bool rectEnabled, int rectWidth, int rectHeight)
        {
            try
            {
                for (int index = 0; index < this.FEffectList.Count; ++index)
                {
                    VFVideoEffect effect = this.FEffectList[index];
                    // Only the first entry with a matching ID is changed. The break at the end of
                    // this block stops the scan, so any later entry with the same ID is left as it
                    // was.
                    if (effect.smp.ID == id)
                    {
                        if (rectEnabled)
                        {
                            effect.smp.TextLogo.RectWidth = rectWidth;
                            effect.smp.TextLogo.RectHeight = rectHeight;
                        }
                        else
                        {
                            effect.smp.TextLogo.RectWidth = 0;
                            effect.smp.TextLogo.RectHeight = 0;
                        }
                        // A live push happens only during playback or pause. In any other state
                        // the loop exits here and the new size stays only in the list entry.
                        if (this.Status != VFMediaPlayerStatus.Playing && this.Status != VFMediaPlayerStatus.Paused)
                            break;
                        if (this.dsVideoEffects == null)
                            break;
                        // effect_settings receives the entire smp block, so every field of this
                        // effect is resent to the filter, not only the rectangle.
                        if (dsVideoEffects.IntfAvailable)
                            this.dsVideoEffects.EffectsIntf.effect_settings = effect.smp;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // No exception reaches the caller. The message is logged with a resource prefix
                // when Debug_Mode is on and dropped otherwise.
                if (this.Debug_Mode)
                    Logger.Error(GetTextLogoPlusParametersRectResource() + ex.Message);
            }
        }

        /// <summary>
        /// Stores the rotation and flip choices as their integer enum values in the text-logo
        /// settings of the effect with this id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Text_Logo_Parameters_Rotate(int id, VFTextRotationMode rotationMode,
            VFTextFlipMode flipMode)
        {
            try
            {
                for (int index = 0; index < this.FEffectList.Count; ++index)
                {
                    VFVideoEffect effect = this.FEffectList[index];
                    if (effect.smp.ID == id)
                    {
                        effect.smp.TextLogo.RotationMode = (int) rotationMode;
                        effect.smp.TextLogo.FlipMode = (int) flipMode;
                        // The return ends the method just as break would, because no code follows
                        // the loop.
                        if (this.Status != VFMediaPlayerStatus.Playing && this.Status != VFMediaPlayerStatus.Paused)
                            return;
                        if (this.dsVideoEffects == null)
                            return;
                        // The settings are assigned through a cast of EffectsIntf to IVFEffects45.
                        // If that cast fails, the InvalidCastException is caught by the handler
                        // below.
                        if (dsVideoEffects.IntfAvailable)
                            ((IVFEffects45) this.dsVideoEffects.EffectsIntf).effect_settings = effect.smp;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.Debug_Mode)
                    Logger.Error(GetTextLogoPlusParametersRotateResource() + ex.Message);
            }
        }

        /// <summary>
        /// Configures a background shape behind the logo text. The type, position, size and color
        /// are stored even when shapeEnabled is false, so the stored values stay in place if the
        /// shape is enabled again later.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Text_Logo_Parameters_Shape(int id, bool shapeEnabled, VFTextShapeType type, int x, int y,
            int width, int height, Color color)
        {
            try
            {
                for (int index = 0; index < this.FEffectList.Count; ++index)
                {
                    VFVideoEffect effect = this.FEffectList[index];
                    if (effect.smp.ID == id)
                    {
                        effect.smp.TextLogo.BGShape = shapeEnabled;
                        effect.smp.TextLogo.BGShapeType = (int) type;
                        effect.smp.TextLogo.BGShapeX = x;
                        effect.smp.TextLogo.BGShapeY = y;
                        effect.smp.TextLogo.BGShapeWidth = width;
                        effect.smp.TextLogo.BGShapeHeight = height;
                        // The color is packed into a 32-bit ARGB int, so opaque red becomes
                        // 0xFFFF0000 and keeps its alpha channel.
                        effect.smp.TextLogo.BGShapeColor = color.ToArgb();
                        if (this.Status != VFMediaPlayerStatus.Playing && this.Status != VFMediaPlayerStatus.Paused)
                            return;
                        if (this.dsVideoEffects == null)
                            return;
                        if (dsVideoEffects.IntfAvailable)
                            this.dsVideoEffects.EffectsIntf.effect_settings = effect.smp;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.Debug_Mode)
                    Logger.Error(GetTextLogoPlusParametersShapeResource() + ex.Message);
            }
        }

        /// <summary>
        /// Sets background, vertical and right-to-left layout, alignment, antialiasing and draw
        /// quality in one call. Each enum is stored as its integer value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Text_Logo_Parameters_Text(int id, bool backgroundTransparent, Color backgroundColor,
            bool vertical, bool rightToLeft, VFTextAlign align, VFTextAntialiasingMode antialiasing,
            VFTextDrawMode drawMode)
        {
            try
            {
                for (int index = 0; index < this.FEffectList.Count; ++index)
                {
                    VFVideoEffect effect = this.FEffectList[index];
                    if (effect.smp.ID == id)
                    {
                        effect.smp.TextLogo.TransparentBg = backgroundTransparent;
                        // BGColor is written even when backgroundTransparent is true, so the color
                        // is kept alongside the transparency flag.
                        effect.smp.TextLogo.BGColor = backgroundColor.ToArgb();
                        effect.smp.TextLogo.Vertical = vertical;
                        effect.smp.TextLogo.RightToLeft = rightToLeft;
                        effect.smp.TextLogo.Align = (int) align;
                        effect.smp.TextLogo.Antialiasing = (int) antialiasing;
                        effect.smp.TextLogo.DrawQuality = (int) drawMode;
                        // This single condition combines the state check and the null check.
                        // Playback or pause, plus a present effects filter, are both required
                        // before the push.
                        if (this.Status != VFMediaPlayerStatus.Playing && this.Status != VFMediaPlayerStatus.Paused || this.dsVideoEffects == null)
                            return;
                        if (dsVideoEffects.IntfAvailable)
                            this.dsVideoEffects.EffectsIntf.effect_settings = effect.smp;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.Debug_Mode)
                    Logger.Error(GetTextLogoPlusParametersTextResource() + ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Text_Logo_Parameters_Transparency(int id, int transparency)
        {
            try
            {
                for (int index = 0; index < this.FEffectList.Count; ++index)
                {
                    VFVideoEffect effect = this.FEffectList[index];
                    if (effect.smp.ID == id)
                    {
                        // The transparency value is stored exactly as passed; no range clamping is
                        // done here.
                        effect.smp.TextLogo.Transp = transparency;
                        if (this.Status != VFMediaPlayerStatus.Playing && this.Status != VFMediaPlayerStatus.Paused)
                            return;
                        if (this.dsVideoEffects == null)
                            return;
                        if (dsVideoEffects.IntfAvailable)
                            this.dsVideoEffects.EffectsIntf.effect_settings = effect.smp;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.Debug_Mode)
                    Logger.Error(GetTextLogoPlusParametersTransparencyResource() + ex.Message);
            }
        }

        /// <summary>
        /// Changes only smp.Enabled on the matching entry and leaves its text-logo fields
        /// untouched. Any effect type with this ID is toggled, not only text logos.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Text_Logo_Parameters_Update(int id, bool enabled)
        {
            try
            {
                for (int index = 0; index < this.FEffectList.Count; ++index)
                {
                    VFVideoEffect effect = this.FEffectList[index];
                    if (effect.smp.ID == id)
                    {
                        effect.smp.Enabled = enabled;
                        if (this.Status != VFMediaPlayerStatus.Playing && this.Status != VFMediaPlayerStatus.Paused || this.dsVideoEffects == null)
                            return;
                        if (dsVideoEffects.IntfAvailable)
                            this.dsVideoEffects.EffectsIntf.effect_settings = effect.smp;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.Debug_Mode)
                    Logger.Error(GetTextLogoPlusParametersUpdateResource() + ex.Message);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Text_Logo_Parameters_DateTimeMode(int id, bool enabled, string mask)
        {
            try
            {
                for (int index = 0; index < this.FEffectList.Count; ++index)
                {
                    VFVideoEffect effect = this.FEffectList[index];
                    if (effect.smp.ID == id)
                    {
                        // The date mode flag and the mask are stored as given, including a null or
                        // empty mask. Nothing here checks that the mask is well formed.
                        effect.smp.TextLogo.DateMode = enabled;
                        effect.smp.TextLogo.DateMask = mask;
                        if (this.Status != VFMediaPlayerStatus.Playing && this.Status != VFMediaPlayerStatus.Paused || this.dsVideoEffects == null)
                            return;
                        if (dsVideoEffects.IntfAvailable)
                            this.dsVideoEffects.EffectsIntf.effect_settings = effect.smp;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.Debug_Mode)
                    Logger.Error(GetTextLogoPlusParametersRotateResource() + ex.Message);
            }
        }

        /// <summary>
        /// Updates the effect with this id when one exists and otherwise appends a new one. Either
        /// way, the start and stop times, the enabled flag, the type and the amount end up as
        /// passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effect_Ex(int id, int startTime, int stopTime, bool enabled, VFVideoEffectType effect,
            double amount)
        {
            try
            {
                // flag records whether an existing entry was found, which decides between the
                // update path and the add path after the loop.
                bool flag = false;
                VFVideoEffect videoEffect1 = new VFVideoEffect();
                for (int index = 0; index < this.FEffectList.Count; ++index)
                {
                    VFVideoEffect videoEffect2 = this.FEffectList[index];
                    if (videoEffect2.smp.ID == id)
                    {
                        videoEffect2.smp.ID = id;
                        videoEffect2.smp.StartTime = startTime;
                        videoEffect2.smp.StopTime = stopTime;
                        videoEffect2.smp.Enabled = enabled;
                        videoEffect2.smp.Type = (int) effect;
                        videoEffect2.smp.AmountD = amount;
                        // The amount is kept in two forms. AmountI is truncated toward zero, so
                        // 2.7 gives 2 and -1.5 gives -1.
                        videoEffect2.smp.AmountI = (int) amount;
                        flag = true;
                        // An existing effect is pushed live only when all three conditions hold;
                        // otherwise its new values stay only in the list.
                        if ((this.Status == VFMediaPlayerStatus.Playing || this.Status == VFMediaPlayerStatus.Paused) &&
                            this.dsVideoEffects != null && dsVideoEffects.IntfAvailable)
                            this.dsVideoEffects.EffectsIntf.effect_settings = videoEffect2.smp;
                        break;
                    }
                }

                // When an existing entry was found and updated, the method ends without adding
                // anything.
                if (flag)
                    return;
                // A new entry starts from the values set by DefaultEffect, and the lines below
                // then overwrite the fields this call controls.
                DefaultEffect(ref videoEffect1);
                videoEffect1.smp.ID = id;
                videoEffect1.smp.StartTime = startTime;
                videoEffect1.smp.StopTime = stopTime;
                videoEffect1.smp.Enabled = enabled;
                videoEffect1.smp.Type = (int) effect;
                videoEffect1.smp.AmountD = amount;
                videoEffect1.smp.AmountI = (int) amount;
                // The new entry is added to the list whatever the player state is, before the
                // player state is checked.
                this.FEffectList.Add(videoEffect1);
                // If the player is not playing or paused, or the effects interface is missing, the
                // new effect exists only in FEffectList.
                if (this.Status != VFMediaPlayerStatus.Playing && this.Status != VFMediaPlayerStatus.Paused ||
                    this.dsVideoEffects == null || !dsVideoEffects.IntfAvailable)
                    return;

                // A new effect is registered through AddEffectHandler, while the update path above
                // assigns effect_settings instead.
                AddEffectHandler(this.dsVideoEffects.EffectsIntf, videoEffect1.smp);
            }
            catch (Exception ex)
            {
                // The log prefix here comes straight from Resources.E_Video_Effect_Ex rather than
                // from a helper method, as the other setters use.
                if (this.Debug_Mode)
                    Logger.Error(Resources.Resources.E_Video_Effect_Ex + ex.Message);
            }
        }
    }
}
