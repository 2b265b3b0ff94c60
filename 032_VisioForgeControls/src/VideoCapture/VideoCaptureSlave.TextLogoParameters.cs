/*
 * Provides setters for entries in mfpVideoEffects. Each setter finds its entry by integer ID with
 * a linear scan that stops at the first match. The Text_Logo methods only assign to the TextLogo
 * fields of an entry that already exists, and they do nothing when no ID matches. Video_Effect_Ex
 * and Video_Effects_Filter_Blue instead build, initialize and append a new entry when none
 * matches. Every method catches any exception, logs it through the shared logger only when
 * Debug_Mode is set, and returns normally, so callers get no sign of failure.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using NLog;
using VisioForge.Shared.MFP;
using VisioForge.Types;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.VideoCapture
{
    public sealed partial class VideoCaptureSlave
    {
        /// <summary>
        /// Assigns the four gradient fields together. Calling it with gradientEnabled false still
        /// overwrites the stored mode and both colors with whatever is passed, so callers that only
        /// want to switch the gradient off must pass the current mode and colors again.
        /// </summary>
        public void Video_Effects_Text_Logo_Parameters_Gradient(int id, bool gradientEnabled, VFTextGradientMode mode, Color color1, Color color2)
        {
            try
            {
                // Scans in list order. With duplicate IDs only the first entry found is changed
                // because of the break below, and an unknown ID leaves the list as it was.
                for (int i = 0; i < this.mfpVideoEffects.Count; i++)
                {
                    var effect_cur = this.mfpVideoEffects[i];

                    if (effect_cur.ID == id)
                    {
                        effect_cur.TextLogo.Gradient = gradientEnabled;
                        effect_cur.TextLogo.GradientMode = mode;
                        effect_cur.TextLogo.GradientColor1 = color1;
                        effect_cur.TextLogo.GradientColor2 = color2;
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // When Debug_Mode is off the exception is swallowed without a trace. When it is
                // on, only the exception message is logged, not the stack trace or exception type.
                if (Debug_Mode)
                {
                    logger.Error("Video_Effects_Text_Logo_Parameters_Gradient: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// A disabled rectangle is stored as zero width and height rather than through a separate
        /// flag. For example, rectEnabled false with rectWidth 320 and rectHeight 40 still stores 0
        /// by 0, and the passed sizes are discarded.
        /// </summary>
        public void Video_Effects_Text_Logo_Parameters_Rect(int id, bool rectEnabled, int rectWidth, int rectHeight)
        {
            try
            {
                for (int i = 0; i < this.mfpVideoEffects.Count; i++)
                {
                    var effect_cur = this.mfpVideoEffects[i];

                    if (effect_cur.ID == id)
                    {
                        // Because zero size stands for off, enabling with rectWidth 0 and
                        // rectHeight 0 leaves the same stored state as disabling.
                        if (rectEnabled)
                        {
                            effect_cur.TextLogo.RectWidth = rectWidth;
                            effect_cur.TextLogo.RectHeight = rectHeight;
                        }
                        else
                        {
                            effect_cur.TextLogo.RectWidth = 0;
                            effect_cur.TextLogo.RectHeight = 0;
                        }

                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (Debug_Mode)
                {
                    logger.Error("Video_Effects_Text_Logo_Parameters_Rect: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Stores the flag and the mask independently. The mask is written as given even when
        /// enabled is false, and its format is not checked here.
        /// </summary>
        public void Video_Effects_Text_Logo_Parameters_DateTimeMode(int id, bool enabled, string mask)
        {
            try
            {
                for (int i = 0; i < this.mfpVideoEffects.Count; i++)
                {
                    var effect_cur = this.mfpVideoEffects[i];

                    if (effect_cur.ID == id)
                    {
                        effect_cur.TextLogo.DateMode = enabled;
                        effect_cur.TextLogo.DateMask = mask;
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (Debug_Mode)
                {
                    logger.Error("Video_Effects_Text_Logo_Parameters_DateTime: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Both modes are replaced in one call, so changing only the rotation requires passing the
        /// current flip mode again.
        /// </summary>
        public void Video_Effects_Text_Logo_Parameters_Rotate(int id, VFTextRotationMode rotationMode, VFTextFlipMode flipMode)
        {
            try
            {
                for (int i = 0; i < this.mfpVideoEffects.Count; i++)
                {
                    var effect_cur = this.mfpVideoEffects[i];

                    if (effect_cur.ID == id)
                    {
                        effect_cur.TextLogo.RotationMode = rotationMode;
                        effect_cur.TextLogo.FlipMode = flipMode;
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (Debug_Mode)
                {
                    logger.Error("Video_Effects_Text_Logo_Parameters_Rotate: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Type, position, size and color are all written even when shapeEnabled is false. No range
        /// check is made here, so negative or zero sizes reach the BGShape fields as passed.
        /// </summary>
        public void Video_Effects_Text_Logo_Parameters_Shape(int id, bool shapeEnabled, VFTextShapeType type, int x, int y, int width, int height, Color color)
        {
            try
            {
                for (int i = 0; i < this.mfpVideoEffects.Count; i++)
                {
                    var effect_cur = this.mfpVideoEffects[i];

                    if (effect_cur.ID == id)
                    {
                        effect_cur.TextLogo.BGShape = shapeEnabled;
                        effect_cur.TextLogo.BGShapeType = type;
                        effect_cur.TextLogo.BGShapeX = x;
                        effect_cur.TextLogo.BGShapeY = y;
                        effect_cur.TextLogo.BGShapeWidth = width;
                        effect_cur.TextLogo.BGShapeHeight = height;
                        effect_cur.TextLogo.BGShapeColor = color;
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (Debug_Mode)
                {
                    logger.Error("Video_Effects_Text_Logo_Parameters_Shape: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Sets background, string layout and rendering quality in one step. backgroundColor is
        /// written even when backgroundTransparent is true, so switching transparency off later
        /// uses whatever color was last passed here.
        /// </summary>
        public void Video_Effects_Text_Logo_Parameters_Text(int id, bool backgroundTransparent, Color backgroundColor, StringFormat stringFormat, TextRenderingHint antialiasing, InterpolationMode drawMode)
        {
            try
            {
                for (int i = 0; i < this.mfpVideoEffects.Count; i++)
                {
                    var effect_cur = this.mfpVideoEffects[i];
                    if (effect_cur.ID == id)
                    {
                        effect_cur.TextLogo.TransparentBg = backgroundTransparent;
                        effect_cur.TextLogo.BGColor = backgroundColor;
                        effect_cur.TextLogo.StringFormat = stringFormat;
                        effect_cur.TextLogo.Antialiasing = antialiasing;
                        effect_cur.TextLogo.DrawQuality = drawMode;
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (Debug_Mode)
                {
                    logger.Error("Video_Effects_Text_Logo_Parameters_Text: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// The value is stored without clamping or range checking, so any int passed reaches Transp
        /// unchanged.
        /// </summary>
        public void Video_Effects_Text_Logo_Parameters_Transparency(int id, int transparency)
        {
            try
            {
                for (int i = 0; i < this.mfpVideoEffects.Count; i++)
                {
                    var effect_cur = this.mfpVideoEffects[i];

                    if (effect_cur.ID == id)
                    {
                        effect_cur.TextLogo.Transp = transparency;
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (Debug_Mode)
                {
                    logger.Error(@"Video_Effects_Text_Logo_Parameters_Transparency: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Unlike the other text-logo setters, this one changes the effect's own Enabled flag and
        /// raises TextLogo.Update. Update is set to true whether the effect is being enabled or
        /// disabled, and nothing in these methods clears it again.
        /// </summary>
        public void Video_Effects_Text_Logo_Parameters_Update(int id, bool enabled)
        {
            try
            {
                for (int i = 0; i < this.mfpVideoEffects.Count; i++)
                {
                    var effect_cur = this.mfpVideoEffects[i];

                    if (effect_cur.ID == id)
                    {
                        effect_cur.Enabled = enabled;
                        effect_cur.TextLogo.Update = true;
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (Debug_Mode)
                {
                    logger.Error("Video_Effects_Text_Logo_Parameters_Update: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Upserts a single-value effect. The first entry with this ID is overwritten with the new
        /// timing, type and amount; otherwise a new entry is built and appended. Calling it twice
        /// with the same ID therefore does not add a second entry.
        /// </summary>
        public void Video_Effect_Ex(int id, int startTime, int stopTime, bool enabled, VFVideoEffectType effect, double amount)
        {
            try
            {
                // Records whether a matching entry was found, so the append below runs only when
                // the scan misses.
                bool flag = false;

                for (int i = 0; i < this.mfpVideoEffects.Count; i++)
                {
                    var effect_cur = this.mfpVideoEffects[i];

                    if (effect_cur.ID == id)
                    {
                        flag = true;

                        effect_cur.ID = id;
                        effect_cur.StartTime = startTime;
                        effect_cur.StopTime = stopTime;
                        effect_cur.Enabled = enabled;
                        effect_cur.Type = effect;
                        effect_cur.ValueD1 = amount;
                        // The integer copy truncates toward zero while ValueD1 keeps the exact
                        // value. For example, an amount of 2.7 gives ValueI1 2, and -2.7 gives -2.
                        effect_cur.ValueI1 = (int)amount;
                        break;
                    }
                }

                if (!flag)
                {                    
                    var newItem = new VFMFPVideoEffect();

                    // VideoEffects_InitializeObject runs before the field assignments. For each
                    // field set below, the passed argument replaces whatever the initializer put
                    // there.
                    VideoEffects_InitializeObject(ref newItem);

                    newItem.ID = id;
                    newItem.StartTime = startTime;
                    newItem.StopTime = stopTime;
                    newItem.Enabled = enabled;
                    newItem.Type = effect;
                    newItem.ValueD1 = amount;
                    newItem.ValueI1 = (int)amount;

                    // Appended at the end of the list, so later lookups reach it only if no
                    // earlier entry shares the same ID.
                    this.mfpVideoEffects.Add(newItem);
                }
            }
            catch (System.Exception ex)
            {
                if (Debug_Mode)
                {
                    logger.Error("Video_Effect_Ex: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Ramped variant that also stores a stop amount in ValueD1Stop and ValueI1Stop, alongside
        /// the start amount. For example, startAmount 10.9 and stopAmount 0.5 store 10.9 and 10,
        /// then 0.5 and 0.
        /// </summary>
        public void Video_Effect_Ex(int id, int startTime, int stopTime, bool enabled, VFVideoEffectType effect, double startAmount, double stopAmount)
        {
            try
            {
                bool flag = false;

                for (int i = 0; i < mfpVideoEffects.Count; i++)
                {
                    var effect_cur = this.mfpVideoEffects[i];

                    if (effect_cur.ID == id)
                    {
                        flag = true;

                        effect_cur.ID = id;
                        effect_cur.StartTime = startTime;
                        effect_cur.StopTime = stopTime;
                        effect_cur.Enabled = enabled;
                        effect_cur.Type = effect;
                        effect_cur.ValueD1 = startAmount;
                        effect_cur.ValueI1 = (int)startAmount;
                        effect_cur.ValueD1Stop = stopAmount;
                        effect_cur.ValueI1Stop = (int)stopAmount;
                        break;
                    }
                }

                if (!flag)
                {                   
                    var newItem = new VFMFPVideoEffect();
                    VideoEffects_InitializeObject(ref newItem);

                    newItem.ID = id;
                    newItem.StartTime = startTime;
                    newItem.StopTime = stopTime;
                    newItem.Enabled = enabled;
                    newItem.Type = effect;
                    newItem.ValueD1 = startAmount;
                    newItem.ValueI1 = (int)startAmount;
                    newItem.ValueD1Stop = stopAmount;
                    newItem.ValueI1Stop = (int)stopAmount;

                    mfpVideoEffects.Add(newItem);
                }
            }
            catch (System.Exception ex)
            {
                if (Debug_Mode)
                {
                    logger.Error("Video_Effect_Ex: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Follows the same upsert pattern, but the type is fixed to FilterBlue. An existing entry
        /// of another type with this ID is turned into a blue filter.
        /// </summary>
        public void Video_Effects_Filter_Blue(int id, int startTime, int stopTime, bool enabled, int min, int max)
        {
            try
            {
                bool flag = false;
                for (int i = 0; i < mfpVideoEffects.Count; i++)
                {
                    var effect_cur = this.mfpVideoEffects[i];

                    if (effect_cur.ID == id)
                    {
                        flag = true;
                        effect_cur.ID = id;
                        effect_cur.StartTime = startTime;
                        effect_cur.StopTime = stopTime;
                        effect_cur.Enabled = enabled;
                        effect_cur.Type = VFVideoEffectType.FilterBlue;
                        // min and max go into ValueI1 and ValueI2 as given, with no check that min
                        // is not above max. ValueD1 is not touched, so an existing entry keeps its
                        // previous double value.
                        effect_cur.ValueI1 = min;
                        effect_cur.ValueI2 = max;
                        break;
                    }
                }

                if (!flag)
                {
                    VFMFPVideoEffect newItem = new VFMFPVideoEffect();
                    VideoEffects_InitializeObject(ref newItem);

                    newItem.ID = id;
                    newItem.StartTime = startTime;
                    newItem.StopTime = stopTime;
                    newItem.Enabled = enabled;
                    newItem.Type = VFVideoEffectType.FilterBlue;
                    newItem.ValueI1 = min;
                    newItem.ValueI2 = max;

                    mfpVideoEffects.Add(newItem);
                }
            }
            catch (System.Exception ex)
            {
                if (Debug_Mode)
                {
                    logger.Error("Video_Effects_Filter_Blue: " + ex.Message);
                }
            }
        }
    }
}
