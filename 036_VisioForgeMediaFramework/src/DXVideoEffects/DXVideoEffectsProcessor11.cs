/*
 * Keeps an ordered list of GPU video effects and, for each RGB24 frame, turns the enabled ones
 * into an array of native filter descriptors that a native DirectX 11 handle applies to the frame
 * buffer in place. Add, Remove, Clear and the ChromaKey setter change the list or settings under a
 * shared lock and raise flags. ProcessRGB24 reads those flags on the next frame, recreates the
 * native handle through Init when needed and rebuilds the descriptors through UpdateFilters. When
 * chroma-key settings are present, a background bitmap is converted to a raw image and passed as a
 * second input, and descriptor slot 0 holds the chroma-key filter. After any exception in frame
 * processing, every later ProcessRGB24 call returns at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VisioForge.Shared.MFP;
using Serilog;
using VisioForge.Types;
using VisioForge.Types.GPUVideoEffects;

namespace VisioForge.MediaFramework.DXVideoEffects
{
    /// <summary>
    /// DirectX video effects processor.
    /// </summary>
    public partial class DXVideoEffectsProcessor11 : IDisposable
    {
        /// <summary>
        /// Effects in application order; descriptor order follows this list, with disabled entries
        /// skipped.
        /// </summary>
        private readonly List<IVFGPUVideoEffect> _effects = new List<IVFGPUVideoEffect>();
        /// <summary>
        /// Array handed to the native transform; it is sized to the list count (plus one with
        /// chroma key), but only the first _count entries are filled.
        /// </summary>
        private NativeMethods.FilterDescription[] _effectsDescriptors;
        /// <summary>
        /// Number of filled descriptors, including the chroma-key slot when present.
        /// </summary>
        private int _count;

        private readonly object _lock = new object();

        /// <summary>
        /// Starts true so the first frame builds descriptors; the mutators set it and ProcessRGB24
        /// clears it before calling UpdateFilters.
        /// </summary>
        private bool _updateRequired = true;
        /// <summary>
        /// Set when chroma-key settings change or a new background image is loaded; it makes the
        /// next frame call Init, which recreates the native handle.
        /// </summary>
        private bool _reinitRequired;
        private ChromaKeySettings _chromaKey = null;

        /// <summary>
        /// Gets or sets the chroma key settings.
        /// </summary>
        public ChromaKeySettings ChromaKey
        {
            get => _chromaKey;

            set
            {
                lock (_lock)
                {
                    _chromaKey = value;
                    // Any change, including setting null, needs a new native handle, because Init
                    // picks the one-input or two-input native initializer depending on whether
                    // chroma key is set.
                    _reinitRequired = true;

                    // Also rebuilds the descriptors so slot 0 is added or dropped; with chroma key
                    // set, this flag also makes ProcessRGB24 free and reload the background image.
                    _updateRequired = true;
                }
            }
        }

        /// <summary>
        /// Background converted from ChromaKey.BackgroundBitmap; a zero Data pointer means no image
        /// is loaded.
        /// </summary>
        private VisioForge.Types.RAWImage _backgroundImage;

        private bool _disposed;
        /// <summary>
        /// Zero until Init runs and again after ClearDispose; a zero value makes the next frame
        /// call Init.
        /// </summary>
        private IntPtr _ptr; //main dx instance pionter

        private ILogger _logger;

        /// <summary>
        /// Set by any failure in ProcessRGB24 and never cleared, so frames pass through untouched
        /// for the rest of this instance's life.
        /// </summary>
        private bool _exception;

        /// <summary>
        /// Initializes a new instance of the <see cref="DXVideoEffectsProcessor11" /> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        public DXVideoEffectsProcessor11(ILogger logger)
        {
            this._ptr = IntPtr.Zero;
            this._logger = logger;

            _updateRequired = true;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception e)
            {
                _logger.Error(e, e.Message);
            }
        }

        /// <summary>
        /// Runs ClearDispose once; _disposed keeps a second call from shutting down the native
        /// handle again. Errors are logged, not rethrown.
        /// </summary>
        private void Dispose(bool disposing)
        {
            try
            {
                if (!_disposed)
                {
                    ClearDispose();

                    _disposed = true;
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, e.Message);
            }
        }

        /// <summary>
        /// Add video effect to list.
        /// </summary>
        /// <param name="effect">The effect.</param>
        public void Add(IVFGPUVideoEffect effect)
        {
            // Same lock ProcessRGB24 holds while building descriptors, so the list never changes
            // mid-build.
            lock (_lock)
            {
                _effects.Add(effect);
                // Sets the flag that makes the next frame rebuild the descriptors.
                _updateRequired = true;
            }
        }

        /// <summary>
        /// Get effect count in list.
        /// </summary>
        public int Count()
        {
            // Reads the list without taking the lock.
            return _effects.Count;
        }

        /// <summary>
        /// Remove effect from list
        /// </summary>
        /// <param name="effect">The effect.</param>
        public void Remove(IVFGPUVideoEffect effect)
        {
            lock (_lock)
            {
                // Removes only the first equal entry; nothing happens if the effect is absent, but
                // a rebuild is still requested.
                _effects.Remove(effect);
                _updateRequired = true;
            }
        }

        /// <summary>
        /// Remove effect from list by name.
        /// </summary>
        /// <param name="name">The name.</param>
        public void Remove(string name)
        {
            try
            {
                lock (_lock)
                {
                    // Exact, case-sensitive name match; only the first effect with that name is
                    // removed.
                    for (int i = 0; i < _effects.Count; i++)
                    {
                        if (_effects[i].Name == name)
                        {
                            _effects.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger?.Error("dsDXVideoEffects11.RemoveAt " + exception.Message);
            }

            // Set outside the lock, and even when no name matched or an exception was logged.
            _updateRequired = true;
        }

        /// <summary>
        /// Gets effect by name
        /// </summary>
        /// <param name="name">The name.</param>
        public IVFGPUVideoEffect Get(string name)
        {
            for (int i = 0; i < _effects.Count; i++)
            {
                // Case-insensitive, unlike Remove(string), so a name that Get finds can fail to
                // match in Remove(string) if the case differs. Returns the first match or null,
                // without taking the lock.
                if (_effects[i].Name.ToLowerInvariant() == name.ToLowerInvariant())
                {
                    return _effects[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Remove all effects.
        /// </summary>
        public void Clear()
        {
            try
            {
                lock (_lock)
                {
                    // Only the list is emptied; the native handle and background image stay until
                    // ClearDispose.
                    _effects.Clear();
                }
            }
            catch (Exception exception)
            {
                _logger?.Error("dsDXVideoEffects11.Clear " + exception.Message);
            }
            
            _updateRequired = true;
        }

        /// <summary>
        /// Releases the native DirectX instance and the background image.
        /// </summary>
        public void ClearDispose()
        {
            // With the pointer reset to zero, a later ProcessRGB24 call runs Init again and
            // creates a new handle.
            if (_ptr != IntPtr.Zero)
            {
                NativeMethods.DirectXFilters_ShutdownHandle(_ptr);
                _ptr = IntPtr.Zero;
            }

            // Freeing the background makes the next chroma-keyed frame reload it from the bitmap.
            if (_backgroundImage.Data != IntPtr.Zero)
            {
                _backgroundImage.Free();
            }

            // Descriptors stay empty until Init rebuilds them on the next frame.
            _effectsDescriptors = null;
            _count = 0;
        }

        private void Init(int width, int height)
        {
            // Shuts down any existing handle first, so a reinit leaves only one native instance
            // alive.
            if (_ptr != IntPtr.Zero)
            {
                NativeMethods.DirectXFilters_ShutdownHandle(_ptr);
                _ptr = IntPtr.Zero;
            }

            _effectsDescriptors = null;

            // The two-input initializer also takes the background image's size, so the background
            // must be loaded before Init; ProcessRGB24 loads it just before this call.
            if (_chromaKey != null)
            {
                _ptr = NativeMethods.DirectXFilters_InitializeHandle2((uint)width, (uint)height,
                    (uint)_backgroundImage.Width, (uint)_backgroundImage.Height, (uint)width, (uint)height);
            }
            else
            {
                // Input and output sizes match because the transform writes its result back into
                // the input frame.
                _ptr = NativeMethods.DirectXFilters_InitializeHandle((uint)width, (uint)height, (uint)width, (uint)height);
            }

            // Init builds fresh descriptors, so a reinit frame has valid ones even before the
            // update check in ProcessRGB24.
            UpdateFilters();
        }

        /// <summary>
        /// Updates the used logger instance.
        /// </summary>
        /// <param name="logger">New logger instance, or null to unassign.</param>
        public void UpdateLogger(ILogger logger)
        {
            _logger = logger;
        }

        void UpdateFilters()
        {
            // Rebuilds the whole descriptor array from scratch on every call; nothing from the
            // previous array is kept.
            _count = 0;
            int index = 0;

            // Chroma key takes slot 0, ahead of the list effects. Its colour bytes are scaled to
            // 0–1; for example R = 128 gives 128 / 255 ≈ 0.502.
            if (_chromaKey != null)
            {
                index = 1;
                _effectsDescriptors = new NativeMethods.FilterDescription[_effects.Count + 1];
                _effectsDescriptors[0].ChromaKey.Type = NativeMethods.FilterType.ChromaKey;
                _effectsDescriptors[0].ChromaKey.ThresholdSensitivity = _chromaKey.ThresholdSensitivity;
                _effectsDescriptors[0].ChromaKey.ColorToReplaceRed = _chromaKey.Color.R / 255.0f;
                _effectsDescriptors[0].ChromaKey.ColorToReplaceGreen = _chromaKey.Color.G / 255.0f;
                _effectsDescriptors[0].ChromaKey.ColorToReplaceBlue = _chromaKey.Color.B / 255.0f;
                _effectsDescriptors[0].ChromaKey.Smoothing = _chromaKey.Smoothing;
            }
            else
            {
                // Disabled and NONE effects leave unused entries at the end; _count tells the
                // native side how many entries to read.
                _effectsDescriptors = new NativeMethods.FilterDescription[_effects.Count];
            }

            foreach (var effect in _effects)
            {
                // A skipped effect does not use up a slot, because index only advances after a
                // case writes a descriptor.
                if (!effect.Enabled)
                {
                    continue;
                }

                switch (effect.GetEffectType())
                {
                    case VFGPUVideoEffectType.VFGPU_EFFECT_NONE:
                        continue;
                    case VFGPUVideoEffectType.VFGPU_EFFECT_BLUR:
                        var blur = (VFGPUVideoEffectBlur)effect;

                        _effectsDescriptors[index].Blur.Type = NativeMethods.FilterType.GaussianBlur;
                        // Blur value is divided by 1000, so 500 becomes 0.5.
                        _effectsDescriptors[index].Blur.Amount = blur.Value / 1000.0f;
                        break;
                    case VFGPUVideoEffectType.VFGPU_EFFECT_BRIGHTNESS:
                        var bright = (VFGPUVideoEffectBrightness)effect;

                        _effectsDescriptors[index].Brightness.Type = NativeMethods.FilterType.Brightness;
                        // Brightness, and likewise contrast, darkness and saturation, are divided
                        // by 255, so 255 becomes 1.0 and 51 becomes 0.2.
                        _effectsDescriptors[index].Brightness.Amount = bright.Value / 255.0f;
                        break;
                    case VFGPUVideoEffectType.VFGPU_EFFECT_CONTRAST:
                        var con = (VFGPUVideoEffectContrast)effect;

                        _effectsDescriptors[index].Contrast.Type = NativeMethods.FilterType.Contrast;
                        _effectsDescriptors[index].Contrast.Amount = con.Value / 255.0f;
                        break;
                    case VFGPUVideoEffectType.VFGPU_EFFECT_DARKNESS:
                        var darkness = (VFGPUVideoEffectDarkness)effect;

                        _effectsDescriptors[index].Darkness.Type = NativeMethods.FilterType.Darkness;
                        _effectsDescriptors[index].Darkness.Amount = darkness.Value / 255.0f;
                        break;
                    case VFGPUVideoEffectType.VFGPU_EFFECT_DIRECTIONALBLUR:
                        var db = (VFGPUVideoEffectDirectionalBlur)effect;

                        _effectsDescriptors[index].DirectionalBlur.Type = NativeMethods.FilterType.DirectionalBlur;
                        _effectsDescriptors[index].DirectionalBlur.Angle = db.Angle;
                        // Amount is divided by 300, so 150 becomes 0.5; the angle is passed
                        // unchanged.
                        _effectsDescriptors[index].DirectionalBlur.Amount = db.Amount / 300.0f;
                        break;
                    case VFGPUVideoEffectType.VFGPU_EFFECT_EMBOSS:
                        var emb = (VFGPUVideoEffectEmboss)effect;

                        _effectsDescriptors[index].Emboss.Type = NativeMethods.FilterType.Emboss;
                        _effectsDescriptors[index].Emboss.Amount = emb.Amount;
                        _effectsDescriptors[index].Emboss.EmbossWidth = emb.Width;
                        break;
                    case VFGPUVideoEffectType.VFGPU_EFFECT_EQUIANGULARCUBEMAP360:
                        var equi360 = (VFGPUVideoEffectEquiangularCubemap360)effect;

                        _effectsDescriptors[index].EquiAngularCubemap360.Type = NativeMethods.FilterType.EquiAngularCubemap360;
                        // Field of view is clamped to 20–150 and the clamped value is written back
                        // to the effect object, so the caller sees it; for example 10 becomes 20
                        // and 170 becomes 150.
                        if (equi360.Fov < 20)
                        {
                            equi360.Fov = 20;
                        }
                        else if (equi360.Fov > 150)
                        {
                            equi360.Fov = 150;
                        }
                        _effectsDescriptors[index].EquiAngularCubemap360.Fov = equi360.Fov;
                        _effectsDescriptors[index].EquiAngularCubemap360.Pitch = equi360.Pitch;
                        _effectsDescriptors[index].EquiAngularCubemap360.Yaw = equi360.Yaw;
                        _effectsDescriptors[index].EquiAngularCubemap360.Roll = equi360.Roll;
                        break;
                    case VFGPUVideoEffectType.VFGPU_EFFECT_EQUIRECTANGULAR360:
                        var equi360_rec = (VFGPUVideoEffectEquirectangular360)effect;

                        _effectsDescriptors[index].EquiRectangular360.Type = NativeMethods.FilterType.EquiRectangular360;
                        // Same 20–150 clamp as the cubemap case, also written back to the effect.
                        if (equi360_rec.Fov < 20)
                        {
                            equi360_rec.Fov = 20;
                        }
                        else if (equi360_rec.Fov > 150)
                        {
                            equi360_rec.Fov = 150;
                        }
                        _effectsDescriptors[index].EquiRectangular360.Fov = equi360_rec.Fov;
                        _effectsDescriptors[index].EquiRectangular360.Pitch = equi360_rec.Pitch;
                        _effectsDescriptors[index].EquiRectangular360.Yaw = equi360_rec.Yaw;
                        _effectsDescriptors[index].EquiRectangular360.Roll = equi360_rec.Roll;
                        break;
                    case VFGPUVideoEffectType.VFGPU_EFFECT_GREYSCALE:
                        // Effects without parameters set only the filter type.
                        _effectsDescriptors[index].Greyscale.Type = NativeMethods.FilterType.Greyscale;

                        break;
                    case VFGPUVideoEffectType.VFGPU_EFFECT_INVERT:
                        _effectsDescriptors[index].Invert.Type = NativeMethods.FilterType.Invert;

                        break;
                    case VFGPUVideoEffectType.VFGPU_EFFECT_MONOCHROME:
                        var mono = (VFGPUVideoEffectMonoChrome)effect;

                        _effectsDescriptors[index].Monochrome.Type = NativeMethods.FilterType.MonoChrome;
                        _effectsDescriptors[index].Monochrome.Red = mono.Value.R / 255.0f;
                        _effectsDescriptors[index].Monochrome.Green = mono.Value.G / 255.0f;
                        _effectsDescriptors[index].Monochrome.Blue = mono.Value.B / 255.0f;
                        break;
                    case VFGPUVideoEffectType.VFGPU_EFFECT_NIGHTVISION:
                        _effectsDescriptors[index].NightVision.Type = NativeMethods.FilterType.NightVision;
                        break;
                    case VFGPUVideoEffectType.VFGPU_EFFECT_OLDMOVIE:
                        _effectsDescriptors[index].OldMovie.Type = NativeMethods.FilterType.OldMovie;
                        break;
                    case VFGPUVideoEffectType.VFGPU_EFFECT_PIXELATE:
                        var pixel = (VFGPUVideoEffectPixelate)effect;

                        // Pixelate uses the centred native filter type; brick counts come from the
                        // effect's X and Y counts.
                        _effectsDescriptors[index].Pixelate.Type = NativeMethods.FilterType.PixelateCentered;
                        _effectsDescriptors[index].Pixelate.BrickCountsX = pixel.PixelCounts.X;
                        _effectsDescriptors[index].Pixelate.BrickCountsY = pixel.PixelCounts.Y;
                        _effectsDescriptors[index].Pixelate.BrickOffset = pixel.BrickOffset;
                        break;
                    case VFGPUVideoEffectType.VFGPU_EFFECT_SATURATION:
                        var sat = (VFGPUVideoEffectSaturation)effect;

                        _effectsDescriptors[index].Saturation.Type = NativeMethods.FilterType.Saturation;
                        _effectsDescriptors[index].Saturation.Amount = sat.Value / 255.0f;
                        break;

                    case VFGPUVideoEffectType.VFGPU_EFFECT_SHARPEN:
                        _effectsDescriptors[index].Sharpen.Type = NativeMethods.FilterType.Sharpen;

                        break;
                    case VFGPUVideoEffectType.VFGPU_EFFECT_CONTOUR:
                        _effectsDescriptors[index].Contour.Type = NativeMethods.FilterType.SimplexContour;
                        break;
                    case VFGPUVideoEffectType.VFGPU_EFFECT_DEINTERLACEBLENDER:
                        _effectsDescriptors[index].DeinterlaceBlend.Type = NativeMethods.FilterType.DeinterlaceBlender;
                        break;
                    case VFGPUVideoEffectType.VFGPU_EFFECT_DDENOISE:
                        _effectsDescriptors[index].Denoise.Type = NativeMethods.FilterType.Denoise;
                        break;
                    default:
                        // An unknown effect type throws; when called from ProcessRGB24 this sets
                        // _exception and stops all further processing.
                        throw new ArgumentOutOfRangeException();
                }

                index++;
            }

            // Example: chroma key plus three effects, one of them disabled, gives index 3 and so
            // _count 3.
            _count = index;
        }

        /// <summary>Processes the specified frame.</summary>
        /// <param name="frame">The frame.</param>
        /// <param name="frameSize">Size of the frame.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        public void ProcessRGB24(IntPtr frame, int frameSize, int width, int height, TimeSpan timestamp)
        {
            // After the first failure, frames pass through unchanged.
            if (_exception)
            {
                return;
            }

            try
            {
                lock (_lock)
                {
                    // Any pending update while chroma key is set, including adding or removing an
                    // effect, frees the background so it is reloaded from the current bitmap
                    // below.
                    if (_chromaKey != null && _updateRequired)
                    {
                        if (_backgroundImage.Data != IntPtr.Zero)
                        {
                            _backgroundImage.Free();
                        }
                    }

                    // A new background forces reinit because Init uses its size. If
                    // BackgroundBitmap is null, no image is loaded and chroma-keyed frames later
                    // return without a transform. A bitmap of another type makes the cast throw,
                    // which disables processing.
                    if (_chromaKey != null && _backgroundImage.Data == IntPtr.Zero && _chromaKey.BackgroundBitmap != null)
                    {
                        _backgroundImage = ImageHelper.BitmapToRAWImage((System.Drawing.Bitmap)(_chromaKey.BackgroundBitmap));
                        _reinitRequired = true;
                    }
                }

                // The native instance is created from the first frame's size and is not recreated
                // when later frames differ, unless ClearDispose has reset the pointer or the
                // chroma-key settings or background image have changed. With chroma
                // key set, Init also uses the background image's size, so that image has to exist
                // before this point.
                lock (_lock)
                {
                    if (_ptr == IntPtr.Zero || _reinitRequired)
                    {
                        _reinitRequired = false;
                        Init(width, height);
                    }

                    // update filters descriptors
                    foreach (var effect in _effects)
                    {
                        if (effect.UpdateRequired)
                        {
                            effect.UpdateRequired = false;
                            _updateRequired = true;
                            break;
                        }
                    }

                    // Descriptors are rebuilt under the lock so that list changes cannot
                    // interleave with the build.
                    if (_updateRequired)
                    {
                        _updateRequired = false;
                        UpdateFilters();
                    }
                }

                // Runs after the lock is released. With no enabled effects and no chroma key,
                // _count is 0 and the frame is left untouched.
                if (_effectsDescriptors == null || _effectsDescriptors.Length == 0 || _count == 0)
                {
                    return;
                }

                if (_chromaKey != null)
                {
                    if (_backgroundImage.Data == IntPtr.Zero)
                    {
                        return;
                    }

                    // The frame pointer is passed as both input and output, so the result
                    // overwrites the caller's buffer; the background image is the second input.
                    NativeMethods.DirectXFilters_TransformHandleDescription2(_ptr, _effectsDescriptors, (uint)_count, frame, _backgroundImage.Data, frame);
                }
                else
                {
                    NativeMethods.DirectXFilters_TransformHandleDescription(_ptr, _effectsDescriptors, (uint)_count, frame, frame);
                }
            }
            catch (Exception e)
            {
                // Turns ProcessRGB24 into a no-op from now on; the error is only logged, so the
                // caller keeps receiving unprocessed frames.
                _exception = true;

                _logger?.Error("Unable to process or initialize DirectX 11 effects or chroma-key. " + e.Message);
                return;
            }
        }

        public void SaveToJSON([System.ComponentModel.Localizable(false)] string jsonFilename)
        {
            // Builds the name from the given path; for example C:\proj\a.xml becomes
            // C:\proj\a_video_effects_gpu_dx11.json, joined with a backslash.
            var fname = Path.GetDirectoryName(jsonFilename) + "\\" + Path.GetFileNameWithoutExtension(jsonFilename) + "_video_effects_gpu_dx11.json";
            if (File.Exists(fname))
            {
                // Deleting first matters because AppendAllText would otherwise add to the old
                // file's contents.
                File.Delete(fname);
            }

            List<string> list = new List<string>();

            foreach (var effect in _effects)
            {
                // Each effect's ToString result is stored as a JSON string, so the file is an
                // indented array of strings. The list is read without the lock.
                list.Add(effect.ToString());
            }

            string result = global::Newtonsoft.Json.JsonConvert.SerializeObject(list, global::Newtonsoft.Json.Formatting.Indented);

            File.AppendAllText(fname, result);
        }
    }
}
