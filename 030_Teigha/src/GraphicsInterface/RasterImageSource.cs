/*
 * Image source codes with aliases: FromDwg and FromFile are both 0, and FromOleObject and
 * FromPdfUnderlay are both 1, so each pair compares equal.
 */
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    [Wrapper("OdGiRasterImage::ImageSource")]
    public enum RasterImageSource
    {
        FromDwg = 0,
        FromFile = 0,
        FromOleObject = 1,
        FromRender = 2,
        FromImageBGRA32 = 11,
        FromUnderlay = 10,
        FromPdfUnderlay = 1,

        /// <summary>
        /// UndefinedSource is -1, apart from every other code.
        /// </summary>
        UndefinedSource = -1
    }
}
