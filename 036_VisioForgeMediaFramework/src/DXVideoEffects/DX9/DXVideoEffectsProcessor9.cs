/*
 * Keeps an ordered list of GPU video effect settings and applies them to raw RGB32 frames through
 * a lazily created EffectProcessor. On each frame, ProcessRGB32 turns the list into an EffectData
 * array and hands it to the processor along with the frame timestamp. The array is rebuilt only
 * after the list changes or an effect raises its own UpdateRequired flag, so unchanged settings
 * are reused from frame to frame. Add, Remove and Clear only edit the list and mark it dirty.
 * Dispose releases the processor, and SaveToJSON writes each effect's string form to a file next
 * to a given path.
 */
namespace VisioForge.MediaFramework.DXVideoEffects.DX9
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    using VisioForge.MediaFramework.DXVideoEffects.DX9.Effects;
    using VisioForge.Shared;
    using VisioForge.Shared.MFP;
    using Newtonsoft.Json;
    using Serilog;
    using VisioForge.Types;
    using VisioForge.Types.GPUVideoEffects;

    /// <summary>
    /// Owns one EffectProcessor at a time and an effect list that callers edit between frames;
    /// nothing here locks, so list edits and frame processing share the fields unguarded.
    /// </summary>
    public class DXVideoEffectsProcessor9 : IDisposable
    {
        private ILogger _logger;

        /// <summary>
        /// Null until Init or the first ProcessRGB32 call, and set back to null by ClearDispose, so
        /// a later frame creates a new processor.
        /// </summary>
        private EffectProcessor _processor;

        /// <summary>
        /// Cached result of converting _list, in list order; null until the first frame is
        /// processed.
        /// </summary>
        private EffectData[] _effectList;

        /// <summary>
        /// Dirty flag; starts true and is set by every list edit and by any effect reporting
        /// UpdateRequired, then cleared when the array is rebuilt.
        /// </summary>
        private bool _updateRequired = true;

        /// <summary>
        /// Order here is the order of the EffectData entries passed to ApplyMultipleEffects.
        /// </summary>
        private List<IVFGPUVideoEffect> _list;

        /// <summary>
        /// Ensures ClearDispose runs at most once, however often Dispose is called.
        /// </summary>
        private bool _disposed;

        public DXVideoEffectsProcessor9(ILogger logger)
        {
            _list = new List<IVFGPUVideoEffect>();
            _updateRequired = true;
            _logger = logger;
        }

        /// <summary>
        /// Exceptions from disposal are logged and swallowed rather than rethrown to the caller.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {
                this._logger.Error(ex, ex.Message);
            }
        }

        /// <summary>
        /// Releases only the processor; the effect list and cached array stay as they are.
        /// </summary>
        private void Dispose(bool disposing)
        {
            try
            {
                if (!this._disposed)
                {
                    this.ClearDispose();

                    this._disposed = true;
                }
            }
            catch (Exception ex)
            {
                this._logger.Error(ex, ex.Message);
            }
        }

        /// <summary>
        /// No duplicate check: adding the same instance twice produces two entries, and two
        /// EffectData items on the next rebuild.
        /// </summary>
        public void Add(IVFGPUVideoEffect effect)
        {
            this._list.Add(effect);
            this._updateRequired = true;
        }

        public int Count()
        {
            return this._list.Count;
        }

        /// <summary>
        /// Removes only the first entry equal to the argument; the list is marked dirty even when
        /// nothing was found.
        /// </summary>
        public void Remove(IVFGPUVideoEffect effect)
        {
            this._list.Remove(effect);
            this._updateRequired = true;
        }

        /// <summary>
        /// Matches names exactly, case included, unlike Get, and removes only the first match; the
        /// dirty flag is set whether or not anything was removed.
        /// </summary>
        public void Remove(string name)
        {
            try
            {
                for (int i = 0; i < this._list.Count; i++)
                {
                    if (this._list[i].Name == name)
                    {
                        this._list.RemoveAt(i);
                        break;
                    }
                }

                this._updateRequired = true;
            }
            catch (Exception ex)
            {
                this._logger?.Error("dsDXVideoEffects.RemoveAt " + ex.Message);
            }
        }

        /// <summary>
        /// Comparison lowercases both names with the invariant culture, so "Blur" finds an effect
        /// named "blur"; the first match wins and null is returned when there is none.
        /// </summary>
        public IVFGPUVideoEffect Get(string name)
        {
            for (int i = 0; i < this._list.Count; i++)
            {
                if (this._list[i].Name.ToLowerInvariant() == name.ToLowerInvariant())
                {
                    return this._list[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Empties the list but keeps the processor alive; the dirty flag is set even if clearing
        /// threw.
        /// </summary>
        public void Clear()
        {
            try
            {
                this._list.Clear();
            }
            catch (Exception ex)
            {
                this._logger?.Error("dsDXVideoEffects.Clear " + ex.Message);
            }

            this._updateRequired = true;
        }

        /// <summary>
        /// Disposing and nulling the processor lets Init or ProcessRGB32 build a fresh one later.
        /// </summary>
        private void ClearDispose()
        {
            if (this._processor != null)
            {
                this._processor.Dispose();
                this._processor = null;
            }
        }

        /// <summary>
        /// Idempotent: an existing processor is kept and Init is called on it only once.
        /// </summary>
        public void Init()
        {
            if (this._processor == null)
            {
                this._processor = new EffectProcessor(this._logger);
                this._processor.Init();
            }
        }

        /// <summary>
        /// The new logger is stored for any processor created later and forwarded to the current
        /// one if it exists.
        /// </summary>
        public void UpdateLogger(ILogger logger)
        {
            this._logger = logger;
            if (this._processor == null)
            {
                return;
            }

            this._processor.UpdateLogger(logger);
        }

        /// <summary>
        /// Per-frame entry point: makes sure a processor exists, rebuilds the effect array if
        /// needed, wraps the frame pointer in a DXFrame and applies the effects with the given
        /// timestamp.
        /// </summary>
        public void ProcessRGB32(IntPtr frame, int width, int height, long timestamp)
        {
            unsafe
            {
                if (this._processor == null)
                {
                    this.Init();
                }

                // Each effect's own flag is consumed here, reset to false and folded into the
                // processor-wide flag, so a setting change causes a single rebuild.
                foreach (IVFGPUVideoEffect effect in this._list)
                {
                    if (effect.UpdateRequired)
                    {
                        effect.UpdateRequired = false;
                        this._updateRequired = true;
                    }
                }

                // Rebuild on the first frame (array still null) or after any change; otherwise the
                // previous array is reused unchanged.
                if (this._updateRequired || this._effectList == null)
                {
                    // The flag is cleared before conversion, so if a conversion throws, later
                    // frames keep the old array and do not retry unless it is still null.
                    this._updateRequired = false;

                    List<EffectData> effectList = new List<EffectData>();

                    // Each setting object is cast to the concrete class matching its GetEffectType
                    // value and converted to EffectData by that effect's GetData helper.
                    foreach (IVFGPUVideoEffect effect in this._list)
                    {
                        switch (effect.GetEffectType())
                        {
                            // Denoise, Sharpen, Contour and DeinterlaceBlend take the frame width
                            // and height at rebuild time; frames of a different size reuse those
                            // values until the next rebuild.
                            case VFGPUVideoEffectType.Denoise:
                                {
                                    VFGPUVideoEffectDenoise denoiseEffect = (VFGPUVideoEffectDenoise)effect;
                                    effectList.Add(
                                        DenoiseEffect.GetData(
                                            width,
                                            height,
                                            denoiseEffect.Enabled,
                                            denoiseEffect.StartTime,
                                            denoiseEffect.StopTime));
                                    break;
                                }
                            case VFGPUVideoEffectType.Invert:
                                {
                                    VFGPUVideoEffectInvert invertEffect = (VFGPUVideoEffectInvert)effect;
                                    effectList.Add(
                                        InvertEffect.GetData(
                                            invertEffect.Enabled,
                                            invertEffect.StartTime,
                                            invertEffect.StopTime));
                                    break;
                                }
                            // Value is divided by 255, so a Value of 128 becomes about 0.502;
                            // Contrast, Brightness and Darkness scale the same way.
                            case VFGPUVideoEffectType.Saturation:
                                {
                                    VFGPUVideoEffectSaturation saturationEffect =
                                        (VFGPUVideoEffectSaturation)effect;
                                    effectList.Add(
                                        SaturationEffect.GetData(
                                            saturationEffect.Value / 255f,
                                            saturationEffect.Enabled,
                                            saturationEffect.StartTime,
                                            saturationEffect.StopTime));
                                    break;
                                }
                            case VFGPUVideoEffectType.Contrast:
                                {
                                    VFGPUVideoEffectContrast contrastEffect = (VFGPUVideoEffectContrast)effect;
                                    effectList.Add(
                                        ContrastEffect.GetData(
                                            contrastEffect.Value / 255f,
                                            contrastEffect.Enabled,
                                            contrastEffect.StartTime,
                                            contrastEffect.StopTime));
                                    break;
                                }
                            // Passes the brightness reported by Value.GetBrightness() rather than
                            // a scaled number.
                            case VFGPUVideoEffectType.MonoChrome:
                                {
                                    VFGPUVideoEffectMonoChrome monochromeEffect = (VFGPUVideoEffectMonoChrome)effect;
                                    effectList.Add(
                                        MonoChromeEffect.GetData(
                                            monochromeEffect.Value.GetBrightness(),
                                            monochromeEffect.Enabled,
                                            monochromeEffect.StartTime,
                                            monochromeEffect.StopTime));
                                    break;
                                }
                            case VFGPUVideoEffectType.Brightness:
                                {
                                    VFGPUVideoEffectBrightness brightnessEffect = (VFGPUVideoEffectBrightness)effect;
                                    effectList.Add(
                                        BrightnessEffect.GetData(
                                            brightnessEffect.Value / 255f,
                                            brightnessEffect.Enabled,
                                            brightnessEffect.StartTime,
                                            brightnessEffect.StopTime));
                                    break;
                                }
                            case VFGPUVideoEffectType.Darkness:
                                {
                                    VFGPUVideoEffectDarkness darknessEffect = (VFGPUVideoEffectDarkness)effect;
                                    effectList.Add(
                                        DarknessEffect.GetData(
                                            darknessEffect.Value / 255f,
                                            darknessEffect.Enabled,
                                            darknessEffect.StartTime,
                                            darknessEffect.StopTime));
                                    break;
                                }
                            case VFGPUVideoEffectType.Greyscale:
                                {
                                    VFGPUVideoEffectGrayscale greyscaleEffect =
                                        (VFGPUVideoEffectGrayscale)effect;
                                    effectList.Add(
                                        GreyscaleEffect.GetData(
                                            greyscaleEffect.Enabled,
                                            greyscaleEffect.StartTime,
                                            greyscaleEffect.StopTime));
                                    break;
                                }
                            case VFGPUVideoEffectType.OldMovie:
                                {
                                    VFGPUVideoEffectOldMovie oldmovieEffect = (VFGPUVideoEffectOldMovie)effect;
                                    effectList.Add(
                                        OldMovieEffect.GetData(
                                            oldmovieEffect.Enabled,
                                            oldmovieEffect.StartTime,
                                            oldmovieEffect.StopTime));
                                    break;
                                }
                            // Only the X component of PixelCounts is passed, together with
                            // BrickOffset.
                            case VFGPUVideoEffectType.Pixelate:
                                {
                                    VFGPUVideoEffectPixelate pixelateEffect = (VFGPUVideoEffectPixelate)effect;
                                    effectList.Add(
                                        PixelateEffect.GetData(
                                            pixelateEffect.PixelCounts.X,
                                            pixelateEffect.BrickOffset,
                                            pixelateEffect.Enabled,
                                            pixelateEffect.StartTime,
                                            pixelateEffect.StopTime));
                                    break;
                                }
                            // Blur Value is divided by 1000, so 500 becomes 0.5.
                            case VFGPUVideoEffectType.Blur:
                                {
                                    VFGPUVideoEffectBlur blurEffect = (VFGPUVideoEffectBlur)effect;
                                    effectList.Add(
                                        BlurEffect.GetData(
                                            blurEffect.Value / 1000f,
                                            blurEffect.Enabled,
                                            blurEffect.StartTime,
                                            blurEffect.StopTime));
                                    break;
                                }
                            // Angle is passed unscaled, while Amount is divided by 300, so 150
                            // becomes 0.5.
                            case VFGPUVideoEffectType.DirectionalBlur:
                                {
                                    VFGPUVideoEffectDirectionalBlur directionalBlurEffect =
                                        (VFGPUVideoEffectDirectionalBlur)effect;
                                    effectList.Add(
                                        DirectionalBlurEffect.GetData(
                                            directionalBlurEffect.Angle,
                                            directionalBlurEffect.Amount / 300f,
                                            directionalBlurEffect.Enabled,
                                            directionalBlurEffect.StartTime,
                                            directionalBlurEffect.StopTime));
                                    break;
                                }
                            case VFGPUVideoEffectType.Sharpen:
                                {
                                    VFGPUVideoEffectSharpen sharpenEffect = (VFGPUVideoEffectSharpen)effect;
                                    effectList.Add(
                                        SharpenEffect.GetData(
                                            width,
                                            height,
                                            sharpenEffect.Enabled,
                                            sharpenEffect.StartTime,
                                            sharpenEffect.StopTime));
                                    break;
                                }
                            // Amount and Width are passed as they are, with no scaling.
                            case VFGPUVideoEffectType.Emboss:
                                {
                                    VFGPUVideoEffectEmboss embossEffect = (VFGPUVideoEffectEmboss)effect;
                                    effectList.Add(
                                        EmbossEffect.GetData(
                                            embossEffect.Amount,
                                            embossEffect.Width,
                                            embossEffect.Enabled,
                                            embossEffect.StartTime,
                                            embossEffect.StopTime));
                                    break;
                                }
                            case VFGPUVideoEffectType.Contour:
                                {
                                    VFGPUVideoEffectContour contourEffect = (VFGPUVideoEffectContour)effect;
                                    effectList.Add(
                                        ContourEffect.GetData(
                                            width,
                                            height,
                                            contourEffect.Enabled,
                                            contourEffect.StartTime,
                                            contourEffect.StopTime));
                                    break;
                                }
                            case VFGPUVideoEffectType.DeinterlaceBlend:
                                {
                                    VFGPUVideoEffectDeinterlaceBlend contourEffect =
                                        (VFGPUVideoEffectDeinterlaceBlend)effect;
                                    effectList.Add(
                                        DeinterlaceBlendEffect.GetData(
                                            width,
                                            height,
                                            contourEffect.Enabled,
                                            contourEffect.StartTime,
                                            contourEffect.StopTime));
                                    break;
                                }
                            case VFGPUVideoEffectType.NightVision:
                                {
                                    VFGPUVideoEffectNightVision nightVisionEffect = (VFGPUVideoEffectNightVision)effect;
                                    effectList.Add(
                                        NightVisionEffect.GetData(
                                            nightVisionEffect.Enabled,
                                            nightVisionEffect.StartTime,
                                            nightVisionEffect.StopTime));
                                    break;
                                }
                            // Any effect type not listed above throws ArgumentOutOfRangeException,
                            // which leaves this frame unprocessed.
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                    }

                    // The cache is replaced only after every effect converted without error.
                    _effectList = effectList.ToArray();
                }

                // Buffer size is the stride from ImageHelper.GetStrideRGB32(width) times height,
                // so the pointer must cover at least that many bytes of RGB32 data.
                DXFrame dxFrame = new DXFrame(frame, ImageHelper.GetStrideRGB32(width) * height, width, height);

                // The timestamp goes to the processor alongside each entry's StartTime and
                // StopTime captured at rebuild.
                this._processor.ApplyMultipleEffects(dxFrame, this._effectList, timestamp);
            }
        }

        /// <summary>
        /// Writes the string form of each effect, not the effect objects, as an indented JSON array
        /// of strings.
        /// </summary>
        public void SaveToJSON([Localizable(false)] string jsonFilename)
        {
            // Derives the output path from the directory and base name of the given path with a
            // backslash, e.g. C:\video\out.mp4 becomes C:\video\out_video_effects_gpu.json.
            string filename = System.IO.Path.GetDirectoryName(jsonFilename) + @"\" + System.IO.Path.GetFileNameWithoutExtension(jsonFilename) +
                              "_video_effects_gpu.json";

            // Deleting first makes the AppendAllText below write a fresh file instead of adding to
            // old content.
            if (System.IO.File.Exists(filename))
            {
                System.IO.File.Delete(filename);
            }

            List<string> interfaces = new List<string>();

            foreach (IVFGPUVideoEffect effect in this._list)
            {
                // Strings are written in list order, one array element per effect, including
                // disabled effects.
                interfaces.Add(effect.ToString());
            }

            string data = JsonConvert.SerializeObject(interfaces, Formatting.Indented);

            System.IO.File.AppendAllText(filename, data);
        }
    }
}
