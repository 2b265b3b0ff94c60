using System;
using CyleNor.Api.EventInterface;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.AsyncSubsystem;

namespace CyleNor.Api.SystemInterface
{
    /// <summary>
    /// State machine engine
    /// </summary>
    internal class CSensorStateMachineEngine : StateMachineEngine
    {
        /// <summary>
        /// The sync object to for level changed event
        /// </summary>
        private SyncObject _LevelChangedSyncObj;

        /// <summary>
        /// The sync objects for calibration
        /// </summary>
        private SyncObject _CalibrationSyncObj;

        /// <summary>
        /// The sync object to stop horizontal positioning
        /// </summary>
        private SyncObject _StopHSyncObj;

        /// <summary>
        /// The sync object to stop vertical positioning
        /// </summary>
        private SyncObject _StopVSyncObj;

        /// <summary>
        /// The sync objet to stop both positionings
        /// </summary>
        private SyncObject _StopBSyncObj;

        /// <summary>
        /// Sync object for LevelChanged
        /// </summary>
        public SyncObject LevelChangedSyncObj
        {
            get
            {
                SyncObject result;
                // Reads are locked as well as writes, so a getter never returns a reference that
                // is halfway through being replaced by the setter.
                lock (this)
                {
                    result = _LevelChangedSyncObj;
                }
                return result;
            }
            set
            {
                lock (this)
                {
                    if (null != _LevelChangedSyncObj)
                    {
                        // A caller still waiting on the replaced object is released with an
                        // exception rather than left blocked. This setter is the only one that
                        // does so; the calibration and stop setters simply overwrite.
                        _LevelChangedSyncObj.AttachException(new ExceptionSensorInterface());
                        // Clearing the field before assignment has no visible effect, since the
                        // next line overwrites it under the same lock.
                        _LevelChangedSyncObj = null;
                    }
                    // A null value is accepted, and it means that no caller is waiting for a level
                    // change.
                    _LevelChangedSyncObj = value;
                }
            }
        }

        /// <summary>
        /// Sync object for Calibration
        /// </summary>
        public SyncObject CalibrationSyncObj
        {
            get
            {
                SyncObject result;
                lock (this)
                {
                    result = _CalibrationSyncObj;
                }
                return result;
            }
            set
            {
                lock (this)
                {
                    _CalibrationSyncObj = value;
                }
            }
        }

        /// <summary>
        /// Sync object for StopH
        /// </summary>
        public SyncObject StopHSyncObj
        {
            get
            {
                SyncObject result;
                lock (this)
                {
                    result = _StopHSyncObj;
                }
                return result;
            }
            set
            {
                lock (this)
                {
                    _StopHSyncObj = value;
                }
            }
        }

        /// <summary>
        /// Sync object for StopV
        /// </summary>
        public SyncObject StopVSyncObj
        {
            get
            {
                SyncObject result;
                lock (this)
                {
                    result = _StopVSyncObj;
                }
                return result;
            }
            set
            {
                lock (this)
                {
                    _StopVSyncObj = value;
                }
            }
        }

        /// <summary>
        /// Sync object for StopB
        /// </summary>
        public SyncObject StopBSyncObj
        {
            get
            {
                SyncObject result;
                lock (this)
                {
                    result = _StopBSyncObj;
                }
                return result;
            }
            set
            {
                lock (this)
                {
                    _StopBSyncObj = value;
                }
            }
        }

        /// <summary>
        /// Initializes a new CSensorStateMachineEngine.
        /// </summary>
        /// <param name="context">The context</param>
        public CSensorStateMachineEngine(StateMachineContext context) :
            base(context)
        {
        }

        /// <summary>
        /// Builds the state machine states
        /// </summary>
        /// <returns>The IStateMachineEngine initial state</returns>
        protected override CyleNor.Api.AsyncSubsystem.State BuildStateMachine()
        {
            // Every state is a singleton created here. Each state created must have a matching
            // Delete in DeleteStateMachine, or its instance outlives the machine.
            CStateCreated.Create();
            CStateTerminated.Create();
            CStateDisconnected.Create();
            CStateDisconnectingCommandChannel.Create();
            CStateConnectingCommandChannel.Create();
            CStateDisconnectingEventChannel.Create();
            CStateConnectingEventChannel.Create();
            CStatePingingEventChannel.Create();
            CStateSecurityGettingPinStatus.Create();
            CStateSecurityPinRequired.Create();
            CStateSecurityPukRequired.Create();
            CStateSecurityLocked.Create();
            CStateSecurityCheckingPin.Create();
            CStateSecurityCheckingPuk.Create();
            CStateInitSettingMotorPolling.Create();
            CStateInitGettingSerialNumber.Create();
            CStateInitGettingEquipmentNumber.Create();
            CStateInitGettingWlanChannelNumber.Create();
            CStateInitGettingOperationHours.Create();
            CStateInitGettingSystemErrors.Create();
            CStateInitGettingSystemWarnings.Create();
            CStateInitGettingLevelSensitivity.Create();
            CStateInitGettingBatteryState.Create();
            CStateInitSettingLaserMode.Create();
            CStateInitSettingImageMode.Create();
            CStateInitSettingImageBrightness.Create();
            CStateInitSettingImageZoom.Create();
            CStateInitUnlockingCompensator.Create();
            CStateInitMeasuringAngle.Create();
            CStateInitialized.Create();
            CStateReady.Create();
            CStateProcessingPin.Create();
            CStateProcessingPuk.Create();
            CStateProcessingPinStatus.Create();
            CStateSettingLevelMode.Create();
            CStateCalibratingLevelSensor.Create();
            CStateOffLevel.Create();
            CStatePinging.Create();
            CStateSettingImageMode.Create();
            CStateSettingLaserMode.Create();
            CStateGettingLevelStatus.Create();
            CStateMeasuringIncline.Create();
            CStateMeasuringAngle.Create();
            CStateMeasuringPolar.Create();
            CStateTerminatingProcessing.Create();
            CStateSettingPositionVelocity.Create();
            CStateSettingPositionDirection.Create();
            CStatePCSettingDirection.Create();
            CStatePCSettingVelocity.Create();
            CStatePCMoving.Create();
            CStatePCStopping.Create();
            CStatePCAccelerating.Create();
            CStateMoving.Create();
            CStateStopping.Create();
            CStatePAAccelerating.Create();
            CStatePRAccelerating.Create();
            CStateGettingFace.Create();
            CStateGettingMotorStatus.Create();
            CStateGettingTemperatures.Create();
            CStateGettingBatteryState.Create();
            CStateSettingImageZoom.Create();
            CStateSettingImageBrightness.Create();
            CStateGettingImageSnap.Create();   
            CStatePrePoweringOff.Create();  
            CStatePoweringOff.Create(); 
            CStateGettingValue.Create();
            // Each generic instantiation is a separate singleton, so a new value type needs its
            // own Create here, its own Delete, and a matching CActionSetValue entry.
            CStateSettingValue<int>.Create();
            CStateSettingValue<double>.Create();
            CStateSettingValue<string>.Create();
            // The machine always starts in the Created state.
            return CStateCreated.Instance;
        }

        /// <summary>
        /// Creates and returns an array of all state machine actions
        /// </summary>
        /// <returns>Array of state machine actions</returns>
        protected override CyleNor.Api.AsyncSubsystem.Action[] CreateActions()
        {
            // Each generic set-value action is bound to one data identifier. Only these three
            // identifiers get a set-value action, one for each of the types int, double and
            // string.
            return new CyleNor.Api.AsyncSubsystem.Action[]{
				new CActionConnectCommandChannel(_Context),
				new CActionDisconnectCommandChannel(_Context),
				new CActionConnectEventChannel(_Context),
				new CActionPingEventChannel(_Context),
				new CActionDisconnectEventChannel(_Context),
				new CActionPing(_Context),
				new CActionPin(_Context),
				new CActionPuk(_Context),
				new CActionImageSnap(_Context),
				new CActionSetImageMode(_Context),
				new CActionSetImageBrightness(_Context),
				new CActionSetImageZoom(_Context),
				new CActionMeasureIncline(_Context),
				new CActionMeasureAngle(_Context),
				new CActionMeasurePolar(_Context),
				new CActionSetLevelMode(_Context),
				new CActionSetLaserMode(_Context),
				new CActionSetPositionVelocity(_Context),
				new CActionSetPositionDirection(_Context),
				new CActionPositionAbsolute(_Context),
				new CActionPositionRelative(_Context),
				new CActionPositionGo(_Context),
				new CActionPositionStop(_Context),
				new CActionGetMotorStatus(_Context),
				new CActionGetTemperature(_Context),
				new CActionGetBatteryState(_Context),
				new CActionGetFace(_Context),
				new CActionPowerOff(_Context),
                new CActionGetValue(_Context),
                new CActionSetValue<int>(CActionSetValue<int>.ActionIntegerID,_Context),
                new CActionSetValue<double>(CActionSetValue<double>.ActionDoubleID,_Context),
                new CActionSetValue<string>(CActionSetValue<string>.ActionStringID,_Context)
            };
        }

        /// <summary>
        /// Deletes the state machine
        /// </summary>
        public override void DeleteStateMachine()
        {
            CStateCreated.Delete();
            CStateTerminated.Delete();
            CStateDisconnected.Delete();
            CStateDisconnectingCommandChannel.Delete();
            CStateConnectingCommandChannel.Delete();
            CStateDisconnectingEventChannel.Delete();
            CStateConnectingEventChannel.Delete();
            CStatePingingEventChannel.Delete();
            CStateSecurityGettingPinStatus.Delete();
            CStateSecurityPinRequired.Delete();
            CStateSecurityPukRequired.Delete();
            CStateSecurityLocked.Delete();
            CStateSecurityCheckingPin.Delete();
            CStateSecurityCheckingPuk.Delete();
            CStateInitSettingMotorPolling.Delete();
            CStateInitGettingSerialNumber.Delete();
            CStateInitGettingEquipmentNumber.Delete();
            CStateInitGettingWlanChannelNumber.Delete();
            CStateInitGettingOperationHours.Delete();
            CStateInitGettingSystemErrors.Delete();
            CStateInitGettingSystemWarnings.Delete();
            CStateInitGettingLevelSensitivity.Delete();
            CStateInitGettingBatteryState.Delete();
            CStateInitSettingLaserMode.Delete();
            CStateInitSettingImageMode.Delete();
            CStateInitSettingImageBrightness.Delete();
            CStateInitSettingImageZoom.Delete();
            CStateInitUnlockingCompensator.Delete();
            CStateInitMeasuringAngle.Delete();
            CStateInitialized.Delete();
            CStateReady.Delete();
            CStateProcessingPin.Delete();
            CStateProcessingPuk.Delete();
            CStateProcessingPinStatus.Delete();
            CStateSettingLevelMode.Delete();
            CStateCalibratingLevelSensor.Delete();
            CStateOffLevel.Delete();
            CStatePinging.Delete();
            CStateSettingImageMode.Delete();
            CStateSettingLaserMode.Delete();
            CStateGettingLevelStatus.Delete();
            CStateMeasuringIncline.Delete();
            CStateMeasuringAngle.Delete();
            CStateMeasuringPolar.Delete();
            CStateTerminatingProcessing.Delete();
            CStateSettingPositionVelocity.Delete();
            CStateSettingPositionDirection.Delete();
            CStatePCSettingDirection.Delete();
            CStatePCSettingVelocity.Delete();
            CStatePCMoving.Delete();
            CStatePCStopping.Delete();
            CStatePCAccelerating.Delete();
            CStateMoving.Delete();
            CStateStopping.Delete();
            CStatePAAccelerating.Delete();
            CStatePRAccelerating.Delete();
            CStateGettingFace.Delete();
            CStateGettingMotorStatus.Delete();
            CStateGettingTemperatures.Delete();
            CStateGettingBatteryState.Delete();
            CStateSettingImageZoom.Delete();
            CStateSettingImageBrightness.Delete();
            CStateGettingImageSnap.Delete();   
            CStatePrePoweringOff.Delete();  
            CStatePoweringOff.Delete();
            CStateGettingValue.Delete();
            CStateSettingValue<int>.Delete();
            CStateSettingValue<double>.Delete();
            CStateSettingValue<string>.Delete();
            // After all states are deleted, the step sync object is signalled and then
            // synchronised, so a caller blocked on the current step is released before deletion
            // returns.
            _StepSyncObj.SignalCompletion();
            _StepSyncObj.Synchronize();
        }

        /// <summary>
        /// This method is triggered every time a transition has been finished.
        /// </summary>
        /// <param name="p_State">State</param>
        protected override void OnStateChange(CyleNor.Api.AsyncSubsystem.State p_State, object[] p_Parameters)
        {
            // The casts assume that the context is always a CSensorImplementation and that every
            // state is a CStateSensor. Any other type throws InvalidCastException on each
            // transition.
            CSensorImplementation Context = (CSensorImplementation)_Context;
            SensorInterface Interface = (SensorInterface)Context.GetInterface();
            Context.Logger.Debug("StateChange: " + p_State.ToString());
            CStateSensor State = (CStateSensor)p_State;
            // The public sensor state is refreshed after every finished transition, so clients
            // only see the external form of the current state.
            Interface.AccessibleSensorData.State = State.GetExternalState();
        }

        /// <summary>
        /// Cleans up all unfinished actions and current event SyncObjs.
        /// </summary>
        /// <param name="p_Exception">Exception to be attached.</param>
        public override void Cleanup(ExceptionCleanup p_Exception)
        {
            // The base class cleans up first. Then every pending event sync object gets the
            // cleanup exception, so no waiter stays blocked after cleanup.
            base.Cleanup(p_Exception);
            AttachException(ref _LevelChangedSyncObj, p_Exception);
            AttachException(ref _CalibrationSyncObj, p_Exception);
            AttachException(ref _StopBSyncObj, p_Exception);
            AttachException(ref _StopHSyncObj, p_Exception);
            AttachException(ref _StopVSyncObj, p_Exception);
        }

        /// <summary>
        /// Gets the SyncObject list to signal level changed
        /// </summary>
        /// <param name="p_SyncObjArray">Array to use</param>
        internal void GetLevelChangedSyncObjToSignal(ref SyncObjArray p_SyncObjArray)
        {
            // This Context local is never used.
            CSensorImplementation Context = (CSensorImplementation)_Context;
            // signal completion and clear array
            p_SyncObjArray.SignalCompletion();
            // Any previous batch is signalled and synchronised before the array is cleared.
            // Clearing first would drop waiters that had not yet been released.
            p_SyncObjArray.Synchronize();
            p_SyncObjArray.Clear();
            // fill array
            AddLevelChangedSyncObjToSignal(ref p_SyncObjArray);
        }

        /// <summary>
        /// Gets the SyncObject list to signal calibration finished
        /// </summary>
        /// <param name="p_SyncObjArray">Array to use</param>
        internal void GetCalibrationFinishedSyncObjToSignal(ref SyncObjArray p_SyncObjArray)
        {
            CSensorImplementation Context = (CSensorImplementation)_Context;
            // signal completion and clear array
            p_SyncObjArray.SignalCompletion();
            // The same release-then-clear order applies here as in GetLevelChangedSyncObjToSignal.
            p_SyncObjArray.Synchronize();
            p_SyncObjArray.Clear();
            // fill array
            AddCalibrationSyncObjToSignal(ref p_SyncObjArray);
        }

        /// <summary>
        /// Adds the SyncObject to be signaled in LevelChanged events
        /// </summary>
        /// <param name="p_SyncObjArray">Array to use</param>
        internal void AddLevelChangedSyncObjToSignal(ref SyncObjArray p_SyncObjArray)
        {
            // The lock guards against the property setters swapping the object while it is being
            // added.
            lock (this)
            {
                if (null != _LevelChangedSyncObj)
                {
                    p_SyncObjArray.Add(_LevelChangedSyncObj);
                }
            }
        }

        /// <summary>
        /// Adds the SyncObject to be signaled in Calibration finished events
        /// </summary>
        /// <param name="p_SyncObjArray">Array to use.</param>
        private void AddCalibrationSyncObjToSignal(ref SyncObjArray p_SyncObjArray)
        {
            lock (this)
            {
                if (null != _CalibrationSyncObj)
                {
                    p_SyncObjArray.Add(_CalibrationSyncObj);
                }
            }
        }

        /// <summary>
        /// Gets the SyncObjects to be signaled. Stop SyncObjects and Client SyncObjects are considered
        /// </summary>
        /// <param name="p_Axis">The positioning axis which has stopped</param>
        /// <param name="p_SyncObjArray">The array to use</param>
        internal void GetStopSyncObjsToSignal(PositioningAxis p_Axis, ref SyncObjArray p_SyncObjArray)
        {
            CSensorImplementation Context = (CSensorImplementation)_Context;
            // signal completion and clear array
            p_SyncObjArray.SignalCompletion();
            // The same release-then-clear order applies here, so the array ends up holding only
            // the objects for this stop.
            p_SyncObjArray.Synchronize();
            p_SyncObjArray.Clear();
            // fill array
            AddStopSyncObjsToSignal(p_Axis, ref p_SyncObjArray);
        }

        /// <summary>
        /// Adds the SyncObjs to the array to be signaled when axis has stopped
        /// </summary>
        /// <param name="p_Axis">The positioning axis.</param>
        /// <param name="p_SyncObjArray">The array to use</param>
        internal void AddStopSyncObjsToSignal(PositioningAxis p_Axis, ref SyncObjArray p_SyncObjArray)
        {
            CSensorImplementation Context = (CSensorImplementation)_Context;

            bool BothAxesAreStopped;
            lock (this)
            {
                // The client object is released only when the last moving axis stops. For example,
                // if Vertical stops while Horizontal is already Stopped, both count as stopped. If
                // Horizontal is still moving, the client waits.
                if (p_Axis == PositioningAxis.Both ||
                    (p_Axis == PositioningAxis.Vertical && Context.IsAxisInState(PositioningAxis.Horizontal, AxisState.Stopped)) ||
                    (p_Axis == PositioningAxis.Horizontal && Context.IsAxisInState(PositioningAxis.Vertical, AxisState.Stopped)))
                {
                    BothAxesAreStopped = true;
                }
                else
                {
                    BothAxesAreStopped = false;
                }

                // next, check if clientSyncObj must be signaled: stop the last axis
                if (true == BothAxesAreStopped)
                {
                    // AddClientSyncObjToSignal is called while this lock is held, so it runs
                    // inside the same critical section.
                    AddClientSyncObjToSignal(ref p_SyncObjArray);
                }
                // next, check if stopSyncObjs must be signaled
                switch (p_Axis)
                {
                    case PositioningAxis.Horizontal:
                        // the horizontal sync object is signaled only if it has been created
                        if (null != _StopHSyncObj)
                        {
                            p_SyncObjArray.Add(_StopHSyncObj);
                        }
                        // it could be that a stopAll has been invoked previously.
                        else if (null != _StopBSyncObj)
                        {
                            p_SyncObjArray.Add(_StopBSyncObj);
                        }
                        break;
                    case PositioningAxis.Vertical:
                        // the vertical sync object is signaled only if it has been created
                        if (null != _StopVSyncObj)
                        {
                            p_SyncObjArray.Add(_StopVSyncObj);
                        }
                        // it could be that a stopAll has been invoked previously
                        else if (null != _StopBSyncObj)
                        {
                            p_SyncObjArray.Add(_StopBSyncObj);
                        }
                        break;
                    case PositioningAxis.Both:
                        // the sync object for both axes is signaled only if it has been created
                        if (null != _StopBSyncObj)
                        {
                            p_SyncObjArray.Add(_StopBSyncObj);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Deletes the StopSyncs for an axis being stopped
        /// It is a mechanism to avoid signaling stop SyncObj twice
        /// </summary>
        /// <param name="p_SyncObjArray">The array to clear stop syncs</param>
        internal void ClearStopSyncObjs(SyncObjArray p_SyncObjArray)
        {
            // This runs after the array has been signalled. Each field that matches by reference
            // is nulled, so the same waiter is not signalled again by a later event.
            lock (this)
            foreach (SyncObject syncObj in p_SyncObjArray)
            {
                // The else-if chain clears at most one field for each element, which matters only
                // if the same object was stored in several fields.
                if (syncObj == _StopBSyncObj)
                {
                    _StopBSyncObj = null;
                }
                else if (syncObj == _StopHSyncObj)
                {
                    _StopHSyncObj = null;
                }
                else if (syncObj == _StopVSyncObj)
                {
                    _StopVSyncObj = null;
                }
            }
        }

        /// <summary>
        /// Deletes the LevelChanged SyncObj
        /// </summary>
        /// <param name="p_SyncObjArray">The array to clear level changed SyncObj</param>
        internal void ClearLevelChangedSyncObj(SyncObjArray p_SyncObjArray)
        {
            // The object is nulled only if it is still the one that was signalled. An object
            // installed by the setter in the meantime is kept.
            lock (this)
            foreach (SyncObject syncObj in p_SyncObjArray)
            {
                if (syncObj == _LevelChangedSyncObj)
                {
                    _LevelChangedSyncObj = null;
                }
            }
        }

        /// <summary>
        /// Deletes the Calibration SyncObj
        /// </summary>
        /// <param name="p_SyncObjArray">The array to clear calibration SyncObj</param>
        internal void ClearCalibrationSyncObj(SyncObjArray p_SyncObjArray)
        {
            lock (this)
            foreach (SyncObject syncObj in p_SyncObjArray)
            {
                // The same reference check applies here, so a calibration object installed after
                // signalling survives this clear.
                if (syncObj == _CalibrationSyncObj)
                {
                    _CalibrationSyncObj = null;
                }
            }
        }
    }
}
