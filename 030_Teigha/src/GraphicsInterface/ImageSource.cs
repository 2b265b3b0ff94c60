/*
 * Image sources: FromDwg 0, FromOleObject 1, FromRender 2.
 */
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    [Wrapper("OdGiViewportGeometry::ImageSource")]
    public enum ImageSource
    {
        FromDwg,
        FromOleObject,
        FromRender
    }
}
