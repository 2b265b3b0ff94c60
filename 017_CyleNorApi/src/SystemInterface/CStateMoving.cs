/*
 * Tracks the axes while the positioner is in motion. Entering the state arms the sensor timer, and
 * each motor-stopped event marks its axis Stopped and decides whether the command is finished.
 * While another axis is still Moving or Stopping, the state re-enters itself. Once no axis is
 * Moving or Stopping, the result is assembled and control passes to angle measurement. The
 * stopping state marks an axis Stopping after a successful stop reply, which is the mark this
 * handler reads. A single instance is kept in a static field that Create sets and Delete clears.
 */
using System;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.EventInterface;
using CyleNor.Api.HardwareInterface;
using BaseState = CyleNor.Api.AsyncSubsystem.State;

namespace CyleNor.Api.SystemInterface
{
    /// <summary>
    /// Summary description for StateMoving.
    /// </summary>
    class CStateMoving : CStatePositioning
    {
        /// <summary>
        /// Null until Create runs and null again after Delete, so Instance returns null outside
        /// that window.
        /// </summary>
        static CStateMoving     _this   = null;
        public static new CStateMoving Instance { get { return _this; } }

        public static new void Create()
        {
            _this       = new CStateMoving();
        }

        public static new void Delete()
        {
            _this       = null;
        }

        /// <summary>
        /// The timer gets the longer value (20000) while any axis is Moving and the short one
        /// (2000) otherwise, for example when an axis is only Stopping.
        /// </summary>
        internal override void Do(StateMachineContext p_Context, object[] p_Parameters)
        {
            CSensorImplementation sensor = (CSensorImplementation)p_Context;
            if (sensor.IsAxisInState(AxisState.Moving))
                sensor.StartTimer(20000);
            else
                sensor.StartTimer(2000);
        }

        public override bool MotorStopped(StateMachineContext p_Context, SensorEventMotorStopped p_Event)
        {
            CSensorImplementation sensor = (CSensorImplementation)p_Context;
            CSensorStateMachineEngine engine            = (CSensorStateMachineEngine)p_Context.GetStateMachineEngine();
            CCommandSensor currentCommand               = (CCommandSensor)p_Context.GetCurrentCommandContext();


            sensor.StopTimer();
            sensor.Logger.Debug(
                    String.Format("CStateMoving::MotorStopped: axis={0} errorcode={1}",
                                                          p_Event.Axis.ToString(),
                                                          p_Event.ErrorCode
                                 )
                               );
            bool isDone;
            bool wasPositionStopAction          = (engine.StopBSyncObj != null);
            // Read before the update below, because marking the axis Stopped overwrites the
            // Stopping flag this decision needs.
            bool stopping                       = sensor.IsAxisInState(p_Event.Axis, AxisState.Stopping);
            sensor.UpdateAxisState(p_Event.Axis, AxisState.Stopped);
            // Example: a stop was requested on Horizontal while Vertical still moves. Horizontal
            // becomes Stopped, and Vertical keeps control in this branch. isDone is true only if
            // the engine's StopBSyncObj is null, in which case the PositionStop result is
            // assembled now; otherwise the error code is only saved.
            if (    sensor.IsAxisInState(AxisState.Moving) 
                 || sensor.IsAxisInState(AxisState.Stopping)
               )
            {
                isDone           = (stopping && !wasPositionStopAction);
                if (isDone)
                    currentCommand.AssembleResult(
                                                      new Response(
                                                                     ECommand.PositionStop, 
                                                                     p_Event.ErrorCode
                                                                  )
                                                  );
                else
                    sensor.SaveLastError(p_Event.ErrorCode);
                
                p_Context.ChangeState(this);
            }
            else
            {   // the error of the MotorStopped event is kept, so that the command
                // returns with an error, but nevertheless assembles the measured angles
                isDone          = true;
                sensor.SaveLastError(p_Event.ErrorCode);
                currentCommand.AssembleResult(
                                                  new Response(
                                                                 ECommand.PositionStop,
                                                                 sensor.GetLastError()
                                                              )
                                              );
                p_Context.ChangeState(
                                        CStateMeasuringAngle.Instance, 
                                        sensor.GetAction((uint)ScPositioner.E_MEASURE_HZ_V)
                                     );
            }

            // True exactly when this call assembled a result for the current command.
            return isDone;
        }

        public override SensorState GetExternalState()
        {
            return SensorState.Moving;
        }
    }
}
