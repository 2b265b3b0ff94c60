/*
 * Imports a DXF file by name and returns an ImportAutoCadResult.
 */
using Falcon.Core.Events;

namespace Falcon.Core.Interfaces
{
    public interface IOpenFromAutoCad
    {
        ImportAutoCadResult OpenFromDxf(string fileName);
    }
}
