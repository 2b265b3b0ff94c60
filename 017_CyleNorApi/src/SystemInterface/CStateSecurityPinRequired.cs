/*
 * Waits for the client to supply a PIN after the status query asked for one, and reports
 * PinRequired in the meantime. A valid check stores the PIN in the shared PIN action and hands it
 * to CStateSecurityCheckingPin.
 */
using System;

using CyleNor.Api.HardwareInterface;
using CyleNor.Api.EventInterface;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;

namespace CyleNor.Api.SystemInterface
{
	/// @cond
	/// <summary>
	/// Defines the CStateSecurityPinRequired type.
	/// </summary>
	internal class CStateSecurityPinRequired : CStateConfiguringSecurity
	{
		private static CStateSecurityPinRequired _Instance;
		public static CStateSecurityPinRequired Instance
		{
			get { return _Instance; }
		}

		public static void Create()
		{
			_Instance = new CStateSecurityPinRequired();
		}

		public static void Delete()
		{
			_Instance = null;
		}

		public override void Pin(StateMachineContext p_Context, EPinAction p_Action, int p_Pin)
		{
			// Only a Check action with a PIN from 1 to 9999 passes. A value of 0, any negative
			// value, or 10000 or more throws ArgumentException with no state change, so the
			// machine keeps waiting here.
			if (p_Action == EPinAction.Check && p_Pin > 0 && p_Pin <= 9999) //check arguments according to RCS protocol spec
			{
				CActionPin action = (CActionPin)p_Context.GetAction((uint)EActionIdentifier.ACT_PIN);
				action.PinAction = p_Action;
				action.Pin = p_Pin;

				p_Context.ChangeState(CStateSecurityCheckingPin.Instance, action);
			}
			else
			{
				throw new ArgumentException(string.Format("\"pin c <PIN>\" allowed only (instead of \"pin {0} {1}\")", (char)p_Action, p_Pin));
			}
		}

		public override SensorState GetExternalState()
		{
			return SensorState.PinRequired;
		}
	}
	/// @endcond
}
