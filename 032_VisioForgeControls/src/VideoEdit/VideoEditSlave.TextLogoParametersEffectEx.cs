/*
 * Holds setters that change the text logo settings of video effects already stored in DFo9nx7GU6,
 * plus upsert methods that add or overwrite whole effect entries in that same list. Each method
 * walks the list in order and acts only on the first entry whose ID equals the given id, so
 * entries with a duplicate ID further on are never reached. The text logo setters create nothing:
 * an id not yet in the list makes them do nothing, so the entry must first be added, for example
 * through Video_Effect_Ex. The upsert methods either overwrite the matching entry or build a new
 * one from SetDefaultVideoEffectSettings and append it. Every method catches all exceptions and
 * logs them through Cwrq9A2HZC only when Debug_Mode is set, so callers get no failure signal.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.CompilerServices;

using NLog;


using VisioForge.Shared.MFP;
using VisioForge.Types;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : IDisposable
	{
		/// <summary>
		/// Returns without changes when RuntimeGuard.Check(1508) is true. Otherwise it sets all
		/// four gradient fields on the matching entry together. The two colors and the mode are
		/// stored even when gradientEnabled is false, so they are still there if the gradient is
		/// turned on later.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Video_Effects_Text_Logo_Parameters_Gradient(int id, bool gradientEnabled, VFTextGradientMode mode,
			Color color1, Color color2)
        {
			if (RuntimeGuard.Check(1508))
				return;
			try
			{
                int index = 0;
                while (index < this.DFo9nx7GU6.Count)
                {
                    VFMFPVideoEffect item = this.DFo9nx7GU6[index];
                    // The break after the first match means a later entry with the same ID keeps
                    // its old gradient.
                    if (item.ID == id)
                    {
                        item.TextLogo.Gradient = gradientEnabled;
                        item.TextLogo.GradientMode = mode;
                        item.TextLogo.GradientColor1 = color1;
                        item.TextLogo.GradientColor2 = color2;
                        break;
                    }
                    ++index;
                }
            }
            catch (Exception e)
            {
                // The exception is swallowed either way; with Debug_Mode off nothing is recorded.
                if (this.Debug_Mode)
                    VideoEditSlave.Cwrq9A2HZC.Error("Video_Effects_Text_Logo_Parameters_Gradient: " + e.Message);
            }
        }

		/// <summary>
		/// The search runs only when RuntimeGuard.Check(1512) returns true. There is no separate
		/// rectangle flag: a disabled rectangle is stored as zero width and height.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Video_Effects_Text_Logo_Parameters_Rect(int id, bool rectEnabled, int rectWidth, int rectHeight)
        {
            if (RuntimeGuard.Check(1512))
            {
				try
				{
                    int index = 0;
                    while (index < this.DFo9nx7GU6.Count)
                    {
                        VFMFPVideoEffect item = this.DFo9nx7GU6[index];
                        if (item.ID == id)
                        {
                            // Example: (5, true, 200, 50) stores 200 by 50, while (5, false, 200,
                            // 50) stores 0 by 0 and drops the sizes passed in. To turn the
                            // rectangle back on, pass the sizes again.
                            if (rectEnabled)
                            {
                                item.TextLogo.RectWidth = rectWidth;
                                item.TextLogo.RectHeight = rectHeight;
                                break;
                            }
                                item.TextLogo.RectWidth = 0;
                                item.TextLogo.RectHeight = 0;
                            break;
                        }
                        ++index;
                    }
                }
                catch (Exception e)
                {
                    if (this.Debug_Mode)
                        VideoEditSlave.Cwrq9A2HZC.Error("Video_Effects_Text_Logo_Parameters_Gradient: " + e.Message);
                }
            }
        }

		/// <summary>
		/// Not gated by RuntimeGuard. The return after the match acts like the break used
		/// elsewhere, because nothing follows the loop. The mask string is stored as given, without
		/// any check.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Video_Effects_Text_Logo_Parameters_DateTimeMode(int id, bool enabled, string mask)
		{
            try
            {
                int index = 0;
                while (index < this.DFo9nx7GU6.Count)
                {
                    VFMFPVideoEffect item = this.DFo9nx7GU6[index];
                    if (item.ID == id)
                    {
                        item.TextLogo.DateMode = enabled;
                        item.TextLogo.DateMask = mask;
                        return;
                    }
                    ++index;
                }
            }
            catch (Exception e)
            {
                if (this.Debug_Mode)
                    VideoEditSlave.Cwrq9A2HZC.Error("Video_Effects_Text_Logo_Parameters_Gradient: " + e.Message);
            }
        }

		/// <summary>
		/// Sets rotation and flip together, so changing one of them means passing the current value
		/// of the other.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Video_Effects_Text_Logo_Parameters_Rotate(int id, VFTextRotationMode rotationMode, 
            VFTextFlipMode flipMode)
		{
			try
			{
                for (int index = 0; index < this.DFo9nx7GU6.Count; ++index)
                {
                    VFMFPVideoEffect item = this.DFo9nx7GU6[index];
                    if (item.ID == id)
                    {
                        item.TextLogo.RotationMode = rotationMode;
                        item.TextLogo.FlipMode = flipMode;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                if (this.Debug_Mode)
                    VideoEditSlave.Cwrq9A2HZC.Error("Video_Effects_Text_Logo_Parameters_Gradient: " + e.Message);
            }

        }

		/// <summary>
		/// Unlike the gradient and rect setters, the body here runs only when
		/// RuntimeGuard.Check(1516) returns false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Video_Effects_Text_Logo_Parameters_Shape(int id, bool shapeEnabled, VFTextShapeType type, int x,
            int y, int width, int height, Color color)
        {
            if (!RuntimeGuard.Check(1516))
            {
                try
                {
                    for (int index = 0; index < this.DFo9nx7GU6.Count; ++index)
                    {
                        VFMFPVideoEffect item = this.DFo9nx7GU6[index];
                        if (item.ID == id)
                        {
                            // Position, size and color are stored unvalidated, so negative or zero
                            // values pass straight through to the entry.
                            item.TextLogo.BGShape = shapeEnabled;
                            item.TextLogo.BGShapeType = type;
                            item.TextLogo.BGShapeX = x;
                            item.TextLogo.BGShapeY = y;
                            item.TextLogo.BGShapeWidth = width;
                            item.TextLogo.BGShapeHeight = height;
                            item.TextLogo.BGShapeColor = color;
                            break;
                        }
                    }
                }
                catch (Exception e)
                {
                    if (this.Debug_Mode)
                        VideoEditSlave.Cwrq9A2HZC.Error("Video_Effects_Text_Logo_Parameters_Gradient: " + e.Message);
                }
            }
        }

		/// <summary>
		/// Runs only when RuntimeGuard.Check(1520) returns true. The StringFormat object is handed
		/// over as the caller's instance, so the caller should not dispose it while the effect may
		/// still use it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Video_Effects_Text_Logo_Parameters_Text(int id, bool backgroundTransparent, Color backgroundColor,
			StringFormat stringFormat, TextRenderingHint antialiasing, InterpolationMode drawMode)
        {
            if (RuntimeGuard.Check(1520))
            {
                try
                {
                    for (int index = 0; index < this.DFo9nx7GU6.Count; ++index)
                    {
                        VFMFPVideoEffect item = this.DFo9nx7GU6[index];
                        if (item.ID == id)
                        {
                            item.TextLogo.TransparentBg = backgroundTransparent;
                            item.TextLogo.BGColor = backgroundColor;
                            item.TextLogo.StringFormat = stringFormat;
                            item.TextLogo.Antialiasing = antialiasing;
                            item.TextLogo.DrawQuality = drawMode;
                            break;
                        }
                    }
                }
                catch (Exception e)
                {
                        if (this.Debug_Mode)
                            VideoEditSlave.Cwrq9A2HZC.Error("Video_Effects_Text_Logo_Parameters_Gradient: " + e.Message);
                }
            }
        }
		
		/// <summary>
		/// The transparency value goes into Transp with no range check.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Video_Effects_Text_Logo_Parameters_Transparency(int id, int transparency)
		{
			try
			{
				for (int index = 0; index < this.DFo9nx7GU6.Count; ++index)
				{
					VFMFPVideoEffect item = this.DFo9nx7GU6[index];
					if (item.ID == id)
					{
						item.TextLogo.Transp = transparency;
						break;
					}
				}
			}
			catch (Exception e)
			{
				if (this.Debug_Mode)
					VideoEditSlave.Cwrq9A2HZC.Error("Video_Effects_Text_Logo_Parameters_Gradient: " + e.Message);
			}
		}
		
		/// <summary>
		/// Sets the effect's Enabled state and always raises TextLogo.Update to true, even when
		/// enabled is false. The earlier setters never touch this flag.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Video_Effects_Text_Logo_Parameters_Update(int id, bool enabled)
		{
			try
			{
                int index = 0;
				while (index < this.DFo9nx7GU6.Count)
				{
					VFMFPVideoEffect item = this.DFo9nx7GU6[index];
					if (item.ID == id)
					{
                        item.Enabled = enabled;
                        item.TextLogo.Update = true;
					    break;
					}
					++index;
				}
			}
			catch (Exception e)
			{
				if (this.Debug_Mode)
					VideoEditSlave.Cwrq9A2HZC.Error("Video_Effects_Text_Logo_Parameters_Gradient: " + e.Message);
			}
		}

		/// <summary>
		/// Runs only when RuntimeGuard.Check(1524) returns true. It upserts: the matching entry is
		/// overwritten, otherwise a new entry is appended.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Video_Effect_Ex(int id, int startTime, int stopTime, bool enabled, VFVideoEffectType effect, double amount)
		{
            if (RuntimeGuard.Check(1524))
            {
                try
                {
                    // Set once a matching entry is found, so the append path below is skipped.
                    bool overwrite = false;
                    int i = 0;
                    VFMFPVideoEffect item;
                    VFMFPVideoEffect vfmfpVideoEffect;

                    while (i < DFo9nx7GU6.Count)
                    {
                        item = DFo9nx7GU6[i];

                        if (item.ID == id)
                        {
                            overwrite = true;
                            item.ID = id;
                            item.StartTime = startTime;
                            item.StopTime = stopTime;
                            item.Enabled = enabled;
                            item.Type = effect;
                            // amount is kept both as a double and as an int cast, which truncates
                            // toward zero: 2.7 gives ValueI1 = 2, and -2.7 gives -2.
                            item.ValueD1 = amount;
                            item.ValueI1 = (int)amount;

                            break;
                        }

                        i++;
                    }

                    // New entries always go to the end of the list, so the list order is the order
                    // in which ids were first added.
                    if (!overwrite)
                    {
                        vfmfpVideoEffect = new VFMFPVideoEffect();
                        // These assignments come after SetDefaultVideoEffectSettings, so their values win over
                        // anything it sets. Fields not assigned here keep whatever it leaves.
                        SetDefaultVideoEffectSettings(ref vfmfpVideoEffect);
                        vfmfpVideoEffect.ID = id;
                        vfmfpVideoEffect.StartTime = startTime;
                        vfmfpVideoEffect.StopTime = stopTime;
                        vfmfpVideoEffect.Enabled = enabled;
                        vfmfpVideoEffect.Type = effect;
                        vfmfpVideoEffect.ValueD1 = amount;
                        vfmfpVideoEffect.ValueI1 = (int)amount;
                        DFo9nx7GU6.Add(vfmfpVideoEffect);
                    }
                }
                catch (Exception ex)
                {
                    // Unlike the text logo setters, the log prefix here names this method.
                    if (Debug_Mode)
                        Cwrq9A2HZC.Error("Video_Effect_Ex: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Same upsert as the single-amount overload, run when RuntimeGuard.Check(1528) is true. It
        /// also stores a stop amount next to the start amount, again once as a double and once as a
        /// truncated int; 1.9 to 3.5 gives ValueI1 = 1 and ValueI1Stop = 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effect_Ex(int id, int startTime, int stopTime, bool enabled, VFVideoEffectType effect, double startAmount, double stopAmount)
        {
            if (RuntimeGuard.Check(1528))
            {
                try
                {
                    bool overwrite = false;
                    int i = 0;
                    VFMFPVideoEffect item;
                    VFMFPVideoEffect vfmfpVideoEffect;
					while (i < this.DFo9nx7GU6.Count)
					{
						item = this.DFo9nx7GU6[i];
						if (item.ID == id)
						{
							overwrite = true;
							item.ID = id;
							item.StartTime = startTime;
							item.StopTime = stopTime;
							item.Enabled = enabled;
							item.Type = effect;
							item.ValueD1 = startAmount;
							item.ValueI1 = (int)startAmount;
							item.ValueD1Stop = stopAmount;
							item.ValueI1Stop = (int)stopAmount;
							break;
						}
						++i;
					}
					// Returning here replaces the if block of the other overload: once an entry is
					// overwritten, nothing is appended.
					if (overwrite)
						return;
					vfmfpVideoEffect = new VFMFPVideoEffect();
					SetDefaultVideoEffectSettings(ref vfmfpVideoEffect);
					vfmfpVideoEffect.ID = id;
					vfmfpVideoEffect.StartTime = startTime;
					vfmfpVideoEffect.StopTime = stopTime;
					vfmfpVideoEffect.Enabled = enabled;
					vfmfpVideoEffect.Type = effect;
					vfmfpVideoEffect.ValueD1 = startAmount;
					vfmfpVideoEffect.ValueI1 = (int)startAmount;
					vfmfpVideoEffect.ValueD1Stop = stopAmount;
					vfmfpVideoEffect.ValueI1Stop = (int)stopAmount;
					DFo9nx7GU6.Add(vfmfpVideoEffect);
				}
                catch (Exception ex)
                {
                    // Logs at NLog's Error level, the same level that Error() uses in the other
                    // methods.
                    if (Debug_Mode)
                        Cwrq9A2HZC.Log(LogLevel.Error, "Video_Effect_Ex: " + ex.Message);
                }
            }
        }

		/// <summary>
		/// Runs only when RuntimeGuard.Check(1532) returns false. The Type is forced to FilterBlue,
		/// so an existing entry of any other type with the same id becomes a blue filter.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Video_Effects_Filter_Blue(int id, int startTime, int stopTime, bool enabled, int min, int max)
		{
            if (!RuntimeGuard.Check(1532))
            {
                try
                {
                    bool overwrite = false;
                    int i = 0;
                    VFMFPVideoEffect item;
                    VFMFPVideoEffect vfmfpVideoEffect;
					while (i < this.DFo9nx7GU6.Count)
					{
						item = this.DFo9nx7GU6[i];
						if (item.ID == id)
						{
							overwrite = true;
							item.ID = id;
							item.StartTime = startTime;
							item.StopTime = stopTime;
							item.Enabled = enabled;
							// ValueD1 is not touched here. An overwritten entry keeps its previous
							// ValueD1, and a new one keeps what SetDefaultVideoEffectSettings left.
							item.Type = VFVideoEffectType.FilterBlue;
							// min and max are stored as given; min greater than max, or negative
							// values, are not checked.
							item.ValueI1 = min;
							item.ValueI2 = max;
							break;
						}
						++i;
					}
					if (overwrite)
						return;
					// A new entry starts from the defaults, then gets the same fields as the
					// overwrite path above.
					vfmfpVideoEffect = new VFMFPVideoEffect();
					SetDefaultVideoEffectSettings(ref vfmfpVideoEffect);
					vfmfpVideoEffect.ID = id;
					vfmfpVideoEffect.StartTime = startTime;
					vfmfpVideoEffect.StopTime = stopTime;
					vfmfpVideoEffect.Enabled = enabled;
					vfmfpVideoEffect.Type = VFVideoEffectType.FilterBlue;
					vfmfpVideoEffect.ValueI1 = min;
					vfmfpVideoEffect.ValueI2 = max;
					DFo9nx7GU6.Add(vfmfpVideoEffect);
				}
                catch (Exception ex)
                {
                    if (Debug_Mode)
                        Cwrq9A2HZC.Error("Video_Effects_Filter_Blue: " + ex.Message);
                }
            }
        }
    }
}
