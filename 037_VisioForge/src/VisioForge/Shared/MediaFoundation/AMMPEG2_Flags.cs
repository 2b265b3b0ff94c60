/*
 * Each flag is a distinct power of two mirroring the native AMMPEG2_* defines, so they combine
 * with bitwise OR: for example, DoPanScan | FilmCameraMode gives 0x11.
 */
using MediaFoundation.Misc;

namespace VisioForge.Shared.MediaFoundation
{
    /// <summary>
    /// Based on the AMMPEG2_* defines
    /// </summary>
    [UnmanagedName("AMMPEG2_* defines")]
    [System.Flags()]
    public enum AMMPEG2_Flags
    {
        DoPanScan = 0x1,
        DVDLine21Field1 = 0x2,
        DVDLine21Field2 = 0x4,
        SourceIsLetterboxed = 0x8,
        FilmCameraMode = 0x10,
        LetterboxAnalogOut = 0x20,
        DSS_UserData = 0x40,
        DVB_UserData = 0x80,
        x27MhzTimebase = 0x100,
        WidescreenAnalogOut = 0x200
    }
}
