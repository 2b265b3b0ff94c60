/*
 * Flag enum where ShadowsCastAndReceive is 0 and ShadowsIgnore 3 equals ShadowsDoesNotCast 1 |
 * ShadowsDoesNotReceive 2.
 */
using System;
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    [Wrapper("OdGiSubEntityTraits::ShadowFlags")]
    [Flags]
    public enum ShadowFlags
    {
        ShadowsCastAndReceive,
        ShadowsDoesNotCast,
        ShadowsDoesNotReceive,
        ShadowsIgnore
    }
}
