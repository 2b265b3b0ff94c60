// How many of the GPU effects are on (032 VideoEditCore: the licence check of the start names them).
using System.Linq;

namespace VisioForge.MediaFramework.DXVideoEffects
{
    public partial class DXVideoEffectsProcessor11
    {
        public int EnabledEffectsCount => this._effects.Count(e => e.Enabled);
    }
}
