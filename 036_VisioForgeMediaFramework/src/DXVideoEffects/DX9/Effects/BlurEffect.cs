/*
 * Drives the Blur shader's one float parameter: the constructor looks up its handle, GetData packs
 * an amount into an EffectData under the key "amount", and SetData later unpacks that entry into
 * the shader and commits it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SharpDX.Direct3D9;

using VisioForge.Types;

namespace VisioForge.MediaFramework.DXVideoEffects.DX9.Effects
{
    public class BlurEffect : ShaderEffect
    {
        public EffectHandle Amount { get; set; }

        public BlurEffect(Device device)
            : base(device, VFGPUVideoEffectType.Blur)
        {
            // A null parent looks up a top-level parameter; the shader name is "Amount", while the
            // data key is lowercase.
            this.Amount = this.DXEffect.GetParameter(null, "Amount");
        }

        public override void SetData(EffectData data)
        {
            // Keys other than the exact, case-sensitive "amount" are ignored, and if a key
            // repeats, the last value wins.
            for (int i = 0; i < data.Data.Count(); i++)
            {
                string key = data.Data[i].Key;

                switch (key)
                {
                    case "amount":
                        this.DXEffect.SetValue(this.Amount, (float)data.Data[i].Value);
                        break;
                }
            }

            this.DXEffect.CommitChanges();
        }

        public override void Begin()
        {
            base.Begin();
        }

        public static EffectData GetData(float amount, bool enabled, long startTime, long stopTime)
        {
            List<KeyValuePair<string, object>> res = new List<KeyValuePair<string, object>>();
            res.Add(new KeyValuePair<string, object>("amount", amount));

            return new EffectData(VFGPUVideoEffectType.Blur, res.ToArray(), enabled, startTime, stopTime);
        }
    }
}
