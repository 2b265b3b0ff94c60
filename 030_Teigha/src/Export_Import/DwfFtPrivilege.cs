/*
 * Font privilege levels from 1 to 4; 0 has no name and is the default.
 */
using Teigha.Runtime;

namespace Teigha.Export_Import
{
    [Wrapper("DwfPageData::FontResource::Request")]
    public enum DwfFtPrivilege
    {
        PreviewPrint = 1,
        Editable = 2,
        Installable = 3,
        Non_Embedding = 4
    }
}
