/*
 * Reads the equipment number during initialization, using the same CActionGetValue
 * (GetAction(24u)) that earlier steps use. Do waits for the reply, stores the number when the
 * reply is not an error and the ID is Equipment, and logs error replies without stopping the
 * chain. It then marks the action done, sets its ID to WlanChannel and passes the same object to
 * CStateInitGettingWlanChannelNumber. The next state therefore depends on this ID change. Timeouts
 * and exceptions become ExceptionCleanupStop or ExceptionCleanupInitialize for the base class to
 * handle.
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
    internal class CStateInitGettingEquipmentNumber : CStateInitializing
    {
        #region Protected Member Fields

        /// <summary>
        /// Shared instance managed by Create and Delete; null outside that window.
        /// </summary>
        private static CStateInitGettingEquipmentNumber _Instance;

        #endregion

        #region Delegates

        public static CStateInitGettingEquipmentNumber Instance
        {
            get { return _Instance; }
        }

        #endregion

        #region Methods and Operators

        public static void Create()
        {
            _Instance = new CStateInitGettingEquipmentNumber();
        }


        public static void Delete()
        {
            _Instance = null;
        }


        /// <summary>
        /// The context must be a CSensorImplementation; the cast happens before the try, so a wrong
        /// type is not turned into cleanup.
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
                // The wait ends on the action signal or after lImpl.TcpTimeout; for any other
                // reason Do returns and the chain stops here.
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


                        // The switch only acts on Equipment; a reply for another ID is dropped,
                        // yet the chain still advances.
                        switch (lActionGetValue.ID)
                        {
                        case EDataIdentifier.Equipment:
                        {
                            // Unboxing cast: Result must be a boxed int, otherwise the general
                            // handler runs.
                            lIface.AccessibleSensorData.EquipmentNumber =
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


                    // Done comes before the ID is rewritten, so the finished request is closed
                    // before the object is reused.
                    lActionGetValue.Done();


                    // Reusing the same action object means the next state reads WlanChannel from
                    // it; removing this line would leave the ID at Equipment.
                    lActionGetValue.ID = EDataIdentifier.WlanChannel;


                    p_Context.ChangeState(
                        CStateInitGettingWlanChannelNumber.Instance,
                        lActionGetValue);
                }
                else if (lInterruptReason == EInterruptReason.Timeout)
                {
                    lImpl.Logger.Error(
                        String.Format(
                            "get value {0} timed out after {1}ms",
                            lActionGetValue.ID.ToString(),
                            lImpl.TcpTimeout));


                    // Caught by a handler below according to its type, not propagated directly.
                    throw new ExceptionTimeout();
                }
            }
            catch (ExceptionCommandInterface lException)
            {
                lActionGetValue.Done();


                // Command-interface failures lead to stop cleanup, which jumps to
                // CStateInitialized.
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
                // Only this path aborts the interpreter before initialize cleanup disconnects.
                lImpl.CommandInterpreter.Abort();


                throw new ExceptionCleanupInitialize(lException);
            }
        }

        #endregion
    }
}
