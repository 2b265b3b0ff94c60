using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using VisioForge.Shared.MFP;
using VisioForge.Types;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>Sets a text logo on the video frame.</summary>
        /// <param name="font">Font to use.</param>
        /// <param name="fontColor">The color of the text.</param>
        /// <param name="id">The effect ID.</param>
        /// <param name="startTime">When to start the effect: time in milliseconds.</param>
        /// <param name="stopTime">When to stop the effect: time in milliseconds (0 - not stop).</param>
        /// <param name="enabled">The flag specify that effect will be enabled when it starts.</param>
        /// <param name="text">Text to display.</param>
        /// <param name="x">The X coordinate of the start position of the text.</param>
        /// <param name="y">The Y coordinate of the start position of the text.</param>
        /// <remarks>This method not stop preview or playback. Feel free to call it anytime.</remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Text_Logo(int id, int startTime, int stopTime, bool enabled, string text, int x,
            int y, Font font, Color fontColor)
        {
            VFMFPVideoEffect effect;

            try
            {
                VFMFPVideoEffect foundEffect = null;
                bool found = false;

                // This is a linear search by ID, and the first match wins. A new entry is added
                // only when no match exists, so these methods never create two entries with the
                // same ID.
                for (int i = 0; i < _videoEffectList.Count; i++)
                {
                    // After a miss, the loop leaves foundEffect at the last entry, or null on an
                    // empty list. Only the found flag may decide which path runs.
                    foundEffect = _videoEffectList[i];

                    if (foundEffect.ID == id)
                    {
                        found = true;
                        break;
                    }
                }

                // Updating keeps every TextLogo setting not assigned below, such as borders,
                // gradient, rect, shape, rotation and date mode. Earlier _Parameters_* calls
                // therefore survive a repeated call with the same ID.
                if (found)
                {
                    // update effect

                    foundEffect.Enabled = enabled;
                    foundEffect.StartTime = startTime;
                    foundEffect.StopTime = stopTime;

                    // This overwrites whatever type the entry had. An ID first used with
                    // Video_Effect_Ex becomes a text logo, and its ValueD1 and ValueI1 stay as
                    // they were.
                    foundEffect.Type = VFVideoEffectType.TextLogo;

                    foundEffect.TextLogo.Text = text;
                    foundEffect.TextLogo.X = x;
                    foundEffect.TextLogo.Y = y;

                    foundEffect.TextLogo.TransparentBg = true;

                    foundEffect.TextLogo.Font = font;
                    foundEffect.TextLogo.FontColor = fontColor;
                    foundEffect.TextLogo.BGColor = System.Drawing.Color.Transparent;

                    foundEffect.TextLogo.Transp = 0;
                }
                else
                {
                    // new effect

                    effect = new VFMFPVideoEffect();
                    // This must run before the assignments below. It receives the variable by ref
                    // and may replace the instance, and it supplies defaults for every field this
                    // method leaves unset.
                    VideoEffects_SetDefaultValues(ref effect);

                    effect.ID = id;
                    effect.Enabled = enabled;

                    effect.StartTime = startTime;
                    effect.StopTime = stopTime;

                    effect.Type = VFVideoEffectType.TextLogo;

                    effect.TextLogo.Text = text;
                    effect.TextLogo.X = x;
                    effect.TextLogo.Y = y;

                    effect.TextLogo.TransparentBg = true;

                    effect.TextLogo.Font = font;

                    effect.TextLogo.FontColor = fontColor;
                    effect.TextLogo.BGColor = System.Drawing.Color.White;

                    effect.TextLogo.Transp = 0;

                    // The entry is added only after it is fully set up, so a throw above leaves no
                    // half-built item in the list.
                    _videoEffectList.Add(effect);
                }
            }
            catch (Exception ex)
            {
                // Every failure is swallowed and the caller gets no exception or result. The
                // message is logged only when Debug_Mode is on.
                if (Debug_Mode)
                    ClassLogger.Error("Video_Effects_Text_Logo: " + ex.Message);
            }
        }

        /// <summary>Sets a text logo parameters.</summary>
        /// <param name="id">The effect ID.</param>
        /// <param name="innerColor">The color of the text.</param>
        /// <param name="outerColor">The color of the text border.</param>
        /// <param name="innerSize">The inner size of the border (in pixels).</param>
        /// <param name="outerSize">The outer size of the border (in pixels).</param>
        /// <param name="mode">Border mode.</param>
        /// <remarks>Call only after Video_Effects_Text_Logo method call.</remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Text_Logo_Parameters_Effect(int id, VFTextEffectMode mode, Color innerColor, Color outerColor,
            int innerSize, int outerSize)
        {
            try
            {
                // Only the first entry with this ID is changed. With no such entry the call does
                // nothing, so the text logo must be created first.
                for (int i = 0; i < _videoEffectList.Count; i++)
                {
                    VFMFPVideoEffect effect = _videoEffectList[i];

                    if (effect.ID == id)
                    {
                        effect.TextLogo.InnerBorderColor = innerColor;
                        effect.TextLogo.InnerBorderSize = innerSize;
                        effect.TextLogo.OuterBorderColor = outerColor;
                        effect.TextLogo.OuterBorderSize = outerSize;
                        // None of the _Parameters_* setters sets TextLogo.Update; only
                        // Video_Effects_Text_Logo_Parameters_Update does.
                        effect.TextLogo.BorderMode = mode;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (Debug_Mode)
                    ClassLogger.Error("Video_Effects_Text_Logo_Parameters_Effect: " + ex.Message);
            }
        }

        /// <summary>Set text logo effect gradient.</summary>
        /// <param name="gradientEnabled">True to enable gradient mode.</param>
        /// <param name="mode">Gradient mode.</param>
        /// <param name="color1">Gradient color 1.</param>
        /// <param name="color2">Gradient color 2.</param>
        /// <param name="id">The effect ID.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Text_Logo_Parameters_Gradient(int id, bool gradientEnabled, VFTextGradientMode mode, Color color1, Color color2)
        {
            try
            {
                for (int i = 0; i < _videoEffectList.Count; i++)
                {
                    VFMFPVideoEffect effect = _videoEffectList[i];

                    if (effect.ID == id)
                    {
                        effect.TextLogo.Gradient = gradientEnabled;
                        effect.TextLogo.GradientMode = mode;
                        effect.TextLogo.GradientColor1 = color1;
                        effect.TextLogo.GradientColor2 = color2;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (Debug_Mode)
                    ClassLogger.Error("Video_Effects_Text_Logo_Parameters_Gradient: " + ex.Message);
            }
        }

        /// <summary>Set text logo effect background rect parameters.</summary>
        /// <param name="id">The effect ID.</param>
        /// <param name="rectEnabled">Enable a background rect.</param>
        /// <param name="rectWidth">A fixed width of the background rect.</param>
        /// <param name="rectHeight">A fixed height of the background rect.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Text_Logo_Parameters_Rect(int id, bool rectEnabled, int rectWidth, int rectHeight)
        {
            try
            {
                for (int i = 0; i < _videoEffectList.Count; i++)
                {
                    VFMFPVideoEffect effect = _videoEffectList[i];

                    if (effect.ID == id)
                    {
                        // Disabling stores a 0 x 0 size, so rectWidth and rectHeight are ignored
                        // and no earlier size is kept.
                        if (rectEnabled)
                        {
                            effect.TextLogo.RectWidth = rectWidth;
                            effect.TextLogo.RectHeight = rectHeight;
                        }
                        else
                        {
                            effect.TextLogo.RectWidth = 0;
                            effect.TextLogo.RectHeight = 0;
                        }

                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (Debug_Mode)
                    ClassLogger.Error("Video_Effects_Text_Logo_Parameters_Rect: " + ex.Message);
            }
        }

        /// <summary>Enables a display of the current date and time in the start position.</summary>
        /// <param name="id">The effect ID.</param>
        /// <param name="enabled">Adds the date and time of the current playback position.</param>
        /// <param name="mask">Date and time format.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Text_Logo_Parameters_DateTimeMode(int id, bool enabled, string mask)
        {
            try
            {
                for (int i = 0; i < _videoEffectList.Count; i++)
                {
                    VFMFPVideoEffect effect = _videoEffectList[i];

                    if (effect.ID == id)
                    {
                        effect.TextLogo.DateMode = enabled;
                        // The mask is stored as given, null or empty included, and is not checked
                        // here.
                        effect.TextLogo.DateMask = mask;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (Debug_Mode)
                    ClassLogger.Error("Video_Effects_Text_Logo_Parameters_DateTimeMode: " + ex.Message);
            }
        }

        /// <summary>Set text logo rotation mode.</summary>
        /// <param name="id">The effect ID.</param>
        /// <param name="rotationMode">Rotation mode.</param>
        /// <param name="flipMode">Flip mode.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Text_Logo_Parameters_Rotate(int id, VFTextRotationMode rotationMode, VFTextFlipMode flipMode)
        {
            try
            {
                for (int i = 0; i < _videoEffectList.Count; i++)
                {
                    VFMFPVideoEffect effect = _videoEffectList[i];

                    if (effect.ID == id)
                    {
                        effect.TextLogo.RotationMode = rotationMode;
                        effect.TextLogo.FlipMode = flipMode;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (Debug_Mode)
                    ClassLogger.Error("Video_Effects_Text_Logo_Parameters_DateTimeMode: " + ex.Message);
            }
        }

        /// <summary>Set text logo shape parameters.</summary>
        /// <param name="id">The effect ID.</param>
        /// <param name="shapeEnabled">Enable or disable the shape.</param>
        /// <param name="type">Shape type.</param>
        /// <param name="x">Left offset.</param>
        /// <param name="y">Top offset.</param>
        /// <param name="width">Fixed width of the shape.</param>
        /// <param name="height">Fixed height of the shape.</param>
        /// <param name="color">Shape color.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Text_Logo_Parameters_Shape(int id, bool shapeEnabled, VFTextShapeType type, int x, int y, int width, int height, Color color)
        {
            try
            {
                for (int i = 0; i < _videoEffectList.Count; i++)
                {
                    VFMFPVideoEffect effect = _videoEffectList[i];

                    if (effect.ID == id)
                    {
                        // All shape values are stored even when shapeEnabled is false, so every
                        // call overwrites the previous shape.
                        effect.TextLogo.BGShape = shapeEnabled;
                        effect.TextLogo.BGShapeType = type;
                        effect.TextLogo.BGShapeX = x;
                        effect.TextLogo.BGShapeY = y;
                        effect.TextLogo.BGShapeWidth = width;
                        effect.TextLogo.BGShapeHeight = height;
                        effect.TextLogo.BGShapeColor = color;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (Debug_Mode)
                    ClassLogger.Error("Video_Effects_Text_Logo_Parameters_DateTimeMode: " + ex.Message);
            }
        }

        /// <summary>Set text logo name parameters.</summary>
        /// <param name="id">The effect ID.</param>
        /// <param name="backgroundTransparent">Enable or disable transparency mode for background.</param>
        /// <param name="backgroundColor">Background color.</param>
        /// <param name="stringFormat">Format flags and alignment.</param>
        /// <param name="antialiasing">Antialiasing mode for the text.</param>
        /// <param name="drawMode">Draw quality.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Text_Logo_Parameters_Text(int id, bool backgroundTransparent, Color backgroundColor,
            StringFormat stringFormat, System.Drawing.Text.TextRenderingHint antialiasing, System.Drawing.Drawing2D.InterpolationMode drawMode)
        {
            try
            {
                for (int i = 0; i < _videoEffectList.Count; i++)
                {
                    VFMFPVideoEffect effect = _videoEffectList[i];

                    if (effect.ID == id)
                    {
                        // This overrides the TransparentBg value of true that
                        // Video_Effects_Text_Logo sets on every call. Calling that method again
                        // resets it.
                        effect.TextLogo.TransparentBg = backgroundTransparent;
                        effect.TextLogo.BGColor = backgroundColor;
                        effect.TextLogo.StringFormat = stringFormat;
                        effect.TextLogo.Antialiasing = antialiasing;
                        effect.TextLogo.DrawQuality = drawMode;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (Debug_Mode)
                    ClassLogger.Error("Video_Effects_Text_Logo_Parameters_Text: " + ex.Message);
            }
        }

        /// <summary>Set text logo transparency value.</summary>
        /// <param name="id">The effect ID.</param>
        /// <param name="transparency">Transparency value from 0 to 100.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Text_Logo_Parameters_Transparency(int id, int transparency)
        {
            try
            {
                for (int i = 0; i < _videoEffectList.Count; i++)
                {
                    VFMFPVideoEffect effect = _videoEffectList[i];

                    if (effect.ID == id)
                    {
                        // The value is stored as given, without clamping to 0..100.
                        effect.TextLogo.Transp = transparency;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (Debug_Mode)
                    ClassLogger.Error("Video_Effects_Text_Logo_Parameters_Transparency: " + ex.Message);
            }
        }

        /// <summary>Call this method after Video_Effects_Text_Logo_Parameters_* call.</summary>
        /// <param name="id">The effect ID.</param>
        /// <param name="enabled">Effect status (enabled or disabled).</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Text_Logo_Parameters_Update(int id, bool enabled)
        {
            try
            {
                for (int i = 0; i < _videoEffectList.Count; i++)
                {
                    VFMFPVideoEffect effect = _videoEffectList[i];

                    if (effect.ID == id)
                    {
                        effect.Enabled = enabled;
                        // The Update flag is set on every call, whether enabled is true or false.
                        effect.TextLogo.Update = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (Debug_Mode)
                    ClassLogger.Error("Video_Effects_Text_Logo_Parameters_Update: " + ex.Message);
            }
        }

        /// <summary>Sets a video effect for the video frame.</summary>
		/// <param name="id">The effect ID.</param>
		/// <param name="startTime">When to start the effect: time in milliseconds.</param>
		/// <param name="stopTime">When to stop the effect: time in milliseconds (0 - not stop).</param>
		/// <param name="enabled">The flag specify that effect will be enabled when it starts.</param>
		/// <param name="amount">Effect value.</param>
		/// <param name="effect">Effect to set.</param>
		/// <remarks>This method not stop preview or playback. Feel free to call it anytime.</remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effect_Ex(int id, int startTime, int stopTime, bool enabled, VFVideoEffectType effect, double amount)
        {
            VFMFPVideoEffect MediaPlayer_EF;
            try
            {
                var found = false;
                VFMFPVideoEffect MediaPlayer_EF_Temp;

                for (int i = 0; i < _videoEffectList.Count; i++)
                {
                    MediaPlayer_EF = _videoEffectList[i];

                    if (MediaPlayer_EF.ID == id)
                    {
                        found = true;
                        MediaPlayer_EF.StartTime = startTime;
                        MediaPlayer_EF.StopTime = stopTime;

                        MediaPlayer_EF.Enabled = enabled;
                        // Only the type is switched, so a text logo ID reused here keeps all its
                        // TextLogo settings.
                        MediaPlayer_EF.Type = effect;
                        // Both a double and an int copy are stored. The int copy truncates toward
                        // zero, so amount 2.7 gives ValueI1 2 and -2.7 gives -2. An amount outside
                        // the int range gives an unspecified ValueI1.
                        MediaPlayer_EF.ValueD1 = amount;
                        MediaPlayer_EF.ValueI1 = (int)amount;
                        break;
                    }
                }

                if (!found)
                {
                    MediaPlayer_EF_Temp = new VFMFPVideoEffect();
                    // As in Video_Effects_Text_Logo, defaults come first and the caller's values
                    // are applied after them.
                    VideoEffects_SetDefaultValues(ref MediaPlayer_EF_Temp);
                    MediaPlayer_EF_Temp.ID = id;
                    MediaPlayer_EF_Temp.StartTime = startTime;
                    MediaPlayer_EF_Temp.StopTime = stopTime;

                    MediaPlayer_EF_Temp.Enabled = enabled;
                    MediaPlayer_EF_Temp.Type = effect;
                    MediaPlayer_EF_Temp.ValueD1 = amount;
                    MediaPlayer_EF_Temp.ValueI1 = (int)amount;

                    // New entries are appended, so list order is creation order, and updating an
                    // ID keeps its position.
                    _videoEffectList.Add(MediaPlayer_EF_Temp);
                }
            }
            catch (Exception ex)
            {
                // Failures never reach the caller and are logged only in Debug_Mode.
                if (Debug_Mode)
                    ClassLogger.Error("Video_Effect_Ex: " + ex.Message);
            }
        }
    }
}
