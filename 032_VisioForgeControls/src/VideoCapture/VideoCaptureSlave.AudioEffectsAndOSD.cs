namespace VisioForge.Controls.VideoCapture
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using DirectShowLib;
    using VisioForge.MediaFramework.AudioEffects;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Types;
    using MediaFoundation.EVR;
    using MediaFoundation.Misc;
    using MediaFoundation;
    using DirectShowLib.DirectX;

    /// <summary>
    /// Video Capture slave control
    /// </summary>
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        /// <summary>
        /// Get Graphic Equalizer band value. Please note, that Graphic Equalizer audio effect should be enabled.
        /// </summary>
        /// <param name="id">Filter's ID</param>
        /// <param name="index">Band's index (from 0 to 9)</param>
        /// <returns>Returns band value (from -12 to 12)</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int Audio_Effects_Equalizer_Band_Get(int id, int index)
        {
            int result;
            try
            {
                // Only the upper bound of id is checked, so a negative id reaches Filters_Get. Any
                // exception yields 0, and since 0 is also a flat band value, callers cannot tell a
                // failure from a real reading.
                if (id >= this.captureAudioEffects.Filters_Count())
                {
                    result = 0;
                }
                else
                {
                    result = this.captureAudioEffects.Filters_Get(id).GetEqualizer_Band(index);
                }
            }
            catch
            {
                return 0;
            }

            return result;
        }

        /// <summary>
        /// Set Graphic Equalizer band value. Please note, that Graphic Equalizer audio effect should be enabled.
        /// </summary>
        /// <param name="id">Filter ID</param>
        /// <param name="index">Band index (from 0 to 9)</param>
        /// <param name="value">Graphic equalizer value (from -12 to 12)</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_Equalizer_Band_Set(int id, int index, int value)
        {
            // The casts below are unchecked in the default context, so out-of-range input wraps
            // instead of failing: index -1 becomes 65535 and value 200 becomes -56.
            try
            {
                // Ids at or above the filter count are ignored silently, and any exception is
                // swallowed; the other effect setters below follow the same rule.
                if (id >= this.captureAudioEffects.Filters_Count())
                {
                    return;
                }

                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).SetEqualizer_Band((ushort)index, (sbyte)value);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Get list of available graphic equalizer presets
        /// </summary>
        /// <returns>List of available graphic equalizer presets</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<string> Audio_Effects_Equalizer_Presets()
        {
            return this.captureAudioEffects.EqualizerPresets;
        }

        /// <summary>
        /// Set current graphic equalizer preset for the specified filter. Please note, that Graphic Equalizer audio effect should be enabled.
        /// </summary>
        /// <param name="id">Filter's ID</param>
        /// <param name="name">Graphic equalizer preset name</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_Equalizer_Preset_Set(int id, string name)
        {
            try
            {
                // Any exception, including one from SetEqualizer_Preset, is swallowed, so the
                // caller gets no sign whether the preset was applied.
                if (id >= this.captureAudioEffects.Filters_Count())
                {
                    return;
                }

                this.captureAudioEffects.Filters_Get(id).SetEqualizer_Preset(name);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Flanger effect
        /// </summary>
        /// <param name="id">Filter ID</param>
        /// <param name="delay">Specifies the delay time (in ms) of the flanging effect. Can set between 0.1 and 4.0 milliseconds</param>
        /// <param name="frequency">Sets the modulation rate of the flanging effect in hertz. This value can range between 0 and 10Hz.</param>
        /// <param name="phaseInvert">false is Use phase-differential (input right = output left), true is Use phase-additive (input right = output right).</param>
        /// <param name="separate">Apply distortion to each channel separately.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_Flanger(int id, float delay, float frequency, bool phaseInvert, bool separate)
        {
            try
            {
                // Each property is set through a fresh Filters_Get call. If one assignment throws,
                // including an InvalidCastException when the filter is not a VFDSPFilter, the
                // earlier ones stay applied and the rest are skipped. The same holds for every
                // setter here that assigns several properties.
                if (id >= this.captureAudioEffects.Filters_Count())
                {
                    return;
                }

                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).Flanger_Delay = delay;
                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).Flanger_Frequency = frequency;
                this.captureAudioEffects.Filters_Get(id).Flanger_PhaseInvert = phaseInvert;
                this.captureAudioEffects.Filters_Get(id).Flanger_Separate = separate;
            }
            catch
            {
            }
        }

        /// <summary>
        /// High-pass sample filter effect
        /// </summary>
        /// <param name="id">Filter ID</param>
        /// <param name="cutOff">Determines the lower bound of frequency-band attenuation. All frequencies above this value are unaffected.</param>
        /// <param name="separate">Apply distortion to each channel separately.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_HighPass(int id, int cutOff, bool separate)
        {
            try
            {
                if (id >= this.captureAudioEffects.Filters_Count())
                {
                    return;
                }

                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).HighPass_CutOff = cutOff;
                this.captureAudioEffects.Filters_Get(id).HighPass_Separate = separate;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Low-pass sample filter effect
        /// </summary>
        /// <param name="id">Filter ID</param>
        /// <param name="cutOff">Determines the upper bound of frequency-band attenuation. All frequencies below this value are unaffected.</param>
        /// <param name="separate">Apply distortion to each channel separately.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_LowPass(int id, int cutOff, bool separate)
        {
            try
            {
                if (id >= this.captureAudioEffects.Filters_Count())
                {
                    return;
                }

                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).LowPass_CutOff = cutOff;
                this.captureAudioEffects.Filters_Get(id).LowPass_Separate = separate;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Notch sample filter effect
        /// </summary>
        /// <param name="id">Filter ID</param>
        /// <param name="cutOff">Determines the center of frequency-band attenuation. All frequencies outside of the attenuated frequencies are unaffected</param>
        /// <param name="separate">Apply distortion to each channel separately.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_Notch(int id, int cutOff, bool separate)
        {
            try
            {
                if (id >= this.captureAudioEffects.Filters_Count())
                {
                    return;
                }

                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).Notch_CutOff = cutOff;
                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).Notch_Separate = separate;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Parametric Equalizer effect
        /// </summary>
        /// <param name="id">Filter ID</param>
        /// <param name="frequency">Specifies the center frequency (in Hz), at which the gain adjustment is applied. Equalizer can support 80.0 - 16000.0Hz.</param>
        /// <param name="gain">Amount (in dB) of gain adjustment to the given frequency. Gain can be set from -15.0 to 15.0 dB.</param>
        /// <param name="q">Defines the center-frequency to cut-off-frequency band ratio - Recommended default: 8. Can be set from 1.0 to 16.0</param>
        /// <param name="separate">Apply distortion to each channel separately.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_ParametricEQ(int id, float frequency, float gain, float q, bool separate)
        {
            try
            {
                if (id >= this.captureAudioEffects.Filters_Count())
                {
                    return;
                }

                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).ParametricEQ_Frequency = frequency;
                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).ParametricEQ_Gain = gain;
                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).ParametricEQ_Q = q;
                this.captureAudioEffects.Filters_Get(id).ParametricEQ_Separate = separate;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Phase Invert effect
        /// </summary>
        /// <param name="id">Filter ID</param>
        /// <param name="invert">Invert phase.</param>
        /// <param name="separate">Apply to each channel separately.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_PhaseInvert(int id, bool invert, bool separate)
        {
            try
            {
                if (id >= this.captureAudioEffects.Filters_Count())
                {
                    return;
                }

                this.captureAudioEffects.Filters_Get(id).PhaseInvert_Invert = invert;
                this.captureAudioEffects.Filters_Get(id).PhaseInvert_Separate = separate;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Phaser effect
        /// </summary>
        /// <param name="id">Filter ID</param>
        /// <param name="depth">Range: 0-255, Default: 16</param>
        /// <param name="dryWetRatio">Range: 0-255</param>
        /// <param name="feedback">Range: 0-255, Default: 128</param>
        /// <param name="frequency">Range: 0.1-10.0 Hz, Default: 0.5Hz</param>
        /// <param name="separate">Apply distortion to each channel separately.</param>
        /// <param name="stages">Range: 2-8</param>
        /// <param name="startPhase">Range: -180.0-180.0, Default: 0</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_Phaser(int id, byte depth, byte dryWetRatio, byte feedback, float frequency, bool separate, byte stages, float startPhase)
        {
            try
            {
                if (id >= this.captureAudioEffects.Filters_Count())
                {
                    return;
                }

                // Arguments go to the filter unchanged. The byte type already limits depth,
                // dry/wet and feedback to 0-255, but stages and the float values are not
                // range-checked here.
                this.captureAudioEffects.Filters_Get(id).Phaser_Depth = depth;
                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).Phaser_DryWetRatio = dryWetRatio;
                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).Phaser_Feedback = feedback;
                this.captureAudioEffects.Filters_Get(id).Phaser_Frequency = frequency;
                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).Phaser_Stages = stages;
                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).Phaser_StartPhase = startPhase;
                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).Phaser_Separate = separate;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Pitch Scale effect
        /// </summary>
        /// <param name="id">Filter ID</param>
        /// <param name="fftSize">FFT size.</param>
        /// <param name="pitch">Range: -12-12, Default: 0 semitone, step 1 semitone.</param>
        /// <param name="quality">Range: 0-3, Default: 0.</param>
        /// <param name="separate">Apply distortion to each channel separately.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_PitchScale(int id, VFFFTSize fftSize, int pitch, byte quality, bool separate)
        {
            try
            {
                if (id >= this.captureAudioEffects.Filters_Count())
                {
                    return;
                }

                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).PitchScale_FFTSize = (DCFFTSize)fftSize;
                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).PitchScale_Pitch = pitch;
                this.captureAudioEffects.Filters_Get(id).PitchScale_Quality = quality;
                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).PitchScale_Separate = separate;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Pitch Shift effect
        /// </summary>
        /// <param name="id">Filter ID</param>
        /// <param name="pitch">Pitch in semitones. Positive or negative integer.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_PitchShift(int id, int pitch)
        {
            try
            {
                if (id >= this.captureAudioEffects.Filters_Count())
                {
                    return;
                }

                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).PitchShift_Pitch = pitch;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Set current audio channel for effects
        /// </summary>
        /// <param name="id">Filter's ID</param>
        /// <param name="channel">Current audio channel</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_SetCurrentChannel(int id, byte channel)
        {
            try
            {
                if (id >= this.captureAudioEffects.Filters_Count())
                {
                    return;
                }

                this.captureAudioEffects.Filters_Get(id).Channel = channel;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Virtual 3D Sound effect
        /// </summary>
        /// <param name="id">Filter ID</param>
        /// <param name="volume">Range: 0-100, Default: 75</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_Sound3D(int id, int volume)
        {
            try
            {
                if (id >= this.captureAudioEffects.Filters_Count())
                {
                    return;
                }

                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).Sound3D_Volume = volume;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Tempo effect
        /// </summary>
        /// <param name="id">Filter ID</param>
        /// <param name="tempo">Set tempo. Range: -95-5000, default: 0.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_Tempo(int id, int tempo)
        {
            try
            {
                if (id >= this.captureAudioEffects.Filters_Count())
                {
                    return;
                }

                // The documented -95 to 5000 range is not enforced here; the value goes to the
                // filter unchanged.
                this.captureAudioEffects.Filters_Get(id).Tempo_Tempo = tempo;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Treble Enhancer effect
        /// </summary>
        /// <param name="id">Filter ID</param>
        /// <param name="frequency">Range: 2000-16000 Hz</param>
        /// <param name="separate">Apply to each channel separately.</param>
        /// <param name="volume">Range: 0-100</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_TrebleEnhancer(int id, int frequency, bool separate, int volume)
        {
            try
            {
                if (id >= this.captureAudioEffects.Filters_Count())
                {
                    return;
                }

                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).TrebleEnhancer_Frequency = frequency;
                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).TrebleEnhancer_Separate = separate;
                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).TrebleEnhancer_Volume = volume;
            }
            catch
            {
            }
        }

        /// <summary>
        /// True Bass effect
        /// </summary>
        /// <param name="id">Filter ID</param>
        /// <param name="frequency">Range: 60-250 Hz</param>
        /// <param name="separate">Apply to each channel separately.</param>
        /// <param name="volume">Range: 0-100</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Audio_Effects_TrueBass(int id, int frequency, bool separate, int volume)
        {
            try
            {
                if (id >= this.captureAudioEffects.Filters_Count())
                {
                    return;
                }

                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).TrueBass_Frequency = frequency;
                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).TrueBass_Separate = separate;
                ((VFDSPFilter)this.captureAudioEffects.Filters_Get(id)).TrueBass_Volume = volume;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Destroy DX9 device
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool OSD_Destroy()
        {
            try
            {
                // Each field is set to null after release, so a repeated call does nothing; false
                // comes back only if a release throws.
                if (this.osdDirect3D != null)
                {
                    Marshal.ReleaseComObject(this.osdDirect3D);
                    this.osdDirect3D = null;
                }

                if (this.osdDirect3DDevice != null)
                {
                    Marshal.ReleaseComObject(this.osdDirect3DDevice);
                    this.osdDirect3DDevice = null;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Create DX9 device
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool OSD_Init()
        {
            try
            {
                this.osdDirect3D = Direct3D.Direct3DCreate9(32);
                if (this.osdDirect3D == null)
                {
                    return false;
                }

                // Returning here leaves osdDirect3D assigned; OSD_Destroy releases it.
                if (this.videoRendererWindow == null)
                {
                    return false;
                }

                // Adapter 0's current display format is used for the back buffer so the windowed
                // device matches the desktop.
                this.osdDisplayMode = default(D3DDISPLAYMODE);
                this.osdDirect3D.GetAdapterDisplayMode(0, out this.osdDisplayMode);

                object pReturnedDeviceInterface;
                // The device presents into the window of videoRendererWindow, whose size OSD_Layers_Apply
                // also uses for layer surfaces.
                this.osdPresentParameters = new D3DPRESENT_PARAMETERS
                {
                    Windowed = true,
                    SwapEffect = D3DSWAPEFFECT.Discard,
                    BackBufferFormat = this.osdDisplayMode.Format,
                    hDeviceWindow = this.videoRendererWindow.Handle
                };
                this.osdDirect3D.CreateDevice(0, DirectShowLib.DirectX.D3DDEVTYPE.Hal, IntPtr.Zero, CreateFlags.SoftwareVertexProcessing, ref this.osdPresentParameters, out pReturnedDeviceInterface);
                // The "as" cast yields null instead of throwing when the returned object is not an
                // IDirect3DDevice9, and the method still returns true.
                this.osdDirect3DDevice = pReturnedDeviceInterface as IDirect3DDevice9;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Set new frame via OSD rendering
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool OSD_Layers_Apply(int id)
        {
            int width;
            int height;
            VFOSDLayer layer;
            Bitmap image;
            Graphics g;
            IVMRMixerBitmap9 mixerBitmap;
            VMR9AlphaBitmap bmp;
            MFVideoAlphaBitmap bmp3;
            object surface;
            try
            {
                if (this.videoRendererWindow == null)
                {
                    return false;
                }

                // Rounds the control size down to even numbers, e.g. 641x481 becomes 640x480, and
                // writes it back so the control, the bitmap below and a newly created surface all
                // share one size.
                width = this.videoRendererWindow.Width / 2 * 2;
                height = this.videoRendererWindow.Height / 2 * 2;
                this.videoRendererWindow.Width = width;
                this.videoRendererWindow.Height = height;

                layer = this.osdLayerList[id];
                // The surface is created only on the first call for a layer and keeps the size the
                // control had then. osdDirect3DDevice must have been set by OSD_Init; if it is null the
                // call throws and the method returns false.
                if (layer.Surface == null)
                {
                    this.osdDirect3DDevice.CreateOffscreenPlainSurface((uint)this.videoRendererWindow.Width, (uint)this.videoRendererWindow.Height, D3DFORMAT.A8R8G8B8, D3DPOOL.SystemMem, out surface, null);
                    layer.Surface = surface as IDirect3DSurface9;
                }

                // The layer bitmap is drawn at its own position and size onto a canvas the size of
                // the control, and the whole canvas is then copied into the layer surface.
                image = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                g = Graphics.FromImage(image);
                g.DrawImage(layer.Bitmap, layer.Left, layer.Top, layer.Width, layer.Height);
                DirectShowLib.DirectX.Direct3D.FillD3DSurfaceFromBitmap((IDirect3DSurface9)layer.Surface, ref image);
                image.Dispose();
                g.Dispose();

                // For any renderer other than these two the surface is filled but not handed to a
                // mixer, and the method still returns true.
                if (this.Video_Renderer == VFVideoRendererInternal.VMR9_AC_Surface)
                {
                    bmp = default(VMR9AlphaBitmap);
                    bmp.dwFlags = VMR9AlphaBitmapFlags.EntireDDS;
                    bmp.hdc = IntPtr.Zero;
                    bmp.pDDS = (IDirect3DSurface9)layer.Surface;
                    bmp.clrSrcKey = Color.GreenYellow.ToArgb();
                    // Transparency is scaled from 0-255 to 0.0-1.0, e.g. 255 gives 1.0 and 128
                    // gives about 0.50.
                    bmp.fAlpha = layer.Transparency / (float)255;
                    // With the EntireDDS flag the whole surface is the source, so this empty
                    // source rectangle is not read.
                    bmp.rSrc = new DsRect(new Rectangle(0, 0, 0, 0));
                    // The destination is normalized to 0-1, so 0,0,1,1 covers the whole video
                    // picture.
                    bmp.rDest.left = 0;
                    bmp.rDest.top = 0;
                    bmp.rDest.right = 1;
                    bmp.rDest.bottom = 1;

                    // Failures in this branch are only logged; the method still returns true.
                    mixerBitmap = this.dsMainScreen.dsMixer as IVMRMixerBitmap9;
                    if (mixerBitmap == null)
                    {
                        _logger.Error(Resources.Resources.Logging_FailureInitializingSurface);
                    }
                    else if (mixerBitmap.SetAlphaBitmap(ref bmp) != 0)
                    {
                        _logger.Error(Resources.Resources.VideoCaptureSlave_OSDLayers_Apply_Anerroroccuredsettingalphabitmap);
                    }
                }
                else if (this.Video_Renderer == VFVideoRendererInternal.EVR_CUSTOM)
                {
                    bmp3 = new MFVideoAlphaBitmap();
                    bmp3.GetBitmapFromDC = false;
                    // With GetBitmapFromDC false the mixer takes the image from this surface, not
                    // from a device context.
                    bmp3.surface = (IDirect3DSurface9)layer.Surface;
                    bmp3.paras = new MFVideoAlphaBitmapParams();
                    bmp3.paras.clrSrcKey = Color.GreenYellow.ToArgb();
                    bmp3.paras.fAlpha = layer.Transparency / (float)255;
                    bmp3.paras.rcSrc = new MFRect(new Rectangle(0, 0, 0, 0));
                    bmp3.paras.dwFilterMode = 1;
                    bmp3.paras.nrcDest = new MFVideoNormalizedRect(0, 0, 1, 1);
                    // Alpha makes fAlpha take effect; EntireDDS makes the whole surface the
                    // source, so rcSrc is not read.
                    bmp3.paras.dwFlags = MFVideoAlphaBitmapFlags.EntireDDS | MFVideoAlphaBitmapFlags.Alpha;

                    // A null dsMFMixerBitmap throws here and the method returns false, while a
                    // nonzero result is only logged and the method returns true.
                    if (this.dsMainScreen.dsMFMixerBitmap.SetAlphaBitmap(bmp3) != 0)
                    {
                        _logger.Error(Resources.Resources.VideoCaptureSlave_OSDLayers_Apply_Anerroroccuredsettingalphabitmap);
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
