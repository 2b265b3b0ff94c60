/*
 * Versions start at 0xA and rise by one, so each value is 10 plus the minor digit, e.g. PDFv1_4 is
 * 14; Last aliases PDFv1_6, which is 16.
 */
using Teigha.Runtime;

namespace Teigha.Export_Import
{
    [Wrapper("PDFExportParams::PDFExportVersions")]
    public enum PDFExportVersions
    {
        PDFv1_0 = 0xA,
        PDFv1_1,
        PDFv1_2,
        PDFv1_3,
        PDFv1_4,
        PDFv1_5,
        PDFv1_6,
        Last = PDFv1_6
    }
}
