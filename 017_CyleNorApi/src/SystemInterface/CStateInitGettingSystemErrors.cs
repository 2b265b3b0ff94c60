/*
 * Reads the system error bits during initialization. Do waits on the shared CActionGetValue from
 * GetAction(24u), whose ID was set to LedSe by CStateInitGettingOperationHours. A successful reply
 * is passed as a ushort to SetErrors on the sensor data, and an error reply is logged. The action
 * is then marked done, its ID is changed to LedW, and it is passed to
 * CStateInitGettingSystemWarnings. A timeout or exception turns into ExceptionCleanupStop or
 * ExceptionCleanupInitialize for the base class.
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
    internal class CStateInitGettingSystemErrors : CStateInitializing
    {
        #region Protected Member Fields

        /// <summary>
        /// Singleton field, assigned in Create and cleared in Delete.
        /// </summary>
        private static CStateInitGettingSystemErrors _Instance;

        #endregion

        #region Delegates

        public static CStateInitGettingSystemErrors Instance
        {
            get { return _Instance; }
        }

        #endregion

        #region Methods and Operators

        public static void Create()
        {
            _Instance = new CStateInitGettingSystemErrors();
        }


        public static void Delete()
        {
            _Instance = null;
        }


        /// <summary>
        /// p_Parameters is ignored; the context must be a CSensorImplementation for these casts to
        /// succeed.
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
                // Blocks until the action is signalled or lImpl.TcpTimeout elapses; for any other
                // reason Do returns with no state change.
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
                        var lIface = (SensorInterface)lImpl.GetInterface();


                        // Only LedSe is handled; another ID leaves the error bits unchanged.
                        switch (lActionGetValue.ID)
                        {
                        case EDataIdentifier.LedSe:
                        {
                            // Unboxing needs a boxed ushort exactly; a boxed int would throw
                            // InvalidCastException and lead to initialize cleanup.
                            lIface.AccessibleSensorData.SetErrors(
                                (ushort)lResponse.Result);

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


                    // Done precedes the ID change so the finished request is closed before reuse.
                    lActionGetValue.Done();


                    // The warnings state reads LedW from this shared object; the chain relies on
                    // this line.
                    lActionGetValue.ID = EDataIdentifier.LedW;


                    p_Context.ChangeState(
                        CStateInitGettingSystemWarnings.Instance,
                        lActionGetValue);
                }
                else if (lInterruptReason == EInterruptReason.Timeout)
                {
                    lImpl.Logger.Error(
                        String.Format(
                            "get value {0} timed out after {1}ms",
                            lActionGetValue.ID.ToString(),
                            lImpl.TcpTimeout));


                    // Caught below by type, so Done still runs.
                    throw new ExceptionTimeout();
                }
            }
            catch (ExceptionCommandInterface lException)
            {
                lActionGetValue.Done();


                // Command-interface errors lead to stop cleanup and CStateInitialized.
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
                // The interpreter is aborted only here, before initialize cleanup disconnects.
                lImpl.CommandInterpreter.Abort();


                throw new ExceptionCleanupInitialize(lException);
            }
        }

        #endregion
    }
}
