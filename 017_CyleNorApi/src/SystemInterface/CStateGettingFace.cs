/*
 * Waits for the get-face reply, translates it and hands the response to the current command
 * context. It then marks the action done and returns to CStateReady. Only the Ok result is acted
 * on. There is no try/catch, so exceptions from the wait, Translate or AssembleResult pass to the
 * caller unchanged.
 */
using CyleNor.Api.CommandInterface;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.EventInterface;
using CyleNor.Api.Communication;

namespace CyleNor.Api.SystemInterface
{
    internal class CStateGettingFace : CStateProcessing
    {
        new private static CStateGettingFace _Instance;

        new public static CStateGettingFace Instance
        {
            get { return CStateGettingFace._Instance; }
        }

        new public static void Create()
        {
            CStateGettingFace._Instance = new CStateGettingFace();
        }

        new public static void Delete()
        {
            CStateGettingFace._Instance = null;
        }

        internal override void Do(StateMachineContext p_Context, object[] p_Parameters)
        {
            CSensorImplementation l_Context = (CSensorImplementation)p_Context;
            CActionGetFace l_Action = (CActionGetFace)p_Context.GetAction(EOperation.GetFace);
            SyncObject<Message> l_SyncObj = (SyncObject<Message>)l_Action.GetServerSyncObj();
            CCommandSensor l_CommandContext = (CCommandSensor)p_Context.GetCurrentCommandContext();

            // Called with only the sync object, without the Abort poll and TCP timeout that the
            // other states pass. Any result other than Ok leaves both the action and the state as
            // they are.
            EInterruptReason l_InterruptReason = p_Context.WaitOnActionDone(l_SyncObj);
            if (l_InterruptReason == EInterruptReason.Ok)
            {
                // process command result
                Response l_Response = l_Context.CommandInterpreter.Translate(l_SyncObj);
                l_CommandContext.AssembleResult(l_Response);
                // The result is assembled before Done, and the state change comes last, as in the
                // other query states.
                l_Action.Done();
                // return to standby mode (InSituDot continues in face 2 after a stop command is sent)
                p_Context.ChangeState(CStateReady.Instance);
            }
        }
    }
}
