/*
 * Drives the Brightness shader's single float: GetData stores the amount under "amount", and
 * SetData writes it to the handle found at construction, then commits.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SharpDX.Direct3D9;

using VisioForge.Types;

namespace VisioForge.MediaFramework.DXVideoEffects.DX9.Effects
{
    public class BrightnessEffect : ShaderEffect
    {
        public EffectHandle Amount { get; set; }

        public BrightnessEffect(Device device)
            : base(device, VFGPUVideoEffectType.Brightness)
        {
            this.Amount = this.DXEffect.GetParameter(null, "Amount");
        }

        public override void SetData(EffectData data)
        {
            for (int i = 0; i < data.Data.Count(); i++)
            {
                // Matching is case-sensitive, so "Amount" would be skipped silently.
                switch (data.Data[i].Key)
                {
                    case "amount":
                        // The unboxing cast only accepts a boxed float, as GetData stores; a boxed
                        // double or int throws InvalidCastException.
                        this.DXEffect.SetValue(this.Amount, (float)data.Data[i].Value);
                        break;
                }
            }

            // Runs even when no key matched, so an empty Data array just commits unchanged values.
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
            
            return new EffectData(VFGPUVideoEffectType.Brightness, res.ToArray(), enabled, startTime, stopTime);
        }
    }
}
