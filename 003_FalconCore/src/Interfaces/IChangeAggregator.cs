/*
 * Disposable change recorder with ChangeMade and a settable Complete flag.
 */
using System;

namespace Falcon.Core.Interfaces
{
    public interface IChangeAggregator:IDisposable
    {
        void ChangeMade();

        bool Complete { get; set; }
    }
}
