/*
 * Every public method checks the process's pointer width on each call and forwards its arguments
 * unchanged to either MediaInfoDLLX86 or MediaInfoDLLX64, returning that class's result as is.
 * Pointer width is fixed for the life of a process, so all calls in one process reach the same
 * class, and an IntPtr returned by one call can be passed back into the others.
 */
using System;

namespace VisioForge.VideoFingerPrinting.Sources.MediaInfoNET
{
    /// <summary>
    /// Selects the 32-bit or 64-bit MediaInfo library at run time.
    /// </summary>
    public static class MediaInfoDLL
    {
        /// <summary>
        /// True only when IntPtr.Size is 4 bytes, meaning a 32-bit process; any other size, such as
        /// 8, sends calls to the X64 class.
        /// </summary>
        static bool X86()
        {
            if (System.IntPtr.Size == 4) { return true; } else { return false; }
        }

        public static IntPtr MediaInfo_New()
        {
            if (X86()) { return MediaInfoDLLX86.MediaInfo_New(); } else { return MediaInfoDLLX64.MediaInfo_New(); };
        }

        public static void MediaInfo_Delete(IntPtr Handle)
        {
            if (X86()) { MediaInfoDLLX86.MediaInfo_Delete(Handle); } else { MediaInfoDLLX64.MediaInfo_Delete(Handle); };
        }

        /// <summary>
        /// FileName is taken and handed on by ref, so any value the forwarded call writes back
        /// reaches the caller.
        /// </summary>
        public static UIntPtr MediaInfo_Open(IntPtr Handle, ref string FileName)
        {
            if (X86()) { return MediaInfoDLLX86.MediaInfo_Open(Handle, ref FileName); } else { return MediaInfoDLLX64.MediaInfo_Open(Handle, ref FileName); };
        }

        public static void MediaInfo_Close(IntPtr Handle)
        {
            if (X86()) { MediaInfoDLLX86.MediaInfo_Close(Handle); } else { MediaInfoDLLX64.MediaInfo_Close(Handle); };
        }

        public static IntPtr MediaInfo_Inform(IntPtr Handle, UIntPtr Reserved)
        {
            if (X86()) { return MediaInfoDLLX86.MediaInfo_Inform(Handle, Reserved); } else { return MediaInfoDLLX64.MediaInfo_Inform(Handle, Reserved); };
        }

        public static IntPtr MediaInfo_GetI(IntPtr Handle, UIntPtr StreamKind, UIntPtr StreamNumber, UIntPtr Parameter, UIntPtr KindOfInfo)
        {
            if (X86()) { return MediaInfoDLLX86.MediaInfo_GetI(Handle, StreamKind, StreamNumber, Parameter, KindOfInfo); } else { return MediaInfoDLLX64.MediaInfo_GetI(Handle, StreamKind, StreamNumber, Parameter, KindOfInfo); };
        }

        /// <summary>
        /// Parameter is forwarded by ref, unlike the numeric Parameter of MediaInfo_GetI, which is
        /// a UIntPtr.
        /// </summary>
        public static IntPtr MediaInfo_Get(IntPtr Handle, UIntPtr StreamKind, UIntPtr StreamNumber, ref string Parameter, UIntPtr KindOfInfo, UIntPtr KindOfSearch)
        {
            if (X86()) { return MediaInfoDLLX86.MediaInfo_Get(Handle, StreamKind, StreamNumber, ref Parameter, KindOfInfo, KindOfSearch); } else { return MediaInfoDLLX64.MediaInfo_Get(Handle, StreamKind, StreamNumber, ref Parameter, KindOfInfo, KindOfSearch); };
        }

        /// <summary>
        /// Both Option_ and Value pass through by ref in the same order they arrive.
        /// </summary>
        public static IntPtr MediaInfo_Option(IntPtr Handle, ref string Option_, ref string Value)
        {
            if (X86()) { return MediaInfoDLLX86.MediaInfo_Option(Handle, ref Option_, ref Value); } else { return MediaInfoDLLX64.MediaInfo_Option(Handle, ref Option_, ref Value); };
        }

        public static UIntPtr MediaInfo_State_Get(IntPtr Handle)
        {
            if (X86()) { return MediaInfoDLLX86.MediaInfo_State_Get(Handle); } else { return MediaInfoDLLX64.MediaInfo_State_Get(Handle); };
        }

        /// <summary>
        /// StreamNumber is an IntPtr here, while MediaInfo_GetI and MediaInfo_Get take it as a
        /// UIntPtr; it is passed through without conversion.
        /// </summary>
        public static UIntPtr MediaInfo_Count_Get(IntPtr Handle, UIntPtr StreamKind, IntPtr StreamNumber)
        {
            if (X86()) { return MediaInfoDLLX86.MediaInfo_Count_Get(Handle, StreamKind, StreamNumber); } else { return MediaInfoDLLX64.MediaInfo_Count_Get(Handle, StreamKind, StreamNumber); };
        }
    }
}
