/*
 * Drives the Saturation shader's single float parameter: the constructor finds its handle, GetData
 * packs an amount as "amount", and SetData unpacks it into the shader and commits the change.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SharpDX.Direct3D9;

using VisioForge.Types;

namespace VisioForge.MediaFramework.DXVideoEffects.DX9.Effects
{
    public class SaturationEffect : ShaderEffect
    {
        public EffectHandle Amount { get; set; }

        public SaturationEffect(Device device)
            : base(device, VFGPUVideoEffectType.Saturation)
        {
            this.Amount = this.DXEffect.GetParameter(null, "Amount");
        }

        public override void SetData(EffectData data)
        {
            // If "amount" appears twice, each write overwrites the previous one, so the last value
            // is kept.
            for (int i = 0; i < data.Data.Count(); i++)
            {
                switch (data.Data[i].Key)
                {
                    case "amount":
                        // Unboxing needs an exact boxed float, as GetData stores; any other
                        // numeric type throws.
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
            
            // For example, GetData(0.5f, true, 0, 1000) yields one entry, ("amount", 0.5f), tagged
            // as Saturation.
            return new EffectData(VFGPUVideoEffectType.Saturation, res.ToArray(), enabled, startTime, stopTime);
        }
    }
}
