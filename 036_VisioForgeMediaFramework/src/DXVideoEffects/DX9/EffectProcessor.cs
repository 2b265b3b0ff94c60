using System;
using System.Collections.Generic;

using Serilog;
using SharpDX.Direct3D9;

using VisioForge.MediaFramework.DXVideoEffects.DX9.Effects;
using VisioForge.Types;

namespace VisioForge.MediaFramework.DXVideoEffects.DX9
{
    /// <summary>
    /// Runs a list of DirectX 9 shader effects over RGB32 frames: the frame goes into a texture, each
    /// active effect draws it into a render texture (ping-pong between two), and the last result is
    /// copied back into the frame.
    /// </summary>
    public class EffectProcessor : IDisposable
    {
        private ILogger _logger;

        private Direct3D _direct3D;

        private Device _device;

        private readonly Dictionary<VFGPUVideoEffectType, ShaderEffect> _effects = new Dictionary<VFGPUVideoEffectType, ShaderEffect>();

        private RenderTexture[] _targets;

        public EffectProcessor(ILogger logger)
        {
            this._logger = logger;
        }

        public void UpdateLogger(ILogger logger)
        {
            this._logger = logger;
        }

        /// <summary>
        /// Creates the device (windowless, software vertex processing).
        /// </summary>
        public void Init()
        {
            if (this._device != null)
            {
                return;
            }

            this._direct3D = new Direct3D();
            var presentParameters = new PresentParameters { Windowed = true, SwapEffect = SwapEffect.Discard, BackBufferWidth = 1, BackBufferHeight = 1 };
            this._device = new Device(this._direct3D, 0, DeviceType.Hardware, IntPtr.Zero, CreateFlags.SoftwareVertexProcessing | CreateFlags.Multithreaded, presentParameters);
        }

        /// <summary>
        /// Applies every enabled effect whose time window holds the timestamp (msec), in list order.
        /// A stop time of 0 or less leaves the window open.
        /// </summary>
        public void ApplyMultipleEffects(DXFrame frame, EffectData[] effects, long timestamp)
        {
            if (frame == null || effects == null)
            {
                return;
            }

            this.Init();

            var active = new List<EffectData>();
            foreach (EffectData data in effects)
            {
                if (data.Enabled && timestamp >= data.StartTime && (data.StopTime <= 0 || timestamp <= data.StopTime))
                {
                    active.Add(data);
                }
            }

            if (active.Count == 0)
            {
                return;
            }

            try
            {
                this.EnsureTargets(frame.Width, frame.Height);

                // Upload: the frame goes into the first texture.
                SharpDX.DataRectangle rect = this._targets[0].Surface.LockRectangle(new SharpDX.Rectangle(0, 0, frame.Width, frame.Height), LockFlags.None);
                RenderTexture.memcpy(rect.DataPointer, frame.Data, (uint)Math.Min(frame.DataSize, rect.Pitch * frame.Height));
                this._targets[0].Surface.UnlockRectangle();

                int source = 0;
                var quad = new[]
                {
                    new CustomVertex.TransformedTextured(-0.5f, -0.5f, 0, 1, 0, 0),
                    new CustomVertex.TransformedTextured(frame.Width - 0.5f, -0.5f, 0, 1, 1, 0),
                    new CustomVertex.TransformedTextured(-0.5f, frame.Height - 0.5f, 0, 1, 0, 1),
                    new CustomVertex.TransformedTextured(frame.Width - 0.5f, frame.Height - 0.5f, 0, 1, 1, 1),
                };

                foreach (EffectData data in active)
                {
                    ShaderEffect effect = this.GetEffect(data.EffectType);
                    int target = 1 - source;

                    effect.SetData(data);
                    this._device.SetRenderTarget(0, this._targets[target].Surface);
                    this._device.SetTexture(0, this._targets[source].Texture);
                    this._device.VertexFormat = CustomVertex.TransformedTextured.Format;
                    this._device.BeginScene();
                    effect.Begin();
                    this._device.DrawUserPrimitives(PrimitiveType.TriangleStrip, 2, quad);
                    effect.End();
                    this._device.EndScene();

                    source = target;
                }

                this._targets[source].GetData(frame);
            }
            catch (Exception e)
            {
                this._logger?.Error(e, "EffectProcessor.ApplyMultipleEffects: " + e.Message);
            }
        }

        public void Dispose()
        {
            foreach (ShaderEffect effect in this._effects.Values)
            {
                effect.Dispose();
            }

            this._effects.Clear();
            this.ReleaseTargets();
            this._device?.Dispose();
            this._device = null;
            this._direct3D?.Dispose();
            this._direct3D = null;
        }

        private void EnsureTargets(int width, int height)
        {
            if (this._targets != null && this._targets[0].Width == width && this._targets[0].Height == height)
            {
                return;
            }

            this.ReleaseTargets();
            this._targets = new[] { new RenderTexture(this._device, width, height), new RenderTexture(this._device, width, height) };
        }

        private void ReleaseTargets()
        {
            if (this._targets == null)
            {
                return;
            }

            foreach (RenderTexture target in this._targets)
            {
                target.Dispose();
            }

            this._targets = null;
        }

        private ShaderEffect GetEffect(VFGPUVideoEffectType type)
        {
            ShaderEffect effect;
            if (this._effects.TryGetValue(type, out effect))
            {
                return effect;
            }

            switch (type)
            {
                case VFGPUVideoEffectType.Denoise: effect = new DenoiseEffect(this._device); break;
                case VFGPUVideoEffectType.Invert: effect = new InvertEffect(this._device); break;
                case VFGPUVideoEffectType.Saturation: effect = new SaturationEffect(this._device); break;
                case VFGPUVideoEffectType.Contrast: effect = new ContrastEffect(this._device); break;
                case VFGPUVideoEffectType.MonoChrome: effect = new MonoChromeEffect(this._device); break;
                case VFGPUVideoEffectType.Brightness: effect = new BrightnessEffect(this._device); break;
                case VFGPUVideoEffectType.Darkness: effect = new DarknessEffect(this._device); break;
                case VFGPUVideoEffectType.Greyscale: effect = new GreyscaleEffect(this._device); break;
                case VFGPUVideoEffectType.OldMovie: effect = new OldMovieEffect(this._device); break;
                case VFGPUVideoEffectType.Pixelate: effect = new PixelateEffect(this._device); break;
                case VFGPUVideoEffectType.Blur: effect = new BlurEffect(this._device); break;
                case VFGPUVideoEffectType.DirectionalBlur: effect = new DirectionalBlurEffect(this._device); break;
                case VFGPUVideoEffectType.Sharpen: effect = new SharpenEffect(this._device); break;
                case VFGPUVideoEffectType.Emboss: effect = new EmbossEffect(this._device); break;
                case VFGPUVideoEffectType.Contour: effect = new ContourEffect(this._device); break;
                case VFGPUVideoEffectType.DeinterlaceBlend: effect = new DeinterlaceBlendEffect(this._device); break;
                case VFGPUVideoEffectType.NightVision: effect = new NightVisionEffect(this._device); break;
                default: throw new ArgumentOutOfRangeException(nameof(type));
            }

            this._effects[type] = effect;
            return effect;
        }
    }
}
