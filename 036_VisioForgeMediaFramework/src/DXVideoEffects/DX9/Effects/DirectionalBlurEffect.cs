using System.Collections.Generic;
using System.Linq;

using SharpDX.Direct3D9;

using VisioForge.Types;

namespace VisioForge.MediaFramework.DXVideoEffects.DX9.Effects
{
    /// <summary>
    /// Blurs the frame along an angle through the shader's "Angle" and "Amount" parameters.
    /// </summary>
    public class DirectionalBlurEffect : ShaderEffect
    {
        public EffectHandle Angle { get; set; }

        public EffectHandle Amount { get; set; }

        public DirectionalBlurEffect(Device device)
            : base(device, VFGPUVideoEffectType.DirectionalBlur)
        {
            this.Angle = this.DXEffect.GetParameter(null, "Angle");
            this.Amount = this.DXEffect.GetParameter(null, "Amount");
        }

        public override void SetData(EffectData data)
        {
            for (int i = 0; i < data.Data.Count(); i++)
            {
                switch (data.Data[i].Key)
                {
                    case "angle":
                        this.DXEffect.SetValue(this.Angle, (float)data.Data[i].Value);
                        break;
                    case "amount":
                        this.DXEffect.SetValue(this.Amount, (float)data.Data[i].Value);
                        break;
                }
            }

            this.DXEffect.CommitChanges();
        }

        public static EffectData GetData(float angle, float amount, bool enabled, long startTime, long stopTime)
        {
            List<KeyValuePair<string, object>> res = new List<KeyValuePair<string, object>>();
            res.Add(new KeyValuePair<string, object>("angle", angle));
            res.Add(new KeyValuePair<string, object>("amount", amount));

            return new EffectData(VFGPUVideoEffectType.DirectionalBlur, res.ToArray(), enabled, startTime, stopTime);
        }
    }
}
