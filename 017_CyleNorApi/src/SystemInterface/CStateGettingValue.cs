/*
 * Waits for the reply to one get-value request while the sensor is busy with a command. Do blocks
 * on the server sync object of the CActionGetValue held by the context, then translates the reply
 * with the command interpreter and hands it to the current CCommandSensor. On success the value is
 * stored according to the action's ID. Control then goes back through RestoreHistory instead of to
 * a fixed next state. A timeout or any exception becomes a cleanup exception for the state
 * machine.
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
    /// <summary>
    /// Holds no per-run data: Do keeps everything in locals and reads the rest through p_Context,
    /// so one shared instance can serve the machine.
    /// </summary>
    internal class CStateGettingValue : CStateProcessing
    {
        #region Protected Member Fields

        /// <summary>
        /// Assigned by Create and cleared by Delete; Instance returns null before Create and after
        /// Delete.
        /// </summary>
        private static CStateGettingValue _Instance;

        #endregion

        #region Delegates

        public static CStateGettingValue Instance
        {
            get { return _Instance; }
        }

        #endregion

        #region Methods and Operators

        public static void Create()
        {
            _Instance = new CStateGettingValue();
        }


        public static void Delete()
        {
            _Instance = null;
        }


        /// <summary>
        /// p_Parameters is not read. p_Context must be a CSensorImplementation, and this cast runs
        /// outside the try, so a wrong type escapes without cleanup.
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


            // Fetched before the wait so the reply can be attached to the command that issued this
            // request.
            var lParentCommand = (CCommandSensor)p_Context.GetCurrentCommandContext();


            try
            {
                // Returns when the sync object is signalled or when lImpl.TcpTimeout runs out. For
                // any reason other than Action or Timeout, Do returns without calling Done or
                // changing state.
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


                    // The response is attached before the error check, so the command receives
                    // error replies and their codes as well.
                    lParentCommand.AssembleResult(lResponse);

                    if (lResponse.IsError)
                    {
                        lImpl.Logger.Warn(
                            string.Format(
                                "get value {0} failed with error @E{1:0000}",
                                lActionGetValue.ID.ToString(),
                                lResponse.ErrorCode));
                    }


                    lActionGetValue.Done();

                    // The casts below unbox Result and need exactly that type; a mismatch throws
                    // InvalidCastException, which the general handler turns into
                    // ExceptionCleanupInitialize. An ID with no case here is stored nowhere,
                    // although the command already holds it from AssembleResult.
                    if (!lResponse.IsError)
                    {
                        var lIface = (SensorInterface)lImpl.GetInterface();

                        switch (lActionGetValue.ID)
                        {
                        case EDataIdentifier.HTime:
                        {
                            lIface.AccessibleSensorData.OperatingHours =
                                (Double)lResponse.Result;

                            break;
                        }

                        case EDataIdentifier.SN:
                        {
                            lIface.AccessibleSensorData.SerialNumber =
                                (int)lResponse.Result;

                            break;
                        }

                        case EDataIdentifier.PinState:
                        {
                            lImpl.UpdatePinStatus((int)lResponse.Result);

                            break;
                        }

                        case EDataIdentifier.TiltSensitivityMode:
                        {
                            // The int is unboxed first and then converted to TiltSensorMode, so
                            // Result must hold an int, not the enum.
                            lImpl.UpdateTiltSensitivityMode(
                                (TiltSensorMode)(int)lResponse.Result);

                            break;
                        }
                        }
                    }


                    // Reached for error and success replies alike, so a failed read still leaves
                    // this state.
                    p_Context.RestoreHistory();
                }
                else if (lInterruptReason == EInterruptReason.Timeout)
                {
                    lImpl.Logger.Error(
                        string.Format(
                            "get value {0} timed out after {1}ms!",
                            lActionGetValue.ID,
                            lImpl.TcpTimeout));


                    // Thrown inside the try, so it is caught by one of the handlers below,
                    // depending on its type, instead of leaving Do directly.
                    throw new ExceptionTimeout();
                }
            }
            catch (ExceptionCommandInterface lException)
            {
                lActionGetValue.Done();

                // Command-interface errors mark the action done and request a stop without
                // aborting the interpreter.
                throw new ExceptionCleanupStop(lException);
            }
            catch (Exception lException)
            {
                lImpl.Logger.Error(
                    "get value failed", lException);

                lActionGetValue.Done();
                // The interpreter is aborted only on this path, after the action is marked done
                // and the error is logged.
                lImpl.CommandInterpreter.Abort();


                throw new ExceptionCleanupInitialize(lException);
            }
        }

        #endregion
    }
}
