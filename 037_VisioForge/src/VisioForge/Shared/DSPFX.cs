using System;
using System.Runtime.InteropServices;
using System.Security;
// ReSharper disable UnusedMember.Global

namespace VisioForge.Shared
{
    // The DirectSound effect interfaces (dsound.h) beside IDirectSoundFXWavesReverb and IDirectSoundFXParamEq.
    // Methods are declared in vtable order after IUnknown.

    [ComImport, SuppressUnmanagedCodeSecurity]
    [Guid("d616f352-d622-11ce-aac5-0020af0b99a3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDirectSoundFXGargle
    {
        int SetAllParameters([MarshalAs(UnmanagedType.Struct), In] DSFXGargle pcDsFxGargle);

        int GetAllParameters([MarshalAs(UnmanagedType.Struct), Out] out DSFXGargle pDsFxGargle);
    }

    [ComImport, SuppressUnmanagedCodeSecurity]
    [Guid("880842e3-145f-43e6-a934-a71806e50547")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDirectSoundFXChorus
    {
        int SetAllParameters([MarshalAs(UnmanagedType.Struct), In] DSFXChorus pcDsFxChorus);

        int GetAllParameters([MarshalAs(UnmanagedType.Struct), Out] out DSFXChorus pDsFxChorus);
    }

    [ComImport, SuppressUnmanagedCodeSecurity]
    [Guid("903e9878-2c92-4072-9b2c-ea68f5396783")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDirectSoundFXFlanger
    {
        int SetAllParameters([MarshalAs(UnmanagedType.Struct), In] DSFXFlanger pcDsFxFlanger);

        int GetAllParameters([MarshalAs(UnmanagedType.Struct), Out] out DSFXFlanger pDsFxFlanger);
    }

    [ComImport, SuppressUnmanagedCodeSecurity]
    [Guid("8bd28edf-50db-4e92-a2bd-445488d1ed42")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDirectSoundFXEcho
    {
        int SetAllParameters([MarshalAs(UnmanagedType.Struct), In] DSFXEcho pcDsFxEcho);

        int GetAllParameters([MarshalAs(UnmanagedType.Struct), Out] out DSFXEcho pDsFxEcho);
    }

    [ComImport, SuppressUnmanagedCodeSecurity]
    [Guid("8ecf4326-455f-4d8b-bda9-8d5d3e9e3e0b")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDirectSoundFXDistortion
    {
        int SetAllParameters([MarshalAs(UnmanagedType.Struct), In] DSFXDistortion pcDsFxDistortion);

        int GetAllParameters([MarshalAs(UnmanagedType.Struct), Out] out DSFXDistortion pDsFxDistortion);
    }

    [ComImport, SuppressUnmanagedCodeSecurity]
    [Guid("4bbd1154-62f6-4e2c-a15c-d3b6c417f7a0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDirectSoundFXCompressor
    {
        int SetAllParameters([MarshalAs(UnmanagedType.Struct), In] DSFXCompressor pcDsFxCompressor);

        int GetAllParameters([MarshalAs(UnmanagedType.Struct), Out] out DSFXCompressor pDsFxCompressor);
    }

    [ComImport, SuppressUnmanagedCodeSecurity]
    [Guid("4b166a6a-0d66-43f3-80e3-ee6280dee1a4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDirectSoundFXI3DL2Reverb
    {
        int SetAllParameters([MarshalAs(UnmanagedType.Struct), In] DSFXI3DL2Reverb pcDsFxI3DL2Reverb);

        int GetAllParameters([MarshalAs(UnmanagedType.Struct), Out] out DSFXI3DL2Reverb pDsFxI3DL2Reverb);

        int SetPreset(int dwPreset);

        int GetPreset(out int pdwPreset);

        int SetQuality(int lQuality);

        int GetQuality(out int plQuality);
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DSFXGargle
    {
        public int dwRateHz;

        public int dwWaveShape;
    
        public int WaveShape { get; set; }

        public int RateHz { get; set; }
}

    [StructLayout(LayoutKind.Sequential)]
    public struct DSFXChorus
    {
        public float fWetDryMix;

        public float fDepth;

        public float fFeedback;

        public float fFrequency;

        public int lWaveform;

        public float fDelay;

        public int lPhase;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DSFXFlanger
    {
        public float fWetDryMix;

        public float fDepth;

        public float fFeedback;

        public float fFrequency;

        public int lWaveform;

        public float fDelay;

        public int lPhase;
    
        public float Delay { get; set; }

        public float Feedback { get; set; }

        public float Depth { get; set; }

        public float WetDryMix { get; set; }

        public int Waveform { get; set; }

        public int Phase { get; set; }

        public float Frequency { get; set; }
}

    [StructLayout(LayoutKind.Sequential)]
    public struct DSFXEcho
    {
        public float fWetDryMix;

        public float fFeedback;

        public float fLeftDelay;

        public float fRightDelay;

        public int lPanDelay;
    
        public int PanDelay { get; set; }

        public float RightDelay { get; set; }

        public float LeftDelay { get; set; }

        public float Feedback { get; set; }

        public float WetDryMix { get; set; }
}

    [StructLayout(LayoutKind.Sequential)]
    public struct DSFXDistortion
    {
        public float fGain;

        public float fEdge;

        public float fPostEQCenterFrequency;

        public float fPostEQBandwidth;

        public float fPreLowpassCutoff;
    
        public float PreLowpassCutoff { get; set; }

        public float PostEQBandwidth { get; set; }

        public float PostEQCenterFrequency { get; set; }

        public float Edge { get; set; }

        public float Gain { get; set; }
}

    [StructLayout(LayoutKind.Sequential)]
    public struct DSFXCompressor
    {
        public float fGain;

        public float fAttack;

        public float fRelease;

        public float fThreshold;

        public float fRatio;

        public float fPredelay;
    
        public float Predelay { get; set; }

        public float Ratio { get; set; }

        public float Threshold { get; set; }

        public float Release { get; set; }

        public float Attack { get; set; }

        public float Gain { get; set; }
}

    [StructLayout(LayoutKind.Sequential)]
    public struct DSFXI3DL2Reverb
    {
        public int lRoom;

        public int lRoomHF;

        public float flRoomRolloffFactor;

        public float flDecayTime;

        public float flDecayHFRatio;

        public int lReflections;

        public float flReflectionsDelay;

        public int lReverb;

        public float flReverbDelay;

        public float flDiffusion;

        public float flDensity;

        public float flHFReference;
    
        public float RoomRolloffFactor { get; set; }

        public int RoomHF { get; set; }

        public int Room { get; set; }

        public float ReverbDelay { get; set; }

        public int Reverb { get; set; }

        public float ReflectionsDelay { get; set; }

        public int Reflections { get; set; }

        public float HFReference { get; set; }

        public float Diffusion { get; set; }

        public float Density { get; set; }

        public float DecayTime { get; set; }

        public float DecayHFRatio { get; set; }
}
}
