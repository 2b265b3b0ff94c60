/*
 * Named views with implicit values in declaration order: the nine plain views run 0 to 8, the 24
 * single-suffix vc members run 9 to 32, and the eight two-suffix vc members run 33 to 40.
 */
namespace Falcon.Core.Entities
{
    public enum ViewType
    {
        Front,
        Right,
        Rear,
        Left,
        Top,
        Bottom,
        Isometric,
        Dimetric,
        Trimetric,
        /// <summary>
        /// Value 9. Each face group has four members in Bottom, Right, Top, Left order, so
        /// vcRightFaceBottom is 13.
        /// </summary>
        vcFrontFaceBottom,
        vcFrontFaceRight,
        vcFrontFaceTop,
        vcFrontFaceLeft,
        vcRightFaceBottom,
        vcRightFaceRight,
        vcRightFaceTop,
        vcRightFaceLeft,
        vcBackFaceBottom,
        vcBackFaceRight,
        vcBackFaceTop,
        vcBackFaceLeft,
        vcLeftFaceBottom,
        vcLeftFaceRight,
        vcLeftFaceTop,
        vcLeftFaceLeft,
        vcBottomFaceBottom,
        vcBottomFaceRight,
        vcBottomFaceTop,
        vcBottomFaceLeft,
        vcTopFaceBottom,
        vcTopFaceRight,
        vcTopFaceTop,
        vcTopFaceLeft,
        /// <summary>
        /// Value 33; only the Front and Back faces have these four-member groups.
        /// </summary>
        vcFrontFaceBottomLeft,
        vcFrontFaceBottomRight,
        vcFrontFaceTopLeft,
        vcFrontFaceTopRight,
        vcBackFaceBottomLeft,
        vcBackFaceBottomRight,
        vcBackFaceTopLeft,
        vcBackFaceTopRight
    }
}
