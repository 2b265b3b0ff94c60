/*
 * Drives the Darkness shader's single float parameter: GetData turns an amount and timing into an
 * EffectData, and SetData later writes its "amount" entry to the shader and commits.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SharpDX.Direct3D9;

using VisioForge.Types;

namespace VisioForge.MediaFramework.DXVideoEffects.DX9.Effects
{
    public class DarknessEffect : ShaderEffect
    {
        public EffectHandle Amount { get; set; }

        public DarknessEffect(Device device)
            : base(device, VFGPUVideoEffectType.Darkness)
        {
            this.Amount = this.DXEffect.GetParameter(null, "Amount");
        }

        public override void SetData(EffectData data)
        {
            // Unknown keys fall through the switch unchanged; an empty Data array sets nothing.
            for (int i = 0; i < data.Data.Count(); i++)
            {
                switch (data.Data[i].Key)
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

            // The type tag must match the effect so the data is routed to a DarknessEffect; the
            // start and stop times pass through unchanged.
            return new EffectData(VFGPUVideoEffectType.Darkness, res.ToArray(), enabled, startTime, stopTime);
        }
    }
}
