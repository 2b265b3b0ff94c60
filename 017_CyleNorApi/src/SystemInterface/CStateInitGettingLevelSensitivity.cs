/*
 * Reads the tilt sensitivity mode during initialization and applies it through
 * UpdateTiltSensitivityMode. Do waits on the server sync object of the CActionGetValue from
 * GetAction(24u), which CStateInitGettingSystemWarnings set to TiltSensitivityMode. An error reply
 * is logged and the chain continues. Unlike the earlier get-value steps, it does not rewrite the
 * ID. Instead it passes the separate action from GetAction(32u) to CStateInitGettingBatteryState.
 * Timeouts and exceptions are mapped to stop or initialize cleanup.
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
    internal class CStateInitGettingLevelSensitivity : CStateInitializing
    {
        #region Protected Member Fields

        /// <summary>
        /// Single instance shared by the machine, created by Create and cleared by Delete.
        /// </summary>
        private static CStateInitGettingLevelSensitivity _Instance;

        #endregion

        #region Delegates

        public static CStateInitGettingLevelSensitivity Instance
        {
            get { return _Instance; }
        }

        #endregion

        #region Methods and Operators

        public static void Create()
        {
            _Instance = new CStateInitGettingLevelSensitivity();
        }


        public static void Delete()
        {
            _Instance = null;
        }


        /// <summary>
        /// p_Parameters is not used; everything comes from the context, which must be a
        /// CSensorImplementation.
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
                // Blocks until signalled or lImpl.TcpTimeout; any other reason returns without
                // marking the action done.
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
                        // Only TiltSensitivityMode is handled; any other ID on the shared action
                        // is ignored here.
                        switch (lActionGetValue.ID)
                        {
                        case EDataIdentifier.TiltSensitivityMode:
                        {
                            // Double cast: Result is unboxed as int and then converted to the
                            // enum, so a boxed TiltSensorMode would fail the unboxing.
                            var lTiltSensitivityMode
                                = (TiltSensorMode)(int)lResponse.Result;

                            lImpl.UpdateTiltSensitivityMode(
                                lTiltSensitivityMode);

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


                    // Closes the get-value action on both branches before the battery request
                    // takes over.
                    lActionGetValue.Done();


                    // The battery state uses its own action object, fetched here and passed as the
                    // parameter of the new state.
                    p_Context.ChangeState(
                        CStateInitGettingBatteryState.Instance,
                        p_Context.GetAction(32u));
                }
                else if (lInterruptReason == EInterruptReason.Timeout)
                {
                    lImpl.Logger.Error(
                        String.Format(
                            "get value {0} timed out after {1}ms",
                            lActionGetValue.ID.ToString(),
                            lImpl.TcpTimeout));


                    // Caught by one of the handlers below, which then call Done.
                    throw new ExceptionTimeout();
                }
            }
            catch (ExceptionCommandInterface lException)
            {
                lActionGetValue.Done();


                // Stop cleanup ends the chain by moving to CStateInitialized.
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
                // Abort runs only for exceptions that are not command-interface errors, before
                // initialize cleanup.
                lImpl.CommandInterpreter.Abort();


                throw new ExceptionCleanupInitialize(lException);
            }
        }

        #endregion
    }
}
