/*
 * Reads the serial number and hands it to UpdateSerialNumber. Of the get-value states shown, this
 * is the one whose successor sets up the equipment-number read. Do waits on the server sync object
 * of the CActionGetValue from GetAction(24u), logs an error reply without stopping, and marks the
 * action done. It then sets the ID to Equipment and passes the same object to
 * CStateInitGettingEquipmentNumber. Command-interface errors become ExceptionCleanupStop. Other
 * exceptions abort the interpreter and become ExceptionCleanupInitialize.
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
    internal class CStateInitGettingSerialNumber : CStateInitializing
    {
        #region Protected Member Fields

        /// <summary>
        /// Only instance, set by Create and cleared by Delete.
        /// </summary>
        private static CStateInitGettingSerialNumber _Instance;

        #endregion

        #region Delegates

        public static CStateInitGettingSerialNumber Instance
        {
            get { return _Instance; }
        }

        #endregion

        #region Methods and Operators

        public static void Create()
        {
            _Instance = new CStateInitGettingSerialNumber();
        }


        public static void Delete()
        {
            _Instance = null;
        }


        /// <summary>
        /// p_Parameters is not used; the context must be a CSensorImplementation, and the cast sits
        /// outside the try.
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
                // The wait ends on the action signal or after lImpl.TcpTimeout; other reasons
                // return without Done.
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
                        // Only the SN case stores anything; a reply for another ID is dropped
                        // while the chain continues.
                        switch (lActionGetValue.ID)
                        {
                        case EDataIdentifier.SN:
                        {
                            // Unboxing cast: Result must be a boxed int, otherwise
                            // InvalidCastException goes to the general handler.
                            var lSerialNumber = (int)lResponse.Result;

                            lImpl.UpdateSerialNumber(lSerialNumber);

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


                    // Marks the serial-number request finished on both branches before the action
                    // is reused.
                    lActionGetValue.Done();


                    // The ID change is what makes the next state request the equipment number on
                    // the same object.
                    lActionGetValue.ID = EDataIdentifier.Equipment;


                    p_Context.ChangeState(
                        CStateInitGettingEquipmentNumber.Instance,
                        lActionGetValue);
                }
                else if (lInterruptReason == EInterruptReason.Timeout)
                {
                    lImpl.Logger.Error(
                        String.Format(
                            "get value {0} timed out after {1}ms",
                            lActionGetValue.ID.ToString(),
                            lImpl.TcpTimeout));


                    // Handled by one of the catch blocks below, depending on its type.
                    throw new ExceptionTimeout();
                }
            }
            catch (ExceptionCommandInterface lException)
            {
                lActionGetValue.Done();


                // Stop cleanup sends the machine to CStateInitialized without disconnecting.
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
                // Unexpected failures abort the interpreter; initialize cleanup then disconnects.
                lImpl.CommandInterpreter.Abort();


                throw new ExceptionCleanupInitialize(lException);
            }
        }

        #endregion
    }
}
