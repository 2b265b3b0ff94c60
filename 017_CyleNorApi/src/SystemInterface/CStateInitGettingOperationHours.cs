/*
 * Reads the operating hours during initialization. Do waits on the shared CActionGetValue from
 * GetAction(24u), whose ID was set to HTime by CStateInitGettingWlanChannelNumber. A successful
 * reply is stored as a Double in the sensor data, and an error reply is only logged. The action is
 * then marked done, its ID is set to LedSe, and the same object goes to
 * CStateInitGettingSystemErrors. A timeout or exception becomes a cleanup exception for
 * CStateInitializing.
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
    internal class CStateInitGettingOperationHours : CStateInitializing
    {
        #region Protected Member Fields

        /// <summary>
        /// Shared singleton; null until Create runs and again after Delete.
        /// </summary>
        private static CStateInitGettingOperationHours _Instance;

        #endregion

        #region Delegates

        public static CStateInitGettingOperationHours Instance
        {
            get { return _Instance; }
        }

        #endregion

        #region Methods and Operators

        public static void Create()
        {
            _Instance = new CStateInitGettingOperationHours();
        }


        public static void Delete()
        {
            _Instance = null;
        }


        /// <summary>
        /// p_Parameters is ignored; the action comes from the context, which must be a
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
                // Returns on the action signal or when lImpl.TcpTimeout runs out; any other reason
                // leaves Do with no state change.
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


                        // Only HTime is written; with another ID the reply is discarded and the
                        // chain still proceeds.
                        switch (lActionGetValue.ID)
                        {
                        case EDataIdentifier.HTime:
                        {
                            // Unboxing needs a boxed Double; an int or float result throws
                            // InvalidCastException, which the general handler turns into
                            // initialize cleanup.
                            lIface.AccessibleSensorData.OperatingHours =
                                (Double)lResponse.Result;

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


                    // Closes the finished request before the object is reused for the next read.
                    lActionGetValue.Done();


                    // The next state reads this ID from the same object; without it, that state
                    // would request HTime again.
                    lActionGetValue.ID = EDataIdentifier.LedSe;


                    p_Context.ChangeState(
                        CStateInitGettingSystemErrors.Instance,
                        lActionGetValue);
                }
                else if (lInterruptReason == EInterruptReason.Timeout)
                {
                    lImpl.Logger.Error(
                        String.Format(
                            "get value {0} timed out after {1}ms",
                            lActionGetValue.ID.ToString(),
                            lImpl.TcpTimeout));


                    // Caught below according to its type, so the action is still marked done.
                    throw new ExceptionTimeout();
                }
            }
            catch (ExceptionCommandInterface lException)
            {
                lActionGetValue.Done();


                // Leads to CStateInitialized through the base class's stop cleanup.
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
                // Only the general path aborts the interpreter; the base then disconnects the
                // command channel.
                lImpl.CommandInterpreter.Abort();


                throw new ExceptionCleanupInitialize(lException);
            }
        }

        #endregion
    }
}
