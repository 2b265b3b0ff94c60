/*
 * Passes an emboss strength and width from the effect pipeline into the shader held by the base
 * class. GetData packs both floats into an EffectData under the keys "amount" and "width". SetData
 * later walks those pairs, matches each key and writes its value through a parameter handle looked
 * up once in the constructor, then commits the changes. Keys other than these two are skipped.
 */
using SharpDX.Direct3D9;
using System;
using System.Collections.Generic;
using System.Linq;
using VisioForge.Types;
using System.Runtime.CompilerServices;

namespace VisioForge.MediaFramework.DXVideoEffects.DX9.Effects
{
    public class EmbossEffect : ShaderEffect
    {
        private EffectHandle parameter_Amount;
        private EffectHandle parameter_Width;
        public EffectHandle Amount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.parameter_Amount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.parameter_Amount = value;
            }
        }

        public EffectHandle Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.parameter_Width;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.parameter_Width = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EmbossEffect(Device device) : base(device, VFGPUVideoEffectType.Emboss)
        {
            // A null parent handle looks up top-level shader parameters by name, so these two
            // strings must match the names the shader declares.
            this.parameter_Amount = this.HLSL.GetParameter(null, "Amount");
            this.parameter_Width = this.HLSL.GetParameter(null, "Width");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetData(EffectData data)
        {
            // Each pair is handled on its own, so a list with only one of the keys updates only
            // that parameter, and a repeated key leaves its last value in the shader.
            for (int index = 0; index < data.Data.Count<KeyValuePair<string, object>>(); index++)
            {
                switch (data.Data[index].Key)
                {
                    case "amount":
                        // Unboxing the object as float works only if a float was boxed, as GetData
                        // does. A boxed double or int here throws an InvalidCastException.
                        this.HLSL.SetValue(this.Amount, (float) data.Data[index].Value);
                        break;
                    case "width":
                        this.HLSL.SetValue(this.Width, (float) data.Data[index].Value);
                        break;
                }
            }
            // Commits once after every value is set, so the shader takes them all together.
            this.HLSL.CommitChanges();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Begin()
        {
            base.Begin();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EffectData GetData(float amount, float width, bool enabled, long startTime, long stopTime)
        {
            List<KeyValuePair<string, object>> data = new List<KeyValuePair<string, object>>();
            data.Add(new KeyValuePair<string, object>("amount", amount));
            data.Add(new KeyValuePair<string, object>("width", width));
            // ToArray turns the list into a fixed array with the pair order set above.
            return new EffectData(VFGPUVideoEffectType.Emboss, data.ToArray(), enabled, startTime, stopTime);
        }
    }
}
