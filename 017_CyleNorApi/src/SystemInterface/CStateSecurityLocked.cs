/*
 * Holds the machine when the PIN status is Locked or the status query returns an error. It adds
 * nothing besides reporting Locked, so only the inherited disconnect and cleanup handlers lead out
 * of it.
 */
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
	/// @cond
	/// <summary>
	/// Defines the CStateSecurityLocked type.
	/// </summary>
	internal class CStateSecurityLocked : CStateConfiguringSecurity
	{
		private static CStateSecurityLocked _Instance;
		public static CStateSecurityLocked Instance
		{
			get { return _Instance; }
		}

		public static void Create()
		{
			_Instance = new CStateSecurityLocked();
		}

		public static void Delete()
		{
			_Instance = null;
		}

		public override SensorState GetExternalState()
		{
			return SensorState.Locked;
		}
	}
	/// @endcond
}
