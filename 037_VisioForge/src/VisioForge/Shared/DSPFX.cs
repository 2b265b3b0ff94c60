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
        [PreserveSig]
        int SetAllParameters([MarshalAs(UnmanagedType.Struct), In] DSFXGargle pcDsFxGargle);

        [PreserveSig]
        int GetAllParameters([MarshalAs(UnmanagedType.Struct), Out] out DSFXGargle pDsFxGargle);
    }

    [ComImport, SuppressUnmanagedCodeSecurity]
    [Guid("880842e3-145f-43e6-a934-a71806e50547")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDirectSoundFXChorus
    {
        [PreserveSig]
        int SetAllParameters([MarshalAs(UnmanagedType.Struct), In] DSFXChorus pcDsFxChorus);

        [PreserveSig]
        int GetAllParameters([MarshalAs(UnmanagedType.Struct), Out] out DSFXChorus pDsFxChorus);
    }

    [ComImport, SuppressUnmanagedCodeSecurity]
    [Guid("903e9878-2c92-4072-9b2c-ea68f5396783")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDirectSoundFXFlanger
    {
        [PreserveSig]
        int SetAllParameters([MarshalAs(UnmanagedType.Struct), In] DSFXFlanger pcDsFxFlanger);

        [PreserveSig]
        int GetAllParameters([MarshalAs(UnmanagedType.Struct), Out] out DSFXFlanger pDsFxFlanger);
    }

    [ComImport, SuppressUnmanagedCodeSecurity]
    [Guid("8bd28edf-50db-4e92-a2bd-445488d1ed42")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDirectSoundFXEcho
    {
        [PreserveSig]
        int SetAllParameters([MarshalAs(UnmanagedType.Struct), In] DSFXEcho pcDsFxEcho);

        [PreserveSig]
        int GetAllParameters([MarshalAs(UnmanagedType.Struct), Out] out DSFXEcho pDsFxEcho);
    }

    [ComImport, SuppressUnmanagedCodeSecurity]
    [Guid("8ecf4326-455f-4d8b-bda9-8d5d3e9e3e0b")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDirectSoundFXDistortion
    {
        [PreserveSig]
        int SetAllParameters([MarshalAs(UnmanagedType.Struct), In] DSFXDistortion pcDsFxDistortion);

        [PreserveSig]
        int GetAllParameters([MarshalAs(UnmanagedType.Struct), Out] out DSFXDistortion pDsFxDistortion);
    }

    [ComImport, SuppressUnmanagedCodeSecurity]
    [Guid("4bbd1154-62f6-4e2c-a15c-d3b6c417f7a0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDirectSoundFXCompressor
    {
        [PreserveSig]
        int SetAllParameters([MarshalAs(UnmanagedType.Struct), In] DSFXCompressor pcDsFxCompressor);

        [PreserveSig]
        int GetAllParameters([MarshalAs(UnmanagedType.Struct), Out] out DSFXCompressor pDsFxCompressor);
    }

    [ComImport, SuppressUnmanagedCodeSecurity]
    [Guid("4b166a6a-0d66-43f3-80e3-ee6280dee1a4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDirectSoundFXI3DL2Reverb
    {
        [PreserveSig]
        int SetAllParameters([MarshalAs(UnmanagedType.Struct), In] DSFXI3DL2Reverb pcDsFxI3DL2Reverb);

        [PreserveSig]
        int GetAllParameters([MarshalAs(UnmanagedType.Struct), Out] out DSFXI3DL2Reverb pDsFxI3DL2Reverb);

        [PreserveSig]
        int SetPreset(int dwPreset);

        [PreserveSig]
        int GetPreset(out int pdwPreset);

        [PreserveSig]
        int SetQuality(int lQuality);

        [PreserveSig]
        int GetQuality(out int plQuality);
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DSFXGargle
    {
        public int dwRateHz;

        public int dwWaveShape;
    
        public int WaveShape { get => dwWaveShape; set => dwWaveShape = value; }

        public int RateHz { get => dwRateHz; set => dwRateHz = value; }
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
    
        public float Delay { get => fDelay; set => fDelay = value; }

        public float Feedback { get => fFeedback; set => fFeedback = value; }

        public float Depth { get => fDepth; set => fDepth = value; }

        public float WetDryMix { get => fWetDryMix; set => fWetDryMix = value; }

        public int Waveform { get => lWaveform; set => lWaveform = value; }

        public int Phase { get => lPhase; set => lPhase = value; }

        public float Frequency { get => fFrequency; set => fFrequency = value; }
}

    [StructLayout(LayoutKind.Sequential)]
    public struct DSFXEcho
    {
        public float fWetDryMix;

        public float fFeedback;

        public float fLeftDelay;

        public float fRightDelay;

        public int lPanDelay;
    
        public int PanDelay { get => lPanDelay; set => lPanDelay = value; }

        public float RightDelay { get => fRightDelay; set => fRightDelay = value; }

        public float LeftDelay { get => fLeftDelay; set => fLeftDelay = value; }

        public float Feedback { get => fFeedback; set => fFeedback = value; }

        public float WetDryMix { get => fWetDryMix; set => fWetDryMix = value; }
}

    [StructLayout(LayoutKind.Sequential)]
    public struct DSFXDistortion
    {
        public float fGain;

        public float fEdge;

        public float fPostEQCenterFrequency;

        public float fPostEQBandwidth;

        public float fPreLowpassCutoff;
    
        public float PreLowpassCutoff { get => fPreLowpassCutoff; set => fPreLowpassCutoff = value; }

        public float PostEQBandwidth { get => fPostEQBandwidth; set => fPostEQBandwidth = value; }

        public float PostEQCenterFrequency { get => fPostEQCenterFrequency; set => fPostEQCenterFrequency = value; }

        public float Edge { get => fEdge; set => fEdge = value; }

        public float Gain { get => fGain; set => fGain = value; }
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
    
        public float Predelay { get => fPredelay; set => fPredelay = value; }

        public float Ratio { get => fRatio; set => fRatio = value; }

        public float Threshold { get => fThreshold; set => fThreshold = value; }

        public float Release { get => fRelease; set => fRelease = value; }

        public float Attack { get => fAttack; set => fAttack = value; }

        public float Gain { get => fGain; set => fGain = value; }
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
    
        public float RoomRolloffFactor { get => flRoomRolloffFactor; set => flRoomRolloffFactor = value; }

        public int RoomHF { get => lRoomHF; set => lRoomHF = value; }

        public int Room { get => lRoom; set => lRoom = value; }

        public float ReverbDelay { get => flReverbDelay; set => flReverbDelay = value; }

        public int Reverb { get => lReverb; set => lReverb = value; }

        public float ReflectionsDelay { get => flReflectionsDelay; set => flReflectionsDelay = value; }

        public int Reflections { get => lReflections; set => lReflections = value; }

        public float HFReference { get => flHFReference; set => flHFReference = value; }

        public float Diffusion { get => flDiffusion; set => flDiffusion = value; }

        public float Density { get => flDensity; set => flDensity = value; }

        public float DecayTime { get => flDecayTime; set => flDecayTime = value; }

        public float DecayHFRatio { get => flDecayHFRatio; set => flDecayHFRatio = value; }
}
}
