using System.Runtime.InteropServices;

namespace VisioForge.Shared
{
    /// <summary>
    /// DirectSound waves reverb parameters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DSFXWavesReverb
    {
        public float fInGain;

        public float fReverbMix;

        public float fReverbTime;

        public float fHighFreqRTRatio;
    }

    /// <summary>
    /// DirectSound parametric equalizer parameters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DSFXParamEq
    {
        public float fCenter;

        public float fBandwidth;

        public float fGain;
    }
}
