// Stands in for DirectShowLib's IAMAudioInputMixer: the mixer calls the media SDK makes on an audio capture filter's
// input line (level, tone, pan, mono, loudness, on/off), with the SDK's HRESULT returns. No capture device is on this
// machine, so no filter here exposes it.
using System.Runtime.InteropServices;

namespace DirectShowLib
{
    [Guid("54C39221-8380-11d0-B3F0-00AA003761C5")]
    public interface IAMAudioInputMixer
    {
        [PreserveSig]
        int put_Enable(bool fEnable);

        [PreserveSig]
        int get_Enable(out bool pfEnable);

        [PreserveSig]
        int put_Mono(bool fMono);

        [PreserveSig]
        int get_Mono(out bool pfMono);

        [PreserveSig]
        int put_MixLevel(double Level);

        [PreserveSig]
        int get_MixLevel(out double pLevel);

        [PreserveSig]
        int put_Pan(double Pan);

        [PreserveSig]
        int get_Pan(out double pPan);

        [PreserveSig]
        int put_Loudness(bool fLoudness);

        [PreserveSig]
        int get_Loudness(out bool pfLoudness);

        [PreserveSig]
        int put_Treble(double Treble);

        [PreserveSig]
        int get_Treble(out double pTreble);

        [PreserveSig]
        int put_Bass(double Bass);

        [PreserveSig]
        int get_Bass(out double pBass);
    }
}
