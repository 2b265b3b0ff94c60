using System;
using System.Threading;

using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.Communication;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.EventInterface;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
    /// <summary>
    /// This state is the main state for tracking about moving, as well as processing command results.
    /// </summary>
    class CStatePCMoving : CStatePCPositionContinuous
    {
        /// <summary>
        /// This is null until Create and again after Delete. Instance returns null in that window.
        /// </summary>
        private static CStatePCMoving _Instance = null;
        
        /// <summary>
        /// Get the singleton instance of this state
        /// </summary>
        public static CStatePCMoving Instance
        {
            get
            {
                return _Instance;
            }
        }

        /// <summary>
        /// Create all the global resources needed for this state machine
        /// </summary>
        public static void Create()
        {
            // Create must run before any transition to this state, because ChangeState receives
            // Instance directly.
            _Instance = new CStatePCMoving();
        }

        /// <summary>
        /// Delete all the global resources needed for this state machine
        /// </summary>
        public static void Delete()
        {
            _Instance = null;
        }

        /// <summary>
        /// This is entered again each time the machine returns to moving, including from
        /// MotorStopped itself.
        /// </summary>
        internal override void Do(StateMachineContext p_Context, object[] p_Parameters)
        {
            CSensorImplementation sensor = (CSensorImplementation)p_Context;

            // This duplicates the test done in MotorStopped, but is necessary because
            // the motors sometimes stop very quickly after the command is assembled, and after this
            // do is called, which is cleared the stopping state and wastes the stop.
            if (sensor.IsAxisInState(AxisState.Stopping))
            {
                // If the sensor is still stopping, start a timer that will cover the possibility
                // that it stopping isn't received.
                sensor.StartTimer(2000d);
            }

        }

        /// <summary>
        /// This handles the event for one axis that has stopped. The return value tells whether
        /// this event completes a pending stop command.
        /// </summary>
        public override bool MotorStopped(StateMachineContext p_Context, SensorEventMotorStopped p_Event)
        {
            CSensorStateMachineEngine engine = (CSensorStateMachineEngine)p_Context.GetStateMachineEngine();
            CCommandSensor command = (CCommandSensor)p_Context.GetCurrentCommandContext();
            CSensorImplementation sensor = (CSensorImplementation)p_Context;
            
            // Kill the timeout, if it hadn't been already.
            sensor.StopTimer();

            // The axis and the error code are logged before any state changes, so a failed stop
            // can still be traced.
            sensor.Logger.Debug(String.Format("CStatePCMoving::MotorStopped: axis={0} errorcode={1}", p_Event.Axis.ToString(), p_Event.ErrorCode));

            // Both flags must be read before UpdateAxisState below. Once this axis is marked
            // Stopped, the Stopping test for it would always be false.
            bool isPreviousActionSynchronous = (engine.StopBSyncObj != null);
            // This is true only if a stop was accepted for this particular axis and it is still
            // waiting for its motor-stopped event.
            bool isWaitingOnPreviousEvent = sensor.IsAxisInState(p_Event.Axis, AxisState.Stopping);

            sensor.UpdateAxisState(p_Event.Axis, AxisState.Stopped);

            bool result;
            // If any axis is still Moving or Stopping, the machine stays in the moving state. The
            // result is assembled only for a pending stop of this axis that was not synchronous.
            if (sensor.IsAxisInState(AxisState.Moving) || sensor.IsAxisInState(AxisState.Stopping))
            {
                // Normally, this is just because of a command ending. isWaitingOnPreviousEvent is true.
                // But, if the command that was ended was a stop command we are in the middle of processing it,
                // and we should make the command result and transition.
                result = isWaitingOnPreviousEvent && !isPreviousActionSynchronous;
                if (result)
                {
                    // Only the stop command is answered here; the motor-stopped event then belongs
                    // to a stop this state is still waiting for, and the stop was not issued
                    // synchronously.
                    command.AssembleResult(new Response(ECommand.PositionStop, p_Event.ErrorCode));
                } 
                // Re-entering this state runs Do again, so the Stopping check there can restart
                // the timeout for the remaining axis.
                p_Context.ChangeState(this);  // re-enter moving state
            }
            else
            {
                // there is no need to handle the motors stopping, because
                // everything of interest is handled by the positionstop command
                result = true;

                // All axes are now stopped, so the stop result is always assembled here, whatever
                // the two flags say.
                command.AssembleResult(new Response(ECommand.PositionStop, p_Event.ErrorCode));
                // The machine leaves continuous positioning by forcing the measure-angle state
                // with its own action.
                p_Context.ChangeState(CStateMeasuringAngle.Instance, sensor.GetAction((uint)EAsyncActionId.MeasureAngles));  // Force measure angle state
            }
            return result;
        }

        public override void PositionAccelerate(StateMachineContext p_Context,
            PositioningAxis p_Axis, int p_Velocity, PositioningDirection p_Direction)
        {
            CActionSetPositionDirection action = (CActionSetPositionDirection)p_Context.GetAction((UInt32)EAsyncActionId.SetPositionDirection);
            action.Axis = p_Axis;
            action.Direction = p_Direction;
            // The trailing flag is true here, while the same direction change through
            // SetPositionDirection passes false. The next state tells the two requests apart by
            // this flag.
            p_Context.ChangeState(CStatePCSettingDirection.Instance, action, new Object[] { true });
        }

        public override bool PositionStop(StateMachineContext p_Context, PositioningAxis p_Axis)
        {
            CActionPositionStop stopAction = (CActionPositionStop)p_Context.GetAction((UInt32)EAsyncActionId.PositionStop);
            stopAction.Axis = p_Axis;
            p_Context.ChangeState(CStatePCStopping.Instance, stopAction);
            // This returns false because the stop is not finished yet. Its result comes later,
            // from CStatePCStopping and MotorStopped.
            return false;
        }

        public override void SetPositionVelocity(StateMachineContext p_Context, PositioningAxis p_Axis, int p_Velocity)
        {
            CActionSetPositionVelocity action = (CActionSetPositionVelocity)p_Context.GetAction((UInt32)EAsyncActionId.SetPositionVelocity);
            action.Axis = p_Axis;
            action.Velocity = p_Velocity;
            // False marks a plain velocity change, as opposed to one that is part of an accelerate
            // request.
            p_Context.ChangeState(CStatePCSettingVelocity.Instance, action, new Object[] { false });
        }
        public override void SetPositionDirection(StateMachineContext p_Context, PositioningAxis p_Axis, PositioningDirection p_Direction)
        {
            CActionSetPositionDirection action = (CActionSetPositionDirection)p_Context.GetAction((UInt32)EAsyncActionId.SetPositionDirection);
            action.Axis = p_Axis;
            action.Direction = p_Direction;
            p_Context.ChangeState(CStatePCSettingDirection.Instance, action, new Object[] { false });
        }

        public override void PositionGo(StateMachineContext p_Context, PositioningAxis p_Axis)
        {
            CActionPositionGo action = (CActionPositionGo)p_Context.GetAction((UInt32)EAsyncActionId.GoPosition);
            action.Axis = p_Axis;
            // The axis is marked Moving only after CStatePCAccelerating gets a reply that is not
            // an error.
            p_Context.ChangeState(CStatePCAccelerating.Instance, action);
        }
        
        /// <summary>
        /// This determines what should be reported as the state
        /// </summary>
        /// <returns>SensorState.Moving</returns>
        public override SensorState GetExternalState()
        {
            // Callers see Moving for as long as this state is current, even when some axes have
            // already stopped.
            return SensorState.Moving;
        }
    }


    class CStatePCStopping : CStatePCPositionContinuous
    {
        private static CStatePCStopping _Instance = null;

        /// <summary>
        /// Get the singleton instance of this state
        /// </summary>
        public static CStatePCStopping Instance
        {
            get
            {
                return _Instance;
            }
        }

        /// <summary>
        /// Create all the global resources needed for this state machine
        /// </summary>
        public static void Create()
        {
            _Instance = new CStatePCStopping();
        }

        /// <summary>
        /// Delete all the global resources needed for this state machine
        /// </summary>
        public static void Delete()
        {
            _Instance = null;
        }

        /// <summary>
        /// This waits for the stop reply, bounded by the TCP timeout. It then returns to moving to
        /// wait for the motor-stopped event.
        /// </summary>
        internal override void Do(StateMachineContext p_Context, Object[] p_Parameters)
        {
            CSensorImplementation sensor = (CSensorImplementation)p_Context;
            CActionPositionStop action = (CActionPositionStop)sensor.GetAction((UInt16)EAsyncActionId.PositionStop);

            SyncObject<Message> serverSyncObj = (SyncObject<Message>)action.GetServerSyncObj();
            CCommandSensor command = (CCommandSensor)p_Context.GetCurrentCommandContext();

            try
            {
                // Wait for the action done event or timeout event
                EInterruptReason reason = p_Context.WaitOnActionDone(serverSyncObj, (int)EEvent.AsyncSubsystemActionDone, sensor.TcpTimeout);
                // Process the reply event if it came in
                if (reason == EInterruptReason.SyncObjectReady)
                {
                    Response response = sensor.CommandInterpreter.Translate(serverSyncObj);

                    command.AssembleResult(response);

                    // The action is released before the state changes, so the next state can reuse
                    // it.
                    action.Done();

                    // Go back to moving state to wait for
                    // the motor stopped event.
                    if (!response.IsError)
                    {
                        // Stopping action is done. We are stopping.
                        sensor.UpdateAxisState(action.Axis, AxisState.Stopping);
                        p_Context.ChangeState(CStatePCMoving.Instance);
                    }
                    else
                    {
                        sensor.Logger.Warn(String.Format("position stop {0} failed with error @E{1:0000}", action.Axis.ToString(), response.ErrorCode));
                        p_Context.ChangeState(CStateReady.Instance);
                    }
                }
                else if (reason == EInterruptReason.Timeout)
                {
                    sensor.Logger.Warn(String.Format("position stop {0} timed out after {1}ms", action.Axis.ToString(), sensor.TcpTimeout));
                    // This throw happens inside the try, so it ends up in one of the handlers
                    // below and is wrapped in a cleanup exception, not passed out as it is.
                    throw new ExceptionTimeout();
                }
            }
            catch (ExceptionCommandInterface ex)
            {
                action.Done();
                // A bad reply only needs a stop-level cleanup; the command interpreter is not
                // aborted.
                throw new ExceptionCleanupStop(ex);
            }
            catch (Exception ex)
            {
                sensor.Logger.Error("position stop failed", ex);
                action.Done();
                // For any other failure the command interpreter is aborted, because its state is
                // unknown, and the caller is asked to reinitialize.
                sensor.CommandInterpreter.Abort();
                throw new ExceptionCleanupInitialize(ex);
            }
        }

    }

    class CStatePCAccelerating : CStatePCPositionContinuous
    {
        private static CStatePCAccelerating _Instance = null;

        /// <summary>
        /// Get the singleton instance of this state
        /// </summary>
        public static CStatePCAccelerating Instance
        {
            get
            {
                return _Instance;
            }
        }

        /// <summary>
        /// Create all the global resources needed for this state machine
        /// </summary>
        public static void Create()
        {
            _Instance = new CStatePCAccelerating();
        }

        /// <summary>
        /// Delete all the global resources needed for this state machine
        /// </summary>
        public static void Delete()
        {
            _Instance = null;
        }


        internal override void Do(StateMachineContext p_Context, Object[] p_Parameters)
        {
            CSensorImplementation sensor = (CSensorImplementation)p_Context;
            CActionPositionGo action = (CActionPositionGo)p_Context.GetAction((UInt16)EAsyncActionId.GoPosition);

            SyncObject<Message> serverSyncObj = (SyncObject<Message>)action.GetServerSyncObj();
            CCommandSensor command = (CCommandSensor)p_Context.GetCurrentCommandContext();

            // Wait for the action done event ONLY. We are already waiting for a timeout event
            // in the previous state (overall command timeout).
            if (p_Context.WaitOnActionDone(serverSyncObj) == EInterruptReason.SyncObjectReady)
            {
                Response response = sensor.CommandInterpreter.Translate(serverSyncObj);
                command.AssembleResult(response);
                action.Done();
                if (!response.IsError)
                {
                    // acceleration worked (command was accepted), we are moving
                    sensor.UpdateAxisState(action.Axis, AxisState.Moving);

                    // Go back to moving state to wait for
                    // events.
                    p_Context.ChangeState(CStatePCMoving.Instance);
                }
                else
                {
                    // This format uses ErrorCode.ToString(). The numeric format {1:0000} only pads
                    // when the argument is numeric, so the code is not padded here as it is
                    // elsewhere.
                    sensor.Logger.Warn(String.Format("position go of axis {0} failed with error @E{1:0000}", action.Axis.ToString(), response.ErrorCode.ToString()));
                    // A rejected go does not stop other axes. If any axis is still Moving or
                    // Stopping, the machine goes back to moving, otherwise to Ready.
                    if (sensor.IsAxisInState(AxisState.Moving) || sensor.IsAxisInState(AxisState.Stopping))
                        p_Context.ChangeState(CStatePCMoving.Instance);
                    else
                        p_Context.ChangeState(CStateReady.Instance);
                }
                


            }

        }

    }
    /// <summary>
    /// This state is responsible for waiting on the acceleration command and handling its result
    /// </summary>
    class CStatePRAccelerating : CStatePositioning
    {
        private static CStatePRAccelerating _Instance = null;

        /// <summary>
        /// Get the singleton instance of this state
        /// </summary>
        public static CStatePRAccelerating Instance
        {
            get
            {
                return _Instance;
            }
        }

        /// <summary>
        /// Create all the global resources needed for this state machine
        /// </summary>
        public static void Create()
        {
            _Instance = new CStatePRAccelerating();
        }

        /// <summary>
        /// Delete all the global resources needed for this state machine
        /// </summary>
        public static void Delete()
        {
            _Instance = null;
        }


        internal override void Do(StateMachineContext p_Context, Object[] p_Parameters)
        {
            //The object on which to act

            CSensorImplementation sensor = (CSensorImplementation)p_Context;
            CActionPositionRelative action= (CActionPositionRelative)sensor.GetAction((UInt16)EAsyncActionId.RelativePosition);

            SyncObject<Message> serverSyncObj = (SyncObject<Message>)action.GetServerSyncObj();
            CCommandSensor command = (CCommandSensor)p_Context.GetCurrentCommandContext();

            try
            {
                // Wait for the action done event or timeout event
                EInterruptReason reason =
                      p_Context.WaitOnActionDone(serverSyncObj,
                                                    (int)EEvent.AsyncSubsystemActionDone,
                                                    sensor.TcpTimeout);
                // Process the reply event if it came in
                if (reason == EInterruptReason.SyncObjectReady)
                {
                    Response response = sensor.CommandInterpreter.Translate(serverSyncObj);
                    command.AssembleResult(response);
                    action.Done();
                    if (!response.IsError)
                    {
                        // A relative move drives both axes, so both are marked Moving. Any later
                        // stop then waits for two motor-stopped events.
                        sensor.UpdateAxisState(PositioningAxis.Both, AxisState.Moving);
                        p_Context.ChangeState(CStateMoving.Instance);
                    }
                    else
                    {
                        sensor.Logger.Warn(String.Format("position relative to Hz={0:e}, V={1:e} failed with error @E{2:0000}",
                            action.HzAngle, action.VAngle, response.ErrorCode));
                        // Completion is signalled explicitly on this error path only. The success
                        // path leaves completion to the moving state.
                        command.SignalCompletion();
                        p_Context.ChangeState(CStateReady.Instance);
                    }
                    
                }
                else if (reason == EInterruptReason.Timeout)
                {
                    sensor.Logger.Error(String.Format("position relative timed out after {0}ms", sensor.TcpTimeout));
                    // This timeout, like the others in this file, lands in the generic handler
                    // below and so aborts the interpreter.
                    throw new ExceptionTimeout();
                }
            }

            catch (ExceptionCommandInterface ex)
            {
                sensor.Logger.Error("bad response from sensor", ex);
                action.Done();
                throw new ExceptionCleanupStop(ex);
            }
            catch (Exception ex)
            {
                // The requested angles are logged in exponent format to keep their full precision.
                sensor.Logger.Error(String.Format("position relative to Hz={0:e}, V={1:e} failed", action.HzAngle, action.VAngle), ex);
                action.Done();
                sensor.CommandInterpreter.Abort();
                throw new ExceptionCleanupInitialize(ex);
            }
        }
    }

    /// <summary>
    /// This state is responsible for powering off
    /// </summary>
    class CStatePoweringOff : CStateProcessing
    {
        private static CStatePoweringOff _Instance = null;

        /// <summary>
        /// Get the singleton instance of this state
        /// </summary>
        public static CStatePoweringOff Instance
        {
            get
            {
                return _Instance;
            }
        }

        /// <summary>
        /// Create all the global resources needed for this state machine
        /// </summary>
        public static void Create()
        {
            _Instance = new CStatePoweringOff();
        }

        /// <summary>
        /// Delete all the global resources needed for this state machine
        /// </summary>
        public static void Delete()
        {
            _Instance = null;
        }

        /// <summary>
        /// Wait for the power off command result
        /// </summary>
        /// <param name="p_Context">access to possible source of events, and mechanism for event delivery</param>
        /// <param name="p_Parameters">generic parameters not used here</param>
        internal override void Do(StateMachineContext p_Context, Object[] p_Parameters)
        {
            //The object on which to act
            CSensorImplementation sensor = (CSensorImplementation)p_Context;
            CActionPowerOff action = (CActionPowerOff)p_Context.GetAction((UInt16)EAsyncActionId.PowerOffSensor);

            SyncObject<Message> serverSyncObj = (SyncObject<Message>)action.GetServerSyncObj();

            // Wait for the action done event ONLY. We are already waiting for a timeout event
            // in the previous state (overall command timeout).
            if (p_Context.WaitOnActionDone(serverSyncObj) == EInterruptReason.SyncObjectReady)
            {
                Response response = sensor.CommandInterpreter.Translate(serverSyncObj);
                // A power-off error is only logged, not assembled as a result; disconnecting still
                // follows.
                if (response.IsError)
                {
                    sensor.Logger.Warn(String.Format("power off failed with error @E{0:0000}", response.ErrorCode));
                }
                action.Done();

                // Continue with command processing, despite sensor error
                p_Context.ChangeState(CStateDisconnectingCommandChannel.Instance, p_Context.GetAction((UInt16)EAsyncActionId.DisconnectCommandChannel));
            }
        }
    }

    /// <summary>
    /// This runs before CStatePoweringOff. It switches the live image off and always moves on to
    /// power-off, whatever the reply was.
    /// </summary>
    class CStatePrePoweringOff : CStateProcessing
    {
        private static CStatePrePoweringOff _Instance = null;

        /// <summary>
        /// Get the singleton instance of this state
        /// </summary>
        public static CStatePrePoweringOff Instance
        {
            get
            {
                return _Instance;
            }
        }

        /// <summary>
        /// Create all the global resources needed for this state machine
        /// </summary>
        public static void Create()
        {
            _Instance = new CStatePrePoweringOff();
        }

        /// <summary>
        /// Delete all the global resources needed for this state machine
        /// </summary>
        public static void Delete()
        {
            _Instance = null;
        }

        /// <summary>
        /// Wait for the set image mode result, then continue with powering off
        /// </summary>
        /// <param name="p_Context">access to possible source of events, and mechanism for event delivery</param>
        /// <param name="p_Parameters">generic parameters not used here</param>
        internal override void Do(StateMachineContext p_Context, Object[] p_Parameters)
        {
            //The object on which to act
            CSensorImplementation sensor = (CSensorImplementation)p_Context;
            CActionSetImageMode action = (CActionSetImageMode)p_Context.GetAction((UInt16)EAsyncActionId.SetImageMode);

            SyncObject<Message> serverSyncObj = (SyncObject<Message>)action.GetServerSyncObj();

            // Wait for the action done event ONLY. We are already waiting for a timeout event
            // in the previous state (overall command timeout).
            if (p_Context.WaitOnActionDone(serverSyncObj) == EInterruptReason.SyncObjectReady)
            {
                Response response = sensor.CommandInterpreter.Translate(serverSyncObj);
                if (!response.IsError)
                {
                    // The image mode is recorded as disabled only when the sensor confirmed it. On
                    // error the recorded mode is left as it was.
                    sensor.UpdateImageMode(ImageMode.LiveImageDisabled);
                }
                else
                {
                    sensor.Logger.Warn(String.Format("set image mode to {0} failed with error @E{1:0000}", action.ImageMode.ToString(), response.ErrorCode));
                }

                action.Done();

                // Continue with command processing, despite sensor error
                p_Context.ChangeState(CStatePoweringOff.Instance, p_Context.GetAction((UInt16)EAsyncActionId.PowerOffSensor));
            }
        }
    }

    /// <summary>
    /// This state is responsible for waiting on the "pin" and "puk" commands to return.
    /// </summary>
    class CStateProcessingPin : CStateProcessing
    {
        private static CStateProcessingPin _Instance = null;

        /// <summary>
        /// Get the singleton instance of this state
        /// </summary>
        public static CStateProcessingPin Instance
        {
            get
            {
                return _Instance;
            }
        }

        /// <summary>
        /// Create all the global resources needed for this state machine
        /// </summary>
        public static void Create()
        {
            _Instance = new CStateProcessingPin();
        }

        /// <summary>
        /// Delete all the global resources needed for this state machine
        /// </summary>
        public static void Delete()
        {
            _Instance = null;
        }

        internal override void Do(StateMachineContext p_Context, Object[] p_Parameters)
        {
            CSensorImplementation sensor = (CSensorImplementation)p_Context;
            CActionPin action = (CActionPin)p_Context.GetAction((UInt16)EAsyncActionId.Pin);

            SyncObject<Message> serverSyncObj = (SyncObject<Message>)action.GetServerSyncObj();
            CCommandSensor command = (CCommandSensor)p_Context.GetCurrentCommandContext();

            try
            {
                EInterruptReason reason = p_Context.WaitOnActionDone(serverSyncObj, (int)EEvent.AsyncSubsystemActionDone, sensor.TcpTimeout);
                if (reason == EInterruptReason.SyncObjectReady)
                {
                    Response response = sensor.CommandInterpreter.Translate(serverSyncObj);
                    if (response.IsError)
                    {
                        sensor.Logger.Warn(String.Format("\"pin {0} {1}\" failed with error @E{2:0000}",
                            (char)(byte)action.PinAction, action.Pin, response.ErrorCode));
                    }
                    // The result is assembled before the status query, so the caller gets the pin
                    // reply itself, even an error, and not the status.
                    command.AssembleResult(response);
                    action.Done();

                    // now do pin status to get correct value on the machine
                    action.Pin = -1;
                    action.PinAction = EPinAction.Status;
                    // A status query always follows a pin command, error or not, so the recorded
                    // pin status matches the sensor.
                    p_Context.ChangeState(CStateProcessingPinStatus.Instance, action);
                }
                else if (reason == EInterruptReason.Timeout)
                {
                    sensor.Logger.Error(String.Format("\"pin {0} {1}\" timed out after {2}ms",
                        (char)(byte)action.PinAction, action.Pin, sensor.TcpTimeout));
                    throw new ExceptionTimeout();
                }
            }
            catch (ExceptionCommandInterface ex)
            {
                sensor.Logger.Error("\"pin\" failed due to bad reply", ex);
                action.Done();
                throw new ExceptionCleanupStop(ex);
            }
            catch (Exception ex)
            {
                sensor.Logger.Error("\"pin\" failed", ex);
                action.Done();
                sensor.CommandInterpreter.Abort();
                throw new ExceptionCleanupInitialize(ex);
            }
        }
    }
    /// <summary>
    /// This state is responsible for waiting on the "pin" and "puk" commands to return.
    /// </summary>
    class CStateProcessingPuk : CStateProcessing
    {
        private static CStateProcessingPuk _Instance = null;

        /// <summary>
        /// Get the singleton instance of this state
        /// </summary>
        public static CStateProcessingPuk Instance
        {
            get
            {
                return _Instance;
            }
        }

        /// <summary>
        /// Create all the global resources needed for this state machine
        /// </summary>
        public static void Create()
        {
            _Instance = new CStateProcessingPuk();
        }

        /// <summary>
        /// Delete all the global resources needed for this state machine
        /// </summary>
        public static void Delete()
        {
            _Instance = null;
        }

        internal override void Do(StateMachineContext p_Context, Object[] p_Parameters)
        {
            CSensorImplementation sensor = (CSensorImplementation)p_Context;
            CActionPuk action = (CActionPuk)p_Context.GetAction((UInt16)EAsyncActionId.Puk);

            SyncObject<Message> serverSyncObj = (SyncObject<Message>)action.GetServerSyncObj();
            CCommandSensor command = (CCommandSensor)p_Context.GetCurrentCommandContext();

            try
            {
                EInterruptReason reason = p_Context.WaitOnActionDone(serverSyncObj,
                    (int)EEvent.AsyncSubsystemActionDone,
                    sensor.TcpTimeout);
                if (reason == EInterruptReason.SyncObjectReady)
                {
                    Response response = sensor.CommandInterpreter.Translate(serverSyncObj);


                    if (response.IsError)
                    {
                        sensor.Logger.Warn(String.Format("\"puk {0} {1}\" failed with error @E{2:0000}",
                            (char)(byte)action.PukAction, action.Puk, response.ErrorCode));
                    }

                    command.AssembleResult(response);
                    action.Done();

                    // now do pin status to get correct value on the machine
                    CActionPin actionPin = (CActionPin)p_Context.GetAction((UInt16)EAsyncActionId.Pin);
                    actionPin.Pin = -1;
                    actionPin.PinAction = EPinAction.Status;
                    // This happens after action.Done on the puk action, so only the pin action is
                    // still in use.
                    p_Context.ChangeState(CStateProcessingPinStatus.Instance, actionPin);

                }
                else if (reason == EInterruptReason.Timeout)
                {
                    sensor.Logger.Error(String.Format("\"puk {0} {1}\" timed out after {2}ms",
                        (char)(byte)action.PukAction, action.Puk, sensor.TcpTimeout));
                    throw new ExceptionTimeout();
                }
            }
            catch (ExceptionCommandInterface ex)
            {
                sensor.Logger.Error("\"puk\" failed due to bad reply", ex);
                action.Done();
                throw new ExceptionCleanupStop(ex);
            }
            catch (Exception ex)
            {
                sensor.Logger.Error("\"puk\" failed", ex);
                action.Done();
                sensor.CommandInterpreter.Abort();
                throw new ExceptionCleanupInitialize(ex);
            }
        }
    }

    /// <summary>
    /// This state is used internally to process pin status action.
    /// It issues a pin status command, and checks the result.
    /// </summary>
    class CStateProcessingPinStatus : CStateProcessing
    {
        private static CStateProcessingPinStatus _Instance = null;

        /// <summary>
        /// Get the singleton instance of this state
        /// </summary>
        public static CStateProcessingPinStatus Instance
        {
            get
            {
                return _Instance;
            }
        }

        /// <summary>
        /// Create all the global resources needed for this state machine
        /// </summary>
        public static void Create()
        {
            _Instance = new CStateProcessingPinStatus();
        }

        /// <summary>
        /// Delete all the global resources needed for this state machine
        /// </summary>
        public static void Delete()
        {
            _Instance = null;
        }

        internal override void Do(StateMachineContext p_Context, Object[] p_Parameters)
        {
            CSensorImplementation sensor = (CSensorImplementation)p_Context;
            CActionPin action = (CActionPin)p_Context.GetAction((UInt16)EAsyncActionId.Pin);

            SyncObject<Message> serverSyncObj = (SyncObject<Message>)action.GetServerSyncObj();

            try
            {
                // Wait for the action done event or timeout event
                EInterruptReason reason = p_Context.WaitOnActionDone(serverSyncObj, (int)EEvent.AsyncSubsystemActionDone, sensor.TcpTimeout);
                if (reason == EInterruptReason.SyncObjectReady)
                {
                    Response response = sensor.CommandInterpreter.Translate(serverSyncObj);
                    // The action is released before the result is read, so a failing cast below
                    // still leaves it done.
                    action.Done();
                    if (!response.IsError)
                    {
                        // The reply result is taken to be the numeric pin status. A status error
                        // leaves the previous value unchanged.
                        int status = (int)response.Result;

                        sensor.UpdatePinStatus(status);
                    }
                    else
                    {
                        sensor.Logger.Warn(String.Format("\"pin {0}\" failed with error @E{1:0000}",
                                (char)(byte)action.PinAction, response.ErrorCode));
                    }
                    // No result is assembled here; the caller already has the result of the pin or
                    // puk command.
                    p_Context.ChangeState(CStateReady.Instance);
                }
                else if (reason == EInterruptReason.Timeout)
                {
                    sensor.Logger.Error(String.Format("\"pin {0}\" timed out after {1}ms",
                        (char)(byte)action.PinAction, sensor.TcpTimeout));
                    // This is caught by the handlers below, which release the action a second time
                    // before rethrowing as cleanup.
                    throw new ExceptionTimeout();
                }
            }
            catch (ExceptionCommandInterface ex)
            {
                sensor.Logger.Error("pin status failed due to bad reply", ex);
                action.Done();
                throw new ExceptionCleanupStop(ex);
            }
            catch (Exception ex)
            {
                sensor.Logger.Error("pin status failed", ex);
                action.Done();
                sensor.CommandInterpreter.Abort();
                throw new ExceptionCleanupInitialize(ex);
            }
        }
    }
}
