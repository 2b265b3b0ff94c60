/*
 * Declares entry points in the native VisioForge_MFP.dll that apply a parameter set to a
 * DirectSound audio effect, one function for each of nine effect types. Each call takes the
 * effect's interface and its matching parameter value, and hands back the native int result
 * unchanged; nothing here checks or translates it.
 */
using VisioForge.Shared;
using System.Runtime.InteropServices;

namespace VisioForge.MediaFramework.DSP.DirectSound
{
    /// <summary>
    /// Holds no state; each member is an extern stub bound at its first call, so a missing DLL or
    /// entry point shows up as an exception only when that method is first invoked.
    /// </summary>
    public static class UnmanagedDS86
    {
        # region Direct Sound

        /// <summary>
        /// StdCall must match the native export's calling convention or the stack is left
        /// unbalanced; CharSet.Unicode affects only string marshaling and entry-point name lookup.
        /// </summary>
        [DllImport("VisioForge_MFP.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int DirectSoundEchoSet(IDirectSoundFXEcho intf, DSFXEcho param);

        [DllImport("VisioForge_MFP.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int DirectSoundChorusSet(IDirectSoundFXChorus intf, DSFXChorus param);

        [DllImport("VisioForge_MFP.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int DirectSoundCompressorSet(IDirectSoundFXCompressor intf, DSFXCompressor param);

        [DllImport("VisioForge_MFP.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int DirectSoundDistortionSet(IDirectSoundFXDistortion intf, DSFXDistortion param);

        [DllImport("VisioForge_MFP.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int DirectSoundFlangerSet(IDirectSoundFXFlanger intf, DSFXFlanger param);

        [DllImport("VisioForge_MFP.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int DirectSoundGargleSet(IDirectSoundFXGargle intf, DSFXGargle param);

        [DllImport("VisioForge_MFP.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int DirectSoundI3DL2ReverbSet(IDirectSoundFXI3DL2Reverb intf, DSFXI3DL2Reverb param);

        [DllImport("VisioForge_MFP.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int DirectSoundParamEQSet(IDirectSoundFXParamEq intf, DSFXParamEq param);

        /// <summary>
        /// Like the other declarations, this one leaves callers to decide what a nonzero result
        /// means.
        /// </summary>
        [DllImport("VisioForge_MFP.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int DirectSoundWavesReverbSet(IDirectSoundFXWavesReverb intf, DSFXWavesReverb param);
        #endregion
    }
}
