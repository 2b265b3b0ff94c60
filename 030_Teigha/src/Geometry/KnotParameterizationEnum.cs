/*
 * Knot parameterizations numbered 0 to 2, with CustomParameterization set apart at 0xf, which is
 * 15.
 */
using Teigha.Runtime;

namespace Teigha.Geometry
{
    [Wrapper("OdGe::SubentType")]
    public enum KnotParameterizationEnum
    {
        Chord = 0,
        SqrtChord = 1,
        Uniform = 2,
        CustomParameterization = 0xf
    }
}
