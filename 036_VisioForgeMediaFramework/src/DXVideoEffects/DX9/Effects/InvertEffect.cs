using System.Collections.Generic;
using System.Linq;

using SharpDX.Direct3D9;

using VisioForge.Types;

namespace VisioForge.MediaFramework.DXVideoEffects.DX9.Effects
{
    /// <summary>
    /// Inverts the colours of the frame; has no adjustable parameter.
    /// </summary>
    public class InvertEffect : ShaderEffect
    {
        public InvertEffect(Device device)
            : base(device, VFGPUVideoEffectType.Invert)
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

            return new EffectData(VFGPUVideoEffectType.Invert, res.ToArray(), enabled, startTime, stopTime);
        }
    }
}
