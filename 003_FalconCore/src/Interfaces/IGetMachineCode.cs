/*
 * Reads the machine code and sets its initial value.
 */
namespace Falcon.Core.Interfaces
{
    public interface IGetMachineCode
    {
        string GetMachineCode();

        void SetInitialMachineCode();
    }
}
