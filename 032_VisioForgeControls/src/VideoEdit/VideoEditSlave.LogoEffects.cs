/*
 * Keeps the DFo9nx7GU6 list of video effects keyed by integer ID, and lets callers create or
 * change picture logos and text logos and remove entries. Each add method scans the list for the
 * first effect whose ID matches. If one is found, its fields are overwritten; otherwise a new
 * effect is built, seeded by SetDefaultVideoEffectSettings and appended, so these methods never
 * add a second entry for an ID already present. Video_Effects_Text_Logo_Parameters_Effect only
 * edits an existing entry, so the text logo must be created first. Every method catches its own
 * exceptions and logs them through Cwrq9A2HZC only when Debug_Mode is set, so failures never reach
 * the caller.
 */
using System;
using System.Drawing;
using VisioForge.Shared.MFP;
using VisioForge.Types;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.VideoEdit
{
    #region Video Edit Functions

    /// <summary>
    /// Video edit slave.
    /// </summary>
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Add Image Logo to video.
        /// </summary>
        /// <param name="id">ID of the effect</param>
        /// <param name="startTime">Start time in millisecond</param>
        /// <param name="stopTime">Stop time in millisecond</param>
        /// <param name="enabled">Effect Enabled / Disabled state</param>
        /// <param name="filename">Image file name</param>
        /// <param name="x">X position on the video</param>
        /// <param name="y">Y position on the video</param>
        public void Video_Effects_Picture_Logo(int id, int startTime, int stopTime, bool enabled, string filename, uint x, uint y)
        {
            try
            {
                // Stays false until an entry with this ID is found, and decides below whether a
                // new effect has to be created.
                bool TryToFind = false;
                VFMFPVideoEffect ve;

                // The scan is linear and stops at the first match, so if duplicate IDs were ever
                // present only the earliest one is updated.
                for (int i = 0; i < DFo9nx7GU6.Count; i++)
                {
                    ve = DFo9nx7GU6[i];
                    if (ve.ID == id)
                    {
                        TryToFind = true;
                        ve.Enabled = enabled;
                        ve.StartTime = startTime;
                        ve.StopTime = stopTime;
                        ve.Type = VFVideoEffectType.mvptImage;

                        // Updating an existing entry resets transparency and color keying to fixed
                        // values, so keying set earlier through Video_Effects_Picture_Logo_Ex is
                        // replaced by TranspLevel 0 with the color key off.
                        ve.ImageLogo.TranspLevel = 0;
                        ve.ImageLogo.ColorKey = Color.Black;
                        ve.ImageLogo.UseColorKey = false;

                        // x and y arrive as uint. In the default unchecked context the cast wraps,
                        // so a value above int.MaxValue such as 4294967295 becomes -1.
                        ve.ImageLogo.X = (int)x;
                        ve.ImageLogo.Y = (int)y;
                        ve.ImageLogo.Filename = filename;

                        ve.ImageLogo.StretchMode = VFVideoEffectStretchMode.mvesmResize;

                        ve.ImageLogo.Update = true;

                        break;
                    }
                }

                // No entry carries this ID, so a new effect is built and appended instead.
                if (!TryToFind)
                {
                    VFMFPVideoEffect ve2 = new VFMFPVideoEffect();
                    // SetDefaultVideoEffectSettings runs before any field is set, so every assignment below takes
                    // precedence over what it leaves in ve2.
                    SetDefaultVideoEffectSettings(ref ve2);

                    ve2.StartTime = startTime;
                    ve2.StopTime = stopTime;
                    ve2.Type = VFVideoEffectType.mvptImage;

                    ve2.ID = id;
                    ve2.Enabled = enabled;

                    // A whole new ImageLogoSettings replaces whatever
                    // SetDefaultVideoEffectSettings left in ImageLogo, so none of the default
                    // image-logo values survive on the new entry.
                    ve2.ImageLogo = new VFMFPVideoEffect.ImageLogoSettings
                    {
                        X = (int)x,
                        Y = (int)y,
                        Filename = filename,
                        StretchMode = VFVideoEffectStretchMode.mvesmResize,
                        TranspLevel = 0,
                        ColorKey = Color.Black,
                        UseColorKey = false,
                        Update = true
                    };

                    // New entries go to the end of the list, so the list keeps the order in which
                    // IDs were first added.
                    DFo9nx7GU6.Add(ve2);
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed either way; without Debug_Mode the caller gets no
                // sign that the call failed.
                if (Debug_Mode) Cwrq9A2HZC.Error("[Video_Effects_Picture_Logo]:" + ex.Message);
            }
        }

        /// <summary>
        /// Create picture logo effect.
        /// </summary>
        /// <param name="filename">Filename</param>
        /// <param name="id">ID</param>
        /// <param name="startTime">Start time, ms</param>
        /// <param name="stopTime">Stop time, ms</param>
        /// <param name="enabled">Effect enabled</param>
        /// <param name="x">Position, X</param>
        /// <param name="y">Position, Y</param>
        /// <param name="bitmap">Bitmap (image) to put into the picture logo.</param>
        /// <param name="transparencyLevel">Level of transparency</param>
        /// <param name="colorKey">Color key</param>
        /// <param name="useColorKey">Mode use color key</param>
        public void Video_Effects_Picture_Logo_Ex(string filename, int id, int startTime, int stopTime, bool enabled, uint x, uint y, Bitmap bitmap, int transparencyLevel, Color colorKey, bool useColorKey)
        {
            // Follows the same find-or-create flow as Video_Effects_Picture_Logo, but it can also
            // copy pixel data from an in-memory bitmap into unmanaged memory and keeps the
            // caller's transparency and color-key values.
            try
            {
                bool TryToFind = false;
                VFMFPVideoEffect ve;

                for (int i = 0; i < DFo9nx7GU6.Count; i++)
                {
                    ve = DFo9nx7GU6[i];
                    if (ve.ID == id)
                    {
                        TryToFind = true;
                        ve.Enabled = enabled;
                        ve.StartTime = startTime;
                        ve.StopTime = stopTime;
                        ve.Type = VFVideoEffectType.mvptImage;

                        ve.ImageLogo.X = (int)x;
                        ve.ImageLogo.Y = (int)y;

                        ve.ImageLogo.Filename = filename;

                        ve.ImageLogo.StretchMode = VFVideoEffectStretchMode.mvesmResize;

                        ve.ImageLogo.Update = false;

                        // With a null bitmap, any buffer, size and depth already on the entry are
                        // left as they were; only timing, position, file name and keying are
                        // refreshed.
                        if (bitmap != null)
                        {
                            // Width and height are written before the pixel format is checked, so
                            // for an unsupported format they keep these new values even though the
                            // method returns early.
                            ve.ImageLogo.BitmapWidth = bitmap.Width;
                            ve.ImageLogo.BitmapHeight = bitmap.Height;

                            if (bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format24bppRgb)
                            {
                                // BitmapDepth counts bytes per pixel: 3 for 24-bit RGB and 4 for
                                // 32-bit ARGB.
                                ve.ImageLogo.BitmapDepth = 3;

                                // The buffer from an earlier call is released before a new one
                                // takes its place. FreeCoTaskMem does nothing for IntPtr.Zero, so
                                // this call also works when the entry has no buffer yet.
                                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(ve.ImageLogo.Bitmap);
                                // The allocation is the row count times the stride ImageHelper
                                // reports for this width. A 100-row image, for example, gets 100 ×
                                // GetStrideRGB24(width) bytes.
                                ve.ImageLogo.Bitmap = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(bitmap.Height * ImageHelper.GetStrideRGB24(bitmap.Width));
                                // Copies the bitmap's pixels into the freshly allocated unmanaged
                                // buffer, which must already be large enough for Height rows of
                                // that stride.
                                ImageHelper.BitmapToIntPtr(bitmap, ve.ImageLogo.Bitmap, bitmap.Width, bitmap.Height, bitmap.PixelFormat);
                            }
                            else
                            if (bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb)
                            {
                                ve.ImageLogo.BitmapDepth = 4;

                                // The same sizing rule applies with the 32-bit stride: Height rows
                                // of GetStrideRGB32(width) bytes each.
                                ve.ImageLogo.Bitmap = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(bitmap.Height * ImageHelper.GetStrideRGB32(bitmap.Width));
                                ImageHelper.BitmapToIntPtr(bitmap, ve.ImageLogo.Bitmap, bitmap.Width, bitmap.Height, bitmap.PixelFormat);
                            }
                            else
                            {
                                // Any other pixel format is logged even when Debug_Mode is off,
                                // and the method returns at once. Fields assigned above keep their
                                // new values, while the transparency and color-key arguments are
                                // never applied.
                                Cwrq9A2HZC.Error("Bitmap format must be 24 or 32 bit.");
                                return;
                            }
                        }

                        // These three assignments are also reached when the bitmap is null, so
                        // keying can be changed without supplying new pixels.
                        ve.ImageLogo.TranspLevel = transparencyLevel;
                        ve.ImageLogo.ColorKey = colorKey;
                        ve.ImageLogo.UseColorKey = useColorKey;

                        break;
                    }
                }

                if (!TryToFind)
                {
                    VFMFPVideoEffect ve2 = new VFMFPVideoEffect();
                    SetDefaultVideoEffectSettings(ref ve2);

                    ve2.StartTime = startTime;
                    ve2.StopTime = stopTime;
                    ve2.Type = VFVideoEffectType.mvptImage;

                    ve2.ID = id;
                    ve2.Enabled = enabled;

                    // The new settings object takes the caller's keying values directly. Update,
                    // BitmapWidth and BitmapHeight are not set in this initializer.
                    ve2.ImageLogo = new VFMFPVideoEffect.ImageLogoSettings
                    {
                        X = (int)x,
                        Y = (int)y,
                        Filename = filename,
                        StretchMode = VFVideoEffectStretchMode.mvesmResize,
                        TranspLevel = transparencyLevel,
                        ColorKey = colorKey,
                        UseColorKey = useColorKey
                    };

                    // Without a bitmap, the new effect gets no pixel buffer, and Update, width and
                    // height keep whatever the fresh ImageLogoSettings holds.
                    if (bitmap != null)
                    {
                        // The two format checks exclude each other, so testing 32-bit before
                        // 24-bit here gives the same result as the reversed order used in the
                        // update branch.
                        if (bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb)
                        {
                            ve2.ImageLogo.BitmapDepth = 4;

                            ve2.ImageLogo.Bitmap = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(bitmap.Height * ImageHelper.GetStrideRGB32(bitmap.Width));
                            ImageHelper.BitmapToIntPtr(bitmap, ve2.ImageLogo.Bitmap, bitmap.Width, bitmap.Height, bitmap.PixelFormat);
                        }
                        else
                        if (bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format24bppRgb)
                        {
                            ve2.ImageLogo.BitmapDepth = 3;

                            ve2.ImageLogo.Bitmap = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(bitmap.Height * ImageHelper.GetStrideRGB24(bitmap.Width));
                            ImageHelper.BitmapToIntPtr(bitmap, ve2.ImageLogo.Bitmap, bitmap.Width, bitmap.Height, bitmap.PixelFormat);
                        }
                        else
                        {
                            // For an unsupported format, ve2 is never added, so the list is left
                            // exactly as it was before the call.
                            Cwrq9A2HZC.Error("Bitmap format must be 24 or 32 bit.");
                            return;
                        }

                        // Update and the dimensions are assigned only after the pixel buffer has
                        // been filled successfully.
                        ve2.ImageLogo.Update = false;
                        ve2.ImageLogo.BitmapWidth = bitmap.Width;
                        ve2.ImageLogo.BitmapHeight = bitmap.Height;
                    }

                    DFo9nx7GU6.Add(ve2);
                }
            }
            catch (Exception ex)
            {
                if (Debug_Mode) Cwrq9A2HZC.Error("[Video_Effects_Picture_Logo]:" + ex.Message);
            }
        }

        /// <summary>
        /// Remove video effect.
        /// </summary>
        /// <param name="id">ID of the effect</param>
        public void Video_Effects_Remove(int id)
        {
            try
            {
                // Only the first entry with this ID is removed, and an unknown ID leaves the list
                // unchanged without raising an error.
                for (int i = 0; i < DFo9nx7GU6.Count; i++)
                {
                    if (DFo9nx7GU6[i].ID == id)
                    {
                        DFo9nx7GU6.RemoveAt(i);
                        // The break is needed because RemoveAt shifts later entries down one
                        // index; continuing the loop would skip the element that moves into slot
                        // i.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                if (Debug_Mode) Cwrq9A2HZC.Error("[Video_Effects_Remove]:" + ex.Message);
            }
        }

        /// <summary>
        /// Add text logo to the video.
        /// </summary>
        /// <param name="id">ID of the effect</param>
        /// <param name="startTime">Start time in millisecond</param>
        /// <param name="stopTime">Stop time in millisecond</param>
        /// <param name="enabled">Effect Enabled / Disabled state</param>
        /// <param name="text">Text string</param>
        /// <param name="x">X position in video</param>
        /// <param name="y">Y position in video</param>
        /// <param name="transparentBg">Transparent Background</param>
        /// <param name="font">Font</param>
        /// <param name="fontColor">Font Color</param>
        /// <param name="backgroundColor">Background Color</param>
        public void Video_Effects_Text_Logo(int id, int startTime, int stopTime, bool enabled, string text, int x, int y, bool transparentBg, Font font, Color fontColor, Color backgroundColor)
        {
            // Creates or updates a text overlay with an explicit background color and transparency
            // flag, using the same find-by-ID rule as the picture-logo methods.
            try
            {
                bool TryToFind = false;
                VFMFPVideoEffect ve;

                for (int i = 0; i < DFo9nx7GU6.Count; i++)
                {
                    ve = DFo9nx7GU6[i];

                    if (ve.ID == id)
                    {
                        TryToFind = true;

                        ve.StartTime = startTime;
                        ve.StopTime = stopTime;

                        ve.Enabled = enabled;

                        ve.TextLogo.Text = text;

                        // The type is switched to overlay even if the matching entry was created
                        // as an image logo, so one ID can change kind. Its ImageLogo settings are
                        // left in place.
                        ve.Type = VFVideoEffectType.mvptOverlay;

                        ve.TextLogo.X = x;
                        ve.TextLogo.Y = y;

                        ve.TextLogo.Font = font;
                        ve.TextLogo.FontColor = fontColor;
                        ve.TextLogo.BGColor = backgroundColor;

                        // Transp is not touched when updating, so any value set earlier through
                        // the shorter overload stays on the entry.
                        ve.TextLogo.TransparentBg = transparentBg;

                        break;
                    }
                }

                if (!TryToFind)
                {
                    // Like the picture-logo methods, the new effect is seeded with defaults before
                    // the caller's values are written over them.
                    VFMFPVideoEffect ve2 = new VFMFPVideoEffect();
                    SetDefaultVideoEffectSettings(ref ve2);

                    ve2.StartTime = startTime;
                    ve2.StopTime = stopTime;
                    ve2.Type = VFVideoEffectType.mvptOverlay;

                    ve2.ID = id;
                    ve2.Enabled = enabled;

                    // TextLogo is not created here, so it must already be non-null after
                    // construction and SetDefaultVideoEffectSettings. Otherwise the exception is caught below and no
                    // effect is added.
                    ve2.TextLogo.Text = text;
                    ve2.TextLogo.X = x;
                    ve2.TextLogo.Y = y;
                    ve2.TextLogo.TransparentBg = transparentBg;
                    ve2.TextLogo.Font = font;
                    ve2.TextLogo.FontColor = fontColor;
                    ve2.TextLogo.BGColor = backgroundColor;

                    DFo9nx7GU6.Add(ve2);
                }
            }
            catch (Exception ex)
            {
                if (Debug_Mode) Cwrq9A2HZC.Error("[Video_Effects_Text_Logo]:" + ex.Message);
            }
        }

        /// <summary>
        /// Add text logo to the video.
        /// </summary>
        /// <param name="id">ID of the effect</param>
        /// <param name="startTime">Start time in millisecond</param>
        /// <param name="stopTime">Stop time in millisecond</param>
        /// <param name="enabled">Effect Enabled / Disabled state</param>
        /// <param name="text">Text string</param>
        /// <param name="x">X position in video</param>
        /// <param name="y">Y position in video</param>
        /// <param name="font">Font</param>
        /// <param name="fontColor">Font Color</param>
        public void Video_Effects_Text_Logo(int id, int startTime, int stopTime, bool enabled, string text, int x, int y, Font font, Color fontColor)
        {
            // This shorter overload always uses a transparent background and sets Transp to 0, on
            // both the update and the create path.
            try
            {
                bool TryToFind = false;
                VFMFPVideoEffect ve;

                for (int i = 0; i < DFo9nx7GU6.Count; i++)
                {
                    ve = DFo9nx7GU6[i];

                    if (ve.ID == id)
                    {
                        TryToFind = true;

                        ve.StartTime = startTime;
                        ve.StopTime = stopTime;

                        ve.Enabled = enabled;

                        ve.TextLogo.Text = text;

                        ve.Type = VFVideoEffectType.mvptOverlay;

                        ve.TextLogo.X = x;
                        ve.TextLogo.Y = y;

                        ve.TextLogo.Font = font;
                        ve.TextLogo.FontColor = fontColor;
                        // When updating, the background color becomes Color.Transparent; a newly
                        // created entry gets Color.Black further down. TransparentBg is true in
                        // both cases.
                        ve.TextLogo.BGColor = Color.Transparent;
                        ve.TextLogo.TransparentBg = true;

                        // Unlike the longer overload, this one also resets Transp, so a value left
                        // by an earlier call is overwritten with 0.
                        ve.TextLogo.Transp = 0;

                        break;
                    }
                }

                if (!TryToFind)
                {
                    VFMFPVideoEffect ve2 = new VFMFPVideoEffect();
                    SetDefaultVideoEffectSettings(ref ve2);

                    ve2.StartTime = startTime;
                    ve2.StopTime = stopTime;
                    ve2.Type = VFVideoEffectType.mvptOverlay;

                    ve2.ID = id;
                    ve2.Enabled = enabled;

                    ve2.TextLogo.Text = text;
                    ve2.TextLogo.X = x;
                    ve2.TextLogo.Y = y;
                    // The create path repeats the fixed transparency choices of the update branch
                    // before the font settings are applied.
                    ve2.TextLogo.TransparentBg = true;

                    ve2.TextLogo.Transp = 0;

                    ve2.TextLogo.Font = font;
                    ve2.TextLogo.FontColor = fontColor;
                    ve2.TextLogo.BGColor = Color.Black;

                    // The entry is appended only after every TextLogo field is set; an exception
                    // on any assignment above skips the add.
                    DFo9nx7GU6.Add(ve2);
                }
            }
            catch (Exception ex)
            {
                if (Debug_Mode) Cwrq9A2HZC.Error("[Video_Effects_Text_Logo]:" + ex.Message);
            }
        }

        /// <summary>
        /// Set text logo border mode.
        /// </summary>
        /// <param name="id">ID of the effect</param>
        /// <param name="mode">Mode</param>
        /// <param name="innerColor">Inner border color</param>
        /// <param name="outerColor">Outer border color</param>
        /// <param name="innerSize">Inner border size</param>
        /// <param name="outerSize">Outer border size</param>
        public void Video_Effects_Text_Logo_Parameters_Effect(int id, VFTextEffectMode mode, Color innerColor, Color outerColor, int innerSize, int outerSize)
        {
            // This method only modifies an existing entry, so when no effect has this ID nothing
            // is created and the call does nothing. Type is not checked, so the border settings
            // are written to the TextLogo of whatever entry matches first.
            try
            {
                for (int i = 0; i < DFo9nx7GU6.Count; i++)
                {
                    VFMFPVideoEffect ve = DFo9nx7GU6[i];

                    if (ve.ID == id)
                    {
                        // All five border values are written together in one call, so changing
                        // just one of them means passing the current values for the others.
                        ve.TextLogo.BorderMode = mode;
                        ve.TextLogo.InnerBorderColor = innerColor;
                        ve.TextLogo.InnerBorderSize = innerSize;
                        ve.TextLogo.OuterBorderColor = outerColor;
                        ve.TextLogo.OuterBorderSize = outerSize;

                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // As in the other methods, failures are logged only in Debug_Mode, and the list is
                // left with whatever assignments finished before the exception.
                if (Debug_Mode) Cwrq9A2HZC.Error("[Video_Effects_Text_Logo_Parameters_Effect]:" + ex.Message);
            }
        }
    }
    #endregion
}
