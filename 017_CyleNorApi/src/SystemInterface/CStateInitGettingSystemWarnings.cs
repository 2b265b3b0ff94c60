/*
 * Reads the system warning bits during initialization and passes them to UpdateSystemWarnings. Do
 * waits on the shared CActionGetValue from GetAction(24u), which CStateInitGettingSystemErrors set
 * to LedW. An error reply is logged and the chain continues. The action is then marked done, its
 * ID is set to TiltSensitivityMode, and it goes to CStateInitGettingLevelSensitivity. Failures are
 * mapped to stop cleanup for command-interface errors and to initialize cleanup for everything
 * else.
 */
#region

using System;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.Communication;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.HardwareInterface;

#endregion

namespace CyleNor.Api.SystemInterface
{
    internal class CStateInitGettingSystemWarnings : CStateInitializing
    {
        #region Protected Member Fields

        /// <summary>
        /// Shared instance, valid between Create and Delete.
        /// </summary>
        private static CStateInitGettingSystemWarnings _Instance;

        #endregion

        #region Delegates

        public static CStateInitGettingSystemWarnings Instance
        {
            get { return _Instance; }
        }

        #endregion

        #region Methods and Operators

        public static void Create()
        {
            _Instance = new CStateInitGettingSystemWarnings();
        }


        public static void Delete()
        {
            _Instance = null;
        }


        /// <summary>
        /// p_Parameters is not read; the context must be a CSensorImplementation.
        /// </summary>
        internal override void Do(
            StateMachineContext p_Context,
            params Object[] p_Parameters)
        {
            var lImpl = (CSensorImplementation)p_Context;


            var lActionGetValue =
                (CActionGetValue)p_Context.GetAction(24u);


            var lServerSyncObj =
                (SyncObject<Message>)lActionGetValue.GetServerSyncObj();


            try
            {
                // Returns on the action signal or after lImpl.TcpTimeout; another reason returns
                // without Done or a new state.
                var lInterruptReason =
                    p_Context.WaitOnActionDone(
                        lServerSyncObj,
                        67u,
                        lImpl.TcpTimeout);


                if (lInterruptReason == EInterruptReason.Action)
                {
                    var lResponse =
                        lImpl.CommandInterpreter.Translate(
                            lServerSyncObj);


                    if (!lResponse.IsError)
                    {
                        // Only LedW is handled here; any other ID is ignored and the chain still
                        // proceeds.
                        switch (lActionGetValue.ID)
                        {
                        case EDataIdentifier.LedW:
                        {
                            // Unboxing needs a boxed ushort; any other type throws
                            // InvalidCastException and leads to initialize cleanup.
                            lImpl.UpdateSystemWarnings((ushort)lResponse.Result);

                            break;
                        }
                        }
                    }
                    else
                    {
                        lImpl.Logger.Warn(
                            string.Format(
                                "get value {0} failed with error @E{1:0000}",
                                lActionGetValue.ID.ToString(),
                                lResponse.ErrorCode));
                    }


                    // Finishes the warnings request on both branches before the action is reused.
                    lActionGetValue.Done();


                    // Sets the ID that CStateInitGettingLevelSensitivity switches on; without it
                    // the tilt mode would not be stored.
                    lActionGetValue.ID = EDataIdentifier.TiltSensitivityMode;


                    p_Context.ChangeState(
                        CStateInitGettingLevelSensitivity.Instance,
                        lActionGetValue);
                }
                else if (lInterruptReason == EInterruptReason.Timeout)
                {
                    lImpl.Logger.Error(
                        String.Format(
                            "get value {0} timed out after {1}ms",
                            lActionGetValue.ID.ToString(),
                            lImpl.TcpTimeout));


                    // Caught by one of the handlers below according to its type.
                    throw new ExceptionTimeout();
                }
            }
            catch (ExceptionCommandInterface lException)
            {
                lActionGetValue.Done();


                // Stop cleanup skips the remaining steps and moves to CStateInitialized.
                throw new ExceptionCleanupStop(lException);
            }
            catch (Exception lException)
            {
                lImpl.Logger.Error(
                    String.Format(
                        "get value {0} failed",
                        lActionGetValue.ID.ToString()),
                    lException);


                lActionGetValue.Done();
                // Aborts the interpreter for unexpected exceptions; the base then disconnects the
                // command channel.
                lImpl.CommandInterpreter.Abort();


                throw new ExceptionCleanupInitialize(lException);
            }
        }

        #endregion
    }
}
