using System.Collections.Generic;
using System.Linq;

using SharpDX.Direct3D9;

using VisioForge.Types;

namespace VisioForge.MediaFramework.DXVideoEffects.DX9.Effects
{
    /// <summary>
    /// Gives the frame an old-film look; has no adjustable parameter.
    /// </summary>
    public class OldMovieEffect : ShaderEffect
    {
        public OldMovieEffect(Device device)
            : base(device, VFGPUVideoEffectType.OldMovie)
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

            return new EffectData(VFGPUVideoEffectType.OldMovie, res.ToArray(), enabled, startTime, stopTime);
        }
    }
}
