/*
 * Start state of the sensor state machine: on Startup it moves straight to CStateDisconnected,
 * where the sensor waits for a Connect call. Like every state here, it is a static singleton set
 * by Create and cleared by Delete.
 */
using CyleNor.Api.CommandInterface;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.AsyncSubsystem;

namespace CyleNor.Api.SystemInterface
{
    internal class CStateCreated : CStateConfiguring
    {
        new private static CStateCreated _Instance;

        new public static CStateCreated Instance
        {
            get { return CStateCreated._Instance; }
        }

        new public static void Create()
        {
            CStateCreated._Instance = new CStateCreated();
        }

        new public static void Delete()
        {
            CStateCreated._Instance = null;
        }

        internal override void Startup(StateMachineContext p_Context)
        {
            p_Context.ChangeState(CStateDisconnected.Instance);
        }
    }
}
