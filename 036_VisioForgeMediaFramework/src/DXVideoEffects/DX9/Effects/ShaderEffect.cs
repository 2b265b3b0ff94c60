using System;
using System.IO;

using SharpDX.Direct3D9;

using VisioForge.Types;

namespace VisioForge.MediaFramework.DXVideoEffects.DX9.Effects
{
    /// <summary>
    /// Base of the DirectX 9 effects: holds the device and the compiled effect (HLSL) of one effect type.
    /// Derived effects read their parameter handles from it, set values in SetData and draw between
    /// Begin and End.
    /// </summary>
    public abstract class ShaderEffect : IDisposable
    {
        private bool _inPass;

        protected ShaderEffect(Device device, VFGPUVideoEffectType effectType)
        {
            this.Device = device;
            this.EffectType = effectType;
            this.DXEffect = Effect.FromString(device, LoadShaderSource(effectType), ShaderFlags.None);
            this.DXEffect.Technique = this.DXEffect.GetTechnique(0);
        }

        public Device Device { get; private set; }

        public VFGPUVideoEffectType EffectType { get; private set; }

        /// <summary>
        /// The effect of this shader.
        /// </summary>
        public Effect DXEffect { get; private set; }

        /// <summary>
        /// The same effect, as the Width/Height effects name it.
        /// </summary>
        public Effect VideoShader => this.DXEffect;

        /// <summary>
        /// The same effect, as the emboss effect names it.
        /// </summary>
        public Effect HLSL => this.DXEffect;

        /// <summary>
        /// Applies the values of one effect entry to the shader parameters.
        /// </summary>
        public abstract void SetData(EffectData data);

        /// <summary>
        /// Starts the effect's technique and its first pass.
        /// </summary>
        public virtual void Begin()
        {
            this.DXEffect.Begin(FX.None);
            this.DXEffect.BeginPass(0);
            this._inPass = true;
        }

        /// <summary>
        /// Ends the pass and the technique started by Begin.
        /// </summary>
        public virtual void End()
        {
            if (!this._inPass)
            {
                return;
            }

            this.DXEffect.EndPass();
            this.DXEffect.End();
            this._inPass = false;
        }

        public void Dispose()
        {
            this.DXEffect?.Dispose();
            this.DXEffect = null;
        }

        /// <summary>
        /// Reads the HLSL source of an effect type from the assembly resources (Shaders/[type].fx); empty when absent.
        /// </summary>
        private static string LoadShaderSource(VFGPUVideoEffectType effectType)
        {
            var assembly = typeof(ShaderEffect).Assembly;
            using (Stream stream = assembly.GetManifestResourceStream("VisioForge.MediaFramework.DXVideoEffects.DX9.Shaders." + effectType + ".fx"))
            {
                if (stream == null)
                {
                    return string.Empty;
                }

                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
