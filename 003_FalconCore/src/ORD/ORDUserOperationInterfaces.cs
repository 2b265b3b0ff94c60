using Falcon.Core.Interfaces;

namespace Falcon.Core.ORD
{
    // The ORD tools registered by ORDInstaller and started through StartUserOperation.Create<T>().
    public interface IEnterORDModeUserOperation : IUserOperation
    {
    }

    public interface IAddWallsUserOperation : IUserOperation
    {
    }

    public interface IContinueWallsUserOperation : IUserOperation
    {
    }

    public interface IAddWindowsUserOperation : IUserOperation
    {
    }

    public interface IAddDoorsUserOperation : IUserOperation
    {
    }

    public interface IAddPowerOutletUserOperation : IUserOperation
    {
    }

    public interface IAddPowerSwitchUserOperation : IUserOperation
    {
    }

    public interface IAddPhoneLineUserOperation : IUserOperation
    {
    }

    public interface IAddPipeLineLineUserOperation : IUserOperation
    {
    }
}
