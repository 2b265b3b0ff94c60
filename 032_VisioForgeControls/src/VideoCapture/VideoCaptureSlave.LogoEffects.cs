/*
 * Keeps a list of timed video overlay effects, each keyed by an integer ID, in the shared
 * `_effects` collection of `VideoCaptureSlave`. Every add-or-update method scans `_effects` for
 * the first entry with the given ID. If one is found, it overwrites that entry's settings; if not,
 * it builds a new effect, calls `Video_Effect_Default`, fills in the fields and appends it. The
 * picture-logo methods describe an image either by file name or as a copied unmanaged pixel
 * buffer, and the text-logo methods describe caption text.
 * `Video_Effects_Text_Logo_Parameters_Effect` only edits an entry that already exists, so it must
 * be called after one of the text-logo methods. All exceptions are caught, and they are logged
 * only when `Debug_Mode` is on.
 */
namespace VisioForge.Controls.VideoCapture
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    using VisioForge.Shared.MFP;
    using VisioForge.Types;
    using VisioForge.MediaFramework.Classes;

    /// <summary>
    /// The video capture slave class.
    /// </summary>
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        /// <summary>
        /// Video effects picture logo.
        /// </summary>
        /// <param name="id">Effect ID</param>
        /// <param name="startTime">Start time</param>
        /// <param name="stopTime">Stop time</param>
        /// <param name="enabled">Enabled or disabled</param>
        /// <param name="filename">Picture filename</param>
        /// <param name="x">Picture X position</param>
        /// <param name="y">Picture Y position</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Picture_Logo(int id, int startTime, int stopTime, bool enabled, string filename, uint x, uint y)
        {
            // Any exception is swallowed here, so a failed call leaves `_effects` partly updated
            // or unchanged, and the caller gets no error unless `Debug_Mode` logs it.
            try
            {
                bool found = false;
                VFMFPVideoEffect efvi = null;

                // A linear scan where the first entry with a matching ID wins. Because these
                // methods update a match instead of adding a second entry, each ID they manage
                // maps to a single effect.
                for (int i = 0; i < _effects.Count; i++)
                {
                    efvi = _effects[i];
                    if (efvi.ID == id)
                    {
                        efvi.Enabled = enabled;
                        efvi.StartTime = startTime;

                        {
                            efvi.StopTime = stopTime;
                        }

                        efvi.Type = VFVideoEffectType.PictureLogo;

                        // The uint coordinates are cast to int in the default unchecked context,
                        // so a value above int.MaxValue wraps; for example, 2147483648 becomes
                        // -2147483648.
                        efvi.ImageLogo.X = (int)x;
                        efvi.ImageLogo.Y = (int)y;

                        efvi.ImageLogo.Filename = filename;
                        // Calling this on an existing ID resets stretch mode, transparency and
                        // color keying to fixed values, but it does not touch the `Bitmap` pointer
                        // or the bitmap size fields that `Video_Effects_Picture_Logo_Ex` may have
                        // set.
                        efvi.ImageLogo.StretchMode = VFVideoEffectStretchMode.StretchMode_Stretch;
                        efvi.ImageLogo.TranspLevel = 0;
                        efvi.ImageLogo.ColorKey = Color.Black;
                        efvi.ImageLogo.UseColorKey = false;
                        efvi.ImageLogo.Update = true;
                        found = true;
                        break;
                    }
                }

                // Reached when the scan ended without a match, including when `_effects` is empty.
                if (!found)
                {
                    efvi = new VFMFPVideoEffect();
                    // Defaults are applied first, so that every field assigned below overrides
                    // them; doing this step after the assignments would wipe out the ID and timing
                    // values.
                    Video_Effect_Default(ref efvi);

                    efvi.ID = id;

                    efvi.Enabled = enabled;
                    efvi.StartTime = startTime;

                    {
                        efvi.StopTime = stopTime;
                    }

                    efvi.Type = VFVideoEffectType.PictureLogo;

                    // A fresh settings object replaces whatever `ImageLogo` the defaults produced,
                    // so no bitmap buffer is attached to a logo created this way.
                    efvi.ImageLogo = new VFMFPVideoEffect.ImageLogoSettings()
                    {
                        X = (int)x,
                        Y = (int)y,
                        Filename = filename,
                        StretchMode = VFVideoEffectStretchMode.StretchMode_Stretch,
                        TranspLevel = 0,
                        ColorKey = Color.Black,
                        UseColorKey = false,
                        Update = true
                    };

                    // Appending makes later calls with the same ID find and update this entry
                    // instead of adding a duplicate.
                    _effects.Add(efvi);
                }
            }
            catch (Exception e)
            {
                // Picture-logo errors are formatted with `Helpers.HandleException`, while the
                // text-logo methods log only `e.Message`.
                if (Debug_Mode)
                {
                    _logger.Error("Video_Effects_Picture_Logo: " + Helpers.HandleException(e));
                }
            }
        }

        /// <summary>
        /// Video effects picture logo ex.
        /// </summary>
        /// <param name="id">Effect ID</param>
        /// <param name="startTime">Start time</param>
        /// <param name="stopTime">Stop time</param>
        /// <param name="enabled">Enabled or disabled</param>
        /// <param name="filename">Picture filename</param>
        /// <param name="x">Picture X position</param>
        /// <param name="y">picture Y position</param>
        /// <param name="bitmap">Bitmap object</param>
        /// <param name="transparencyLevel">Transparency level</param>
        /// <param name="colorKey">Color key</param>
        /// <param name="useColorKey">Enable color key</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Picture_Logo_Ex(string filename, int id, int startTime, int stopTime, bool enabled, uint x, uint y, System.Drawing.Bitmap bitmap, int transparencyLevel, Color colorKey, bool useColorKey)
        {
            // Same add-or-update flow as `Video_Effects_Picture_Logo`, with the file name as the
            // first parameter. It can also copy a `Bitmap` into unmanaged memory owned by the
            // effect entry.
            try
            {
                bool found = false;
                VFMFPVideoEffect efvi = null;

                for (int i = 0; i < _effects.Count; i++)
                {
                    efvi = _effects[i];
                    if (efvi.ID == id)
                    {
                        efvi.Enabled = enabled;
                        efvi.StartTime = startTime;

                        {
                            efvi.StopTime = stopTime;
                        }

                        efvi.Type = VFVideoEffectType.PictureLogo;

                        efvi.ImageLogo.X = (int)x;
                        efvi.ImageLogo.Y = (int)y;

                        efvi.ImageLogo.Filename = filename;
                        efvi.ImageLogo.StretchMode = VFVideoEffectStretchMode.StretchMode_Stretch;
                        // On this update path `Update` is set to false whether or not a bitmap is
                        // passed, which differs from `Video_Effects_Picture_Logo`, where it is set
                        // to true.
                        efvi.ImageLogo.Update = false;

                        // With a null bitmap, the existing buffer, dimensions and depth of this
                        // entry are kept, and only position, file name and blending settings
                        // change.
                        if (bitmap != null)
                        {
                            // The previous buffer is released before a new one is allocated so
                            // that replacing the picture does not keep two copies.
                            // `Marshal.FreeCoTaskMem` does nothing when given `IntPtr.Zero`, so a
                            // first bitmap for this ID also passes through here.
                            Marshal.FreeCoTaskMem(efvi.ImageLogo.Bitmap);
                            efvi.ImageLogo.Bitmap = IntPtr.Zero;
                            efvi.ImageLogo.BitmapWidth = bitmap.Width;
                            efvi.ImageLogo.BitmapHeight = bitmap.Height;

                            // Only 24-bit RGB and 32-bit ARGB are accepted, and `BitmapDepth`
                            // records the bytes per pixel (3 or 4) that match the stride helper
                            // used for the allocation.
                            if (bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format24bppRgb)
                            {
                                efvi.ImageLogo.BitmapDepth = 3;
                                // Rows are packed at the RGB24 stride for this width, so the
                                // buffer size is height times stride; for example, a 100x50 bitmap
                                // needs 50 times the stride returned for width 100. The buffer is
                                // allocated with AllocCoTaskMem, and any earlier buffer for this
                                // ID is freed above before the new one is allocated.
                                efvi.ImageLogo.Bitmap = Marshal.AllocCoTaskMem(bitmap.Height * ImageHelper.GetStrideRGB24(bitmap.Width));
                                ImageHelper.BitmapToIntPtr(bitmap, efvi.ImageLogo.Bitmap, false);
                            }
                            else if (bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb)
                            {
                                efvi.ImageLogo.BitmapDepth = 4;
                                // Same sizing rule at the 32-bit stride; a 100x50 ARGB bitmap gets
                                // 50 times `GetStrideRGB32(100)` bytes.
                                efvi.ImageLogo.Bitmap = Marshal.AllocCoTaskMem(bitmap.Height * ImageHelper.GetStrideRGB32(bitmap.Width));
                                ImageHelper.BitmapToIntPtr(bitmap, efvi.ImageLogo.Bitmap, false);
                            }
                            else
                            {
                                // For any other format the method returns at this point. The old
                                // buffer has already been freed, `Bitmap` is `IntPtr.Zero`, the
                                // width and height hold the new bitmap's size, and the
                                // transparency and color-key values below are not applied.
                                _logger.Error("Bitmap format must be 24 or 32 bit.");
                                return;
                            }
                        }

                        // These blending settings are applied on every successful update,
                        // including when no bitmap was supplied.
                        efvi.ImageLogo.TranspLevel = transparencyLevel;
                        efvi.ImageLogo.ColorKey = colorKey;
                        efvi.ImageLogo.UseColorKey = useColorKey;
                        found = true;
                        break;
                    }
                }

                // New-entry path, taken when no effect has this ID.
                if (!found)
                {
                    efvi = new VFMFPVideoEffect();
                    this.Video_Effect_Default(ref efvi);

                    efvi.ID = id;

                    efvi.Enabled = enabled;
                    efvi.StartTime = startTime;

                    {
                        efvi.StopTime = stopTime;
                    }

                    efvi.Type = VFVideoEffectType.PictureLogo;

                    // This initializer leaves `Update` and the bitmap fields at their
                    // settings-object defaults; they are set below only when a bitmap is supplied.
                    efvi.ImageLogo = new VFMFPVideoEffect.ImageLogoSettings()
                    {
                        X = (int)x,
                        Y = (int)y,
                        Filename = filename,
                        StretchMode = VFVideoEffectStretchMode.StretchMode_Stretch,
                        TranspLevel = transparencyLevel,
                        ColorKey = colorKey,
                        UseColorKey = useColorKey
                    };

                    // Without a bitmap no unmanaged memory is allocated, and the logo is described
                    // only by its file name and position.
                    if (bitmap != null)
                    {
                        efvi.ImageLogo.Update = false;
                        efvi.ImageLogo.BitmapWidth = bitmap.Width;
                        efvi.ImageLogo.BitmapHeight = bitmap.Height;

                        if (bitmap.PixelFormat == PixelFormat.Format24bppRgb)
                        {
                            efvi.ImageLogo.BitmapDepth = 3;
                            // Allocation and copy follow the same stride sizing as on the update
                            // path, and the new buffer belongs to this effect entry.
                            efvi.ImageLogo.Bitmap = Marshal.AllocCoTaskMem(bitmap.Height * ImageHelper.GetStrideRGB24(bitmap.Width));
                            ImageHelper.BitmapToIntPtr(bitmap, efvi.ImageLogo.Bitmap, false);
                        }
                        else
                        {
                            if (bitmap.PixelFormat == PixelFormat.Format32bppArgb)
                            {
                                efvi.ImageLogo.BitmapDepth = 4;
                                efvi.ImageLogo.Bitmap = Marshal.AllocCoTaskMem(bitmap.Height * ImageHelper.GetStrideRGB32(bitmap.Width));
                                ImageHelper.BitmapToIntPtr(bitmap, efvi.ImageLogo.Bitmap, false);
                            }
                            else
                            {
                                // Returning here skips `_effects.Add`, so an unsupported format on
                                // a new ID leaves no entry behind and allocates no memory.
                                _logger.Error("Bitmap format must be 24 or 32 bit.");
                                return;
                            }
                        }
                    }

                    // Added only after the bitmap, if any, has been copied successfully.
                    _effects.Add(efvi);
                }
            }
            catch (Exception e)
            {
                if (Debug_Mode)
                {
                    _logger.Error("Video_Effects_Picture_Logo_Ex: " + Helpers.HandleException(e));
                }
            }
        }

        /// <summary>
        /// Video effects remove.
        /// </summary>
        /// <param name="id">ID.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Remove(int id)
        {
            try
            {
                // Only the first entry with the ID is removed. The break right after `RemoveAt`
                // stops the loop before the shifted indices could be misread; a missing ID is a
                // silent no-op.
                for (int i = 0; i < _effects.Count; i++)
                {
                    if (_effects[i].ID == id)
                    {
                        _effects.RemoveAt(i);
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                if (Debug_Mode)
                {
                    _logger.Error("Video_Effects_Remove:" + Helpers.HandleException(e));
                }
            }
        }

        /// <summary>
        /// Video effects text logo.
        /// </summary>
        /// <param name="id">ID.</param>
        /// <param name="startTime">Start time.</param>
        /// <param name="stopTime">Stop time.</param>
        /// <param name="enabled">Enabled or disabled.</param>
        /// <param name="text">Text.</param>
        /// <param name="x">X.</param>
        /// <param name="y">Y.</param>
        /// <param name="transparentBg">Transparent background.</param>
        /// <param name="font">Font.</param>
        /// <param name="fontColor">Font color.</param>
        /// <param name="backgroundColor">Background color.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Text_Logo(int id, int startTime, int stopTime, bool enabled, string text, int x, int y, bool transparentBg, Font font, Color fontColor, Color backgroundColor)
        {
            try
            {
                bool found = false;
                VFMFPVideoEffect efvi = null;

                // Add-or-update for a text overlay, using the same ID scan as the picture-logo
                // methods; this overload takes an explicit background color and transparency flag.
                for (int i = 0; i < _effects.Count; i++)
                {
                    efvi = _effects[i];
                    if (efvi.ID == id)
                    {
                        // The flag is set before the fields are assigned, so an exception partway
                        // through still skips the add branch but leaves this entry partly updated.
                        found = true;

                        efvi.Enabled = enabled;
                        efvi.StartTime = startTime;

                        {
                            efvi.StopTime = stopTime;
                        }

                        // Setting `Type` switches an ID that held a picture logo over to text,
                        // while its `ImageLogo` settings stay on the entry.
                        efvi.Type = VFVideoEffectType.TextLogo;

                        // This overload never assigns `TextLogo.Transp`, so an existing entry
                        // keeps its previous value and a new one keeps whatever
                        // `Video_Effect_Default` left.
                        efvi.TextLogo.Text = text;
                        efvi.TextLogo.X = x;
                        efvi.TextLogo.Y = y;
                        efvi.TextLogo.TransparentBg = transparentBg;
                        efvi.TextLogo.Font = font;
                        efvi.TextLogo.FontColor = fontColor;
                        efvi.TextLogo.BGColor = backgroundColor;
                        break;
                    }
                }

                if (!found)
                {
                    efvi = new VFMFPVideoEffect();
                    // Defaults come first so that the text fields below override them.
                    Video_Effect_Default(ref efvi);

                    efvi.ID = id;

                    efvi.Enabled = enabled;
                    efvi.StartTime = startTime;

                    {
                        efvi.StopTime = stopTime;
                    }

                    efvi.Type = VFVideoEffectType.TextLogo;

                    // The fields are written into the `TextLogo` object produced by the defaults;
                    // unlike the picture path, no new settings object is created here.
                    efvi.TextLogo.Text = text;
                    efvi.TextLogo.X = x;
                    efvi.TextLogo.Y = y;
                    efvi.TextLogo.TransparentBg = transparentBg;
                    efvi.TextLogo.Font = font;
                    efvi.TextLogo.FontColor = fontColor;
                    efvi.TextLogo.BGColor = backgroundColor;

                    _effects.Add(efvi);
                }
            }
            catch (Exception e)
            {
                if (Debug_Mode)
                {
                    _logger.Error("Video_Effects_Text_Logo: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Video effects text logo.
        /// </summary>
        /// <param name="id">ID.</param>
        /// <param name="startTime">Start time.</param>
        /// <param name="stopTime">Stop time.</param>
        /// <param name="enabled">Enabled or disabled.</param>
        /// <param name="text">Text.</param>
        /// <param name="x">X.</param>
        /// <param name="y">Y.</param>
        /// <param name="font">Font.</param>
        /// <param name="fontColor">Font color.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Text_Logo(int id, int startTime, int stopTime, bool enabled, string text, int x, int y, Font font, Color fontColor)
        {
            try
            {
                bool found = false;
                VFMFPVideoEffect efvi = null;

                // Shorter overload: same scan and add flow, but the background is fixed to
                // transparent white with `Transp` set to 0.
                for (int i = 0; i < _effects.Count; i++)
                {
                    efvi = _effects[i];
                    if (efvi.ID == id)
                    {
                        found = true;

                        efvi.Enabled = enabled;
                        efvi.StartTime = startTime;

                        {
                            efvi.StopTime = stopTime;
                        }

                        efvi.Type = VFVideoEffectType.TextLogo;

                        efvi.TextLogo.Text = text;
                        efvi.TextLogo.X = x;
                        efvi.TextLogo.Y = y;
                        // These fixed values replace any background settings an earlier call with
                        // the longer overload stored for this ID.
                        efvi.TextLogo.TransparentBg = true;
                        efvi.TextLogo.Font = font;
                        efvi.TextLogo.FontColor = fontColor;
                        efvi.TextLogo.BGColor = Color.White;
                        efvi.TextLogo.Transp = 0;
                        break;
                    }
                }

                if (!found)
                {
                    efvi = new VFMFPVideoEffect();
                    Video_Effect_Default(ref efvi);

                    efvi.ID = id;

                    efvi.Enabled = enabled;
                    efvi.StartTime = startTime;

                    {
                        efvi.StopTime = stopTime;
                    }

                    efvi.Type = VFVideoEffectType.TextLogo;

                    efvi.TextLogo.Text = text;
                    efvi.TextLogo.X = x;
                    efvi.TextLogo.Y = y;
                    efvi.TextLogo.TransparentBg = true;
                    efvi.TextLogo.Font = font;
                    efvi.TextLogo.FontColor = fontColor;
                    efvi.TextLogo.BGColor = Color.White;
                    // `Transp` is reset to 0 here as well, which matches the update branch, so
                    // both paths leave the same background state.
                    efvi.TextLogo.Transp = 0;

                    _effects.Add(efvi);
                }
            }
            catch (Exception e)
            {
                if (Debug_Mode)
                {
                    _logger.Error("Video_Effects_Text_Logo: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Video effects text logo parameters effect.
        /// </summary>
        /// <param name="id">ID.</param>
        /// <param name="mode">Mode.</param>
        /// <param name="innerColor">Inner color.</param>
        /// <param name="outerColor">Outer color.</param>
        /// <param name="innerSize">Inner size.</param>
        /// <param name="outerSize">Outer size.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Text_Logo_Parameters_Effect(int id, VFTextEffectMode mode, Color innerColor, Color outerColor, int innerSize, int outerSize)
        {
            try
            {
                // Only an existing entry is edited. If no effect has this ID, nothing is added or
                // logged, so a text logo must be created first for these border settings to stick.
                for (int i = 0; i < _effects.Count; i++)
                {
                    VFMFPVideoEffect efvi = _effects[i];
                    if (efvi.ID == id)
                    {
                        // The effect's `Type` is not checked, so border settings are written into
                        // `TextLogo` even when the ID currently holds a picture logo.
                        efvi.TextLogo.BorderMode = mode;
                        efvi.TextLogo.InnerBorderColor = innerColor;
                        efvi.TextLogo.InnerBorderSize = innerSize;
                        efvi.TextLogo.OuterBorderColor = outerColor;
                        efvi.TextLogo.OuterBorderSize = outerSize;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Like the text-logo methods, only the exception message is logged, and only in
                // debug mode.
                if (Debug_Mode)
                {
                    _logger.Error("Video_Effects_Text_Logo_Parameters_Effect: " + e.Message);
                }
            }
        }
    }
}
