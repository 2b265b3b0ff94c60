namespace Falcon.Core.Geometry.EyeshotConversion
{
    // Point, size and vector conversions named by the ANP, ANS and ANV aliases of the user
    // operations; no conversion is called through them.
    public static class ANPointExtensionMethods
    {
    }

    public static class ANSizeExtensionMethods
    {
    }

    public static class ANVectorExtensionMethods
    {
    }
}
