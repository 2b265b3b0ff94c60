/*
 * Ends initialization by choosing the first working state. Do starts data monitoring and then
 * checks the warning passed as the optional first parameter, along with the warning bits already
 * in the sensor data. Off-level goes to CStateOffLevel, a level sensor that is initializing goes
 * to CStateGettingLevelStatus, and a calibrating one goes to CStateCalibratingLevelSensor. Each of
 * these three paths first sets level mode to Enabled. Otherwise the machine moves to CStateReady.
 * CStateInitializing's stop cleanup also lands here.
 */
#region

using System;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;

#endregion

namespace CyleNor.Api.SystemInterface
{
    /// <summary>
    /// Derives from CStateInitializing, so it reports SensorState.Initializing and inherits its
    /// disconnect and cleanup handling.
    /// </summary>
    internal class CStateInitialized : CStateInitializing
    {
        #region Protected Member Fields

        private static CStateInitialized _Instance;

        #endregion

        #region Delegates

        public static CStateInitialized Instance
        {
            get { return _Instance; }
        }

        #endregion

        #region Methods and Operators

        public static void Create()
        {
            _Instance = new CStateInitialized();
        }


        public static void Delete()
        {
            _Instance = null;
        }


        internal override void Do(
            StateMachineContext p_Context,
            params Object[] p_Parameters)
        {
            // Stays 0 when no parameter is given, so only the sensor data bits decide.
            int lWarning = 0;


            if ((p_Parameters != null)
                && (p_Parameters.Length > 0))
            {
                // Unboxing cast: the first parameter must be a boxed int, or InvalidCastException
                // is thrown, since there is no try here.
                lWarning = (int)p_Parameters[0];
            }


            var lImpl = (CSensorImplementation)p_Context;
            var lIface = (SensorInterface)lImpl.GetInterface();


            // Runs before any branch, so every path leaves with data monitoring started.
            lImpl.StartDataMonitoring();

            // Checked in order; the first matching warning wins and the method returns, so
            // off-level takes precedence over the level-sensor checks.
            if ((lWarning == (int)ESystemWarning.OffLevel)
                || lIface.SensorData.IsSet(ESystemWarning.OffLevel))
            {
                lImpl.UpdateLevelMode(LevelMode.Enabled);

                p_Context.ChangeState(CStateOffLevel.Instance);

                return;
            }

            if ((lWarning == (int)ESystemWarning.LevelSensorInitializing)
                || lIface.SensorData.IsSet(
                    ESystemWarning.LevelSensorInitializing))
            {
                lImpl.UpdateLevelMode(LevelMode.Enabled);

                p_Context.ChangeState(CStateGettingLevelStatus.Instance);


                return;
            }

            // This check looks only at the sensor data bits, not at the passed warning.
            if (lIface.SensorData.IsSet(
                ESystemWarning.LevelSensorCalibrating))
            {
                lImpl.UpdateLevelMode(LevelMode.Enabled);

                p_Context.ChangeState(CStateCalibratingLevelSensor.Instance);


                return;
            }


            // Reached only when none of the three warnings is found.
            p_Context.ChangeState(CStateReady.Instance);
        }

        #endregion
    }
}
