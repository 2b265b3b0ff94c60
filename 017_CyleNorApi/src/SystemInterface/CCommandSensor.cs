/*
 * Defines the sensor commands the state machine executes: each concrete command captures its
 * arguments at construction and, in Execute, casts the current state to CStateSensor and forwards
 * those arguments to the matching state method. The shared base creates one result SyncObject per
 * command, merges incoming Responses in AssembleResult, and in SignalCompletion detaches the
 * command's SyncObjects from the engine and signals each one with the stored result. The four
 * move-to-angle commands first register themselves with the context through RetainClientSyncObj
 * and return false, while most other commands return true. The event commands (motor stopped,
 * system message, inclination change, calibration finished) let the engine fill their SyncObject
 * array before the state handles the event, so those SyncObjects are signalled when this command
 * completes. The connection-lost command attaches waiters and then throws, and the cleanup command
 * forwards to any state.
 */
using System;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.GeoMath;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
	#region abstract CCommandSensor
	/// <summary>
	/// Holds the result slot and the result SyncObject and adds the assemble-then-signal protocol
	/// on top of Command; the subclasses only supply Execute, plus AssembleResult in
	/// CommandImageSnap.
	/// </summary>
	internal abstract class CCommandSensor : Command
	{
		#region private member variables
        /// <summary>
        /// Latest Response given to AssembleResult, typed as object; null means no result, and in
        /// that case SignalCompletion signals without a value. It is reset to null after
        /// signalling, so a later SignalCompletion on this instance carries no value unless
        /// AssembleResult runs again.
        /// </summary>
        private object _Result = null;
		#endregion
		
		#region private member variables
		/// <summary>
		/// Created in CreateCommandSyncObjects and also added to _SyncObjArray, so it is cleared
		/// from the engine and signalled in SignalCompletion together with any SyncObjects the
		/// command has collected.
		/// </summary>
		private SyncObject<Response> _ResultSyncObject;
		#endregion

		#region public methods
        /// <summary>
        /// Signal the shutdown of the active command. This call has to be
        /// performed from the state machine. The result will be released
        /// here
        /// </summary>
		public override void SignalCompletion()
		{
			// we have a thread specific instance
			CSensorStateMachineEngine stateMachineEngine = (CSensorStateMachineEngine)_Context.GetStateMachineEngine();

     		// remove the level changed SyncObjects as the engine is no longer interested in them
     		stateMachineEngine.ClearLevelChangedSyncObj(_SyncObjArray);
     		// remove the calibration SyncObjects as the engine is no longer interested in them
			stateMachineEngine.ClearCalibrationSyncObj(_SyncObjArray);
     		// remove the motor stopped SyncObjects as the engine is no longer interested in them
     		stateMachineEngine.ClearStopSyncObjs(_SyncObjArray);
     		// remove the client SyncObj as the engine is no longer interested in it
     		stateMachineEngine.ClearClientSyncObj(_SyncObjArray);
     		
     		// set the signal on all SyncObjects
     		foreach (SyncObject syncObject in _SyncObjArray) {
     		    // Each SyncObject in the array receives the same stored object, including any the
     		    // event commands had the engine place in the array; when there is no result, each
     		    // is signalled with no value.
     		    if (_Result != null) {
     		        syncObject.SignalCompletion(_Result);
     		    }
     		    else {
     		        syncObject.SignalCompletion();
     		    }
     		}
      		// clean signal result pointer
      		_Result = null;
		} //SignalCompletion
		
		/** Assemble the result of the command.
		 *  @attention Has to be called from the state machine!
		 *   
		 *  @param p_Response [in] indicates the response to pass to the client
		 */
		public virtual void AssembleResult(Response p_Response)
		{
			// Merge rule: when an earlier response was an error and the new one is not, the new
			// response takes over the old error code before it is stored. Example: first response
			// is an error with code E, second is a success, so the stored result is the second
			// response carrying code E. An earlier non-error response is simply replaced.
			if (_Result != null) {
				// The as-cast gives null when _Result holds something other than a Response, which
				// skips the merge; p_Response is only dereferenced when the old result is an
				// error, so a null p_Response otherwise gets stored as is.
				Response oldResponse = _Result as Response;
				// is there already an error
				if (oldResponse != null && oldResponse.IsError && !p_Response.IsError) {
					// this weird piece of logic is due to a temperature failure which occured
					// before all information could be read. Only keep that error code.
					p_Response.ErrorCode = oldResponse.ErrorCode;
				}
			}

			// The newest response always replaces the stored one, so with several responses only
			// the last survives, apart from the error code carried over above.
			_Result = p_Response;
		} //AssembleResult
		#endregion
		
		#region protected methods
		/// <summary>
		/// Override hook from Command; it adds the result SyncObject to _SyncObjArray, so
		/// _SyncObjArray must already exist when this runs.
		/// </summary>
		protected override void CreateCommandSyncObjects()
		{
			_ResultSyncObject = new SyncObject<Response>();
			_SyncObjArray.Add(_ResultSyncObject);
		} //CreateCommandSyncObjects
		
		/// <summary>
		/// Returns null until CreateCommandSyncObjects has run.
		/// </summary>
		public SyncObject<Response> GetResultSyncObject()
		{
			return _ResultSyncObject;
		} //GetResultSyncObject
		
		/// <summary>
		/// Read-only view of _Result for subclasses; CommandImageSnap uses a non-null value to tell
		/// a follow-up response from the first one.
		/// </summary>
		protected object Result
        {
            get { return _Result; }
        }
		#endregion
		
		#region constructors/destructor
		/** Default constructor.
		 *  @param p_Context [in] indicates the context of the command
		 */
     	protected CCommandSensor(StateMachineContext p_Context) : base(p_Context)
     	{}
     	#endregion
	} //CLASS
	#endregion

	#region class CommandConnect
	/// <summary>
	/// Connect command; the sensor address is fixed at construction and passed unchanged to
	/// CStateSensor.Connect, with no null or format check here.
	/// </summary>
	internal class CommandConnect : CCommandSensor
	{
	  private readonly string _sensorIp;

	  public string SensorIp 
	  {
	    get { return _sensorIp; }
	  }

		#region public methods
		/// <summary>
		/// The same pattern recurs in most commands below: cast the state (InvalidCastException if
		/// it is not a CStateSensor), call the matching state method with the command's context and
		/// data, and return true.
		/// </summary>
		public override bool Execute(SubsystemState p_CurrentState)
		{
			CStateSensor state = (CStateSensor)p_CurrentState;
			state.Connect(_Context, _sensorIp);
			return true;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CommandConnect(StateMachineContext p_Context, string sensorIp) : base(p_Context)
     	{ _sensorIp = sensorIp; }
     	#endregion
	} //CLASS
	#endregion
	
	#region class CommandDisconnect
	/// <summary>
	/// Disconnect command with no arguments; forwards only the context to the state.
	/// </summary>
	internal class CommandDisconnect : CCommandSensor
	{
		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			CStateSensor state = (CStateSensor)p_CurrentState;
			state.Disconnect(_Context);
			return true;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CommandDisconnect(StateMachineContext p_Context) : base(p_Context)
     	{}
     	#endregion
	} //CLASS
	#endregion
	
	#region class CommandMeasureAngle
	/// <summary>
	/// Angle measurement command; it carries no data, so the state works only from the context.
	/// </summary>
	internal class CommandMeasureAngle : CCommandSensor
	{
		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			CStateSensor state = (CStateSensor)p_CurrentState;
			state.MeasureAngle(_Context);
			return true;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CommandMeasureAngle(StateMachineContext p_Context) : base(p_Context)
     	{}
     	#endregion
	} //CLASS
	#endregion
	
	#region class CommandMeasurePolar
	/// <summary>
	/// Polar measurement command; forwards the context only and returns true.
	/// </summary>
	internal class CommandMeasurePolar : CCommandSensor
	{
		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			CStateSensor state = (CStateSensor)p_CurrentState;
			state.MeasurePolar(_Context);
			return true;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CommandMeasurePolar(StateMachineContext p_Context) : base(p_Context)
     	{}
     	#endregion
	} //CLASS
	#endregion
	
	#region class CommandSetLevelMode
	/// <summary>
	/// Level mode command; unlike the plain forwarding commands, it registers itself with the
	/// context and takes its return value from the state.
	/// </summary>
	internal class CommandSetLevelMode : CCommandSensor
	{
		#region private members
		private readonly LevelMode _LevelMode;
		#endregion
		
		#region properties
		public LevelMode LevelMode
		{ get { return _LevelMode; } }
		#endregion

		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			// we have a thread specific instance
			CSensorImplementation context = (CSensorImplementation)_Context;
			CStateSensor state = (CStateSensor)p_CurrentState;

			// The command registers itself before the state acts: Calibrate registers it under the
			// calibration SyncObjects, while Enabled, Disabled and Immediate register it under the
			// level-changed SyncObjects. Any other LevelMode value registers nothing and goes
			// straight to the state.
			switch(_LevelMode)
			{
				case LevelMode.Calibrate:
					context.RetainCalibrationSyncObj(this);
				break;
				case LevelMode.Enabled:
				case LevelMode.Disabled:
				case LevelMode.Immediate:
					context.RetainLevelChangedSyncObj(this);
				break;
			}
			
			// The return value comes from the state rather than being fixed, so it can differ by
			// state and mode.
			bool reschedule = state.SetLevelMode(_Context, _LevelMode);
			return reschedule;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CommandSetLevelMode(StateMachineContext p_Context, LevelMode p_LevelMode) : base(p_Context)
     	{ _LevelMode = p_LevelMode; }
     	#endregion
	} //CLASS
	#endregion
	
	#region class CommandSetLaserMode
	/// <summary>
	/// Laser mode command; the mode is stored at construction and forwarded unchanged.
	/// </summary>
	internal class CommandSetLaserMode : CCommandSensor
	{
		#region private members
		private readonly LaserMode _LaserMode;
		#endregion
		
		#region properties
		public LaserMode LaserMode
		{ get { return _LaserMode; } }
		#endregion

		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			CStateSensor state = (CStateSensor)p_CurrentState;
			state.SetLaserMode(_Context, _LaserMode);
			return true;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CommandSetLaserMode(StateMachineContext p_Context, LaserMode p_LaserMode) : base(p_Context)
     	{ _LaserMode = p_LaserMode; }
     	#endregion
	} //CLASS
	#endregion

	#region class CommandSetImageMode
	/// <summary>
	/// Image mode command; the mode is stored at construction and forwarded unchanged.
	/// </summary>
	internal class CommandSetImageMode : CCommandSensor
	{
		#region private members
		private readonly ImageMode _ImageMode;
		#endregion
		
		#region properties
		public ImageMode ImageMode
		{ get { return _ImageMode; } }
		#endregion

		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			CStateSensor state = (CStateSensor)p_CurrentState;
			state.SetImageMode(_Context, _ImageMode);
			return true;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CommandSetImageMode(StateMachineContext p_Context, ImageMode p_ImageMode) : base(p_Context)
     	{ _ImageMode = p_ImageMode; }
     	#endregion
	} //CLASS
	#endregion
	
	#region abstract CCommandPosition
	/// <summary>
	/// Base for commands that act on one positioning axis; the axis is fixed at construction and
	/// read through Axis by the subclasses and by the motor-stopped command.
	/// </summary>
	internal abstract class CCommandPosition : CCommandSensor
	{
		#region private members
		private readonly PositioningAxis _Axis;
		#endregion
		
		#region properties
		public PositioningAxis Axis
		{ get { return _Axis; } }
		#endregion
		
		#region constructors/destructor
		protected CCommandPosition(StateMachineContext p_Context, PositioningAxis p_Axis) : base(p_Context)
		{ _Axis = p_Axis; }
		#endregion
	} //CLASS
	#endregion
	
	#region class CommandSetPositionVelocity
	/// <summary>
	/// Sets the velocity for one axis; the value is passed as given, with no range check here.
	/// </summary>
	internal class CommandSetPositionVelocity : CCommandPosition
	{
		#region private members
		private readonly int _Velocity;
		#endregion
		
		#region properties
		public int Velocity
		{ get { return _Velocity; } }
		#endregion

		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			CStateSensor state = (CStateSensor)p_CurrentState;
			state.SetPositionVelocity(_Context, Axis, Velocity);
			return true;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CommandSetPositionVelocity(StateMachineContext p_Context, PositioningAxis p_Axis, int p_Velocity) : base(p_Context, p_Axis)
     	{ _Velocity = p_Velocity; }
     	#endregion
	} //CLASS
	#endregion
	
	#region class CommandSetPositionDirection
	/// <summary>
	/// Sets the direction for one axis and forwards it unchanged to the state.
	/// </summary>
	internal class CommandSetPositionDirection : CCommandPosition
	{
		#region private members
		private readonly PositioningDirection _Direction;
		#endregion
		
		#region properties
		public PositioningDirection Direction
		{ get { return _Direction; } }
		#endregion

		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			CStateSensor state = (CStateSensor)p_CurrentState;
			state.SetPositionDirection(_Context, Axis, Direction);
			return true;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CommandSetPositionDirection(StateMachineContext p_Context, PositioningAxis p_Axis, PositioningDirection p_Direction) : base(p_Context, p_Axis)
     	{ _Direction = p_Direction; }
     	#endregion
	} //CLASS
	#endregion
	
	#region class CommandPositionAbsolute
	/// <summary>
	/// Moves one axis to an absolute angle, and the angle type tells the state how to read the
	/// angle.
	/// </summary>
	internal class CommandPositionAbsolute : CCommandPosition
	{
		#region private members
		private readonly double _Angle;
		private readonly PositioningAngle _AngleType;
		#endregion

		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			// we have a thread specific instance
			CSensorImplementation context = (CSensorImplementation)_Context;
			CStateSensor state = (CStateSensor)p_CurrentState;
			// Registration with the context happens before the move is started, and Execute
			// returns false, not true. CommandPositionRelative and both Hz/V variants follow the
			// same pattern.
			context.RetainClientSyncObj(this);
			state.PositionAbsolute(_Context, Axis, _Angle, _AngleType);
			return false;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CommandPositionAbsolute(StateMachineContext p_Context, PositioningAxis p_Axis,
							       	   double p_Angle, PositioningAngle p_AngleType) :
			base(p_Context, p_Axis)
		{ _Angle = p_Angle; _AngleType = p_AngleType; }
     	#endregion
	} //CLASS
	#endregion
	
	#region class CommandPositionRelative
	/// <summary>
	/// Moves one axis by a relative angle; it otherwise matches CommandPositionAbsolute.
	/// </summary>
	internal class CommandPositionRelative : CCommandPosition
	{
		#region private members
		private readonly double _Angle;
		private readonly PositioningAngle _AngleType;
		#endregion

		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			// we have a thread specific instance
			CSensorImplementation context = (CSensorImplementation)_Context;
			CStateSensor state = (CStateSensor)p_CurrentState;
			// Same register-then-move order as the absolute command, with false returned.
			context.RetainClientSyncObj(this);
			state.PositionRelative(_Context, Axis, _Angle, _AngleType);
			return false;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CommandPositionRelative(StateMachineContext p_Context, PositioningAxis p_Axis,
							       	   double p_Angle, PositioningAngle p_AngleType) :
			base(p_Context, p_Axis)
		{ _Angle = p_Angle; _AngleType = p_AngleType; }
     	#endregion
	} //CLASS
	#endregion
	
	#region class CommandSetImageBrightness
	/// <summary>
	/// Image brightness command; the value is forwarded unchanged.
	/// </summary>
	internal class CommandSetImageBrightness : CCommandSensor
	{
		#region private members
		private readonly ImageBrightness _ImageBrightness;
		#endregion
		
		#region properties
		public ImageBrightness ImageBrightness
		{ get { return _ImageBrightness; } }
		#endregion

		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			CStateSensor state = (CStateSensor)p_CurrentState;
			state.SetImageBrightness(_Context, ImageBrightness);
			return true;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CommandSetImageBrightness(StateMachineContext p_Context, ImageBrightness p_ImageBrightness) : base(p_Context)
     	{ _ImageBrightness = p_ImageBrightness; }
     	#endregion
	} //CLASS
	#endregion
	
	#region class CommandSetImageZoom
	/// <summary>
	/// Image zoom command; the value is forwarded unchanged.
	/// </summary>
	internal class CommandSetImageZoom : CCommandSensor
	{
		#region private members
		private readonly ImageZoom _ImageZoom;
		#endregion
		
		#region properties
		public ImageZoom ImageZoom
		{ get { return _ImageZoom; } }
		#endregion

		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			CStateSensor state = (CStateSensor)p_CurrentState;
			state.SetImageZoom(_Context, _ImageZoom);
			return true;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CommandSetImageZoom(StateMachineContext p_Context, ImageZoom p_ImageZoom) : base(p_Context)
     	{ _ImageZoom = p_ImageZoom; }
     	#endregion
	} //CLASS
	#endregion
	
	#region class CommandPositionAccelerate
	/// <summary>
	/// Starts an axis moving at a velocity in a direction; unlike the move-to-angle commands, it
	/// does not register with the context and returns true.
	/// </summary>
	internal class CommandPositionAccelerate : CCommandPosition
	{
		#region private members
		private readonly PositioningDirection _Direction;
		private readonly int _Velocity;
		#endregion
		
		#region properties
		public PositioningDirection Direction
		{ get { return _Direction; } }
		public int Velocity
		{ get { return _Velocity; } }
		#endregion

		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			CStateSensor state = (CStateSensor)p_CurrentState;
			state.PositionAccelerate(_Context, Axis, Velocity, Direction);
			return true;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CommandPositionAccelerate(StateMachineContext p_Context, PositioningAxis p_Axis,
						      int p_Velocity, PositioningDirection p_Direction) :
			base(p_Context, p_Axis)
		{ _Velocity = p_Velocity; _Direction = p_Direction; }
     	#endregion
	} //CLASS
	#endregion
	
	#region class CommandMeasureIncline
	/// <summary>
	/// Incline measurement command; forwards the context only.
	/// </summary>
	internal class CommandMeasureIncline : CCommandSensor
	{
		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			CStateSensor state = (CStateSensor)p_CurrentState;
			state.MeasureIncline(_Context);
			return true;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CommandMeasureIncline(StateMachineContext p_Context) : base(p_Context)
     	{}
     	#endregion
	} //CLASS
	#endregion
	
	#region class CommandImageSnap
	/// <summary>
	/// Image snapshot command whose result is put together from two responses in its AssembleResult
	/// override.
	/// </summary>
	internal class CommandImageSnap : CCommandSensor
	{
		#region private members
		private readonly ImageResolution _ImageResolution;
		#endregion
		
		#region properties
		public ImageResolution ImageResolution
		{ get { return _ImageResolution; } }
		#endregion

		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			CStateSensor state = (CStateSensor)p_CurrentState;
			state.ImageSnap(_Context, _ImageResolution);
			return true;
		} //Execute

		public override void AssembleResult(Response p_Response)
		{
			if (Result != null) {
				Response oldResponse = (Response)Result;
				SnapshotImage snapshotImage = (SnapshotImage)oldResponse.Result;
				SensorDirection direction = (SensorDirection)p_Response.Result;
				snapshotImage.Direction = direction;
				// Returning here bypasses the base merge, so the second response's error code is
				// not carried over and that response itself is never stored.
				return;
			}
			base.AssembleResult(p_Response);
		} //AssembleResult
		#endregion
		
		#region constructors/destructor
     	public CommandImageSnap(StateMachineContext p_Context, ImageResolution p_Resolution) : base(p_Context)
     	{ _ImageResolution = p_Resolution; }
     	#endregion
	} //CLASS
	#endregion
	
	#region class CommandPositionAbsoluteHzV
	/// <summary>
	/// Moves both axes to absolute horizontal and vertical angles in one command; it derives
	/// directly from CCommandSensor, so it has no single Axis.
	/// </summary>
	internal class CommandPositionAbsoluteHzV : CCommandSensor
	{
		#region private members
        private readonly double _HzAngle;
        private readonly double _VAngle;
        private readonly PositioningAngle _AngleType;
		#endregion
		
		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			// we have a thread specific instance
			CSensorImplementation context = (CSensorImplementation)_Context;
			CStateSensor state = (CStateSensor)p_CurrentState;
			context.RetainClientSyncObj(this);
			// Uses the two-angle overload of PositionAbsolute, after registering with the context
			// and before returning false.
			state.PositionAbsolute(_Context, _HzAngle, _VAngle, _AngleType);
			return false;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CommandPositionAbsoluteHzV(StateMachineContext p_Context,
     	                                  double p_HzAngle, double p_VAngle,
     	                                  PositioningAngle p_AngleType) :
			base(p_Context)
		{ _HzAngle= p_HzAngle; _VAngle = p_VAngle; _AngleType = p_AngleType; }
     	#endregion
	} //CLASS
	#endregion
	
	#region class CommandPowerOff
	/// <summary>
	/// Power-off command; forwards the context only and returns true.
	/// </summary>
	internal class CommandPowerOff : CCommandSensor
	{
		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			CStateSensor state = (CStateSensor)p_CurrentState;
			state.PowerOff(_Context);
			return true;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CommandPowerOff(StateMachineContext p_Context) : base(p_Context)
     	{}
     	#endregion
	} //CLASS
	#endregion
	
	#region class CommandGetValue
	/// <summary>
	/// Reads the value named by the identifier; the identifier is fixed at construction and
	/// forwarded unchanged.
	/// </summary>
	internal class CommandGetValue : CCommandSensor
	{
		#region private members
		private readonly EDataIdentifier _Id;
		#endregion
		
		#region properties
		public EDataIdentifier ID
		{ get { return _Id; } }
		#endregion

		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			CStateSensor state = (CStateSensor)p_CurrentState;
			state.GetValue(_Context, ID);
			return true;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CommandGetValue(StateMachineContext p_Context, EDataIdentifier p_Id) : base(p_Context)
     	{ _Id = p_Id; }
     	#endregion
	} //CLASS
	#endregion
	
	#region class CommandSetValue
	/// <summary>
	/// Generic so that one command type can carry a value of any type; the value is forwarded to
	/// state.SetValue with its static type T.
	/// </summary>
	internal class CommandSetValue<T> : CCommandSensor
	{
		#region private members
		private readonly EDataIdentifier _Id;
		private readonly T _Value;
		#endregion
		
		#region properties
		public EDataIdentifier ID
		{ get { return _Id; } }
		public T Value
		{ get { return _Value; } }
		#endregion

		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			CStateSensor state = (CStateSensor)p_CurrentState;
			state.SetValue(_Context, ID, Value);
			return true;
		} //Execute
		#endregion
		#region constructors/destructor
     	public CommandSetValue(StateMachineContext p_Context, EDataIdentifier p_Id, T p_Value) : base(p_Context)
     	{ _Id = p_Id; _Value = p_Value; }
     	#endregion
	} //CLASS
	#endregion
	
	#region class CommandPositionRelativeHzV
	/// <summary>
	/// Moves both axes by relative horizontal and vertical angles, with the same register-then-move
	/// pattern returning false as the absolute variant.
	/// </summary>
	internal class CommandPositionRelativeHzV : CCommandSensor
	{
		#region private members
		private readonly double _HzAngle;
		private readonly double _VAngle;
		private readonly PositioningAngle _AngleType;
		#endregion
		
		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			// we have a thread specific instance
			CSensorImplementation context = (CSensorImplementation)_Context;
			CStateSensor state = (CStateSensor)p_CurrentState;
			context.RetainClientSyncObj(this);
			// Two-angle overload of PositionRelative; both angles share the one angle type.
			state.PositionRelative(_Context, _HzAngle, _VAngle, _AngleType);
			return false;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CommandPositionRelativeHzV(StateMachineContext p_Context,
     	                                  double p_HzAngle, double p_VAngle,
     	                                  PositioningAngle p_AngleType) :
			base(p_Context)
		{ _HzAngle= p_HzAngle; _VAngle = p_VAngle; _AngleType = p_AngleType; }
     	#endregion
	} //CLASS
	#endregion
	
	#region class CommandGetFace
	/// <summary>
	/// Face query command; forwards the context only.
	/// </summary>
	internal class CommandGetFace : CCommandSensor
	{
		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			CStateSensor state = (CStateSensor)p_CurrentState;
			state.GetFace(_Context);
			return true;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CommandGetFace(StateMachineContext p_Context) : base(p_Context)
     	{}
     	#endregion
	} //CLASS
	#endregion
	
	#region class CommandPing
	/// <summary>
	/// Ping command; forwards the context only and returns true.
	/// </summary>
	internal class CommandPing : CCommandSensor
	{
		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			CStateSensor state = (CStateSensor)p_CurrentState;
			state.Ping(_Context);
			return true;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CommandPing(StateMachineContext p_Context) : base(p_Context)
     	{}
     	#endregion
	} //CLASS
	#endregion
	
	#region class CommandPin
	/// <summary>
	/// Forwards the pin action and number to state.Pin unchanged; the number is not checked here.
	/// </summary>
	internal class CommandPin : CCommandSensor
	{
		#region private members
        private readonly EPinAction _Action;
        private readonly int _Pin;
		#endregion

		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			CStateSensor state = (CStateSensor)p_CurrentState;
			state.Pin(_Context, _Action, _Pin);
			return true;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CommandPin(StateMachineContext p_Context, EPinAction p_Action, int p_Pin) : base(p_Context)
     	{ _Action = p_Action; _Pin = p_Pin; }
     	#endregion
	} //CLASS
	#endregion

	#region class CommandPuk
	/// <summary>
	/// Forwards the puk action and number to state.Puk unchanged; the number is not checked here.
	/// </summary>
	internal class CommandPuk : CCommandSensor
	{
		#region private members
        private readonly EPukAction _Action;
        private readonly int _Puk;
		#endregion

		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			CStateSensor state = (CStateSensor)p_CurrentState;
			state.Puk(_Context, _Action, _Puk);
			return true;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CommandPuk(StateMachineContext p_Context, EPukAction p_Action, int p_Puk) : base(p_Context)
     	{ _Action = p_Action; _Puk = p_Puk; }
     	#endregion
	} //CLASS
	#endregion
	
	#region class CCommandMotorStopped
	/// <summary>
	/// Runs when a motor-stopped event arrives, and completes the stop waiters for the event's axis
	/// through this command's own SignalCompletion.
	/// </summary>
	internal class CCommandMotorStopped : CCommandPosition
	{
		#region private members
		private readonly CyleNor.Api.EventInterface.SensorEventMotorStopped _Event;
		#endregion
		
		#region properties
		public CyleNor.Api.EventInterface.SensorEventMotorStopped Event
		{ get { return _Event; } }
		#endregion

		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			CStateSensor state = (CStateSensor)p_CurrentState;

			// we have a thread specific instance
			CSensorImplementation context = (CSensorImplementation)_Context;
			// get access to the state machine engine
			CSensorStateMachineEngine stateMachineEngine = (CSensorStateMachineEngine)context.GetStateMachineEngine();
			// let the state machine engine retrieve the right SyncObjects, so that the Command is shutting
			// down appropriately
			stateMachineEngine.GetStopSyncObjsToSignal(_Event.Axis, ref _SyncObjArray);

			// The GetStopSyncObjsToSignal call above fills _SyncObjArray by reference with the
			// stop SyncObjects for the event's axis. They are then signalled, and cleared from the
			// engine through ClearStopSyncObjs, when SignalCompletion runs for this command.
			bool reschedule = state.MotorStopped(_Context, _Event);

			return reschedule;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	/// <summary>
     	/// The base axis is taken from the event, so Axis and _Event.Axis always match.
     	/// </summary>
     	public CCommandMotorStopped(StateMachineContext p_Context,
					       			CyleNor.Api.EventInterface.SensorEventMotorStopped p_Event) :
			base(p_Context, p_Event.Axis)
		{ _Event = p_Event; }
     	#endregion
	} //CLASS
	#endregion
	#region class CCommandBatteryStateChanged

	/// <summary>
	/// Runs when a battery state event arrives; it passes the event straight to the state and
	/// returns true, with no SyncObjects gathered from the engine.
	/// </summary>
	internal class CCommandBatteryStateChanged : CCommandSensor
	{
		#region private members
		private readonly CyleNor.Api.EventInterface.SensorEventBatteryStateChanged _Event;
		#endregion

		#region properties
		public CyleNor.Api.EventInterface.SensorEventBatteryStateChanged Event
		{ get { return _Event; } }
		#endregion

		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			// set new battery state
			CStateSensor state = (CStateSensor)p_CurrentState;
			state.BatteryStateChanged(_Context, Event);
			return true;
		} // Execute
		#endregion

		#region constructors/destructor
		public CCommandBatteryStateChanged(
			StateMachineContext p_Context,
			CyleNor.Api.EventInterface.SensorEventBatteryStateChanged p_Event
		)
			: base(p_Context)
		{ _Event = p_Event; }
		#endregion
	} //CLASS

	#endregion

	#region class CCommand SystemMessageReceived
	/// <summary>
	/// Runs when a system message event arrives, and first has the engine add the level-changed
	/// SyncObjects to this command's array.
	/// </summary>
	internal class CCommandSystemMessageReceived : CCommandSensor
	{
		#region private members
		private readonly CyleNor.Api.EventInterface.SensorEventSystemMessage _Event;
		#endregion
		
		#region properties
		public CyleNor.Api.EventInterface.SensorEventSystemMessage Event
		{ get { return _Event; } }
		#endregion

		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			// we have a state instance for executing the commands and receiving events
			CStateSensor state = (CStateSensor)p_CurrentState;

			// we have a thread specific instance
			CSensorImplementation context = (CSensorImplementation)_Context;
			// get access to the state machine engine
			CSensorStateMachineEngine stateMachineEngine = (CSensorStateMachineEngine)context.GetStateMachineEngine();
			// let the state machine engine retrieve the right SyncObjects, so that the Command is shutting
			// down appropriately
			stateMachineEngine.GetLevelChangedSyncObjToSignal(ref _SyncObjArray);

			// now let the state handle the shut down
			bool reschedule = state.SystemMessage(_Context, _Event);
			// The state's result decides the return value. The level-changed SyncObjects placed in
			// the array above are signalled with this command's result and cleared from the engine
			// in SignalCompletion.
			return reschedule;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CCommandSystemMessageReceived(StateMachineContext p_Context,
					     				 	   CyleNor.Api.EventInterface.SensorEventSystemMessage p_Event) :
			base(p_Context)
		{ _Event = p_Event; }
     	#endregion
	} //CLASS
	#endregion

	#region class CCommand InclinationPlaneChanged
	/// <summary>
	/// Runs when an inclination plane event arrives; it follows the same steps as
	/// CCommandSystemMessageReceived but hands the event to InclinationLevelChanged.
	/// </summary>
	internal class CCommandInclinationPlaneChanged : CCommandSensor
	{
		#region private members
		private readonly CyleNor.Api.EventInterface.SensorEventInclinationPlaneChanged _Event;
		#endregion
		
		#region properties
		public CyleNor.Api.EventInterface.SensorEventInclinationPlaneChanged Event
		{ get { return _Event; } }
		#endregion

		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			// we have a state instance for executing the commands and receiving events
			CStateSensor state = (CStateSensor)p_CurrentState;

			// we have a thread specific instance
			CSensorImplementation context = (CSensorImplementation)_Context;
			// get access to the state machine engine
			CSensorStateMachineEngine stateMachineEngine = (CSensorStateMachineEngine)context.GetStateMachineEngine();
			// let the state machine engine retrieve the right SyncObjects, so that the Command is shutting
			// down appropriately
			stateMachineEngine.GetLevelChangedSyncObjToSignal(ref _SyncObjArray);

			// now let the state handle the shut down
			bool reschedule = state.InclinationLevelChanged(_Context, Event);
			// Return value comes from the state; the level-changed SyncObjects gathered above are
			// released in SignalCompletion.
			return reschedule;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CCommandInclinationPlaneChanged(StateMachineContext p_Context,
					     				 	   CyleNor.Api.EventInterface.SensorEventInclinationPlaneChanged p_Event) :
			base(p_Context)
		{ _Event = p_Event; }
     	#endregion
	} //CLASS
	#endregion
	
	#region class CCommand CalibrationFinished
	/// <summary>
	/// Runs when a calibration event arrives; it gathers the calibration SyncObjects instead of the
	/// level-changed ones.
	/// </summary>
	internal class CCommandCalibrationFinished : CCommandSensor
	{
		#region private members
		private readonly CyleNor.Api.EventInterface.SensorEventCalibration _Event;
		#endregion
		
		#region properties
		public CyleNor.Api.EventInterface.SensorEventCalibration Event
		{ get { return _Event; } }
		#endregion

		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			// we have a state instance for executing the commands and receiving events
			CStateSensor state = (CStateSensor)p_CurrentState;

			// we have a thread specific instance
			CSensorImplementation context = (CSensorImplementation)_Context;
			// get access to the state machine engine
			CSensorStateMachineEngine stateMachineEngine = (CSensorStateMachineEngine)context.GetStateMachineEngine();
			// let the state machine engine retrieve the right SyncObjects, so that the Command is shutting
			// down appropriately
			stateMachineEngine.GetCalibrationFinishedSyncObjToSignal(ref _SyncObjArray);

			// now let the state handle the shut down
			bool reschedule = state.CalibrationFinished(_Context, Event);
			// Return value comes from the state; the calibration SyncObjects gathered above are
			// signalled and then cleared through ClearCalibrationSyncObj in SignalCompletion.
			return reschedule;
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CCommandCalibrationFinished(StateMachineContext p_Context,
					     				 	CyleNor.Api.EventInterface.SensorEventCalibration p_Event) :
			base(p_Context)
		{ _Event = p_Event; }
     	#endregion
	} //CLASS

	#endregion
#region class CCommandGetBatteryState

 /// <summary>
 /// Battery state query; forwards the context only and returns true.
 /// </summary>
 internal class CommandGetBatteryState : CCommandSensor
  {
  #region public methods
  public override bool Execute(SubsystemState p_CurrentState)
   {
			CStateSensor state = (CStateSensor)p_CurrentState;
			state.GetBatteryState(_Context);
			return true;
   } //Execute
  #endregion

  #region constructors/destructor
  public CommandGetBatteryState(StateMachineContext p_Context) : base(p_Context) { }
  #endregion
}//CLASS

#endregion
#region class CCommandGetTemperatures

 /// <summary>
 /// Temperature query; forwards the context only and returns true.
 /// </summary>
 internal class CommandGetTemperatures : CCommandSensor
  {
  #region public methods
  public override bool Execute(SubsystemState p_CurrentState)
   {
			CStateSensor state = (CStateSensor)p_CurrentState;
			state.GetTemperatures(_Context);
			return true;
   } //Execute
  #endregion

  #region constructors/destructor
  public CommandGetTemperatures(StateMachineContext p_Context)
   : base(p_Context) { }
  #endregion
}//CLASS

#endregion
	#region class CCommandDeviceConnectionLost
	/// <summary>
	/// Handles loss of the device connection; Execute never returns normally.
	/// </summary>
	internal class CCommandDeviceConnectionLost : CCommandSensor
	{
		#region public methods
		/// <summary>
		/// The steps run in order: stop the context timer, add the level-changed SyncObjects and
		/// the stop SyncObjects of both axes to this command's array, then throw
		/// ExceptionCleanupInitialize. The array is filled before the throw, so those waiters are
		/// already attached to this command when the exception leaves Execute.
		/// </summary>
		public override bool Execute(SubsystemState p_CurrentState)
		{
			// get access to state machine engine
			CSensorImplementation context = (CSensorImplementation)_Context;
			CSensorStateMachineEngine stateMachineEngine = (CSensorStateMachineEngine)context.GetStateMachineEngine();

			// stop processing command timer
			context.StopTimer();

			// add the level changed SyncObjects to signal
			stateMachineEngine.AddLevelChangedSyncObjToSignal(ref _SyncObjArray);

			// add the stop SyncObjects of both axes to signal
			stateMachineEngine.AddStopSyncObjsToSignal(PositioningAxis.Both, ref _SyncObjArray);

			// automatic state machine resets on this exception 
			throw new ExceptionCleanupInitialize();
		} //Execute
		#endregion
		
		#region constructors/destructor
     	public CCommandDeviceConnectionLost(StateMachineContext p_Context) : base(p_Context)
     	{}
     	#endregion
	} //CLASS
	#endregion
	
	#region CCommandCleanupStop
	/// <summary>
	/// Cleanup command that carries the exception that caused the cleanup and works with any
	/// subsystem state.
	/// </summary>
	internal class CCommandCleanupStop : CCommandSensor
	{
		#region private members
		/// <summary>Holds the original exception that cause the cleanup.</summary>
		private readonly Exception _ExceptionContext;
		#endregion
		
		#region public methods
		public override bool Execute(SubsystemState p_CurrentState)
		{
			// Calls CleanupStop on the base SubsystemState with no cast to CStateSensor, so it
			// works whatever the current state type is; the stored exception is handed over
			// unchanged.
			p_CurrentState.CleanupStop(_Context, _ExceptionContext);
			return true;
		} //Execute
		#endregion
		
		#region constructors/destructor
		/// <summary>
		/// The constructor stores the exception without a null check, so a null exception reaches
		/// CleanupStop as null.
		/// </summary>
		public CCommandCleanupStop(StateMachineContext p_Context, Exception p_ExceptionContext) : base(p_Context)
		{
		    _ExceptionContext = p_ExceptionContext;
		}
		#endregion
	} //CLASS
	#endregion
}
