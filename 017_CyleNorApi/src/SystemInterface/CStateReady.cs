/*
 * Handles requests that arrive while the sensor is idle. Each override fills in the action object
 * the context returns for that request, then passes that action to ChangeState together with the
 * state that carries the request out. The singleton lives between the static Create and Delete
 * calls, so Instance is only usable after Create. Wherever the context is cast to
 * CSensorImplementation it must be one, or the cast throws InvalidCastException. Disconnect and
 * PowerOff first stop monitoring and, while live images stream over UDP, route through a state
 * that disables the image mode before shutting down.
 */
using System;

using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.Communication;
using CyleNor.Api.EventInterface;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
	/// <summary>
	/// State Ready - no command is processed, all methods a valid in this state
	/// </summary>
	internal class CStateReady : CStateProcessing
	{
		#region singleton instantiation and reset
		// private instance
		private static CStateReady _Instance;

		public static CStateReady Instance
		{
			// Returns null until Create has run and again after Delete, so a transition to Ready
			// needs the singleton created first.
			get { return CStateReady._Instance; }
		}

		public static void Create()
		{
			// Each call replaces any earlier instance with a new one.
			CStateReady._Instance = new CStateReady();
		}

		public static void Delete()
		{
			// After this, Instance returns null until Create is called again.
			CStateReady._Instance = null;
		}
		#endregion

		/// <summary>
		/// Disconnect
		/// </summary>
		/// <param name="p_Context"></param>
		public override void Disconnect(StateMachineContext p_Context)
		{
			// Data and channel monitoring are stopped before anything else, on both branches
			// below.
			CSensorImplementation lCSensor = (CSensorImplementation)p_Context;
			lCSensor.StopDataMonitoring();
			lCSensor.StopChannelMonitoring();
			// With a running UDP client, the client is stopped and the SetImageMode action, set to
			// LiveImageDisabled, goes to CStateTerminatingProcessing. Without one, the
			// DisconnectServers action goes straight to CStateDisconnectingCommandChannel.
			if (lCSensor.IsUdpClientRunning())
			{
				lCSensor.StopUdpClient();
				CActionSetImageMode lActionSetImageMode = (CActionSetImageMode)p_Context.GetAction(SensorAction.SetImageMode);
				lActionSetImageMode.ImageMode = ImageMode.LiveImageDisabled;
				p_Context.ChangeState(CStateTerminatingProcessing.Instance, lActionSetImageMode);
			}
			else
			{
				p_Context.ChangeState(CStateDisconnectingCommandChannel.Instance, p_Context.GetAction(SensorAction.DisconnectServers));
			}
		}

		/// <summary>
		/// Image Snap
		/// </summary>
		public override void ImageSnap(StateMachineContext p_Context, ImageResolution p_Resolution)
		{
			// The requested resolution is stored on the ImageSnap action before
			// CStateGettingImageSnap takes over.
			CActionImageSnap lActionImageSnap = (CActionImageSnap)p_Context.GetAction(SensorAction.ImageSnap);
			lActionImageSnap.ImageResolution = p_Resolution;
			p_Context.ChangeState(CStateGettingImageSnap.Instance, lActionImageSnap);
		}

		/// <summary>
		/// Measure Incline
		/// </summary>
		public override void MeasureIncline(StateMachineContext p_Context)
		{
			// The measure requests carry no parameters, so the action is passed on exactly as the
			// context holds it.
			p_Context.ChangeState(CStateMeasuringIncline.Instance, p_Context.GetAction(SensorAction.MeasureIncline));
		}

		/// <summary>
		/// Measure Angle
		/// </summary>
		public override void MeasureAngle(StateMachineContext p_Context)
		{
			p_Context.ChangeState(CStateMeasuringAngle.Instance, p_Context.GetAction(SensorAction.MeasureAngle));
		}

		/// <summary>
		/// Measure Polar
		/// </summary>
		public override void MeasurePolar(StateMachineContext p_Context)
		{
			p_Context.ChangeState(CStateMeasuringPolar.Instance, p_Context.GetAction(SensorAction.MeasurePolar));
		}

		/// <summary>
		/// Get External State
		/// </summary>
		/// <returns></returns>
		public override SensorState GetExternalState()
		{
			// This is the state value reported while no command is running.
			return SensorState.Ready;
		}

		/// <summary>
		/// Motor Stopped
		/// 
		/// Note: reason for this event might be missed usage of Position Stop
		/// </summary>
		public override bool MotorStopped(StateMachineContext p_Context, SensorEventMotorStopped p_Event)
		{
			// Both casts assume the context is a CSensorImplementation and its current command
			// context a CCommandSensor.
			CSensorImplementation lSensor = (CSensorImplementation)p_Context;
			CCommandSensor lCommand = (CCommandSensor)p_Context.GetCurrentCommandContext();

			lSensor.Logger.Warn(string.Format("CStateReady::MotorStopped: axis={0} errorcode={1}",
				p_Event.Axis.ToString(), p_Event.ErrorCode));

			// The stop is reported to the current command as a PositionStop response with code 0,
			// and ChangeState(this) re-enters Ready itself.
			lCommand.AssembleResult(new Response(ECommand.PositionStop, 0));
			p_Context.ChangeState(this);

			return true;
		}

		/// <summary>
		/// Position Absolute
		/// </summary>
		/// <param name="p_Context"></param>
		/// <param name="p_Axis">Axis</param>
		/// <param name="p_Angle">Angle</param>
		/// <param name="p_AngleType">Angle type[Right, Left]</param>
		public override void PositionAbsolute(StateMachineContext p_Context, PositioningAxis p_Axis, double p_Angle, PositioningAngle p_AngleType)
		{
			CSensorImplementation lSensor = (CSensorImplementation)p_Context;
			CActionPositionAbsolute lActionPositionAbsolute = (CActionPositionAbsolute)p_Context.GetAction(SensorAction.PositionAbsolute);

			lActionPositionAbsolute.Axis = p_Axis;
			lActionPositionAbsolute.AngleType = p_AngleType;

			// Only the chosen axis's angle is written here; the other angle is not touched, unlike
			// PositionRelative, which sets it to 0. Any other axis value, such as Both, gives both
			// angles p_Angle and logs a warning: Both with 30 sets HzAngle = VAngle = 30.
			if (p_Axis == PositioningAxis.Horizontal)
			{
				lActionPositionAbsolute.HzAngle = p_Angle;
			}
			else if (p_Axis == PositioningAxis.Vertical)
			{
				lActionPositionAbsolute.VAngle = p_Angle;
			}
			else
			{
				lSensor.Logger.Warn(string.Format("trying to position absolute Hz and V by the same angle {0}", p_Angle));
				lActionPositionAbsolute.HzAngle = lActionPositionAbsolute.VAngle = p_Angle;
			}

			// CStatePAAccelerating receives the filled PositionAbsolute action.
			p_Context.ChangeState(CStatePAAccelerating.Instance, lActionPositionAbsolute);
		}

		/// <summary>
		/// Position Absolute
		/// </summary>
		/// <param name="p_Context"></param>
		/// <param name="p_HzAngle">Hz angle</param>
		/// <param name="p_VAngle">V angle</param>
		/// <param name="p_AngleType">Angle type[Right, Left]</param>
		public override void PositionAbsolute(StateMachineContext p_Context, double p_HzAngle, double p_VAngle, PositioningAngle p_AngleType)
		{
			CSensorImplementation lSensor = (CSensorImplementation)p_Context;
			CActionPositionAbsolute lActionPositionAbsolute = (CActionPositionAbsolute)p_Context.GetAction(SensorAction.PositionAbsolute);

			// Each angle is set from its own argument, so no warning is logged: Hz 90 and V 45 go
			// out as HzAngle 90, VAngle 45 with Axis Both.
			lActionPositionAbsolute.Axis = PositioningAxis.Both;
			lActionPositionAbsolute.HzAngle = p_HzAngle;
			lActionPositionAbsolute.VAngle = p_VAngle;
			lActionPositionAbsolute.AngleType = p_AngleType;

			p_Context.ChangeState(CStatePAAccelerating.Instance, lActionPositionAbsolute);
		}

		/// <summary>
		/// Position Go
		/// </summary>
		/// <param name="p_Context"></param>
		/// <param name="p_Axis"></param>
		public override void PositionGo(StateMachineContext p_Context, PositioningAxis p_Axis)
		{
			CSensorImplementation lSensor = (CSensorImplementation)p_Context;
			CActionPositionGo lActionPositionGo = (CActionPositionGo)p_Context.GetAction(SensorAction.PositionGo);

			lActionPositionGo.Axis = p_Axis;

			// The PositionGo action carries only the axis before CStatePCAccelerating takes it
			// from there.
			p_Context.ChangeState(CStatePCAccelerating.Instance, lActionPositionGo);
		}

		/// <summary>
		/// Position Accelerate
		/// </summary>
		/// <param name="p_Context"></param>
		/// <param name="p_Axis">Horizontal or Vertical</param>
		/// <param name="p_Velocity"></param>
		/// <param name="p_Direction">Direction</param>
		public override void PositionAccelerate(StateMachineContext p_Context, PositioningAxis p_Axis, int p_Velocity, PositioningDirection p_Direction)
		{
			CSensorImplementation lSensor = (CSensorImplementation)p_Context;
			// Acceleration starts by setting the direction. The SetPositionDirection action goes
			// to CStatePCSettingDirection with an extra true argument marked accelerate, which
			// sets this path apart from the plain SetPositionDirection request that goes to
			// CStateSettingPositionDirection.
			CActionSetPositionDirection lActionSetPositionDirection = (CActionSetPositionDirection)p_Context.GetAction(SensorAction.SetPositionDirection);

			lActionSetPositionDirection.Axis = p_Axis;
			lActionSetPositionDirection.Direction = p_Direction;

			p_Context.ChangeState(CStatePCSettingDirection.Instance, lActionSetPositionDirection, true /* accelerate */);
		}

		/// <summary>
		/// Position Relative
		/// </summary>
		/// <param name="p_Context"></param>
		/// <param name="p_Axis">Axis</param>
		/// <param name="p_Angle">Angle</param>
		/// <param name="p_AngleType">AngleType[Right, Left]</param>
		public override void PositionRelative(StateMachineContext p_Context, PositioningAxis p_Axis, double p_Angle, PositioningAngle p_AngleType)
		{
			CSensorImplementation lSensor = (CSensorImplementation)p_Context;
			CActionPositionRelative lActionPositionRelative = (CActionPositionRelative)p_Context.GetAction(SensorAction.PositionRelative);

			lActionPositionRelative.Axis = p_Axis;
			lActionPositionRelative.AngleType = p_AngleType;

			// A single-axis move sets the other angle to 0: Horizontal with 10 gives HzAngle 10,
			// VAngle 0. Any other axis value, such as Both, moves both axes by p_Angle and logs a
			// warning.
			if (p_Axis == PositioningAxis.Horizontal)
			{
				lActionPositionRelative.HzAngle = p_Angle;
				lActionPositionRelative.VAngle = 0;
			}
			else if (p_Axis == PositioningAxis.Vertical)
			{
				lActionPositionRelative.HzAngle = 0;
				lActionPositionRelative.VAngle = p_Angle;
			}
			else
			{
				lSensor.Logger.Warn(string.Format("trying to position relative Hz and V by the same angle {0}", p_Angle));
				lActionPositionRelative.HzAngle = lActionPositionRelative.VAngle = p_Angle;
			}

			p_Context.ChangeState(CStatePRAccelerating.Instance, lActionPositionRelative);
		}
		/// <summary>
		/// Position Relative
		/// </summary>
		/// <param name="p_Context"></param>
		/// <param name="p_HzAngle">Hz Angle</param>
		/// <param name="p_VAngle">V Angle</param>
		/// <param name="p_AngleType">AngleType[Right, Left]</param>
		public override void PositionRelative(StateMachineContext p_Context, double p_HzAngle, double p_VAngle, PositioningAngle p_AngleType)
		{
			CSensorImplementation lSensor = (CSensorImplementation)p_Context;
			CActionPositionRelative lActionPositionRelative = (CActionPositionRelative)p_Context.GetAction(SensorAction.PositionRelative);

			lActionPositionRelative.Axis = PositioningAxis.Both;
			lActionPositionRelative.HzAngle = p_HzAngle;
			lActionPositionRelative.VAngle = p_VAngle;
			lActionPositionRelative.AngleType = p_AngleType;

			// Axis Both with separate angles goes to the same CStatePRAccelerating state as the
			// single-axis form.
			p_Context.ChangeState(CStatePRAccelerating.Instance, lActionPositionRelative);
		}

		/// <summary>
		/// Set Position Direction
		/// </summary>
		/// <param name="p_Context"></param>
		/// <param name="p_Axis">Axis</param>
		/// <param name="p_Direction">Direction[-1, 0, 1]</param>
		public override void SetPositionDirection(StateMachineContext p_Context, PositioningAxis p_Axis, PositioningDirection p_Direction)
		{
			// This request shares its action with PositionAccelerate but goes to
			// CStateSettingPositionDirection and passes no accelerate flag.
			CActionSetPositionDirection lActionSetPositionDirection = (CActionSetPositionDirection)p_Context.GetAction(SensorAction.SetPositionDirection);
			lActionSetPositionDirection.Axis = p_Axis;
			lActionSetPositionDirection.Direction = p_Direction;

			p_Context.ChangeState(CStateSettingPositionDirection.Instance, lActionSetPositionDirection);
		}

		/// <summary>
		/// Set Position Velocity
		/// </summary>
		/// <param name="p_Context"></param>
		/// <param name="p_Axis">Horizontal or Vertical</param>
		/// <param name="p_Velocity">Velocity value[0..2]</param>
		public override void SetPositionVelocity(StateMachineContext p_Context, PositioningAxis p_Axis, int p_Velocity)
		{
			CSensorImplementation lSensor = (CSensorImplementation)p_Context;
			// The action is looked up through the cast sensor, which is the same object as
			// p_Context.
			CActionSetPositionVelocity lActionSetPositionVelocity = (CActionSetPositionVelocity)lSensor.GetAction(SensorAction.SetPositionVelocity);
			lActionSetPositionVelocity.Axis = p_Axis;
			lActionSetPositionVelocity.Velocity = p_Velocity;

			p_Context.ChangeState(CStateSettingPositionVelocity.Instance, lActionSetPositionVelocity);
		}

		/// <summary>
		/// Set Image Brightness
		/// </summary>
		/// <param name="p_Context"></param>
		/// <param name="p_ImageBrightness">Image brightness</param>
		public override void SetImageBrightness(StateMachineContext p_Context, ImageBrightness p_ImageBrightness)
		{
			// CStateSettingImageBrightness later reads this action back from the context, stores
			// the brightness on success and returns to Ready.
			CActionSetImageBrightness lActionSetImageBrightness = (CActionSetImageBrightness)p_Context.GetAction(SensorAction.SetImageBrightness);
			lActionSetImageBrightness.ImageBrightness = p_ImageBrightness;
			p_Context.ChangeState(CStateSettingImageBrightness.Instance, lActionSetImageBrightness);
		}

		/// <summary>
		/// Set Zoom
		/// </summary>
		/// <param name="p_Context"></param>
		/// <param name="p_ImageZoom">image zoom</param>
		public override void SetImageZoom(StateMachineContext p_Context, ImageZoom p_ImageZoom)
		{
			// Zoom handling is delegated to the _SetImageZoom helper inherited from the base
			// state.
			_SetImageZoom(p_Context, p_ImageZoom);
		}

		/// <summary>
		/// Power off
		/// </summary>
		/// <param name="p_Context"></param>
		public override void PowerOff(StateMachineContext p_Context)
		{
			// Follows the same order as Disconnect: monitoring stops first. With live images
			// running, the UDP client is stopped and CStatePrePoweringOff receives the image-mode
			// action set to LiveImageDisabled; otherwise CStatePoweringOff receives the PowerOff
			// action.
			CSensorImplementation lCSensor = (CSensorImplementation)p_Context;
			lCSensor.StopDataMonitoring();
			lCSensor.StopChannelMonitoring();
			if (lCSensor.IsUdpClientRunning())
			{
				lCSensor.StopUdpClient();
				CActionSetImageMode lActionSetImageMode = (CActionSetImageMode)p_Context.GetAction(SensorAction.SetImageMode);
				lActionSetImageMode.ImageMode = ImageMode.LiveImageDisabled;
				p_Context.ChangeState(CStatePrePoweringOff.Instance, lActionSetImageMode);
			}
			else
			{
				p_Context.ChangeState(CStatePoweringOff.Instance, p_Context.GetAction(SensorAction.PowerOff));
			}
		}

		/// <summary>
		/// Set Value
		/// </summary>
		/// <param name="p_Context"></param>
		/// <param name="p_Id">Instrument data identifier</param>
		/// <param name="p_Value">Instrument data value</param>
		public override void SetValue<T>(StateMachineContext p_Context, EDataIdentifier p_Id, T p_Value)
		{
			CActionSetValue<T> lActionSetValue;

			// The action is chosen by the runtime type of p_Value: an int uses SetIntValue, a
			// double SetDoubleValue and a string SetStringValue. A null value matches none of the
			// is tests, so it throws NotSupportedException, as does any other type. For example,
			// SetValue(ctx, id, 5) infers T as int and ends in CStateSettingValue<int>.
			if (p_Value is System.Int32)
			{
				// The cast succeeds only if the registered action really is a CActionSetValue<T>
				// for this T.
				lActionSetValue = (CActionSetValue<T>)p_Context.GetAction(SensorAction.SetIntValue);
			}
			else if (p_Value is System.Double)
			{
				lActionSetValue = (CActionSetValue<T>)p_Context.GetAction(SensorAction.SetDoubleValue);
			} 
			else if (p_Value is System.String)
			{
				lActionSetValue = (CActionSetValue<T>)p_Context.GetAction(SensorAction.SetStringValue);
			} 
			else
			{
				throw new NotSupportedException("invalid data type for " + Enum.GetName(typeof(EDataIdentifier), p_Id));
			}

			lActionSetValue.DataID = p_Id;
			lActionSetValue.Value = p_Value;

			// Each closed type CStateSettingValue<T> has its own static instance, so Create must
			// have run for this particular T or Instance is null.
			p_Context.ChangeState(CStateSettingValue<T>.Instance, lActionSetValue);
		}

		/// <summary>
		/// Get Face
		/// </summary>
		/// <param name="p_Context"></param>
		public override void GetFace(StateMachineContext p_Context)
		{
			p_Context.ChangeState(CStateGettingFace.Instance, p_Context.GetAction(SensorAction.GetFace));
		}

		/// <summary>
		/// Get Motor Status
		/// </summary>
		/// <param name="p_Context"></param>
		/// <param name="p_Axis">Horizontal or Vertical</param>
		public override void GetMotorStatus(StateMachineContext p_Context, PositioningAxis p_Axis)
		{
			// The axis is the only field set before CStateGettingMotorStatus takes over.
			CActionGetMotorStatus lActionGetMotorStatus = (CActionGetMotorStatus)p_Context.GetAction(SensorAction.GetMotorStatus);
			lActionGetMotorStatus.Axis = p_Axis;
			p_Context.ChangeState(CStateGettingMotorStatus.Instance, lActionGetMotorStatus);
		}

		/// <summary>
		/// Ping
		/// </summary>
		/// <param name="p_Context"></param>
		public override void Ping(StateMachineContext p_Context)
		{
			p_Context.ChangeState(CStatePinging.Instance, p_Context.GetAction(SensorAction.Ping));
		}

		/// <summary>
		/// Pin
		/// </summary>
		/// <param name="p_Action">Action[Change, Verify]</param>
		/// <param name="p_Pin">Pin code</param>
		public override void Pin(StateMachineContext p_Context, EPinAction p_Action, int p_Pin)
		{
			// The pin action and code are stored on the shared Pin action, which
			// CStateProcessingPin then receives.
			CActionPin lActionPin = (CActionPin)p_Context.GetAction(SensorAction.Pin);
			lActionPin.PinAction = p_Action;
			lActionPin.Pin = p_Pin;
			p_Context.ChangeState(CStateProcessingPin.Instance, lActionPin);
		}

		/// <summary>
		/// Puk
		/// </summary>
		/// <param name="p_Action">Action[Change, Verify, Disable, Enable]</param>
		/// <param name="p_Puk">Puk code</param>
		public override void Puk(StateMachineContext p_Context, EPukAction p_Action, int p_Puk)
		{
			CActionPuk lActionPuk = (CActionPuk)p_Context.GetAction(SensorAction.Puk);
			lActionPuk.PukAction = p_Action;
			lActionPuk.Puk = p_Puk;
			p_Context.ChangeState(CStateProcessingPuk.Instance, lActionPuk);
		}

		/// <summary>
		/// Get Temperatures
		/// </summary>
		/// <param name="p_Context"></param>
		public override void GetTemperatures(StateMachineContext p_Context)
		{
			p_Context.ChangeState(CStateGettingTemperatures.Instance, p_Context.GetAction(SensorAction.GetTemperature));
		}
	}
}
