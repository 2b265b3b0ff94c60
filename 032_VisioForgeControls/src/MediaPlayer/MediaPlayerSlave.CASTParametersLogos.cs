/*
 * Keeps the player's shared effect list, _videoEffectList, keyed by effect ID. Each add/edit
 * method here scans for the first entry with a matching ID and writes the caller's values onto it;
 * when none matches, it builds a new effect, runs VideoEffects_SetDefaultValues on it and appends
 * it. Denoise (CAST), image-logo and text-logo settings all follow this pattern, and
 * Video_Effects_Remove deletes the first entry with a given ID. The extended image-logo method
 * also copies a 24- or 32-bit Bitmap into unmanaged COM task memory held by the effect entry.
 * Every method catches all exceptions and logs them only when Debug_Mode is on, so callers get no
 * error signal.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

using VisioForge.Shared.MFP;
using VisioForge.Types;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// Slave for player (for Both to handle).
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        #region Video Effects

        /// <summary>
        /// Adds or edits the video effect.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <param name="enabled">
        /// The enabled.
        /// </param>
        /// <param name="temporalDifferenceThreshold">
        /// The temporal difference threshold.
        /// </param>
        /// <param name="numberOfMotionPixelsThreshold">
        /// The number of motion pixels threshold.
        /// </param>
        /// <param name="strongEdgeThreshold">
        /// The strong edge threshold.
        /// </param>
        /// <param name="blockWidth">
        /// The block width.
        /// </param>
        /// <param name="blockHeight">
        /// The block height.
        /// </param>
        /// <param name="edgePixelWeight">
        /// The edge pixel weight.
        /// </param>
        /// <param name="nonEdgePixelWeight">
        /// The non edge pixel weight.
        /// </param>
        /// <param name="gaussianThresholdY">
        /// The gaussian threshold Y.
        /// </param>
        /// <param name="gaussianThresholdUv">
        /// The gaussian threshold UV.
        /// </param>
        /// <param name="historyWeight">
        /// The history weight.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Video_Effects_Denoise_CAST_Parameters(int id, bool enabled, byte temporalDifferenceThreshold, byte numberOfMotionPixelsThreshold, byte strongEdgeThreshold, byte blockWidth, byte blockHeight, byte edgePixelWeight, byte nonEdgePixelWeight, byte gaussianThresholdY, byte gaussianThresholdUv, byte historyWeight)
        {
            try
            {
                // found records whether the scan hit an existing ID, and it decides whether the
                // add branch runs after the loop.
                bool found = false;
                int i;
                var effect = new VFMFPVideoEffect();

                // Linear scan in list order. The break below means only the first entry with a
                // matching ID is written. With an empty list the body never runs and a new effect
                // is added.
                for (i = 0; i < _videoEffectList.Count; i++)
                {
                    effect = _videoEffectList[i];
                    if (effect.ID != id)
                        continue;

                    found = true;

                    effect.Enabled = enabled;             
                    // The type is set even on a match, so an ID that held a logo or another effect
                    // becomes Denoise_CAST and keeps any other settings it already had.
                    effect.Type = VFVideoEffectType.Denoise_CAST;

                    // All ten thresholds and block sizes are byte parameters, so the signature
                    // limits each one to 0..255; no other range checks happen here.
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
                    break;
                }

                if (!found)
                {
                    // A fresh object is built because effect still holds the last list entry the
                    // scan read. Defaults are applied first so the caller's values below override
                    // them.
                    effect = new VFMFPVideoEffect();
                    VideoEffects_SetDefaultValues(ref effect);
                    effect.ID = id;
                    effect.Enabled = enabled;
                    effect.Type = VFVideoEffectType.Denoise_CAST;
 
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

                    // Appending only when no ID matched keeps at most one entry per ID among the
                    // entries these methods add.
                    _videoEffectList.Add(effect);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged only in debug mode; otherwise the failure is silent, and an
                // entry may be left partly written if the exception happened mid-edit.
                if (this.Debug_Mode)
                    ClassLogger.Error("[Video_Effects_Denoise_CAST_Parameters] " + ex.Message);
            }
        }

        /// <summary>
        /// Add/edit picture logo effect
        /// </summary>
        /// <param name="id">Identifier</param>
        /// <param name="startTime">Start time</param>
        /// <param name="stopTime">Stop time</param>
        /// <param name="enabled">Enabled flag</param>
        /// <param name="filename">Filename</param>
        /// <param name="x">X position</param>
        /// <param name="y">Y position</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Video_Effects_Picture_Logo(int id, int startTime, int stopTime, bool enabled, string filename, uint x, uint y)
        {
            try
            {
                bool found = false;
                int i;
                var effect = new VFMFPVideoEffect();
                for (i = 0; i < _videoEffectList.Count; i++)
                {
                    effect = _videoEffectList[i];
                    if (effect.ID != id)
                        continue;

                    found = true;

                    // This uses the same edit-or-add pattern. Besides position and file, a match
                    // also has its stretch mode, transparency and color-key fields reset to the
                    // fixed values below.
                    effect.Enabled = enabled;
                    effect.StartTime = startTime;
                    effect.StopTime = stopTime;
                    effect.Type = VFVideoEffectType.ImageLogo;

                    // x and y arrive as uint and are cast to int. In an unchecked context, values
                    // above int.MaxValue wrap to negatives; for example, 4294967295 becomes -1.
                    effect.ImageLogo.X = (int)x;
                    effect.ImageLogo.Y = (int)y;
                    effect.ImageLogo.Filename = filename;
                    effect.ImageLogo.StretchMode = VFVideoEffectStretchMode.Zoom;
                    // This simple form always writes transparency 0 and turns the color key off.
                    // Black is stored as the key color while UseColorKey is false.
                    effect.ImageLogo.TranspLevel = 0;
                    effect.ImageLogo.ColorKey = Color.Black;
                    effect.ImageLogo.UseColorKey = false;
                    // Update is set to true in both branches of this method, whereas the extended
                    // method writes false.
                    effect.ImageLogo.Update = true;
                    break;
                }

                if (!found)
                {
                    effect = new VFMFPVideoEffect();
                    VideoEffects_SetDefaultValues(ref effect);
                    effect.ID = id;
                    effect.Enabled = enabled;
                    effect.StartTime = startTime;
                    effect.StopTime = stopTime;
                    effect.Type = VFVideoEffectType.ImageLogo;

                    // A new ImageLogoSettings replaces whatever VideoEffects_SetDefaultValues put
                    // in ImageLogo, so the logo fields not set below start from that type's own
                    // initial values.
                    effect.ImageLogo = new VFMFPVideoEffect.ImageLogoSettings();
                    effect.ImageLogo.X = (int)x;
                    effect.ImageLogo.Y = (int)y;
                    effect.ImageLogo.Filename = filename;
                    effect.ImageLogo.StretchMode = VFVideoEffectStretchMode.Zoom;
                    effect.ImageLogo.TranspLevel = 0;
                    effect.ImageLogo.ColorKey = Color.Black;
                    effect.ImageLogo.UseColorKey = false;
                    effect.ImageLogo.Update = true;

                    _videoEffectList.Add(effect);
                }
            }
            catch (Exception ex)
            {
                if (this.Debug_Mode)
                    ClassLogger.Error("[Video_Effects_Picture_Logo] " + ex.Message);
            }
        }

        /// <summary>
        /// Add/edit picture logo effect (extended).
        /// </summary>
        /// <param name="filename">Picture filename.</param>
        /// <param name="id">Identifier.</param>
        /// <param name="startTime">Start time.</param>
        /// <param name="stopTime">Stop time.</param>
        /// <param name="enabled">Enabled flag.</param>
        /// <param name="x">X position.</param>
        /// <param name="y">Y position.</param>
        /// <param name="bitmap">Bitmap.</param>
        /// <param name="transparencyLevel">The transparency level.</param>
        /// <param name="colorKey">The color key.</param>
        /// <param name="useColorKey">The use color key flag.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Video_Effects_Picture_Logo_Ex(string filename, int id, int startTime, int stopTime, bool enabled, uint x, uint y, Bitmap bitmap, int transparencyLevel, Color colorKey, bool useColorKey)
        {
            try
            {
                bool found = false;
                int i;

                VFMFPVideoEffect effect = new VFMFPVideoEffect();

                for (i = 0; i < _videoEffectList.Count; i++)
                {
                    effect = _videoEffectList[i];
                    if (effect.ID != id)
                        continue;

                    found = true;
                                    
                    // On a match, Update is written as false whether or not a bitmap is given.
                    // When bitmap is null, the entry's existing pixel buffer, size and depth are
                    // kept.
                    effect.Enabled = enabled;
                    effect.StartTime = startTime;
                    effect.StopTime = stopTime;
                    effect.Type = VFVideoEffectType.ImageLogo;
                    effect.ImageLogo.X = (int)x;
                    effect.ImageLogo.Y = (int)y;
                    effect.ImageLogo.Filename = filename;
                    effect.ImageLogo.StretchMode = VFVideoEffectStretchMode.Zoom;
                    effect.ImageLogo.Update = false;
                    if (bitmap != null)
                    {
                        // The entry's previous unmanaged buffer is released before a new one is
                        // allocated. Marshal.FreeCoTaskMem does nothing for IntPtr.Zero, so an
                        // entry that never had a bitmap passes through here unchanged.
                        Marshal.FreeCoTaskMem(effect.ImageLogo.Bitmap);
                        // The pointer is cleared right after freeing, so if a later step throws or
                        // returns, the entry no longer holds the released address.
                        effect.ImageLogo.Bitmap = IntPtr.Zero;
                        effect.ImageLogo.BitmapWidth = bitmap.Width;
                        effect.ImageLogo.BitmapHeight = bitmap.Height;

                        // The buffer size is bitmap.Height rows times the per-row stride that
                        // ImageHelper returns for the format. BitmapDepth records bytes per pixel:
                        // 3 for 24-bit RGB and 4 for 32-bit ARGB.
                        if (bitmap.PixelFormat == PixelFormat.Format24bppRgb)
                        {
                            effect.ImageLogo.BitmapDepth = 3;
                            effect.ImageLogo.Bitmap = Marshal.AllocCoTaskMem(bitmap.Height * ImageHelper.GetStrideRGB24(bitmap.Width));
                        }
                        else if (bitmap.PixelFormat == PixelFormat.Format32bppArgb)
                        {
                            effect.ImageLogo.BitmapDepth = 4;
                            effect.ImageLogo.Bitmap = Marshal.AllocCoTaskMem((int)(bitmap.Height * ImageHelper.GetStrideRGB32((int)bitmap.Width)));
                        }
                        else
                        {
                            // Any other pixel format, such as 8-bit indexed, returns here. The
                            // buffer stays IntPtr.Zero while width and height already hold the new
                            // size, and the transparency and color-key lines below are skipped.
                            // This message is logged whether or not Debug_Mode is on.
                            ClassLogger.Error("Bitmap format must be 24 or 32 bit.");
                            return;
                        }

                        // Copies the bitmap's pixels into the buffer just allocated, so it has to
                        // come after the allocation that set effect.ImageLogo.Bitmap.
                        ImageHelper.BitmapToIntPtr(bitmap, effect.ImageLogo.Bitmap, bitmap.Width, bitmap.Height, bitmap.PixelFormat);
                    }

                    effect.ImageLogo.TranspLevel = transparencyLevel;
                    effect.ImageLogo.ColorKey = colorKey;
                    effect.ImageLogo.UseColorKey = useColorKey;
                    break;
                }

                if (!found)
                {
                    effect = new VFMFPVideoEffect();
                    VideoEffects_SetDefaultValues(ref effect);
                    effect.ID = id;
                    effect.Enabled = enabled;
                    effect.StartTime = startTime;
                    effect.StopTime = stopTime;
                    effect.Type = VFVideoEffectType.ImageLogo;

                    effect.ImageLogo = new VFMFPVideoEffect.ImageLogoSettings();
                    effect.ImageLogo.X = (int)x;
                    effect.ImageLogo.Y = (int)y;
                    effect.ImageLogo.Filename = filename;
                    effect.ImageLogo.StretchMode = VFVideoEffectStretchMode.Zoom;
                    // New entries get their transparency and color-key values before any bitmap
                    // handling, whereas the update branch sets them last, after a successful copy.
                    effect.ImageLogo.TranspLevel = transparencyLevel;
                    effect.ImageLogo.ColorKey = colorKey;
                    effect.ImageLogo.UseColorKey = useColorKey;

                    if (bitmap != null)
                    {
                        effect.ImageLogo.BitmapWidth = bitmap.Width;
                        effect.ImageLogo.BitmapHeight = bitmap.Height;

                        // On a new entry, Update is written only when a bitmap is supplied. With a
                        // null bitmap it keeps the value the new ImageLogoSettings starts with.
                        effect.ImageLogo.Update = false;

                        // The format checks here test 32-bit first, but they give the same depth
                        // and buffer size as the update branch.
                        if (bitmap.PixelFormat == PixelFormat.Format32bppArgb)
                        {
                            effect.ImageLogo.Bitmap = Marshal.AllocCoTaskMem((int)(bitmap.Height * ImageHelper.GetStrideRGB32((int)bitmap.Width)));
                            effect.ImageLogo.BitmapDepth = 4;
                        }
                        else if (bitmap.PixelFormat == PixelFormat.Format24bppRgb)
                        {
                            effect.ImageLogo.BitmapDepth = 3;
                            effect.ImageLogo.Bitmap = Marshal.AllocCoTaskMem(bitmap.Height * ImageHelper.GetStrideRGB24(bitmap.Width));
                        }
                        else
                        {
                            ClassLogger.Error("Bitmap format must be 24 or 32 bit.");
                            // Returning here means the new effect is never appended, so an
                            // unsupported format leaves the list without this ID. No memory has
                            // been allocated by this point.
                            return;
                        }

                        ImageHelper.BitmapToIntPtr(bitmap, effect.ImageLogo.Bitmap, bitmap.Width, bitmap.Height, bitmap.PixelFormat);
                    }

                    // The appended entry holds the unmanaged buffer. Within this file, that buffer
                    // is freed only by the update branch above, when a later call passes a new
                    // bitmap for the same ID.
                    _videoEffectList.Add(effect);
                }
            }
            catch (Exception ex)
            {
                if (this.Debug_Mode)
                    ClassLogger.Error("[Video_Effects_Picture_Logo_Ex] " + ex.Message);
            }
        }

        /// <summary>
        /// Removes Video effect with specified ID
        /// </summary>
        /// <param name="id">Identifier</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Video_Effects_Remove(int id)
        {
            try
            {
                // Deletes only the first entry with the ID. An unknown ID or an empty list leaves
                // the list unchanged and raises no error.
                for (int i = 0; i < _videoEffectList.Count; i++)
                {
                    if (_videoEffectList[i].ID == id)
                    {
                        _videoEffectList.RemoveAt(i);
                        // The break ends the scan straight after RemoveAt, because RemoveAt shifts
                        // later entries down one index and the loop would otherwise go on with
                        // shifted indices.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (this.Debug_Mode)
                    ClassLogger.Error("[Video_Effects_Remove] " + ex.Message);
            }
        }

        /// <summary>
        /// Add/edit video text logo effect
        /// </summary>
        /// <param name="id">ID of effect</param>
        /// <param name="startTime">Start time</param>
        /// <param name="stopTime">Stop time</param>
        /// <param name="enabled">Enabled flag</param>
        /// <param name="text">Text</param>
        /// <param name="x">X position</param>
        /// <param name="y">Y position</param>
        /// <param name="transparentBg">Transparent background flag</param>
        /// <param name="font">Font</param>
        /// <param name="fontColor">Font color</param>
        /// <param name="backgroundColor">Font background color</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Video_Effects_Text_Logo(int id, int startTime, int stopTime, bool enabled, string text, int x, int y, bool transparentBg, Font font, Color fontColor, Color backgroundColor)
        {
            try
            {
                bool found = false;
                int i;
                VFMFPVideoEffect effect = new VFMFPVideoEffect();

                for (i = 0; i < _videoEffectList.Count; i++)
                {
                    effect = _videoEffectList[i];
                    if (effect.ID != id)
                        continue;

                    found = true;

                    // This uses the same edit-or-add pattern. On a match, text, position,
                    // background flag, font and both colors are all overwritten, so callers must
                    // pass every value, not only the ones that changed.
                    effect.Enabled = enabled;
                    effect.StartTime = startTime;
                    effect.StopTime = stopTime;
                    effect.Type = VFVideoEffectType.TextLogo;

                    effect.TextLogo.Text = text;
                    // x and y are already int here, so no cast is needed, unlike in the image-logo
                    // methods, which take uint.
                    effect.TextLogo.X = x;
                    effect.TextLogo.Y = y;
                    effect.TextLogo.TransparentBg = transparentBg;

                    effect.TextLogo.Font = font;
                    effect.TextLogo.FontColor = fontColor;
                    // BGColor is stored even when TransparentBg is true.
                    effect.TextLogo.BGColor = backgroundColor;
                    break;
                }

                if (!found)
                {
                    effect = new VFMFPVideoEffect();
                    VideoEffects_SetDefaultValues(ref effect);
                    // Unlike the image-logo path, no new settings object is created for TextLogo.
                    // Its fields not set below start from whatever the new effect and
                    // VideoEffects_SetDefaultValues leave in place.
                    effect.ID = id;
                    effect.Enabled = enabled;
                    effect.StartTime = startTime;
                    effect.StopTime = stopTime;
                    effect.Type = VFVideoEffectType.TextLogo;

                    effect.TextLogo.Text = text;
                    effect.TextLogo.X = x;
                    effect.TextLogo.Y = y;
                    effect.TextLogo.TransparentBg = transparentBg;

                    effect.TextLogo.Font = font;
                    effect.TextLogo.FontColor = fontColor;
                    effect.TextLogo.BGColor = backgroundColor;

                    _videoEffectList.Add(effect);
                }
            }
            catch (Exception ex)
            {
                if (this.Debug_Mode)
                    ClassLogger.Error("[Video_Effects_Text_Logo] " + ex.Message);
            }
        }
        #endregion
    }
}
