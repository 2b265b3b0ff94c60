/*
 * DWF import outcomes numbered 0 to 4, with Success as 0.
 */
using Teigha.Runtime;

namespace Teigha.Export_Import
{
    public enum DWFImportResult
    {
        Success,
        Fail,
        Bad_password,
        Bad_file,
        Bad_database
    };
}
