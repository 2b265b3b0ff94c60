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
    
        public float ReverbTime { get; set; }

        public float ReverbMix { get; set; }

        public float InGain { get; set; }

        public float HighFreqRTRatio { get; set; }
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
    
        public float Gain { get; set; }

        public float Center { get; set; }

        public float Bandwidth { get; set; }
}
}
