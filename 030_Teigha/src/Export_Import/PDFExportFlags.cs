/*
 * Export option bits that combine with OR. Default is TTFTextAsGeometry | SHXTextAsGeometry |
 * ZoomToExtentsMode, that is 2 + 4 + 16 = 22, and ZeroFlag 0 clears every option.
 */
using Teigha.Runtime;

namespace Teigha.Export_Import
{
    [Wrapper("PDFExportParams::PDFExportFlags")]
    public enum PDFExportFlags
    {
        EmbededTTF = 1,
        TTFTextAsGeometry = 2,
        SHXTextAsGeometry = 4,
        SimpleGeomOptimization = 8,
        ZoomToExtentsMode = 16,
        EnableLayers = 32,
        IncludeOffLayers = 64,
        Default = (TTFTextAsGeometry | SHXTextAsGeometry | ZoomToExtentsMode),
        ZeroFlag = 0
    }
}
