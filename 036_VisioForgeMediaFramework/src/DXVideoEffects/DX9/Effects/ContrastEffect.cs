/*
 * Drives the Contrast shader's single float parameter: GetData builds an EffectData holding one
 * "amount" entry, and SetData copies that entry to the shader handle looked up at construction and
 * commits it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SharpDX.Direct3D9;

using VisioForge.Types;

namespace VisioForge.MediaFramework.DXVideoEffects.DX9.Effects
{
    public class ContrastEffect : ShaderEffect
    {
        public EffectHandle Amount { get; set; }

        public ContrastEffect(Device device)
            : base(device, VFGPUVideoEffectType.Contrast)
        {
            // The handle stays valid for this effect's lifetime and is reused on every SetData
            // call.
            this.Amount = this.DXEffect.GetParameter(null, "Amount");
        }

        public override void SetData(EffectData data)
        {
            for (int i = 0; i < data.Data.Count(); i++)
            {
                switch (data.Data[i].Key)
                {
                    case "amount":
                        // A value must be a boxed float; GetData's float argument satisfies this.
                        this.DXEffect.SetValue(this.Amount, (float)data.Data[i].Value);
                        break;
                }
            }

            // Commits so the new value reaches the shader even while a pass is already active.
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

            return new EffectData(VFGPUVideoEffectType.Contrast, res.ToArray(), enabled, startTime, stopTime);
        }
    }
}
