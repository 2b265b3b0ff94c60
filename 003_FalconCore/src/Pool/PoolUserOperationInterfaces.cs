using Falcon.Core.Interfaces;

namespace Falcon.Core.Pool
{
    // The pool tools registered by PoolInstaller and started through StartUserOperation.Create<T>().
    public interface IPoolLinePlaneOperation : IUserOperation
    {
    }

    public interface IPoolPointUserOperation : IUserOperation
    {
    }
}
