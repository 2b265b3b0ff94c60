/*
 * Seven render modes numbered 0 to 6. Each WithWireframe mode is two above its plain shaded mode,
 * e.g. FlatShaded 3 and FlatShadedWithWireframe 5.
 */
using Teigha.Runtime;

namespace Teigha.DatabaseServices
{
    [Wrapper("OdDb::RenderMode")]
    public enum ViewTableRecordRenderMode
    {
        Optimized2D = 0,
        Wireframe = 1,
        HiddenLine = 2,
        FlatShaded = 3,
        GouraudShaded = 4,
        FlatShadedWithWireframe = 5,
        GouraudShadedWithWireframe = 6
    }
}
