
namespace Falcon.Core.Interfaces
{
    // The drawing tools an activity starts through StartUserOperation.Create<T>(); each is resolved from the container.
    public interface IAddTextUserOperation : IUserOperation
    {
    }

    public interface IChangePointUserOperation : IUserOperation
    {
    }

    public interface ICombinePages : IUserOperation
    {
    }

    public interface IConnectPointToPlaneUserOperation : IUserOperation
    {
    }

    public interface ICreateHeatMapOperation : IUserOperation
    {
    }

    public interface IDimensionUserOperation : IUserOperation
    {
    }

    public interface IDistanceUserOperation : IUserOperation
    {
    }

    public interface IDrawEntityUserOperation : IUserOperation
    {
    }

    public interface IEmailDeveloperUserOperation : IUserOperation
    {
    }

    public interface IEraseUserOperation : IUserOperation
    {
    }

    public interface ISetPlaneUserOperation : IUserOperation
    {
    }

    public interface IExtendUserOperation : IUserOperation
    {
    }

    public interface IFilletUserOperation : IUserOperation
    {
    }

    public interface IImportDXFUserOperation : IUserOperation
    {
    }

    public interface IIntersectPlaneOperation : IUserOperation
    {
    }

    public interface ILaserScanUserOperation : IUserOperation
    {
    }

    public interface IMirrorDrawingUserOperation : IUserOperation
    {
    }

    public interface IObjectInfoUserOperation : IUserOperation
    {
    }

    public interface IOffsetUserOperation : IUserOperation
    {
    }

    public interface IRepositionLaserUserOperation : IUserOperation
    {
    }

    public interface IReviseLayerUserOperation : IUserOperation
    {
    }

    public interface IRulerPointUserOperation : IUserOperation
    {
    }

    public interface IScaleObjectsOperation : IUserOperation
    {
    }

    public interface ISplitUserOperation : IUserOperation
    {
    }

    public interface ITrimUserOperation : IUserOperation
    {
    }
}
