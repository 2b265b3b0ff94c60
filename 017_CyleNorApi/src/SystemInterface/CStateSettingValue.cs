/*
 * Completes a value write for one value type T. Each closed generic type keeps its own singleton,
 * and Create records T so that Do can fetch the matching int, double or string action. Do waits on
 * the action's sync object using the overload that takes neither an interrupt nor a timeout. On a
 * reply it records the result and marks the action done. A successful tilt-sensitivity write also
 * updates the sensor's mode, and the machine returns to Ready on either outcome.
 */
using System;

using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.Communication;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
	/// <summary>
	/// State SettingValue
	/// </summary>
	/// <typeparam name="T"></typeparam>
	internal class CStateSettingValue<T> : CStateProcessing
	{
		#region singleton instantiation and reset
		// private instance
		private static CStateSettingValue<T> _Instance;

		public static CStateSettingValue<T> Instance
		{
			get { return CStateSettingValue<T>._Instance; }
		}

		public static void Create()
		{
			CStateSettingValue<T>._Instance = new CStateSettingValue<T>();
			// The type is recorded per closed generic type; Do compares it against Int32, Double
			// and String to pick the action key.
			CStateSettingValue<T>._Instance._ValueType = typeof(T);
		}

		public static void Delete()
		{
			CStateSettingValue<T>._Instance = null;
		}
		#endregion

		/// <summary>
		/// value type identifier
		/// </summary>
		private Type _ValueType;

		/// <summary>
		/// Do
		/// </summary>
		/// <param name="p_Context"></param>
		/// <param name="p_Parameters"></param>
		internal override void Do(StateMachineContext p_Context, object[] p_Parameters)
		{
			CSensorImplementation lCSensor = (CSensorImplementation)p_Context;
			CActionSetValue<T> lActionSetValue;
			
			// Selection follows the T recorded by Create, while CStateReady.SetValue chose by the
			// runtime value. Both must land on the same action key for the cast to succeed:
			// CStateSettingValue<int> uses SetIntValue.
			if (_ValueType == typeof(System.Int32))
			{
				lActionSetValue = (CActionSetValue<T>)p_Context.GetAction(SensorAction.SetIntValue);
			}
			else if (_ValueType == typeof(System.Double))
			{
				lActionSetValue = (CActionSetValue<T>)p_Context.GetAction(SensorAction.SetDoubleValue);
			}
			else if (_ValueType == typeof(System.String))
			{
				lActionSetValue = (CActionSetValue<T>)p_Context.GetAction(SensorAction.SetStringValue);
			}
			else
			{
				  // Reached only if this state was created and entered for a T other than int,
				  // double or string.
				  throw new NotSupportedException("invalid data type");
			}

			SyncObject<Message> lServerSyncObj = (SyncObject<Message>)lActionSetValue.GetServerSyncObj();
			// The current command context must be a CommandSetValue<T> of the same T, or the cast
			// throws.
			CommandSetValue<T> lCommandSetValue = (CommandSetValue<T>)p_Context.GetCurrentCommandContext();

			// Wait for server request done
			EInterruptReason lInterruptReason = p_Context.WaitOnActionDone(lServerSyncObj);
			
			// normal wake up because of action done
			if (lInterruptReason == EInterruptReason.LifeSignal)
			{
				Response lResponse = lCSensor.CommandInterpreter.Translate(lServerSyncObj);
				lCommandSetValue.AssembleResult(lResponse);
				lActionSetValue.Done();
				if (lResponse.IsError == false)
				{
					EDataIdentifier lId = lActionSetValue.DataID;
					if (lId == EDataIdentifier.TiltSensitivityMode)
					{
                        // The value goes through object because C# has no direct conversion from T
                        // to TiltSensorMode. The cast succeeds only if the boxed value can be
                        // unboxed as TiltSensorMode.
                        lCSensor.UpdateTiltSensitivityMode((TiltSensorMode)(object)lActionSetValue.Value);
					}
				}
				else
				{
					lCSensor.Logger.Warn(string.Format("set value {0} failed with error @E{1:0000}",
						lActionSetValue.DataID.ToString(), lResponse.ErrorCode));
				}
				// Success or error, the machine returns to Ready. An interrupt reason other than
				// LifeSignal skips this whole block, and Do returns without Done or a state
				// change.
				p_Context.ChangeState(CStateReady.Instance);
			}
		}
	}
}
