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
    
        public float ReverbTime { get => fReverbTime; set => fReverbTime = value; }

        public float ReverbMix { get => fReverbMix; set => fReverbMix = value; }

        public float InGain { get => fInGain; set => fInGain = value; }

        public float HighFreqRTRatio { get => fHighFreqRTRatio; set => fHighFreqRTRatio = value; }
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
    
        public float Gain { get => fGain; set => fGain = value; }

        public float Center { get => fCenter; set => fCenter = value; }

        public float Bandwidth { get => fBandwidth; set => fBandwidth = value; }
}
}
