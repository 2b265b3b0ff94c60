/*
 * Waits for the client to supply a PUK after the status query asked for one, and reports
 * PukRequired in the meantime. A valid check stores the PUK in the shared PUK action and hands it
 * to CStateSecurityCheckingPuk.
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
	/// Defines the CStateSecurityPukRequired type.
	/// </summary>
	internal class CStateSecurityPukRequired : CStateConfiguringSecurity
	{
		private static CStateSecurityPukRequired _Instance;
		public static CStateSecurityPukRequired Instance
		{
			get { return _Instance; }
		}

		public static void Create()
		{
			_Instance = new CStateSecurityPukRequired();
		}

		public static void Delete()
		{
			_Instance = null;
		}

		public override void Puk(StateMachineContext p_Context, EPukAction p_Action, int p_Puk)
		{
			// Only a Check action with a PUK from 1000000 to 99999999 passes. For example, 999999
			// or 100000000 throws ArgumentException with no state change, so the machine stays
			// here.
			if (p_Action == EPukAction.Check && p_Puk >= 1000000 && p_Puk <= 99999999) //check arguments according to RCS protocol spec
			{
				CActionPuk action = (CActionPuk)p_Context.GetAction((uint)EActionIdentifier.ACT_PUK);
				action.PukAction = p_Action;
				action.Puk = p_Puk;

				p_Context.ChangeState(CStateSecurityCheckingPuk.Instance, action);
			}
			else
			{
				throw new ArgumentException(string.Format("\"puk c <PUK>\" allowed only (instead of \"puk {0} {1}\")", (char)p_Action, p_Puk));
			}
		}

		public override SensorState GetExternalState()
		{
			return SensorState.PukRequired;
		}
	}
	/// @endcond
}
