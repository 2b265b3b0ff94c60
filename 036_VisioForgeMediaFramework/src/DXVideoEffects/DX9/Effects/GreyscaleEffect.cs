using System.Collections.Generic;
using System.Linq;

using SharpDX.Direct3D9;

using VisioForge.Types;

namespace VisioForge.MediaFramework.DXVideoEffects.DX9.Effects
{
    /// <summary>
    /// Turns the frame to grey; has no adjustable parameter.
    /// </summary>
    public class GreyscaleEffect : ShaderEffect
    {
        public GreyscaleEffect(Device device)
            : base(device, VFGPUVideoEffectType.Greyscale)
        {
        }

        /// <summary>
        /// Nothing to read, since GetData puts no entries in the data.
        /// </summary>
        public override void SetData(EffectData data)
        {
        }

        public static EffectData GetData(bool enabled, long startTime, long stopTime)
        {
            List<KeyValuePair<string, object>> res = new List<KeyValuePair<string, object>>();

            return new EffectData(VFGPUVideoEffectType.Greyscale, res.ToArray(), enabled, startTime, stopTime);
        }
    }
}
