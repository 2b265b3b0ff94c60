/*
 * Reads the WLAN channel number during initialization. Do waits on the shared CActionGetValue from
 * GetAction(24u), which CStateInitGettingEquipmentNumber set to WlanChannel. A successful reply is
 * stored as an int in the sensor data, and an error reply is logged without stopping the chain.
 * The action is then marked done, its ID is set to HTime, and the same object goes to
 * CStateInitGettingOperationHours. A timeout or exception becomes ExceptionCleanupStop or
 * ExceptionCleanupInitialize.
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
    internal class CStateInitGettingWlanChannelNumber : CStateInitializing
    {
        #region Protected Member Fields

        /// <summary>
        /// Singleton reference, set by Create and cleared by Delete.
        /// </summary>
        private static CStateInitGettingWlanChannelNumber _Instance;

        #endregion

        #region Delegates

        public static CStateInitGettingWlanChannelNumber Instance
        {
            get { return _Instance; }
        }

        #endregion

        #region Methods and Operators

        public static void Create()
        {
            _Instance = new CStateInitGettingWlanChannelNumber();
        }


        public static void Delete()
        {
            _Instance = null;
        }


        /// <summary>
        /// p_Parameters is unused; the action and logger are reached through the context, which
        /// must be a CSensorImplementation.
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
                // The wait ends on the action signal or after lImpl.TcpTimeout; any other reason
                // returns without Done.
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

                        // Only WlanChannel is written; another ID is dropped and the next step
                        // still runs.
                        switch (lActionGetValue.ID)
                        {
                        case EDataIdentifier.WlanChannel:
                        {
                            // Unboxing cast: Result must be a boxed int, otherwise the general
                            // handler runs.
                            lIface.AccessibleSensorData.WlanChannelNumber =
                                (int)lResponse.Result;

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


                    // Closes this request on both branches before the object is reused.
                    lActionGetValue.Done();


                    // The operating-hours state switches on this ID from the same object; leaving
                    // it unchanged would skip storing the hours.
                    lActionGetValue.ID = EDataIdentifier.HTime;


                    p_Context.ChangeState(
                        CStateInitGettingOperationHours.Instance,
                        lActionGetValue);
                }
                else if (lInterruptReason == EInterruptReason.Timeout)
                {
                    lImpl.Logger.Error(
                        String.Format(
                            "get value {0} timed out after {1}ms",
                            lActionGetValue.ID.ToString(),
                            lImpl.TcpTimeout));


                    // Caught below by type, so the action is still marked done.
                    throw new ExceptionTimeout();
                }
            }
            catch (ExceptionCommandInterface lException)
            {
                lActionGetValue.Done();


                // Leads to CStateInitialized through stop cleanup.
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
                // Only this path aborts the interpreter, before initialize cleanup disconnects.
                lImpl.CommandInterpreter.Abort();


                throw new ExceptionCleanupInitialize(lException);
            }
        }

        #endregion
    }
}
