using System.Collections.Generic;
using System.Linq;

using SharpDX.Direct3D9;

using VisioForge.Types;

namespace VisioForge.MediaFramework.DXVideoEffects.DX9.Effects
{
    /// <summary>
    /// Reduces the frame to one colour through the shader's "Amount" parameter, set from the "amount" entry.
    /// </summary>
    public class MonoChromeEffect : ShaderEffect
    {
        public EffectHandle Amount { get; set; }

        public MonoChromeEffect(Device device)
            : base(device, VFGPUVideoEffectType.MonoChrome)
        {
            this.Amount = this.DXEffect.GetParameter(null, "Amount");
        }

        public override void SetData(EffectData data)
        {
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

        public static EffectData GetData(float amount, bool enabled, long startTime, long stopTime)
        {
            List<KeyValuePair<string, object>> res = new List<KeyValuePair<string, object>>();
            res.Add(new KeyValuePair<string, object>("amount", amount));

            return new EffectData(VFGPUVideoEffectType.MonoChrome, res.ToArray(), enabled, startTime, stopTime);
        }
    }
}
