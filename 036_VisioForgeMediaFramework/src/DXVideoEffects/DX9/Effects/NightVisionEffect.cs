/*
 * Wraps the NightVision shader, which takes no parameters, so its data carries only the type tag,
 * the enabled flag and timing.
 */
using System.Collections.Generic;
using System.Linq;

using SharpDX.Direct3D9;

using VisioForge.Types;

namespace VisioForge.MediaFramework.DXVideoEffects.DX9.Effects
{
    public class NightVisionEffect : ShaderEffect
    {
        public NightVisionEffect(Device device)
            : base(device, VFGPUVideoEffectType.NightVision)
        {
        }

        /// <summary>
        /// Ignores any entries in the data, since there is no shader value to set.
        /// </summary>
        public override void SetData(EffectData data)
        {
        }

        public static EffectData GetData(bool enabled, long startTime, long stopTime)
        {
            List<KeyValuePair<string, object>> res = new List<KeyValuePair<string, object>>();

            // Passes an empty array, as the effect has no settings.
            return new EffectData(VFGPUVideoEffectType.NightVision, res.ToArray(), enabled, startTime, stopTime);
        }
    }
}
