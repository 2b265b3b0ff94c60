/*
 * Forwards a DirectShow filter to MFP.LAV_EnableAllFormats through a public static helper on
 * LAVHelper, adding no logic of its own.
 */
namespace VisioForge.MediaFramework.Helpers
{
    using System.Runtime.CompilerServices;

    using DirectShowLib;

    using VisioForge.Shared.MFP;

    public static partial class LAVHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void EnableAllFormats(IBaseFilter filter)
        {
            MFP.LAV_EnableAllFormats(filter);
        }
    }
}
