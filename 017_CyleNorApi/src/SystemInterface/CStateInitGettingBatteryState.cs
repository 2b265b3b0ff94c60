/*
 * Reads the battery state as one step of the sensor initialization chain, entered from
 * CStateInitGettingLevelSensitivity with the action fetched by GetAction(32u). Do waits on that
 * action's server sync object, translates the reply, and stores the state in the sensor data when
 * there is no error. An error reply is only logged, so the chain still moves on. It then prepares
 * the action from GetAction(1u) with LaserMode.Off and switches to CStateInitSettingLaserMode.
 * Timeouts and exceptions are turned into cleanup exceptions that the CStateInitializing base
 * handles.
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
    internal class CStateInitGettingBatteryState : CStateInitializing
    {
        #region Protected Member Fields

        /// <summary>
        /// Single shared instance, set by Create and reset to null by Delete.
        /// </summary>
        private static CStateInitGettingBatteryState _Instance;

        #endregion

        #region Delegates

        public static CStateInitGettingBatteryState Instance
        {
            get { return _Instance; }
        }

        #endregion

        #region Methods and Operators

        public static void Create()
        {
            _Instance = new CStateInitGettingBatteryState();
        }


        public static void Delete()
        {
            _Instance = null;
        }


        /// <summary>
        /// p_Parameters is ignored; the battery action is read from the context, which must be a
        /// CSensorImplementation.
        /// </summary>
        internal override void Do(
            StateMachineContext p_Context,
            params Object[] p_Parameters)
        {
            var lImpl = (CSensorImplementation)p_Context;


            var lActionGetBatteryState =
                (CActionGetBatteryState)p_Context.GetAction(32u);


            var lServerSyncObj =
                (SyncObject<Message>)lActionGetBatteryState.GetServerSyncObj();


            try
            {
                // Blocks until the reply arrives or lImpl.TcpTimeout elapses; any other interrupt
                // reason makes Do return without Done or a state change.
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


                        // Unboxing cast: Result must hold a SensorBatteryState, or
                        // InvalidCastException goes to the general handler.
                        var lBatteryState = (SensorBatteryState)lResponse.Result;

                        lIface.AccessibleSensorData.BatteryState = lBatteryState;
                    }
                    else
                    {
                        lImpl.Logger.Warn(
                            string.Format(
                                "get battery failed with error @E{0:0000}",
                                lResponse.ErrorCode));
                    }


                    // Runs on both the success and the error branch, so the battery action is
                    // always finished before the laser-mode step starts.
                    lActionGetBatteryState.Done();


                    var lActionSetLaserMode =
                        (CActionSetLaserMode)p_Context.GetAction(1u);


                    // The mode is set on the shared action object, which is then passed to the
                    // next state as its parameter.
                    lActionSetLaserMode.LaserMode = LaserMode.Off;


                    p_Context.ChangeState(
                        CStateInitSettingLaserMode.Instance,
                        lActionSetLaserMode);
                }
                else if (lInterruptReason == EInterruptReason.Timeout)
                {
                    lImpl.Logger.Error(
                        String.Format(
                            "get battery timed out after {0}ms",
                            lImpl.TcpTimeout));


                    // Caught by one of the handlers below according to its type, which then marks
                    // the action done.
                    throw new ExceptionTimeout();
                }
            }
            catch (ExceptionCommandInterface lException)
            {
                lActionGetBatteryState.Done();


                // Stop cleanup in CStateInitializing moves the machine to CStateInitialized and
                // skips the rest of the chain.
                throw new ExceptionCleanupStop(lException);
            }
            catch (Exception lException)
            {
                lImpl.Logger.Error(
                    "get battery failed", lException);


                lActionGetBatteryState.Done();
                // Abort is reserved for unexpected exceptions; initialize cleanup then disconnects
                // the command channel.
                lImpl.CommandInterpreter.Abort();


                throw new ExceptionCleanupInitialize(lException);
            }
        }

        #endregion
    }
}
