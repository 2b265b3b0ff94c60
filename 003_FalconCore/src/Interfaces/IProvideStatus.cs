/*
 * Status provider giving current attributes, with UpdateStatus taking an optional duration in
 * milliseconds.
 */
using Falcon.Core.Entities;

namespace Falcon.Core.Interfaces
{
    public interface IProvideStatus : IProvider
    {
        StatusAttributes GetStatusAttributes();

        void UpdateStatus(string status);

        void UpdateStatus(string status, int miliseconds);
    }
}
