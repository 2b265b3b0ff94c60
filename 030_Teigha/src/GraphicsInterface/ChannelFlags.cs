/*
 * Flag bits from 0x01 to 0x40; UseAll 0x7F is all seven bits ORed together, and None is 0.
 */
using System;

namespace Teigha.GraphicsInterface
{
    [Flags]
    public enum ChannelFlags
    {
        None = 0x0000,
        UseDiffuse = 0x0001,
        UseSpecular = 0x0002,
        UseReflection = 0x0004,
        UseOpacity = 0x0008,
        UseBump = 0x0010,
        UseRefraction = 0x0020,
        UseNormalMap = 0x0040,
        UseAll = 0x007F
    }
}
