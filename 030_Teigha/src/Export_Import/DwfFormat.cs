/*
 * Four DWF output formats numbered 0 to 3, with COMPRESSED_BINARY as 0.
 */
using Teigha.Runtime;

namespace Teigha.Export_Import
{
    [Wrapper("DW_FORMAT")]
    public enum DwfFormat
    {
        COMPRESSED_BINARY,
        UNCOMPRESSED_BINARY,
        ASCII,
        XPS
    };
}
