/*
 * Flag sets for file kinds and sub-kinds. Single-bit members combine with |; for example, DXF |
 * PNG = 0x2 | 0x8 = 0xA.
 */
using System;

namespace Falcon.Core.Interfaces
{
    [Flags]
    public enum FileType
    {
        Any = 0x00001,
        DXF = 0x00002,
        Job = 0x00004,
        PNG = 0x00008,
        DWG = 0x0010,
        ORD = 0x0020,
        a2020 = 0x40,
        TemplatePro = 0x80,
        Microvellum = 0x100,
        Falcon=0x200,
        Json=0x404
    }

    [Flags]
    public enum FileSubType
    {
        /// <summary>
        /// None is 0, so HasFlag(None) returns true for any value.
        /// </summary>
        None = 0x00000,
        PageImage = 0x00001,
        CameraImage = 0x00002
    }
}
