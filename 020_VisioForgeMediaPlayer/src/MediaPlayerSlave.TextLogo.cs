/*
 * Creates or updates logo overlays in the player's effect list FEffectList, where each entry is
 * keyed by an integer ID, and forwards each changed entry's settings to the video-effects filter
 * when the filter can take them. Every method looks for the first entry with the requested ID. The
 * two logo setters overwrite that entry's settings, or build a new entry from DefaultEffect and
 * append it when none matches. The two text-parameter setters only change an existing entry and
 * never add one. Settings are sent only when Status is Free or Play and dsVideoEffects is non-null
 * with IntfAvailable set. Exceptions are caught and logged only in Debug_Mode.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;

using NLog;

using VisioForge.Types;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Add and change picture logo
        /// </summary>
        /// <param name="filename">Logo file name</param>
        /// <param name="id">Video effect identifier</param>
        /// <param name="startTime">Start time</param>
        /// <param name="stopTime">Stop time</param>
        /// <param name="enabled">Enable/disable</param>
        /// <param name="x">Logo X position on a video frame</param>
        /// <param name="y">Logo Y position on a video frame</param>
        /// <param name="bitmap">Logo as bitmap</param>
        /// <param name="transparencyLevel">Transparency level</param>
        /// <param name="colorKey">Color key value</param>
        /// <param name="useColorKey">Enable/disable color keying</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Picture_Logo_Ex(string filename, int id, int startTime, int stopTime, bool enabled,
            int x, int y, System.Drawing.Bitmap bitmap, int transparencyLevel, System.Drawing.Color colorKey, bool useColorKey)
        {
            // Item is used for a match found in the list, and Item2 for a newly built entry when
            // no ID matches.
            VFVideoEffect Item, Item2;

            try
            {
                bool found = false;

                // Linear scan over the list. Because of the break below, only the first entry with
                // a given ID is touched, even if later entries share it.
                for (int i = 0; i < FEffectList.Count; i++)
                {
                    Item = FEffectList[i];

                    // The match is by ID alone, whatever the entry's current Type, so calling this
                    // with the ID of a text logo rewrites that entry as a picture logo.
                    if (Item.smp.ID == id)
                    {
                        Item.smp.Enabled = enabled;
                        Item.smp.StartTime = startTime;
                        Item.smp.StopTime = stopTime;

                        Item.smp.GraphicalLogo.Filename = filename;
                        Item.smp.GraphicalLogo.StretchMode = 3;

                        // GetHbitmap creates a GDI bitmap handle from the managed bitmap. With no
                        // bitmap the handle field is 0, so the logo can come only from Filename.
                        if (bitmap != null)
                        {
                            Item.smp.GraphicalLogo.HBmp = (int)bitmap.GetHbitmap();
                        }
                        else
                        {
                            Item.smp.GraphicalLogo.HBmp = 0;
                        }

                        // Type 1 is set in this method and Type 0 in both text-logo methods. It
                        // tells which of the GraphicalLogo or TextLogo settings the entry is for.
                        Item.smp.Type = 1;

                        // X and Y are stored unsigned here, while the text logo keeps int. In an
                        // unchecked context a negative x such as -1 becomes 4294967295.
                        Item.smp.GraphicalLogo.X = (uint)x;
                        Item.smp.GraphicalLogo.Y = (uint)y;

                        Item.smp.GraphicalLogo.TranspLevel = transparencyLevel;
                        // ToArgb packs the color into one int as 0xAARRGGBB, for example opaque
                        // pure green gives 0xFF00FF00.
                        Item.smp.GraphicalLogo.ColorKey = colorKey.ToArgb();
                        Item.smp.GraphicalLogo.UseColorKey = useColorKey;
                        
                        found = true;

                        // Settings are sent to the filter only while the player is Free or Play.
                        // In any other state the loop stops and nothing is sent.
                        if (Status != VFMediaPlayerStatus.Free && Status != VFMediaPlayerStatus.Play)
                        {
                            break;
                        }

                        // The filter wrapper may not exist yet or may not expose its interface,
                        // and then the settings are not sent.
                        if (dsVideoEffects == null || !dsVideoEffects.IntfAvailable)
                        {
                            break;
                        }

                        // Assigning effect_settings is what sends this entry's settings to the
                        // running filter.
                        dsVideoEffects.EffectsIntf.effect_settings = Item.smp;

                        break;
                    }
                }

                // An existing entry was updated, so no duplicate may be appended. This keeps these
                // setters from adding a second entry for an ID they already hold.
                if (found)
                {
                    return;
                }

                Item2 = new VisioForge.MediaFramework.Classes.VFVideoEffect();
                // DefaultEffect runs first so that every field this method does not set, such as
                // border or gradient data, starts from its defaults. Calling it after the
                // assignments below would wipe them.
                DefaultEffect(ref Item2);
                Item2.smp.ID = id;
                Item2.smp.Enabled = enabled;

                Item2.smp.Type = 1;
                Item2.smp.StartTime = startTime;
                Item2.smp.StopTime = stopTime;

                Item2.smp.GraphicalLogo.X = (uint)x;
                Item2.smp.GraphicalLogo.Y = (uint)y;
                Item2.smp.GraphicalLogo.Filename = filename;
                Item2.smp.GraphicalLogo.StretchMode = 3;

                if (bitmap != null)
                {
                    Item2.smp.GraphicalLogo.HBmp = (int)bitmap.GetHbitmap();
                }
                else
                {
                    Item2.smp.GraphicalLogo.HBmp = 0;
                }

                Item2.smp.GraphicalLogo.TranspLevel = transparencyLevel;
                Item2.smp.GraphicalLogo.ColorKey = colorKey.ToArgb();
                Item2.smp.GraphicalLogo.UseColorKey = useColorKey;

                // The new entry is appended before any send. It is kept in the list even when the
                // player state or filter stops it from being sent now.
                FEffectList.Add(Item2);

                // Same send conditions as for an updated entry, with return in place of break
                // since the loop is over.
                if (Status != VFMediaPlayerStatus.Free && Status != VFMediaPlayerStatus.Play)
                {
                    return;
                }

                if (dsVideoEffects == null || !dsVideoEffects.IntfAvailable)
                {
                    return;
                }

                dsVideoEffects.EffectsIntf.effect_settings = Item2.smp;
            }
            catch (Exception ex)
            {
                // Any exception, for example from GetHbitmap or the filter interface, ends the
                // method silently unless Debug_Mode is on. In that case the resource prefix plus
                // the exception message is logged.
                if (Debug_Mode)
                {
                    Logger.Error(Resources.Resources.E_Video_Effects_Picture_Logo_Ex + ex.Message);
                }
            }
        }

        /// <summary>
        /// Add and change text logo
        /// </summary>
        /// <param name="id">Video effect identifier</param>
        /// <param name="startTime">Start time</param>
        /// <param name="stopTime">Stop time</param>
        /// <param name="enabled">Enable/disable</param>
        /// <param name="text">Logo text</param>
        /// <param name="x">Logo X position on a video frame</param>
        /// <param name="y">Logo Y position on a video frame</param>
        /// <param name="transparentBg">True if transparent background is enabled</param>
        /// <param name="fontName">Font name, for example, 'Arial'</param>
        /// <param name="fontSize">Font size</param>
        /// <param name="fontBold">True if bold mode is enabled</param>
        /// <param name="fontItalic">True if italic mode is enabled</param>
        /// <param name="fontUnderline">True if underline mode is enabled</param>
        /// <param name="fontStrikeOut">True if strikeout mode is enabled</param>
        /// <param name="fontColor">Text color</param>
        /// <param name="backgroundColor">Background color</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Text_Logo(int id, int startTime, int stopTime, bool enabled, string text,
            int x, int y, bool transparentBg, string fontName, int fontSize,
            bool fontBold, bool fontItalic, bool fontUnderline, bool fontStrikeOut, System.Drawing.Color fontColor, System.Drawing.Color backgroundColor)
        {
            try
            {
                bool found = false;
                VFVideoEffect Item, Item2;

                // Finds the first entry with this ID and overwrites its text-logo settings. Border
                // and gradient values already on that entry are not reset here.
                for (int i = 0; i < FEffectList.Count; i++)
                {
                    Item = FEffectList[i];

                    if (Item.smp.ID == id)
                    {
                        found = true;

                        Item.smp.Enabled = enabled;
                        Item.smp.StartTime = startTime;
                        Item.smp.StopTime = stopTime;
                        // Type 0 marks the entry as a text logo, even if it held a picture logo
                        // before.
                        Item.smp.Type = 0;

                        Item.smp.TextLogo.Text = text;

                        Item.smp.TextLogo.X = x;
                        Item.smp.TextLogo.Y = y;
                        Item.smp.TextLogo.TransparentBg = transparentBg;
                        Item.smp.TextLogo.FontName = fontName;
                        Item.smp.TextLogo.FontSize = fontSize;
                        Item.smp.TextLogo.FontItalic = fontItalic;
                        Item.smp.TextLogo.FontBold = fontBold;
                        Item.smp.TextLogo.FontUnderline = fontUnderline;
                        Item.smp.TextLogo.FontStrikeout = fontStrikeOut;
                        Item.smp.TextLogo.FontColor = fontColor.ToArgb();

                        // The background color is stored whether or not transparentBg is set.
                        // Whether it shows depends on TransparentBg.
                        Item.smp.TextLogo.BGColor = backgroundColor.ToArgb();

                        // When the player is not Free or Play, or dsVideoEffects is null, the loop
                        // stops without sending. When only IntfAvailable is false, it also stops
                        // without sending.
                        if (Status != VFMediaPlayerStatus.Free && Status != VFMediaPlayerStatus.Play)
                        {
                            break;
                        }

                        if (dsVideoEffects == null)
                        {
                            break;
                        }

                        if (dsVideoEffects.IntfAvailable)
                        {
                            dsVideoEffects.EffectsIntf.effect_settings = Item.smp;
                        }

                        break;
                    }
                }

                // Return after an update, so an ID is added only when no entry has it.
                if (found)
                {
                    return;
                }

                Item2 = new VFVideoEffect();

                // DefaultEffect supplies the fields this overload does not set, including Transp
                // and all border and gradient settings.
                DefaultEffect(ref Item2);

                Item2.smp.ID = id;
                Item2.smp.Enabled = enabled;
                Item2.smp.StartTime = startTime;
                Item2.smp.StopTime = stopTime;

                Item2.smp.Type = 0;

                Item2.smp.TextLogo.Text = text;

                Item2.smp.TextLogo.X = x;
                Item2.smp.TextLogo.Y = y;
                Item2.smp.TextLogo.TransparentBg = transparentBg;
                Item2.smp.TextLogo.FontName = fontName;
                Item2.smp.TextLogo.FontSize = fontSize;
                Item2.smp.TextLogo.FontBold = fontBold;
                Item2.smp.TextLogo.FontItalic = fontItalic;
                Item2.smp.TextLogo.FontUnderline = fontUnderline;
                Item2.smp.TextLogo.FontStrikeout = fontStrikeOut;
                Item2.smp.TextLogo.FontColor = fontColor.ToArgb();

                Item2.smp.TextLogo.BGColor = backgroundColor.ToArgb();

                // The entry is appended before the send check, so it exists in the list even when
                // nothing reaches the filter.
                FEffectList.Add(Item2);

                // The same three send conditions as the update branch, written as nested ifs. All
                // three must hold for the filter to get the settings.
                if (Status == VFMediaPlayerStatus.Free || Status == VFMediaPlayerStatus.Play)
                {
                    if (dsVideoEffects != null)
                    {
                        if (dsVideoEffects.IntfAvailable)
                        {
                            dsVideoEffects.EffectsIntf.effect_settings = Item2.smp;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Debug_Mode)
                {
                    Logger.Error(Resources.Resources.E_Video_Effects_Text_Logo + ex.Message);
                }
            }
        }
        
        /// <summary>
        /// Add and change text logo (with transparent background)
        /// </summary>
        /// <param name="id">Video effect identifier</param>
        /// <param name="startTime">Start time</param>
        /// <param name="stopTime">Stop time</param>
        /// <param name="enabled">Enable/disable</param>
        /// <param name="text">Logo text</param>
        /// <param name="x">Logo X position on a video frame</param>
        /// <param name="y">Logo Y position on a video frame</param>
        /// <param name="fontName">Font name, for example, 'Arial'</param>
        /// <param name="fontSize">Font size</param>
        /// <param name="bold">True if bold mode is enabled</param>
        /// <param name="italic">True if italic mode is enabled</param>
        /// <param name="underline">True if underline mode is enabled</param>
        /// <param name="strikeOut">True if strikeout mode is enabled</param>
        /// <param name="fontColor">Text color</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Text_Logo(int id, int startTime, int stopTime, bool enabled, string text, int x, int y,
            string fontName, int fontSize, bool bold, bool italic, bool underline, bool strikeOut, System.Drawing.Color fontColor)
        {
            try
            {
                bool found = false;
                VFVideoEffect CmdItem, Item;

                // The update branch works like the full overload, but background handling is fixed
                // and not taken from the caller.
                for (int i = 0; i < FEffectList.Count; i++)
                {
                    CmdItem = FEffectList[i];

                    if (CmdItem.smp.ID == id)
                    {
                        found = true;

                        CmdItem.smp.Enabled = enabled;
                        CmdItem.smp.StartTime = startTime;
                        CmdItem.smp.StopTime = stopTime;
                        CmdItem.smp.Type = 0;

                        CmdItem.smp.TextLogo.Text = text;

                        CmdItem.smp.TextLogo.X = x;
                        CmdItem.smp.TextLogo.Y = y;

                        // This overload always sets Transp to 0 and TransparentBg to true. It sets
                        // BGColor to white, which ToArgb gives as 0xFFFFFFFF, or -1 as an int.
                        CmdItem.smp.TextLogo.Transp = 0;
                        CmdItem.smp.TextLogo.TransparentBg = true;

                        CmdItem.smp.TextLogo.FontName = fontName;
                        CmdItem.smp.TextLogo.FontSize = fontSize;
                        CmdItem.smp.TextLogo.FontItalic = italic;
                        CmdItem.smp.TextLogo.FontBold = bold;
                        CmdItem.smp.TextLogo.FontUnderline = underline;
                        CmdItem.smp.TextLogo.FontStrikeout = strikeOut;
                        CmdItem.smp.TextLogo.FontColor = fontColor.ToArgb();
                        CmdItem.smp.TextLogo.BGColor = System.Drawing.Color.White.ToArgb();

                        if (Status != VFMediaPlayerStatus.Free && Status != VFMediaPlayerStatus.Play)
                        {
                            break;
                        }

                        if (dsVideoEffects == null)
                        {
                            break;
                        }

                        if (dsVideoEffects.IntfAvailable)
                        {
                            dsVideoEffects.EffectsIntf.effect_settings = CmdItem.smp;
                        }

                        break;
                    }
                }

                // An existing entry was updated, so return without appending a second one.
                if (found)
                {
                    return;
                }

                Item = new VFVideoEffect();

                // DefaultEffect runs before the assignments below, so they override its values.
                // Fields not set here, such as border and gradient, keep its defaults.
                DefaultEffect(ref Item);

                Item.smp.ID = id;
                Item.smp.Enabled = enabled;
                Item.smp.StartTime = startTime;

                Item.smp.StopTime = stopTime;
                Item.smp.Type = 0;

                Item.smp.TextLogo.Text = text;

                Item.smp.TextLogo.X = x;
                Item.smp.TextLogo.Y = y;

                Item.smp.TextLogo.Transp = 0;
                Item.smp.TextLogo.TransparentBg = true;

                Item.smp.TextLogo.FontName = fontName;
                Item.smp.TextLogo.FontSize = fontSize;
                Item.smp.TextLogo.FontItalic = italic;
                Item.smp.TextLogo.FontBold = bold;
                Item.smp.TextLogo.FontUnderline = underline;
                Item.smp.TextLogo.FontStrikeout = strikeOut;
                Item.smp.TextLogo.FontColor = fontColor.ToArgb();
                Item.smp.TextLogo.BGColor = System.Drawing.Color.White.ToArgb();

                // The entry is kept in the list even if the checks below stop the send.
                FEffectList.Add(Item);

                // The send needs Status Free or Play, a non-null dsVideoEffects and IntfAvailable.
                // If any of these fails, nothing is sent.
                if (Status != VFMediaPlayerStatus.Free && Status != VFMediaPlayerStatus.Play)
                {
                    return;
                }

                if (dsVideoEffects == null)
                {
                    return;
                }

                if (dsVideoEffects.IntfAvailable)
                {
                    dsVideoEffects.EffectsIntf.effect_settings = Item.smp;
                }
            }
            catch (Exception ex)
            {
                // The log prefix here differs from the one the other text-logo overload uses.
                if (Debug_Mode)
                {
                    Logger.Error(Resources.Resources.E_Video_Effects_Text_Logo_Plus + ex.Message);
                }
            }
        }

        /// <summary>
        /// Set extended text logo parameters (borders)
        /// </summary>
        /// <param name="id">Video effect identifier</param>
        /// <param name="mode">Border mode</param>
        /// <param name="innerColor">Inner border color</param>
        /// <param name="outerColor">Outer border color</param>
        /// <param name="innerSize">Inner border size</param>
        /// <param name="outerSize">Outer border size</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Text_Logo_Parameters_Effect(int id, VFTextEffectMode mode, System.Drawing.Color innerColor,
            System.Drawing.Color outerColor, int innerSize, int outerSize)
        {
            try
            {
                VFVideoEffect Item;

                // Only the first entry with this ID is changed. If no entry has it, the call does
                // nothing, so the logo must be created first by one of the logo setters.
                for (int i = 0; i < FEffectList.Count; i++)
                {
                    Item = FEffectList[i];

                    // The ID match does not check Type, so these border fields are also written on
                    // a picture-logo entry with this ID.
                    if (Item.smp.ID != id)
                    {
                        continue;
                    }

                    // The enum is stored as its integer value in the effect settings.
                    Item.smp.TextLogo.BorderMode = (int)mode;

                    Item.smp.TextLogo.InnerBorderColor = innerColor.ToArgb();
                    Item.smp.TextLogo.OuterBorderColor = outerColor.ToArgb();

                    Item.smp.TextLogo.InnerBorderSize = innerSize;
                    Item.smp.TextLogo.OuterBorderSize = outerSize;

                    // The settings are sent only under the same conditions as the logo setters
                    // use. Otherwise the loop ends right after the fields are set.
                    if (Status != VFMediaPlayerStatus.Free && Status != VFMediaPlayerStatus.Play)
                    {
                        break;
                    }

                    if (dsVideoEffects == null)
                    {
                        break;
                    }

                    if (dsVideoEffects.IntfAvailable)
                    {
                        dsVideoEffects.EffectsIntf.effect_settings = Item.smp;
                    }

                    break;
                }
            }
            catch (Exception ex)
            {
                if (Debug_Mode)
                {
                    // This method logs ex.ToString(), which includes the stack trace, while the
                    // others log only ex.Message.
                    Logger.Error(Resources.Resources.E_Video_Effects_Text_Logo_Plus_Parameters_Effect + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Set extended text logo parameters (gradient)
        /// </summary>
        /// <param name="id">Video effect identifier</param>
        /// <param name="gradientEnabled">Enable/disable gradient</param>
        /// <param name="mode">Gradient mode</param>
        /// <param name="color1">First gradient color</param>
        /// <param name="color2">Second gradient color</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Text_Logo_Parameters_Gradient(int id, bool gradientEnabled, VFTextGradientMode mode,
            System.Drawing.Color color1, System.Drawing.Color color2)
        {
            try
            {
                VFVideoEffect Item;

                // Like the border setter, this finds the first entry with the ID and never adds
                // one. An unknown ID leaves the list unchanged.
                for (int i = 0; i < FEffectList.Count; i++)
                {
                    Item = FEffectList[i];

                    if (Item.smp.ID == id)
                    {
                        // The gradient mode and both colors are stored even when gradientEnabled
                        // is false. They stay on the entry for a later call that turns the
                        // gradient on.
                        Item.smp.TextLogo.Gradient = gradientEnabled;

                        Item.smp.TextLogo.GradientMode = (int)mode;
                        Item.smp.TextLogo.GradientColor1 = color1.ToArgb();
                        Item.smp.TextLogo.GradientColor2 = color2.ToArgb();

                        // The send needs Status Free or Play and a usable filter interface.
                        // Otherwise only the entry's fields are set.
                        if (Status != VFMediaPlayerStatus.Free && Status != VFMediaPlayerStatus.Play)
                        {
                            break;
                        }

                        if (dsVideoEffects == null)
                        {
                            break;
                        }

                        if (dsVideoEffects.IntfAvailable)
                        {
                            dsVideoEffects.EffectsIntf.effect_settings = Item.smp;
                        }

                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // As in the other setters, a failure is silent unless Debug_Mode is on.
                if (Debug_Mode)
                {
                    Logger.Error(Resources.Resources.E_Video_Effects_Text_Logo_Plus_Parameters_Gradient + ex.Message);
                }
            }
        }
    }
}
