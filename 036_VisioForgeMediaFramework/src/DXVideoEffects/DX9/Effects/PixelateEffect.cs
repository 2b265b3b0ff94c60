using System.Collections.Generic;
using System.Linq;

using SharpDX.Direct3D9;

using VisioForge.Types;

namespace VisioForge.MediaFramework.DXVideoEffects.DX9.Effects
{
    /// <summary>
    /// Pixelates the frame through the shader's "PixelCounts" and "BrickOffset" parameters.
    /// </summary>
    public class PixelateEffect : ShaderEffect
    {
        public EffectHandle PixelCounts { get; set; }

        public EffectHandle BrickOffset { get; set; }

        public PixelateEffect(Device device)
            : base(device, VFGPUVideoEffectType.Pixelate)
        {
            this.PixelCounts = this.DXEffect.GetParameter(null, "PixelCounts");
            this.BrickOffset = this.DXEffect.GetParameter(null, "BrickOffset");
        }

        public override void SetData(EffectData data)
        {
            for (int i = 0; i < data.Data.Count(); i++)
            {
                switch (data.Data[i].Key)
                {
                    case "pixelcounts":
                        this.DXEffect.SetValue(this.PixelCounts, (float)data.Data[i].Value);
                        break;
                    case "brickoffset":
                        this.DXEffect.SetValue(this.BrickOffset, (float)data.Data[i].Value);
                        break;
                }
            }

            this.DXEffect.CommitChanges();
        }

        public static EffectData GetData(float pixelcounts, float brickoffset, bool enabled, long startTime, long stopTime)
        {
            List<KeyValuePair<string, object>> res = new List<KeyValuePair<string, object>>();
            res.Add(new KeyValuePair<string, object>("pixelcounts", pixelcounts));
            res.Add(new KeyValuePair<string, object>("brickoffset", brickoffset));

            return new EffectData(VFGPUVideoEffectType.Pixelate, res.ToArray(), enabled, startTime, stopTime);
        }
    }
}
